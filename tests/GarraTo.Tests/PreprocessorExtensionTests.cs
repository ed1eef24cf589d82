/*
 * Checks the WiX preprocessor extension's "garrato" functions. A known Outlook year or a LocalDB
 * major version becomes the matching registry key path. An unknown year leaves the version segment
 * empty, and an unknown function or prefix returns an empty string.
 */
using GarraTo.Setup.Client.BootstrapperExtension;
using Xunit;

namespace GarraTo.Tests
{
    public class PreprocessorExtensionTests
    {
        /// <summary>
        /// The extension is taken from SetupWixExtension, which shows that the WiX extension
        /// exposes this preprocessor.
        /// </summary>
        private readonly CustomPreprocessorExtension _extension =
            (CustomPreprocessorExtension)new SetupWixExtension().PreprocessorExtension;

        [Fact]
        public void GarratoFunctionsGiveRegistryKeys()
        {
            Assert.Equal(new[] { "garrato" }, _extension.Prefixes);
            // The year 2016 maps to the Office version folder 16.0.
            Assert.Equal(@"SOFTWARE\Microsoft\Office\16.0\Outlook", _extension.EvaluateFunction("garrato", "GetOutlookRegistryKey", new[] { "2016" }));
            Assert.Equal(@"SOFTWARE\Microsoft\Microsoft SQL Server\MSSQL13E.LOCALDB\MSSQLServer\CurrentVersion",
                _extension.EvaluateFunction("garrato", "GetSQLServerLocalDbRegistryKey", new[] { "13" }));
        }

        [Fact]
        public void UnknownYearFunctionOrPrefixFallBack()
        {
            // An unmapped year leaves an empty version, which produces the double backslash inside
            // the path.
            Assert.Equal(@"SOFTWARE\Microsoft\Office\\Outlook", _extension.EvaluateFunction("garrato", "GetOutlookRegistryKey", new[] { "1999" }));
            Assert.Equal("", _extension.EvaluateFunction("garrato", "NoSuchFunction", new[] { "2016" }));
            Assert.Equal("", _extension.EvaluateFunction("other", "GetOutlookRegistryKey", new[] { "2016" }));
        }
    }
}
