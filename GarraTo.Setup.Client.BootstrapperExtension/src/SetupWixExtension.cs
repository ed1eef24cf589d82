/*
 * Hands WiX the custom preprocessor through this extension's PreprocessorExtension property,
 * creating it on first access and returning that same instance afterwards.
 */
using Microsoft.Tools.WindowsInstallerXml;


namespace GarraTo.Setup.Client.BootstrapperExtension
{
	public class SetupWixExtension : WixExtension
	{
		private PreprocessorExtension _preprocessorExtension;

		public override PreprocessorExtension PreprocessorExtension
		{
			get { return _preprocessorExtension ?? (_preprocessorExtension = new CustomPreprocessorExtension()); }
		}
	}
}
