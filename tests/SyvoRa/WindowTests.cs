/*
 * Exercises a document window through its public calls: registration in Program's form list,
 * entering and leaving fullscreen, and quitting. It also covers the map view settings panel's
 * handling of an option that a map can either set itself or inherit from the document. Private
 * checkbox fields of the panel are reached by reflection through Field.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MineTro.Datas;
using SyvoRa;
using SyvoRa.Panels;
using Xunit;

namespace Tests.App
{
    public class WindowTests
    {
        static T Field<T>(object o, string name)
        {
            // Looks up a non-public instance field by exact name. If no such field exists,
            // GetField returns null and the GetValue call throws.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void WindowRegistersOnceTogglesFullscreenAndQuitClosesIt()
        {
            DocumentForm form = new DocumentForm();
            form.NewDocument();
            Program.Register(form);
            form.Show();
            Assert.Equal(1, Program.GetForms().Count(f => f == form));

            Rectangle bounds = form.Bounds;
            int changes = 0;
            form.FullscreenModeChanged += delegate { changes++; };
            form.FullscreenMode = true;
            // Fullscreen must cover the bounds of the screen the form is on, and leaving it must
            // restore the exact earlier bounds. Each switch raises FullscreenModeChanged once,
            // which gives the count of two.
            Assert.Equal(Screen.FromControl(form).Bounds, form.Bounds);
            form.FullscreenMode = false;
            Assert.Equal(bounds, form.Bounds);
            Assert.Equal(2, changes);

            // An unchanged document closes without asking.
            Program.Quit();
            Assert.True(form.IsDisposed);
            Assert.DoesNotContain(form, Program.GetForms());
        }

        [Fact]
        public void MapViewSettingsSetAndInheritAnOption()
        {
            using (DocumentForm form = new DocumentForm())
            {
                form.NewDocument();
                NMMap map = form.GetCurrentMap();
                MapViewSettingsPanel panel = new MapViewSettingsPanel(form);
                panel.CreateControl();
                CheckBox shown = Field<CheckBox>(panel, "checkBoxScreenwriterIndicators");
                CheckBox inherit = Field<CheckBox>(panel, "checkBoxUseDocumentSettingScreenwriterTextIndicators");
                Assert.True(inherit.Checked);

                // Switching the option on and then off is an explicit choice for this map.
                // Afterwards the map hides the indicators and the inherit box is cleared.
                shown.Checked = true;
                shown.Checked = false;
                Assert.True(map.HideSWTextIndicators());
                Assert.False(inherit.Checked);

                inherit.Checked = true;
                // The raw value from HideSWTextIndicators is cast to DisplayOptions; once
                // inheriting is checked again, it must be Inherit.
                Assert.Equal(DisplayOptions.Inherit, (DisplayOptions)map.HideSWTextIndicators());
                panel.Dispose();
            }
        }
    }
}
