/*
 * Reaches the internal resource classes of the assembly that holds SyvoRa.Preference.FontDisplay
 * by reflection and checks that every static non-public string or bitmap property returns a value.
 * A missing class name makes GetType throw and fails the test. It then formats selected message
 * strings with marker arguments, each key paired with the number of arguments the code passes it.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Tests.Resources
{
    public class ResourceTests
    {
        // The strongly typed classes are internal, so their own accessors are reached by reflection.
        [Fact]
        public void StronglyTypedClassesReturnEveryKeyAndFormatStringsTakeTheirArguments()
        {
            Assembly asm = typeof(SyvoRa.Preference.FontDisplay).Assembly;
            foreach (string cls in new[] { "SyvoRa.MsgStr", "SyvoRa.UIImages", "SyvoRa.Toolbar", "SyvoRa.MenuPic16x16",
                                           "SyvoRa.Properties.Resources", "SyvoRa.Licensing.LicenseResources" })
                foreach (PropertyInfo p in asm.GetType(cls, true).GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                             .Where(p => p.PropertyType == typeof(string) || p.PropertyType == typeof(Bitmap)))
                    Assert.True(p.GetValue(null) != null, cls + "." + p.Name);

            // Keys the code passes to string.Format, with the number of arguments it passes.
            var formats = new[] { ("visitDistributor", 1), ("fenroTixErrorVisitDistributorX", 1), ("XXDayLeft", 1),
                ("NetworkLicenseForXXPeople", 1), ("SaveFileSuccessDetail", 1), ("Autosave_success", 1),
                ("WouldYouLikeSaveFile", 1), ("NumMatchesFormat", 1), ("OpenImageFileDialogFilter", 1),
                ("AutosaveFileFailed", 2), ("SaveFileFailedDetail", 2), ("DefectReportTemplate", 2), ("FeedbackTemplate", 2) };
            System.Type msgStr = asm.GetType("SyvoRa.MsgStr", true);
            foreach (var (key, count) in formats)
            {
                string format = (string)msgStr.GetProperty(key, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                // Each argument is a distinct marker such as "<arg0>". A format that omits an
                // index leaves its marker out of the text, and a placeholder past the count makes
                // string.Format throw.
                object[] args = Enumerable.Range(0, count).Select(i => (object)("<arg" + i + ">")).ToArray();
                string text = string.Format(format, args);
                Assert.All(args, a => Assert.Contains((string)a, text));
            }
        }
    }
}
