/*
 * Lists the installer's wizard pages: license, maintenance, progress and completion for install,
 * uninstall and repair, plus an error page.
 */
namespace GarraTo.Setup.Client.BootstrapperExtension.UI
{
    /// <summary>
    /// Pages in the Installer
    /// </summary>
    public enum WizardPage
    {
        InstallLicense,
        Maintenance,
        InstallProgress,
        InstallComplete,
        UnistallProgress,
        UninstallComplete,
        RepairProgress,
        RepairComplete,
        InstallError,
    }
}
