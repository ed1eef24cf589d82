using System.Reflection;
using Microsoft.Tools.WindowsInstallerXml;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using GarraTo.Setup.Client.BootstrapperExtension;

[assembly: AssemblyTitle("GarraTo.Setup.Client.BootstrapperExtension")]
[assembly: AssemblyProduct("GarraTo")]
[assembly: AssemblyCompany("PrineNex")]
[assembly: AssemblyVersion("11.9.0.0")]
[assembly: AssemblyFileVersion("11.9.0.0")]

// burn's managed host creates the bootstrapper application named here; candle and light load the
// WiX extension named here when the assembly is given with -ext.
[assembly: BootstrapperApplication(typeof(SetupBootstrapperApplication))]
[assembly: AssemblyDefaultWixExtension(typeof(SetupWixExtension))]
