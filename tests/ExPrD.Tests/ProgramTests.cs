using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace ExPrD.Tests
{
    /// <summary>
    /// The program's start, run through its own Main as a command line runs it.
    /// </summary>
    public class ProgramTests
    {
        private static int run(params string[] args)
        {
            MethodInfo main = typeof(ExPrD.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            using (new DialogCloser())
                return (int)main.Invoke(null, new object[] { args });
        }

        /// <summary>
        /// A fresh install, registered by the program itself: it runs as the demo.
        /// </summary>
        private static string registered()
        {
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(Settings.programSubkeyName64, false);
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(Settings.programSubkeyName32, false);
            Assert.Equal(0, run("--register"));
            return Path.Combine(Path.GetTempPath(), "exprd-program-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void BadOptionIsReportedWithTheUsage()
        {
            TextWriter saved = Console.Error;
            StringWriter err = new StringWriter();
            Console.SetError(err);
            try
            {
                Assert.Equal(2, run("--export=doc"));
                Assert.Equal(2, run("--papersize=A4"));
                Assert.Equal(2, run("--bogus"));
            }
            finally { Console.SetError(saved); }
            Assert.Contains("--export does not take 'doc'", err.ToString());
            Assert.Contains("--papersize takes NAME,WIDTH,HEIGHT", err.ToString());
            Assert.Contains("unknown option --bogus", err.ToString());
            Assert.Contains("usage:", err.ToString());
        }

        [Fact]
        public void MaintenanceOptionExportsTheUsersLog()
        {
            string output = registered() + ".csv";
            Assert.Equal(0, run("--export-users-log=" + output));
            string[] lines = File.ReadAllLines(output);
            // A demo install has no licence in the database, so the header row comes first.
            Assert.StartsWith("UserId,Username,Hostname,", lines[0]);
            File.Delete(output);
        }
    }
}
