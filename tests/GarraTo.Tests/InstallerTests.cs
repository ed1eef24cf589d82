/*
 * Drives the setup bootstrapper end to end. Each run creates a fresh AppDomain and loads HostRun
 * into it by name. HostRun seeds registry values, starts the engine, and plays a user on a
 * background thread that clicks named wizard controls in order. The engine's exit code, variables
 * and log come back in a serializable RunResult, from which the tests read the wizard pages shown.
 * After each run the domain is unloaded and the per-run registry folder is deleted, even when the
 * run fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GarraTo.Setup.Client.BootstrapperExtension.UI;
using GarraTo.Setup.Client.BootstrapperExtension.Wix;
using Xunit;

namespace GarraTo.Tests
{
    /// <summary>
    /// The bootstrapper application under the burn stand-in (stubs/BurnHost). Each run gets its own
    /// AppDomain configured from BurnHost.exe.config, as burn's managed host does, and its own Mono
    /// registry folder. Needs an X display (Xvfb).
    /// </summary>
    public class InstallerTests
    {
        /// <summary>
        /// The result crosses the AppDomain boundary, so it must be serializable. Every field is
        /// filled before it is returned and copied back by value.
        /// </summary>
        [Serializable]
        public class RunResult
        {
            public int ExitCode;
            public Dictionary<string, string> Variables;
            public List<string> Pages;
            /// <summary>
            /// Holds the whole engine log. Pages is derived from it by picking the page-change
            /// lines.
            /// </summary>
            public List<string> Log;
        }

        /// <summary>
        /// Runs the host in the AppDomain; a second thread plays the user: it waits for each named
        /// control of the wizard to be visible and enabled, then ticks it or clicks it.
        /// </summary>
        public class HostRun : MarshalByRefObject
        {
            public RunResult Run(string registryFolder, string[] registryValues, string[] args, string[] clicks)
            {
                // The registry path is set before any registry call below, so that the seeded
                // values and everything the engine reads use the per-run folder.
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registryFolder);
                // Each entry is "key|name|value" under HKEY_LOCAL_MACHINE.
                foreach (var entry in registryValues.Select(v => v.Split('|')))
                    using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(entry[0]))
                        key.SetValue(entry[1], entry[2]);

                string commandLine;
                // Parse splits the arguments into the engine options and the command line that is
                // passed on to Run.
                var engine = new BurnHost.BurnEngine(BurnHost.Program.Parse(args, out commandLine));
                // The thread is a background thread so that a click that never happens cannot keep
                // the process alive once the engine returns.
                var user = new Thread(() => Play(clicks)) { IsBackground = true };
                user.Start();
                // Run blocks until the bootstrapper finishes, while the user thread clicks in
                // parallel.
                int exitCode = engine.Run(commandLine);

                return new RunResult
                {
                    ExitCode = exitCode,
                    Variables = new Dictionary<string, string>(engine.Variables),
                    Log = engine.LogLines.ToList(),
                    Pages = engine.LogLines.Where(l => l.Contains("InstallDialog: page ")).Select(l => l.Substring(l.LastIndexOf(' ') + 1)).ToList(),
                };
            }

            /// <summary>
            /// Handles names strictly in order. Each name gets up to 300 polls of 50 ms, about 15
            /// seconds. A name that never becomes usable is silently skipped, and the next name is
            /// tried.
            /// </summary>
            private static void Play(string[] clicks)
            {
                foreach (var name in clicks)
                {
                    for (int i = 0; i < 300; i++)
                    {
                        Thread.Sleep(50);
                        var dialog = Application.OpenForms.OfType<InstallDialog>().FirstOrDefault();
                        // The dialog may not exist yet, or may have no window handle, while the
                        // engine is still starting up. Invoke needs a handle.
                        if (dialog == null || !dialog.IsHandleCreated)
                            continue;

                        // Controls are found and changed on the dialog's own UI thread through
                        // Invoke. The lambda reports whether the click or tick happened.
                        bool done = (bool)dialog.Invoke((Func<bool>)(() =>
                        {
                            var control = dialog.Controls.Find(name, true).FirstOrDefault();
                            // A hidden or disabled control counts as not ready yet, so the loop
                            // retries instead of clicking too early.
                            if (control == null || !control.Visible || !control.Enabled)
                                return false;
                            // A check box is ticked, never toggled. Any other control is cast to
                            // Button, so each name must refer to one of these two types.
                            if (control is CheckBox)
                                ((CheckBox)control).Checked = true;
                            else
                                ((Button)control).PerformClick();
                            return true;
                        }));
                        if (done)
                            break;
                    }
                }
            }
        }

        private static RunResult Run(string[] args, string[] clicks = null, string[] registryValues = null)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // Only the folder name is made here. The cleanup below deletes the folder only if
            // something created it.
            string registry = Path.Combine(Path.GetTempPath(), "garrato-registry-" + Guid.NewGuid().ToString("N"));
            // The new domain gets BurnHost.exe.config as its configuration file, so the host's
            // settings apply inside it.
            var setup = new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = Path.Combine(bin, "BurnHost.exe.config") };
            var domain = AppDomain.CreateDomain("burn", null, setup);
            try
            {
                var run = (HostRun)domain.CreateInstanceAndUnwrap(typeof(HostRun).Assembly.FullName, typeof(HostRun).FullName);
                // Absent clicks or registry values become empty arrays, so HostRun can loop over
                // them without null checks.
                return run.Run(registry, registryValues ?? new string[0], args, clicks ?? new string[0]);
            }
            finally
            {
                // Unloading first ends the domain before its registry folder is removed.
                AppDomain.Unload(domain);
                if (Directory.Exists(registry))
                    Directory.Delete(registry, true);
            }
        }

        [Fact]
        public void WizardWalksFromLicenceToComplete()
        {
            // A delay of 0 lets the apply step finish without waiting. The three clicks accept the
            // licence, install and close.
            var result = Run(new[] { "-burnhost.delay=0" }, new[] { "acceptCheckBox", "installButton", "finishButton" });

            Assert.Equal(0, result.ExitCode);
            Assert.Equal(new[] { "InstallLicense", "InstallProgress", "InstallComplete" }, result.Pages);
        }

        [Fact]
        public void CancelOnLicencePageExits1602()
        {
            var result = Run(new[] { "-burnhost.delay=0" }, new[] { "cancelButton" });

            Assert.Equal(1602, result.ExitCode);
            // No "Apply begin" line means cancelling on the first page never starts the apply.
            Assert.DoesNotContain(result.Log, l => l.StartsWith("Apply begin"));
        }

        [Fact]
        public void CancelDuringProgressStopsApplyAndExits1602()
        {
            // A 200 ms delay keeps the progress page open long enough for the third click, cancel,
            // to land during the apply.
            var result = Run(new[] { "-burnhost.delay=200" }, new[] { "acceptCheckBox", "installButton", "cancelButton" });

            Assert.Equal(1602, result.ExitCode);
            Assert.Contains("Apply complete, result: 0x80070642", result.Log);
        }

        [Fact]
        public void FailedApplyShowsErrorPageAndExits1603()
        {
            // The applyfailure option makes the apply return that code. The run must then finish
            // on the error page and exit with 1603.
            var result = Run(new[] { "-burnhost.delay=0", "-burnhost.applyfailure=0x80070643" }, new[] { "acceptCheckBox", "installButton", "finishButton" });

            Assert.Equal(1603, result.ExitCode);
            Assert.Equal("InstallError", result.Pages.Last());
        }

        [Theory]
        [InlineData("repairButton", "RepairProgress", "RepairComplete", "execute: Repair")]
        [InlineData("uninstallButton", "UnistallProgress", "UninstallComplete", "execute: Uninstall")]
        public void InstalledBundleOpensOnMaintenance(string button, string progressPage, string completePage, string planned)
        {
            // The installed flag makes the engine start in maintenance mode, so the first page is
            // Maintenance instead of the licence.
            var result = Run(new[] { "-burnhost.delay=0", "-burnhost.installed" }, new[] { button, "finishButton" });

            Assert.Equal(0, result.ExitCode);
            Assert.Equal(new[] { "Maintenance", progressPage, completePage }, result.Pages);
            // Exactly three "Planned package" lines must end with the chosen action.
            Assert.Equal(3, result.Log.Count(l => l.StartsWith("Planned package") && l.EndsWith(planned)));
        }

        [Fact]
        public void SilentInstallStoresPropertiesAndExits0()
        {
            // /quiet runs with no wizard pages at all. A NAME=value argument ends up as an engine
            // variable.
            var result = Run(new[] { "/quiet", "INSTALLFOLDER=x", "-burnhost.delay=0" });

            Assert.Equal(0, result.ExitCode);
            Assert.Equal("x", result.Variables["INSTALLFOLDER"]);
            Assert.Empty(result.Pages);
            // Exactly three packages must report executing with result 0x0.
            Assert.Equal(3, result.Log.Count(l => l.StartsWith("Executed package") && l.EndsWith("result: 0x0")));
        }

        [Fact]
        public void SilentFailedApplyExits1603_PassiveClosesItself()
        {
            Assert.Equal(1603, Run(new[] { "/quiet", "-burnhost.delay=0", "-burnhost.applyfailure=0x80070643" }).ExitCode);

            // /passive needs no clicks. It shows only the progress page and closes by itself.
            var passive = Run(new[] { "/passive", "-burnhost.delay=0" });
            Assert.Equal(0, passive.ExitCode);
            Assert.Equal(new[] { "InstallProgress" }, passive.Pages);
        }

        [Fact]
        public void EnvironmentDetectionFromRegistry()
        {
            // Each registry entry is "key|name|value". Both a 14.0 and a 16.0 Outlook key are
            // seeded, and the 16.0 x64 one is expected to win.
            var result = Run(new[] { "/quiet", "-burnhost.delay=0" }, registryValues: new[]
            {
                @"SOFTWARE\Microsoft\Office\14.0\Outlook|Bitness|x86",
                @"SOFTWARE\Microsoft\Office\16.0\Outlook|Bitness|x64",
                @"SOFTWARE\Microsoft\Microsoft SQL Server\MSSQL13E.LOCALDB\MSSQLServer\CurrentVersion|CurrentVersion|13.1.4001.0",
            });

            Assert.Equal("x64", result.Variables["OutlookBitness"]);
            Assert.Equal("16.0", result.Variables["OutlookVersionString"]);
            // The IsOutlook2010 value is "0" because the chosen version is 16.0 rather than 14.0.
            Assert.Equal("0", result.Variables["IsOutlook2010"]);
            Assert.Equal("true", result.Variables["LocalDbInstalled"]);
            Assert.DoesNotContain(result.Log, l => l.Contains("Exception"));

            // A run with no registry values gives the detection defaults: x86, version 12.0 and no
            // LocalDB.
            var empty = Run(new[] { "/quiet", "-burnhost.delay=0" });
            Assert.Equal("x86", empty.Variables["OutlookBitness"]);
            Assert.Equal("12.0", empty.Variables["OutlookVersionString"]);
            Assert.Equal("false", empty.Variables["LocalDbInstalled"]);
        }

        [Fact]
        public void UnknownPackageIdShowsTheId()
        {
            // The metadata file is read from the test output folder under its default name.
            var metaData = new InstallerMetaData(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, InstallerMetaData.DEFAULTFILENAME)));

            Assert.Equal("GarraTo Client", metaData.Data.Name);
            Assert.Equal("Microsoft SQL Server LocalDB", metaData.FindPackageName("SqlLocalDB"));
            Assert.Null(metaData.FindPackage("NoSuchPackage"));
            // FindPackage returns null for an unknown id, but FindPackageName falls back to
            // returning the id itself.
            Assert.Equal("NoSuchPackage", metaData.FindPackageName("NoSuchPackage"));
        }
    }
}
