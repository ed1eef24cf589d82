using System;
using System.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Deployment.WindowsInstaller;
using System.Globalization;
using System.Security.Permissions;
using System.Windows.Forms;
using GarraTo.Setup.Client.BootstrapperExtension.Environment;
using GarraTo.IQ.Business;

namespace GarraTo.Setup.Client.BootstrapperExtension
{
	public class SetupBootstrapperApplication : BootstrapperApplication
	{
		/// <summary>
		/// Called when the bootstrapper application is ready to run.
		/// </summary>
		protected override void Run()
		{
			// The exception handlers are attached first so that failures in the detection steps
			// below are logged too.
			try
			{
				// Set the usage of exceptions
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
				// Attach an event handler to the application thread exceptions
				Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
				// Attach an event handler to the current domains exceptions
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
				// Initialize some things that the UI will need
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				this.Engine.Log(LogLevel.Verbose, "Launching custom SetupBootstrapperApplication UX");
				this.Engine.Log(LogLevel.Verbose, "Bootstrapper Version: " + AppConfig.AssemblyVersion?.ToString());

				OutlookInfo.Engine = Engine;

				// Set Outlook infos
				Engine.StringVariables["OutlookBitness"] = OutlookInfo.Current.Bitness.ToString();
				// This is "1" only for Outlook major version 14 and "0" for every other version.
				Engine.StringVariables["IsOutlook2010"] = ((OutlookInfo.Current.Version.Major == 14) ? 1 : 0).ToString();
				Engine.StringVariables["OutlookVersionString"] = string.Format("{0}.{1}", OutlookInfo.Current.Version.Major, OutlookInfo.Current.Version.Minor);

				// Set LocalDB info
				Engine.StringVariables["LocalDbInstalled"] = LocalDBInfo.Current.Installed.ToString().ToLower();

				// Set the language to match the one from the UI
				if(CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToUpper() == "DE")
				{
					Engine.StringVariables["Language"] = "DE";
				}
				else
				{
					Engine.StringVariables["Language"] = "EN";
				}

				// store the session properties into bootstrapper
				StorePropertiesToBootstrapper();

				RunSetup();
			}
			catch (Exception ex)
			{
				HandleException(ex);
				this.Engine.Quit((int)ActionResult.Failure);
			}
		}

		/// <summary>
		/// Stores additional parameters which were passed to the setup.exe within the engine.
		/// </summary>
		private void StorePropertiesToBootstrapper()
		{
			// Command-line properties are copied into the engine only for runs that show no UI.
			if (Command.Display == Display.None)
			{
				foreach (var item in Command.GetCommandLineArgs())
				{
					foreach (var availableProperty in UI.InstallDialog.MsiProperties)
					{
						if (item.StartsWith(availableProperty))
						{
							int posOf = item.IndexOf(availableProperty);
							if (posOf > -1)
							{
								// StartsWith guarantees posOf is 0, so this skips the name plus
								// one separator character. For example, "NAME=value" stores
								// "value".
								posOf += availableProperty.Length + 1;

								Engine.StringVariables[availableProperty] = item.Substring(posOf);
							}
						}
					}
				}
			}
		}

		private void RunSetup()
		{
			ActionResult returnValue = ActionResult.Success;
			try
			{
				using (var setupDialog = new UI.InstallDialog(this))
				{
					setupDialog.FadeIn = true;

					// With Display.None the dialog is still created, but never shown, and its
					// Result is read directly.
					if (this.Command.Display != Display.None)
					{
						setupDialog.ShowDialog();
						setupDialog.BringToFront();
					}

					returnValue = setupDialog.Result;
				}
			}
			catch (Exception ex)
			{
				returnValue = ActionResult.Failure;

				HandleException(ex);
			}
			finally
			{
				// Quit always runs. Its exit code is Failure when creating or showing the dialog
				// threw.
				this.Engine.Quit((int)returnValue);
			}
		}

		void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			HandleException(e.ExceptionObject as Exception);
		}

		void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			HandleException(e.Exception);
		}

		private void HandleException(Exception ex)
		{
			this.Engine.Log(LogLevel.Verbose, ex.Message + "\r\n" + ex.StackTrace);
		}
	}
}
