using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// xunit may run the assemblies from a shadow copy, where Mono looks for the native stand-ins
    /// (lib*.so, built beside the tests) in vain: this copies them beside the copied assembly.
    /// </summary>
    static class NativeStandIns
    {
        static readonly object gate = new object();

        public static void Beside(Type type)
        {
            string from = AppDomain.CurrentDomain.BaseDirectory, to = Path.GetDirectoryName(type.Assembly.Location);
            lock (gate)
            {
                foreach (string lib in Directory.GetFiles(from, "lib*.so"))
                {
                    string target = Path.Combine(to, Path.GetFileName(lib));
                    if (!File.Exists(target)) File.Copy(lib, target);
                }
            }
        }
    }
}
