using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("ExPrD")]
[assembly: AssemblyProduct("ExPrD")]
[assembly: AssemblyVersion("1.7.0.0")]
[assembly: InternalsVisibleTo("ExPrD.Tests")]
