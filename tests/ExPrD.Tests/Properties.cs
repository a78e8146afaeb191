using System;
using System.Runtime.CompilerServices;
using Xunit;

// WinForms controls and the program's static settings are shared: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's module initializer attribute, which .NET Framework 4.8 lacks.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace ExPrD.Tests
{
    internal static class TestSetup
    {
        /// <summary>
        /// Before any test, the program's folder is set as its start sets it (ExPrintInterface.setAppDir),
        /// so the settings database is the one shipped beside the program.
        /// </summary>
        [ModuleInitializer]
        internal static void SetAppDir()
        {
            ExPrint.ExPrintInterface.setAppDir(AppDomain.CurrentDomain.BaseDirectory);
        }
    }
}
