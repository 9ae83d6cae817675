using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("XrayJornal")]
[assembly: AssemblyProduct("XrayJornal")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblyInformationalVersion("1.0.0")]
[assembly: InternalsVisibleTo("XrayJornal.Tests")]
