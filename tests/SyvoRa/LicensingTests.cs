/*
 * Checks first-run licensing for a user with no stored data. It runs the licensing code in a
 * separate Mono process whose HOME is a fresh temporary folder. RunChild builds a small launcher
 * executable with mcs when it is absent; the launcher reflects back into Child. RunChild then runs
 * it and splits its single output line into fields. The test runs the child twice against the same
 * folder, so the second run sees whatever the first one stored.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MineTro.GUI;
using SyvoRa.Licensing;
using Xunit;

namespace Tests.App
{
    public class LicensingTests
    {
        // Runs in a child process whose HOME is a new folder, so its registry starts empty.
        public static int Child(string[] a)
        {
            LicenseInfo info = LicenseUtil.LicenseInfo;
            // Seven fields are printed space-separated in a fixed order: trial start ticks, trial
            // day, mode, licensed flag, blacklist flag, the SetLicenseKey result, and whether the
            // stored serial is empty. The test reads them by position.
            Console.WriteLine(string.Join(" ", CurrentUserRegistryData.Read().TrialStart.Ticks, info.TrialDayUsed, LicenseUtil.LicenseMode,
                NMRuntime.AppLicensed, LicenseUtil.IsLicenseBlacklisted(info), LicenseUtil.SetLicenseKey("00000-gzzzz-88888-zzzzz-ffsss", "Tester"),
                CurrentUserRegistryData.Read().SerialKey == ""));
            return 0;
        }

        static string[] RunChild(string home)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory, exe = Path.Combine(dir, "LicensingChild.exe");
            if (!File.Exists(exe))
            {
                // The launcher's Main finds this class by its assembly-qualified name, invokes the
                // public static Child with its arguments, and returns Child's int as the exit
                // code. It is only compiled when the exe is missing, so an existing one is reused
                // as is.
                File.WriteAllText(exe + ".cs", "class Child { static int Main(string[] a) { return (int)System.Type.GetType(\""
                    + typeof(LicensingTests).AssemblyQualifiedName + "\").GetMethod(\"Child\").Invoke(null, new object[] { a }); } }");
                using (Process mcs = Process.Start(new ProcessStartInfo("mcs", "-nologo -out:LicensingChild.exe LicensingChild.exe.cs") { WorkingDirectory = dir, UseShellExecute = false }))
                    Assert.True(mcs.WaitForExit(60000) && mcs.ExitCode == 0);
            }
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = dir };
            info.EnvironmentVariables["HOME"] = home;
            using (Process p = Process.Start(info))
            {
                // Output is read to the end before waiting, so a full pipe cannot stall the child.
                // The captured text becomes the assertion message when the exit check fails.
                string line = p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(30000) && p.ExitCode == 0, line);
                return line.Trim().Split(' ');
            }
        }

        [Fact]
        public void FreshUserGetsOneTrialRecordAndSerialsAreRefused()
        {
            string home = Path.Combine(Path.GetTempPath(), "syvora-licence-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            try
            {
                string[] first = RunChild(home), second = RunChild(home);
                // Trial day 0, nothing licensed before QueryLicence, not blacklisted, the key refused and not stored.
                Assert.Equal(new[] { "0", "Unknow", "False", "False", "False", "True" }, first.Skip(1));
                // The ticks are parsed back into a DateTime and must fall within the last five
                // minutes of local time.
                Assert.InRange(new DateTime(long.Parse(first[0])), DateTime.Now.AddMinutes(-5), DateTime.Now);
                // The next start finds the same trial record instead of starting a new trial.
                Assert.Equal(first[0], second[0]);
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }
    }
}
