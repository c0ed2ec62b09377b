using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using NSharedMemory.SharedMemory;
using NSharedMemory.Utils;
using Xunit;

namespace Tests.SharedMemory
{
    /// <summary>
    /// Jobs between two real processes: the other one is a Mono child running ChildProgram.
    /// </summary>
    public class SharedMemoryTests
    {
        [Fact]
        public void SecondStartHandsItsCommandToTheFirstWhichCanEnd()
        {
            const string name = "syvora-tests-singleapp";
            using (Child first = new Child("first", name))
            {
                Assert.Equal("first", first.Line());
                using (Child second = new Child("send", name, "open /x/doc1"))
                {
                    Assert.Equal("AlreadyExistException", second.Line());
                }
                Assert.Equal("open /x/doc1", first.Line());
                first.Kill();
            }
            // After a kill, and after a normal end with a listener running, a new start is first.
            using (SingleApp app = SingleApp.ByName(name))
            {
                app.StartListen();
            }
            using (Child again = new Child("first", name))
            {
                Assert.Equal("first", again.Line());
                Assert.Equal(0, again.End());
            }
            // Named by file, two different applications are each the first.
            string dir = AppDomain.CurrentDomain.BaseDirectory, other = Path.Combine(dir, "SharedMemoryOther.exe");
            File.Copy(Path.Combine(dir, "SharedMemoryChild.exe"), other, true);
            using (Child byFile = new Child("first", "ByFile"))
            using (Child otherByFile = new Child(other, new[] { "first", "ByFile" }))
            {
                Assert.Equal("first", byFile.Line());
                Assert.Equal("first", otherByFile.Line());
            }
        }

        [Fact]
        public void StreamCarriesBytesBetweenProcessesUntilItsEnd()
        {
            const string name = "syvora-tests-stream";
            using (Child writer = new Child("write", name))
            {
                Assert.Equal("ready", writer.Line());
                using (SharedMemoryStream stream = new SharedMemoryStream(name))
                {
                    stream.WriteByte(1);
                    byte[] got = new byte[ChildProgram.Data.Length];
                    Task<int> read = Task.Run(() =>
                    {
                        int n = 0, r;
                        while (n < got.Length && (r = stream.Read(got, n, got.Length - n)) > 0) n += r;
                        return n;
                    });
                    Assert.True(read.Wait(20000));
                    Assert.Equal(ChildProgram.Data, got);
                    Assert.Equal(0, writer.End());
                    Assert.Equal(0, stream.Read(got, 0, 1));
                    // A write after the end fails for its caller.
                    Assert.Throws<IOException>(() => stream.EndWrite(stream.BeginWrite(got, 0, 1, null, null)));
                }
            }
        }

        /// <summary>
        /// A child process that runs ChildProgram through a one-line entry built by mcs beside the
        /// tests; it is killed if still running when disposed.
        /// </summary>
        sealed class Child : IDisposable
        {
            static readonly Lazy<string> exe = new Lazy<string>(() =>
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory, src = Path.Combine(dir, "SharedMemoryChild.cs");
                File.WriteAllText(src, "class Child { static int Main(string[] a) { return (int)System.Type.GetType(\""
                    + typeof(ChildProgram).AssemblyQualifiedName + "\").GetMethod(\"Main\").Invoke(null, new object[] { a }); } }");
                using (Process mcs = Process.Start(new ProcessStartInfo("mcs", "-nologo -out:SharedMemoryChild.exe SharedMemoryChild.cs")
                    { WorkingDirectory = dir, UseShellExecute = false }))
                {
                    Assert.True(mcs.WaitForExit(60000) && mcs.ExitCode == 0);
                }
                return Path.Combine(dir, "SharedMemoryChild.exe");
            });
            readonly Process process;

            public Child(params string[] args) : this(exe.Value, args)
            {
            }

            public Child(string program, string[] args)
            {
                ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + program + "\" \"" + string.Join("\" \"", args) + "\"");
                info.UseShellExecute = false;
                info.RedirectStandardInput = info.RedirectStandardOutput = true;
                info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                process = Process.Start(info);
            }

            public string Line()
            {
                Task<string> line = process.StandardOutput.ReadLineAsync();
                Assert.True(line.Wait(20000), "the child did not answer");
                return line.Result;
            }

            /// <summary>Closes the child's input, which ends it normally; gives its exit code.</summary>
            public int End()
            {
                process.StandardInput.Close();
                Assert.True(process.WaitForExit(20000), "the child did not end");
                return process.ExitCode;
            }

            public void Kill()
            {
                process.Kill();
                process.WaitForExit();
            }

            public void Dispose()
            {
                // A child may end on its own between the check and the kill.
                try { if (!process.HasExited) Kill(); } catch (InvalidOperationException) { }
                process.Dispose();
            }
        }
    }

    /// <summary>
    /// The other process of SharedMemoryTests. Modes: "first" NAME (the first instance, named by file
    /// when NAME is "ByFile", printing each command it is handed, ending when its input ends),
    /// "send" NAME COMMAND (a second start), "write" NAME (creates a stream, waits for one byte,
    /// writes Data and closes).
    /// </summary>
    public static class ChildProgram
    {
        public static readonly byte[] Data = new byte[10000];

        static ChildProgram()
        {
            for (int i = 0; i < Data.Length; i++) Data[i] = (byte)(i * 7 % 251);
        }

        public static int Main(string[] args)
        {
            switch (args[0])
            {
                case "first":
                    SingleApp app = args[1] == "ByFile" ? SingleApp.ByFile() : SingleApp.ByName(args[1]);
                    app.RemoteCommand += Console.WriteLine;
                    app.StartListen();
                    Console.WriteLine("first");
                    Console.ReadLine();
                    app.Dispose();
                    System.Threading.Thread.Sleep(300); // time for a listener left running to fail
                    return 0;
                case "send":
                    try
                    {
                        SingleApp.ByName(args[1], args[2]).Dispose();
                        Console.WriteLine("first");
                    }
                    catch (AlreadyExistException)
                    {
                        Console.WriteLine("AlreadyExistException");
                    }
                    return 0;
                default:
                    SharedMemoryStream stream = new SharedMemoryStream(args[1], Segment.PageSize);
                    Console.WriteLine("ready");
                    stream.ReadByte();
                    stream.Write(Data, 0, Data.Length);
                    stream.Close();
                    return 0;
            }
        }
    }
}
