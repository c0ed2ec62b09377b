/*
 * Keeps a Bezier path as a managed list of elements and converts it to a System.Drawing
 * GraphicsPath. Each builder method appends one element, storing its points in the order the cast
 * reads them back. The cast walks the list by index through ElementAtIndexAssociatedPoints. It
 * tracks the current point so that each line or curve starts where the previous element left off.
 */
using GNUstep.Foundation;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GNUstep.AppKit
{
	public class NSBezierPath : NSObject, INSCopying, INSCoding
	{
        public static new unsafe Class ObjectiveCClass
        {
            get
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass ("NSBezierPath");
                    _pclass.idCreator = new IdCreator (NCreateInstance);
                }
                return _pclass;
            }
        }
        
        static unsafe id NCreateInstance (objc_object* oid)
	    {
		    return new NSBezierPath (oid);
	    }
	
	    public override Class Class() 
	    {		
		    return ObjectiveCClass;
	    }
	
		internal unsafe NSBezierPath (objc_object* oid) : base (oid)
		{
		}
		
		public NSBezierPath () : base ()
		{
		}

	    private static Class _pclass = null;

	    /// <summary>Each element with its points: one for a move or line, three (two control points, then the end) for a curve.</summary>
	    readonly System.Collections.Generic.List<System.Tuple<NSBezierPathElement, NSPoint[]>> elements = new System.Collections.Generic.List<System.Tuple<NSBezierPathElement, NSPoint[]>> ();

	    public void MoveToPoint (NSPoint aPoint) { elements.Add (System.Tuple.Create (NSBezierPathElement.NSMoveToBezierPathElement, new[] { aPoint })); }
	    public void LineToPoint (NSPoint aPoint) { elements.Add (System.Tuple.Create (NSBezierPathElement.NSLineToBezierPathElement, new[] { aPoint })); }
	    /// <summary>
	    /// Stores control point 1, then control point 2, then the end point, which is the order the
	    /// cast passes to AddBezier after the current point.
	    /// </summary>
	    public void CurveToPointControlPoint1ControlPoint2 (NSPoint aPoint, NSPoint controlPoint1, NSPoint controlPoint2) { elements.Add (System.Tuple.Create (NSBezierPathElement.NSCurveToBezierPathElement, new[] { controlPoint1, controlPoint2, aPoint })); }
	    public void ClosePath () { elements.Add (System.Tuple.Create (NSBezierPathElement.NSClosePathBezierPathElement, new NSPoint [0])); }
	    public int ElementCount () { return elements.Count; }

	    /// <summary>The kind of element index; its points are copied into points.</summary>
	    public NSBezierPathElement ElementAtIndexAssociatedPoints (int index, NSPoint[] points)
	    {
	    	// Throws if index is outside the list, if points is null, or if points has fewer slots
	    	// than the element holds (three for a curve).
	    	elements [index].Item2.CopyTo (points, 0);
	    	return elements [index].Item1;
	    }
		  
		
		public static explicit operator GraphicsPath(NSBezierPath path)
		{
			if (path == null)
			{
				return null;
			}
			NSPoint[] pstackPointList;
			GraphicsPath graphicsPath;
			int i;
			int num;
			
			graphicsPath = new GraphicsPath();
			// One three-slot buffer serves every element. After a curve, later moves and lines
			// leave slots 1 and 2 stale, but only slot 0 is read for them.
			pstackPointList = new NSPoint[3];
			NSPoint currentPoint = new NSPoint ();
			
			num = path.ElementCount();
			for (i = 0; i < num; i++)
			{
				switch (path.ElementAtIndexAssociatedPoints(i, pstackPointList))
				{
					case NSBezierPathElement.NSMoveToBezierPathElement:
						graphicsPath.StartFigure();
						currentPoint = pstackPointList[0];
					  break;
					case NSBezierPathElement.NSLineToBezierPathElement:
							graphicsPath.AddLine(
								(PointF)currentPoint,
								(PointF)pstackPointList[0]);
							currentPoint = pstackPointList[0];
					  break;
					case NSBezierPathElement.NSCurveToBezierPathElement:
							// For a move to (0,0) followed by a curve to (10,0) with controls
							// (0,5) and (5,10), this adds the Bezier (0,0), (0,5), (5,10), (10,0),
							// and the current point becomes (10,0).
							graphicsPath.AddBezier(
								(PointF)currentPoint,
								(PointF)pstackPointList[0],
								(PointF)pstackPointList[1],
								(PointF)pstackPointList[2]);

							currentPoint = pstackPointList[2];
					  break;
					case NSBezierPathElement.NSClosePathBezierPathElement:
						// currentPoint is left unchanged, so a following line starts from the last
						// end point, not from the figure's first point.
						graphicsPath.CloseFigure();
					  break;
				}
			}
			return graphicsPath;
		}

    }
}
