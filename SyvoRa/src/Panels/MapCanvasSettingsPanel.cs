/*
 * Edits the current map's canvas background (color, image, image size, offset, opacity and tile
 * mode) through an embedded CanvasSettingsControl. It also lets the map either follow the maps
 * document's background or keep its own. Control change events pass through AffectCanvasChanges
 * and reach the map's PublicSet...ForceLocal methods only when the map keeps its own settings.
 * Background notifications from the same map trigger UpdateUI, which reads the map's values back
 * into the control under _isUpdating so those assignments are not sent back. The checkbox switches
 * between the two modes, and when the map takes its own settings it copies the document's image
 * into the map.
 */
#region Using Directives

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using GNUstep.AppKit;
using GNUstep.Foundation;

using MineTro.GUI;
using MineTro.Datas;

#endregion

namespace SyvoRa.Panels
{
	public partial class MapCanvasSettingsPanel : BasePanel
	{
		#region Constructors

		/// <summary>
		/// Control events are subscribed here, once per panel. The bridge observers, by contrast,
		/// are added and removed together with the window handle.
		/// </summary>
		public MapCanvasSettingsPanel(IUIContext context) : base(context)
		{
			InitializeComponent();
			canvasSettingsControl1.CanvasColorChanged += new EventHandler(canvasSettingsControl1_CanvasColorChanged);
			canvasSettingsControl1.ImageSizeChanged += new EventHandler(canvasSettingsControl1_ImageSizeChanged);
			canvasSettingsControl1.TileModeChanged += new EventHandler<TileModeChangedEventArgs>(canvasSettingsControl1_TileModeChanged);
			canvasSettingsControl1.ImageOpacityChanged += new EventHandler(canvasSettingsControl1_ImageOpacityChanged);
			canvasSettingsControl1.ImageOffsetChanged += new EventHandler(canvasSettingsControl1_ImageOffsetChanged);
			canvasSettingsControl1.CanvasBackgroundImageChanged += new EventHandler(canvasSettingsControl1_CanvasBackgroundImageChanged);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// _isUpdating is true while UpdateUI runs. _shownImageFile holds the filename last loaded
		/// into the control, so UpdateUI reloads the picture only when the filename differs.
		/// </summary>
		private bool _isUpdating = false;
		private string _shownImageFile;

		/// <summary>
		/// True only when no UpdateUI is running, a map is current, and that map keeps its own
		/// background; while the map follows the document, control edits are not sent to it.
		/// </summary>
		private bool AffectCanvasChanges()
		{
			return (!_isUpdating && (Context != null) && (Context.GetCurrentMap() != null) && Context.GetCurrentMap().UseMyOwnBackgroundSettings());
		}

		/// <summary>
		/// A picked image is stored in the map under a fresh path; a null image sends null data for
		/// the map's current filename.
		/// </summary>
		private void canvasSettingsControl1_CanvasBackgroundImageChanged(object sender, EventArgs e)
		{
			if (AffectCanvasChanges())
			{
				Image image = canvasSettingsControl1.CanvasBackgroundImage;
				if (image != null)
				{
					NSData data = ImageUtil.GetNSData(image);
					NSString filename = null;

					Random random = new Random();
					// The path has the form
					// Images/DocumentBackground<number>/ExtractedImage.<extension>, with the
					// number from Random.Next, so successive images are likely to get distinct
					// folders.
					filename = (NSString)String.Format("Images/DocumentBackground{0}/ExtractedImage.{1}", random.Next(), ImageUtil.GetExtension(image));

					GetMap().PublicSetBackgroundImageDataAtFilenameForceLocal(data, filename, 1);
				}
				else
				{
					GetMap().PublicSetBackgroundImageDataAtFilenameForceLocal(null, GetMap().BackgroundImageFilename(), 1);
				}
			}
		}

		private void canvasSettingsControl1_ImageOffsetChanged(object sender, EventArgs e)
		{
			if (AffectCanvasChanges())
			{
				// X and Y travel together as one NSPoint, so a change in either box resends both
				// values.
				GetMap().PublicSetBackgroundImageOffsetForceLocalCommitting(new NSPoint(canvasSettingsControl1.ImageXOffset, canvasSettingsControl1.ImageYOffset), 1, true);
			}
		}

		private void canvasSettingsControl1_ImageOpacityChanged(object sender, EventArgs e)
		{
			if (AffectCanvasChanges())
			{
				GetMap().PublicSetBackgroundImageOpacityForceLocalCommitting(canvasSettingsControl1.ImageOpacity, 1, true);
			}
		}

		private void canvasSettingsControl1_TileModeChanged(object sender, TileModeChangedEventArgs e)
		{
			if (AffectCanvasChanges())
			{
				// The enum goes out as its integer and UpdateUI casts the map's integer back to
				// TileModes, so both sides must keep the same numbering.
				GetMap().PublicSetBackgroundImageTileModeForceLocal((int)canvasSettingsControl1.TileMode, 1);
			}
		}

		private void canvasSettingsControl1_ImageSizeChanged(object sender, EventArgs e)
		{
			if (AffectCanvasChanges())
			{
				// Width and height travel together as one NSSize, so editing either box resends
				// both values.
				GetMap().PublicSetBackgroundImageSizeForceLocalCommitting(new NSSize(canvasSettingsControl1.ImageWidth, canvasSettingsControl1.ImageHeight), 1, true);
			}
		}

		private void canvasSettingsControl1_CanvasColorChanged(object sender, EventArgs e)
		{
			if (AffectCanvasChanges())
			{
				GetMap().PublicSetBackgroundColorForceLocal((NSColor)canvasSettingsControl1.CanvasColor, 1);
			}
		}

		#region Event Hooking

		/// <summary>
		/// Values are loaded first and the six observers are added after; OnHandleDestroyed removes
		/// the same six.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (!this.DesignMode)
			{
				UpdateUI();
				HookUpEvents();
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			if (!this.DesignMode)
			{
				UnHookEvents();
			}
		}

		private void UnHookEvents()
		{
			ObjectiveCBridge.Observers["BackgroundImageTilingModeChangedNotification"] -= SomethingChanged;
			ObjectiveCBridge.Observers["BackgroundColorChangedNotification"] -= SomethingChanged;
			ObjectiveCBridge.Observers["BackgroundImageOffsetChangedNotification"] -= SomethingChanged;
			ObjectiveCBridge.Observers["BackgroundImageChangedNotification"] -= SomethingChanged;
			ObjectiveCBridge.Observers["BackgroundImageOpacityChangedNotification"] -= SomethingChanged;
			ObjectiveCBridge.Observers["BackgroundImageSizeChangedNotification"] -= SomethingChanged;
		}

		private void HookUpEvents()
		{
			ObjectiveCBridge.Observers["BackgroundImageTilingModeChangedNotification"] += SomethingChanged;
			ObjectiveCBridge.Observers["BackgroundColorChangedNotification"] += SomethingChanged;
			ObjectiveCBridge.Observers["BackgroundImageOffsetChangedNotification"] += SomethingChanged;
			ObjectiveCBridge.Observers["BackgroundImageChangedNotification"] += SomethingChanged;
			ObjectiveCBridge.Observers["BackgroundImageOpacityChangedNotification"] += SomethingChanged;
			ObjectiveCBridge.Observers["BackgroundImageSizeChangedNotification"] += SomethingChanged;
		}

		#endregion

		/// <summary>
		/// Only notifications whose object is this panel's map refresh the UI; those without an
		/// object or from another object are ignored.
		/// </summary>
		private void SomethingChanged(NSNotification n)
		{
			id changedObj = n.Object();

			if (changedObj == null)
				return;

			if (changedObj != GetMap())
				return;

			UpdateUI();
		}

		private void UpdateUI()
		{
			// Returns at once if an update is already running, so an event raised by the
			// assignments below cannot start a nested update.
			if (_isUpdating)
				return;

			_isUpdating = true;
			try
			{
				if (IsMapNotNull())
				{
					// The checkbox shows the inverse of UseMyOwnBackgroundSettings: checked means
					// the map follows the document. Setting Checked raises
					// checkBoxUseDocumentSetting_CheckedChanged, which enables or disables the
					// settings control before its own _isUpdating check.
					bool hasOwnBackgroundSettings = !GetMap().UseMyOwnBackgroundSettings();

					checkBoxUseDocumentSetting.Checked = hasOwnBackgroundSettings;
					// Color, size, tile mode, opacity and offset come from the map's Derived
					// getters in either mode. Only the image filename is picked explicitly from
					// the map or the document below.
					canvasSettingsControl1.CanvasColor = (Color)GetMap().DerivedBackgroundColor();

					// The picture shown is the one the map draws: its own or the document's. Read
					// again only when it is another file, since a new picture resets the size boxes
					// to its own size.
					NSString imageFilename = GetMap().UseMyOwnBackgroundSettings() ? GetMap().BackgroundImageFilename() : GetMapsDoc().BackgroundImageFilename();
					// Since _shownImageFile starts as null, a first update with a null filename
					// skips this block and leaves the control's image as the designer set it,
					// which is null.
					if ((string)imageFilename != _shownImageFile)
					{
						_shownImageFile = imageFilename;
						Image image = null;
						if (imageFilename != null)
						{
							// The bytes are looked up in the maps document's cache by filename,
							// for the map's own image as well as the document's.
							NSData mapBackgroundImageData = (NSData)GetMapsDoc().ObjectForKeyInCachedData(imageFilename);
							image = ImageUtil.GetImage(mapBackgroundImageData);
						}
						canvasSettingsControl1.CanvasBackgroundImage = image;
					}

					// These assignments follow the image assignment, so the map's size overwrites
					// the size that a newly loaded picture puts into the boxes.
					canvasSettingsControl1.ImageWidth = GetMap().DerivedBackgroundImageSize().width;
					canvasSettingsControl1.ImageHeight = GetMap().DerivedBackgroundImageSize().height;
					canvasSettingsControl1.TileMode = (TileModes)GetMap().DerivedBackgroundImageTileMode();
					canvasSettingsControl1.ImageOpacity = GetMap().DerivedBackgroundImageOpacity();
					canvasSettingsControl1.ImageXOffset = GetMap().DerivedBackgroundImageOffset().x;
					canvasSettingsControl1.ImageYOffset = GetMap().DerivedBackgroundImageOffset().y;
				}
			}
			finally
			{
				_isUpdating = false;
			}
		}

		/// <summary>
		/// Runs both on user clicks and when UpdateUI sets Checked. The enable step happens in both
		/// cases, but the map changes only outside UpdateUI and only when both a map and a maps
		/// document exist.
		/// </summary>
		private void checkBoxUseDocumentSetting_CheckedChanged(object sender, EventArgs e)
		{
			canvasSettingsControl1.Enabled = (!checkBoxUseDocumentSetting.Checked);

			if (!_isUpdating && (Context != null) && (Context.GetCurrentMap() != null) && (Context.GetMapsDocument() != null))
			{
				NSString backgroundImageFilename = null;
				NSData backgroundImageData = null;

				// Unchecked means the map now keeps its own background, so it starts from the
				// document's image filename and cached bytes.
				if (checkBoxUseDocumentSetting.Checked == false)
				{
					// I'm setting defaults, grab the defaults from the document
					backgroundImageFilename = GetMapsDoc().BackgroundImageFilename();
					backgroundImageData = (NSData)GetMapsDoc().ObjectForKeyInCachedData(backgroundImageFilename);
				}
				// The mode flag is set before the image is copied. When the box is checked the
				// filename stays null, so switching back to the document only flips the flag and
				// leaves the map's stored image data untouched.
				GetMap().SetUseMyOwnBackgroundSettings(!checkBoxUseDocumentSetting.Checked);
				if (backgroundImageFilename != null)
				{
					Random random = new Random();
					// The copy goes under a fresh random folder but keeps the document file's
					// extension. For example, a document image ending in .jpg yields
					// ExtractedImage.jpg, because Path.GetExtension returns ".jpg" and the dot is
					// trimmed.
					string filename = string.Format("Images/DocumentBackground{0}/ExtractedImage.{1}", random.Next(), Path.GetExtension((string)backgroundImageFilename).TrimStart('.'));
					GetMap().PublicSetBackgroundImageDataAtFilenameForceLocal(backgroundImageData, (NSString)filename, 1);

					// Stash the new image back into the parent maps document's cache of images ...
					GetMapsDoc().SetObjectInCachedDataForKey(backgroundImageData, backgroundImageFilename);
				}
			}
		}

		#endregion
	}
}
