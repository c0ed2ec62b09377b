namespace MineTro.GUI
{
	/// <summary>
	/// Kinds of graphic a branch or an attachment can be. The files name the same kinds in several
	/// families of spelling; each family is an alias of the one value.
	/// </summary>
	public enum GRAPHIC_CLASS
	{
		G_FLEXIGRAPHIC = 1, GRAPHIC_BRANCH = 1, GC_Line = 1, LINE = 1, LINE_CLASS = 1, GRAPHIC_LINE = 1,
		G_ORTHOGRAPHIC = 2, GRAPHIC_RECTANGLE = 2, GC_Rectangle = 2, RECTANGLE = 2, RECTANGLE_CLASS = 2,
		G_OVALGRAPHIC = 3, GRAPHIC_OVAL = 3, GC_Oval = 3, OVAL = 3, OVAL_CLASS = 3, GRAPHIC_CIRCLE = 3,
		G_FREEHANDGRAPHIC = 4, GRAPHIC_FLEXIBRANCH = 4, GC_Flexibranch = 4, FLEXIBLE = 4, FLEXI_CLASS = 4, GRAPHIC_BRANCHLINE = 4,
		G_TEXTGRAPHIC = 5, GRAPHIC_TEXT = 5,
		G_IMAGEGRAPHIC = 6, GRAPHIC_IMAGE = 6,
		G_MINDMANAGERIMAGEGRAPHIC = 7,
		GRAPHIC_LABEL = 8
	}

	/// <summary>Layout assistance (0 = the map follows its document); the direction names are
	/// other names of the same modes (MapLayoutPanel shows a mode through them).</summary>
	public enum LAYOUT
	{
		LAYOUT_NONE = 0, LayoutMode_UNDEF = 0,
		LAYOUT_FREE = 1, LayoutMode_Unlayed = 1, LAYOUT_RIGHT = 1,
		LAYOUT_ASSISTED = 2, LayoutMode_Assisted = 2, LAYOUT_LEFT = 2,
		LAYOUT_CONTROLLED = 3, LayoutMode_Controlled = 3, LAYOUT_UP_DOWN = 3,
		LAYOUT_SPIRAL = 4
	}

	/// <summary>Graphic colouring mode; dgGCMUsingDefaults on a map means it follows its document.</summary>
	public enum DGCM
	{
		dgGCMUsingDefaults = 0,
		dgGCMUsingRainbow = 1, kRainbowColors = 1,
		dgGCMUsingSpecifiedColors = 2, kSpecifiedColors = 2,
		dgGCMReserved = 3
	}

	/// <summary>The forceLocal argument of the map setters: keep the value on the map, or follow the document.</summary>
	public enum DgCommitMask { dgCMDocumentMask = -1, dgCMLocalMask = 1 }

	/// <summary>NMMap.AutomaticCheckBoxes(): 0 off, 1 on, 2 the map follows its document.</summary>
	public enum DgAutomaticCheckBoxesValue { dgACBUseDocument = 2 }

	/// <summary>Order in which branches are numbered; ORDER_UNKNOWN on a map means it follows its document.</summary>
	public enum ORDER_GRAPHICS
	{
		ORDER_UNKNOWN = -1,
		NO_AUTOMATIC_NUMBERING = 0,
		ORDER_CLOCKWISE_FROMTOP = 1, NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_TOP = 1,
		ORDER_CLOCKWISE_OUTWARD = 2, NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_HORIZONTAL = 2,
		ORDER_DOWNBOTHSIDES_RIGHTFIRST = 3, NUMBER_OR_STACK_ORDER_GRAPHICS_RIGHT_THEN_LEFT = 3,
		ORDER_DOWNBOTHSIDES_LEFTFIRST = 4, NUMBER_OR_STACK_ORDER_GRAPHICS_LEFT_THEN_RIGHT = 4,
		NUMBER_OR_STACK_ORDER_GRAPHICS_FROM_VERTICAL = 5
	}

	public enum NM_LINE { ONE_LINE = 0, STRAIGHT = 1, LineSegmented_Uniform = 2 }

	public enum BOUNDARY_CORNER { SHARP_CORNERS = 0, BOUNDARY_CORNER_SQUARE = 1, ROUNDED = 2 }

	public enum CORNER { SquareCorner = 0, RoundedCorner = 1 }

	public enum TEXT_REL_POS { TEXT_REL_POS_ABOVE, TEXT_REL_POS_CENTER, TEXT_REL_POS_BELOW }
}
