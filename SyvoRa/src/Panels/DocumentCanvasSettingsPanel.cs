/*
 * Edits the document's canvas background: its color and an optional background image with size,
 * tile mode, opacity and offset. Changes made in the embedded CanvasSettingsControl go straight to
 * the document, through one handler per control event. While the panel has a window handle,
 * changes to the document arrive as bridge notifications and refresh the control through UpdateUI.
 * The _isUpdating flag stops the control's change events, raised while UpdateUI copies document
 * values in, from being written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MineTro;
using GNUstep;
using GNUstep.Foundation;
using MineTro.GUI;
using MineTro.Localization;

namespace SyvoRa.Panels
{
    public partial class DocumentCanvasSettingsPanel : BasePanel
    {
        /// <summary>
        /// Set for the whole of UpdateUI. The handlers and UpdateUI itself return early while it is
        /// set, so a refresh cannot re-enter or echo values back.
        /// </summary>
        private bool _isUpdating = false;
        /// <summary>
        /// Filename of the image last loaded into the control, which lets UpdateUI skip reloading
        /// while the document still names the same file.
        /// </summary>
        private string _shownImageFile;

        public DocumentCanvasSettingsPanel(IUIContext context)
            : base(context)
        {
            InitializeComponent();

            canvasSettingsControl.CanvasColorChanged += new EventHandler(canvasSettingsControl_CanvasColorChanged);
            canvasSettingsControl.ImageSizeChanged += new EventHandler(canvasSettingsControl_ImageSizeChanged);
            canvasSettingsControl.TileModeChanged += new EventHandler<TileModeChangedEventArgs>(canvasSettingsControl_TileModeChanged);
            canvasSettingsControl.ImageOpacityChanged += new EventHandler(canvasSettingsControl_ImageOpacityChanged);
            canvasSettingsControl.ImageOffsetChanged += new EventHandler(canvasSettingsControl_ImageOffsetChanged);
            canvasSettingsControl.CanvasBackgroundImageChanged += new EventHandler(canvasSettingsControl_CanvasBackgroundImageChanged);

            // The panel takes the size the embedded control has after InitializeComponent.
            this.Size = canvasSettingsControl.Size;
        }

        void canvasSettingsControl_CanvasBackgroundImageChanged(object sender, EventArgs e)
        {
            if (!_isUpdating && IsMapDocNotNull())
            {
                Image image = canvasSettingsControl.CanvasBackgroundImage;

                if (image != null)
                {
                    NSData data = image.GetNSData();
                    var rnd = new Random();
                    // Stores the image data under a path built from a random non-negative number
                    // and the image's own extension, of the form
                    // Images/DocumentBackground<n>/ExtractedImage.<ext>.
                    NSString imagePath = "Images/DocumentBackground" + rnd.Next() + "/ExtractedImage." + image.GetExtension();

                    GetMapsDoc().PublicSetBackgroundImageDataAtFilename(data, imagePath);
                }
                else
                {
                    // Clearing the image in the control removes it from the document by passing
                    // null data and a null filename.
                    GetMapsDoc().PublicSetBackgroundImageDataAtFilename(null, null);
                }
            }
        }

        void canvasSettingsControl_ImageOffsetChanged(object sender, EventArgs e)
        {
            if (!_isUpdating && IsMapDocNotNull())
            {
                GetMapsDoc().PublicSetBackgroundImageOffset(new NSPoint(canvasSettingsControl.ImageXOffset, canvasSettingsControl.ImageYOffset));
            }
        }

        void canvasSettingsControl_ImageOpacityChanged(object sender, EventArgs e)
        {
            if (!_isUpdating && IsMapDocNotNull())
            {
                GetMapsDoc().PublicSetBackgroundImageOpacity(canvasSettingsControl.ImageOpacity);
            }
        }

        void canvasSettingsControl_TileModeChanged(object sender, TileModeChangedEventArgs e)
        {
            if (!_isUpdating && IsMapDocNotNull())
            {
                // The tile mode enum is stored in the document as its integer value, and UpdateUI
                // casts it back.
                GetMapsDoc().PublicSetBackgroundImageTileMode((int)canvasSettingsControl.TileMode);
            }
        }

        void canvasSettingsControl_ImageSizeChanged(object sender, EventArgs e)
        {
            if (!_isUpdating && IsMapDocNotNull())
            {
                GetMapsDoc().PublicSetBackgroundImageSize(new NSSize(canvasSettingsControl.ImageWidth, canvasSettingsControl.ImageHeight));
            }
        }

        void canvasSettingsControl_CanvasColorChanged(object sender, EventArgs e)
        {
            if (!_isUpdating && IsMapDocNotNull())
            {
                GetMapsDoc().PublicSetBackgroundColor(canvasSettingsControl.CanvasColor);
            }
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();

            // Refreshes first, then subscribes, so observers are registered only while a handle
            // exists; DestroyHandle removes them again.
            UpdateUI();
            HookUpEvents();
        }

        protected override void DestroyHandle()
        {
            base.DestroyHandle();
            UnHookEvents();
        }

        private void UnHookEvents()
        {
            // Must name the same six notifications as HookUpEvents; any handler left registered
            // would keep calling this panel.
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

        private void SomethingChanged(NSNotification n)
        {
            var obj = n.Object();

            // Notifications with no object, or from a document other than this panel's, are
            // ignored.
            if (obj == null ||
                obj != GetMapsDoc()) return;

            UpdateUI();
        }

        private void UpdateUI()
        {
            // Returns at once if a refresh is already running.
            if (_isUpdating) return;
            _isUpdating = true;

            try
            {
                if (IsMapDocNotNull())          
                {
                    // Set core canvas color
                    canvasSettingsControl.CanvasColor = GetMapsDoc().BackgroundColor();

                    // Set background graphic; read again only when it is another file, since a
                    // new picture resets the size boxes to its own size.
                    NSString filename = GetMapsDoc().BackgroundImageFilename();
                    if ((string)filename != _shownImageFile)
                    {
                        _shownImageFile = filename;
                        Image backgroundImage = null;
                        // No filename means no background image, so the control's image is
                        // cleared.
                        if (filename != null)
                        {
                            NSData imageData = (NSData)GetMapsDoc().ObjectForKeyInCachedData(filename);
                            // The picture comes from the document's cached data, looked up by the
                            // filename.
                            backgroundImage = imageData.GetImage();
                        }
                        canvasSettingsControl.CanvasBackgroundImage = backgroundImage;
                    }
                    // The size is set after the image, so the document's stored size replaces
                    // whatever the control took from a newly loaded picture.
                    canvasSettingsControl.ImageWidth = GetMapsDoc().BackgroundImageSize().width;
                    canvasSettingsControl.ImageHeight = GetMapsDoc().BackgroundImageSize().height;
                    canvasSettingsControl.TileMode = (TileModes)GetMapsDoc().BackgroundImageTileMode();
                    canvasSettingsControl.ImageOpacity = GetMapsDoc().BackgroundImageOpacity();
                    canvasSettingsControl.ImageXOffset = GetMapsDoc().BackgroundImageOffset().x;
                    canvasSettingsControl.ImageYOffset = GetMapsDoc().BackgroundImageOffset().y;
                }
            }
            finally
            {
                // Cleared in finally so a failing read does not leave every handler silenced.
                _isUpdating = false;
            }
        }
    }
}
