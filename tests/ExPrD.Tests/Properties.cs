using System.Runtime.CompilerServices;
using Xunit;

// WinForms controls and the program's static settings are shared: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
