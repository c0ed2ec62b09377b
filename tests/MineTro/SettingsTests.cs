/*
 * Checks that preferences survive a restart. The test changes the language, image folders, snap
 * lines and a key binding, then nulls the cached static settings by reflection so that the next
 * read loads them from the store. A handler on SelectedLanguageChanged records the announced
 * value, and the test restores the language in finally.
 */
using System.Reflection;
using MineTro.GUI;
using MineTro.GUI.WindowSettings;
using Xunit;

namespace Tests.MineTro
{
    public class SettingsTests
    {
        // A restart is the settings read anew: the cached copy is dropped.
        static void Restart(System.Type t, string field)
        {
            // Reflection on a private static field by name; this breaks if the field is renamed.
            t.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void PreferencesSurviveRestart()
        {
            string old = Common.SelectedLanguage;
            string announced = null;
            System.EventHandler<GenericEventArgs<string>> h = (s, e) => announced = e.Value;
            Common.SelectedLanguageChanged += h;
            try
            {
                // Picks a language different from the current one, so the setter has a real change
                // to announce.
                Common.SelectedLanguage = old == "fr" ? "de" : "fr";
                Common.ImageDirectories = new[] { "/tmp/a", "/tmp/b" };
                NMRuntime.SnapLines = !NMRuntime.SnapLines;
                bool snap = NMRuntime.SnapLines;
                KeyController.Shared.AddBranchKey = System.Windows.Forms.Keys.Tab | System.Windows.Forms.Keys.Shift;
                Restart(typeof(Common), "settings");
                Restart(typeof(KeyController), "shared");
                // The reloaded language must equal the value the change event carried.
                Assert.Equal(announced, Common.SelectedLanguage);
                Assert.Equal(new[] { "/tmp/a", "/tmp/b" }, Common.ImageDirectories);
                Assert.Equal(snap, NMRuntime.SnapLines);
                Assert.Equal(System.Windows.Forms.Keys.Tab | System.Windows.Forms.Keys.Shift, KeyController.Shared.AddBranchKey);
            }
            finally
            {
                Common.SelectedLanguageChanged -= h;
                Common.SelectedLanguage = old;
            }
        }
    }
}
