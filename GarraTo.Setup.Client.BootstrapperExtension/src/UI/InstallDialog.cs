/*
 * A WinForms wizard that drives the bundle engine from detect through plan and apply to a final
 * page, and that can also run the same steps with no window. The engine's events, subscribed in
 * the constructor, carry control along: detect decides whether the bundle is present, a page or
 * the command line chooses the action, plan leads to apply, and progress, error and apply-complete
 * events update shared fields and pages. The fields _applying, _cancelRequested and _errorMessage
 * are read and written from both the engine's thread and the UI thread. The _applyDone event
 * connects the end of apply back to a silent constructor that is still blocked.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using GarraTo.IQ.Business;
using GarraTo.Setup.Client.BootstrapperExtension.Wix;

namespace GarraTo.Setup.Client.BootstrapperExtension.UI
{
	/// <summary>
	/// Install wizard of the bundle. It drives the engine (detect, plan, apply) and shows one
	/// WizardPage at a time. The engine raises its events on its own thread; every change of the
	/// controls is marshalled to the UI thread.
	/// </summary>
	public class InstallDialog : Form
	{
		/// <summary>
		/// Property names a silent run takes from the command line as NAME=value and stores as
		/// engine variables; none is a prefix of another.
		/// </summary>
		public static readonly string[] MsiProperties =
		{
			"INSTALLFOLDER",
			"Language",
			"OutlookBitness",
			"OutlookVersionString",
			"IsOutlook2010",
			"LocalDbInstalled",
		};

		/// <summary>
		/// HRESULT_FROM_WIN32(ERROR_INSTALL_USEREXIT): the status of an apply the user cancelled.
		/// </summary>
		private const int UserExitStatus = unchecked((int)0x80070642);

		private static readonly Color AccentColor = Color.FromArgb(0, 102, 153);

		private readonly BootstrapperApplication _application;
		private readonly Display _display;
		private readonly InstallerMetaData _metaData;
		private readonly string _language;
		/// <summary>
		/// Set once apply or a failure is finished; a silent run waits on it in the constructor.
		/// </summary>
		private readonly ManualResetEvent _applyDone = new ManualResetEvent(false);

		/// <summary>
		/// True when detect reports the bundle itself or any package as present; this picks the
		/// maintenance page over the licence page.
		/// </summary>
		private bool _bundleInstalled;
		/// <summary>
		/// True from planning until the apply completes or fails; while set, Cancel and closing the
		/// window ask the engine to stop instead of closing.
		/// </summary>
		private bool _applying;
		/// <summary>
		/// Read on the engine's thread by the execute and progress callbacks, which answer Cancel
		/// while it is set.
		/// </summary>
		private bool _cancelRequested;
		/// <summary>
		/// Holds the first failure message from Fail, or the most recent engine error; the error
		/// page appends it.
		/// </summary>
		private string _errorMessage;
		private System.Windows.Forms.Timer _fadeTimer;

		private Label _titleLabel;
		private Label _subtitleLabel;
		private Panel _licensePanel;
		private Panel _maintenancePanel;
		private Panel _progressPanel;
		private Panel _completePanel;
		private RichTextBox _licenseBox;
		private CheckBox _acceptCheckBox;
		private Label _statusLabel;
		private Label _percentLabel;
		private CustomProgressBar _progressBar;
		private Label _messageLabel;
		private Button _installButton;
		private Button _cancelButton;
		private Button _finishButton;

		/// <summary>
		/// Fade the window in when it is shown.
		/// </summary>
		public bool FadeIn { get; set; }

		/// <summary>
		/// Success when the chosen action is done, UserExit on cancel, Failure on error.
		/// </summary>
		public ActionResult Result { get; private set; }

		/// <summary>
		/// The action the user chose or the command line gave.
		/// </summary>
		public InstallerModes Mode { get; private set; }

		/// <summary>
		/// Subscribes to all nine engine events before any engine call, so detect results cannot
		/// arrive unhandled. With Display.None it runs the whole action inside the constructor and
		/// builds no controls.
		/// </summary>
		public InstallDialog(BootstrapperApplication application)
		{
			_application = application;
			_display = application.Command.Display;
			_metaData = new InstallerMetaData();
			// Only the exact value "DE" switches the texts to German in T; a missing variable or
			// any other value gives English.
			_language = application.Engine.StringVariables.Contains("Language") ? application.Engine.StringVariables["Language"] : "EN";
			// Closing the window before anything ran counts as cancel.
			Result = ActionResult.UserExit;

			application.DetectBegin += OnDetectBegin;
			application.DetectPackageComplete += OnDetectPackageComplete;
			application.DetectComplete += OnDetectComplete;
			application.PlanComplete += OnPlanComplete;
			application.ExecutePackageBegin += OnExecutePackageBegin;
			application.ExecuteProgress += OnExecuteProgress;
			application.Progress += OnProgress;
			application.Error += OnError;
			application.ApplyComplete += OnApplyComplete;

			// The handlers then run on the engine's thread while this thread blocks, and OnUI
			// ignores every UI change because _display is None.
			if (_display == Display.None)
			{
				// Never shown: detect, plan the command line's action, apply, and return once the
				// engine reports the apply complete.
				application.Engine.Log(LogLevel.Verbose, "InstallDialog: silent " + application.Command.Action);
				application.Engine.Detect();
				// Released by Finish, which both success and Fail reach, or by the cancelled
				// branch of OnApplyComplete.
				_applyDone.WaitOne();
				return;
			}

			BuildControls();
			Shown += OnShown;
			FormClosing += OnFormClosing;
		}

		/// <summary>
		/// Chooses the German text only for "DE", e.g. T("Cancel", "Abbrechen") gives "Abbrechen"
		/// for "DE" and "Cancel" for "EN" or "de".
		/// </summary>
		private string T(string english, string german)
		{
			return _language == "DE" ? german : english;
		}

		private string BundleName
		{
			get
			{
				// Falls back to a fixed name when the metadata has no data or an empty name.
				return (_metaData.Data != null && !string.IsNullOrEmpty(_metaData.Data.Name)) ? _metaData.Data.Name : "GarraTo";
			}
		}

		#region controls

		/// <summary>
		/// Creates all four pages hidden; none is shown until detect completes and ShowPage picks
		/// one.
		/// </summary>
		private void BuildControls()
		{
			SuspendLayout();
			Text = BundleName + " " + AppConfig.FullVersion;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(600, 400);
			Font = new Font(FontFamily.GenericSansSerif, 9f);

			var header = new Panel { Name = "headerPanel", Dock = DockStyle.Top, Height = 70, BackColor = Color.White };
			_titleLabel = new Label { Name = "titleLabel", Location = new Point(16, 12), Size = new Size(560, 24), Font = new Font(FontFamily.GenericSansSerif, 13f, FontStyle.Bold), ForeColor = AccentColor };
			_subtitleLabel = new Label { Name = "subtitleLabel", Location = new Point(18, 40), Size = new Size(560, 20) };
			header.Controls.Add(_titleLabel);
			header.Controls.Add(_subtitleLabel);

			var buttons = new Panel { Name = "buttonPanel", Dock = DockStyle.Bottom, Height = 50 };
			// Starts disabled; only the accept check box enables it.
			_installButton = new Button { Name = "installButton", Text = T("&Install", "&Installieren"), Location = new Point(400, 12), Size = new Size(90, 28), Enabled = false };
			_cancelButton = new Button { Name = "cancelButton", Text = T("Cancel", "Abbrechen"), Location = new Point(496, 12), Size = new Size(90, 28) };
			// Shares the cancel button's location; ShowPage makes exactly one of the two visible.
			_finishButton = new Button { Name = "finishButton", Text = T("&Finish", "&Fertigstellen"), Location = new Point(496, 12), Size = new Size(90, 28) };
			_installButton.Click += (s, e) => StartAction(InstallerModes.Install);
			_cancelButton.Click += (s, e) => Cancel();
			_finishButton.Click += (s, e) => Close();
			buttons.Controls.Add(_installButton);
			buttons.Controls.Add(_cancelButton);
			buttons.Controls.Add(_finishButton);

			_licensePanel = NewPage("licensePanel");
			_licenseBox = new RichTextBox { Name = "licenseBox", ReadOnly = true, BackColor = Color.White, Location = new Point(16, 12), Size = new Size(568, 220) };
			LoadLicense();
			_acceptCheckBox = new CheckBox { Name = "acceptCheckBox", Text = T("I &accept the terms of the licence agreement", "Ich &akzeptiere die Bedingungen der Lizenzvereinbarung"), Location = new Point(16, 244), Size = new Size(560, 24) };
			// Install stays disabled until the licence is accepted.
			_acceptCheckBox.CheckedChanged += (s, e) => _installButton.Enabled = _acceptCheckBox.Checked;
			_licensePanel.Controls.Add(_licenseBox);
			_licensePanel.Controls.Add(_acceptCheckBox);

			_maintenancePanel = NewPage("maintenancePanel");
			var repairButton = new Button { Name = "repairButton", Text = T("&Repair", "&Reparieren"), Location = new Point(16, 24), Size = new Size(140, 32) };
			var uninstallButton = new Button { Name = "uninstallButton", Text = T("&Uninstall", "&Deinstallieren"), Location = new Point(16, 96), Size = new Size(140, 32) };
			repairButton.Click += (s, e) => StartAction(InstallerModes.Repair);
			uninstallButton.Click += (s, e) => StartAction(InstallerModes.Uninstall);
			_maintenancePanel.Controls.Add(repairButton);
			_maintenancePanel.Controls.Add(new Label { Text = T("Reinstalls missing or damaged files.", "Installiert fehlende oder beschädigte Dateien neu."), Location = new Point(170, 32), Size = new Size(410, 40) });
			_maintenancePanel.Controls.Add(uninstallButton);
			_maintenancePanel.Controls.Add(new Label { Text = T("Removes " + BundleName + " from this computer.", "Entfernt " + BundleName + " von diesem Computer."), Location = new Point(170, 104), Size = new Size(410, 40) });

			_progressPanel = NewPage("progressPanel");
			_statusLabel = new Label { Name = "statusLabel", Location = new Point(16, 60), Size = new Size(568, 20) };
			_progressBar = new CustomProgressBar { Name = "progressBar", Location = new Point(16, 90), Size = new Size(568, 24), Minimum = 0, Maximum = 100, BarColor = AccentColor };
			_percentLabel = new Label { Name = "percentLabel", Location = new Point(16, 120), Size = new Size(568, 20), TextAlign = ContentAlignment.TopRight };
			_progressPanel.Controls.Add(_statusLabel);
			_progressPanel.Controls.Add(_progressBar);
			_progressPanel.Controls.Add(_percentLabel);

			_completePanel = NewPage("completePanel");
			_messageLabel = new Label { Name = "messageLabel", Location = new Point(16, 24), Size = new Size(568, 200) };
			_completePanel.Controls.Add(_messageLabel);

			// The fill pages are added before the header and button panels; WinForms docks the
			// later-added controls first, so the top and bottom panels keep their height and the
			// pages fill the space between them.
			Controls.Add(_licensePanel);
			Controls.Add(_maintenancePanel);
			Controls.Add(_progressPanel);
			Controls.Add(_completePanel);
			Controls.Add(header);
			Controls.Add(buttons);

			_titleLabel.Text = BundleName;
			_subtitleLabel.Text = T("Checking the installed components ...", "Installierte Komponenten werden geprüft ...");
			// The subtitle stays on the checking text and the footer shows only Cancel until
			// OnDetectComplete calls ShowPage.
			_finishButton.Visible = false;
			ResumeLayout();
		}

		private static Panel NewPage(string name)
		{
			return new Panel { Name = name, Dock = DockStyle.Fill, Visible = false };
		}

		private void LoadLicense()
		{
			// The bundle ships its licence beside the assembly, per language or as one file.
			var folder = InstallerMetaData.DefaultFile.DirectoryName;
			// Tries four names in order and loads the first that exists; for language "DE" that is
			// License_DE.rtf, License.rtf, License_DE.txt, then License.txt. If none exists the
			// box stays empty.
			foreach (var name in new[] { "License_" + _language + ".rtf", "License.rtf", "License_" + _language + ".txt", "License.txt" })
			{
				var path = System.IO.Path.Combine(folder, name);
				if (!System.IO.File.Exists(path))
					continue;

				// RTF files go through the rich text loader; plain text is set as the text.
				if (name.EndsWith(".rtf", StringComparison.OrdinalIgnoreCase))
					_licenseBox.LoadFile(path, RichTextBoxStreamType.RichText);
				else
					_licenseBox.Text = System.IO.File.ReadAllText(path);
				return;
			}
		}

		#endregion

		#region pages

		/// <summary>
		/// Shows exactly one panel for the page and sets the buttons to match, then the header
		/// texts.
		/// </summary>
		private void ShowPage(WizardPage page)
		{
			_application.Engine.Log(LogLevel.Verbose, "InstallDialog: page " + page);

			_licensePanel.Visible = page == WizardPage.InstallLicense;
			_maintenancePanel.Visible = page == WizardPage.Maintenance;
			// All three progress pages share one panel; only the header text differs.
			_progressPanel.Visible = page == WizardPage.InstallProgress || page == WizardPage.RepairProgress || page == WizardPage.UnistallProgress;
			// The error page reuses the complete panel, so it also shows Finish and hides Cancel.
			bool done = page == WizardPage.InstallComplete || page == WizardPage.RepairComplete || page == WizardPage.UninstallComplete || page == WizardPage.InstallError;
			_completePanel.Visible = done;

			_installButton.Visible = page == WizardPage.InstallLicense;
			_cancelButton.Visible = !done;
			// Re-enabled on each page change because Cancel disables it while a cancel is pending.
			_cancelButton.Enabled = true;
			_finishButton.Visible = done;

			switch (page)
			{
				case WizardPage.InstallLicense:
					SetHeader(T("Licence agreement", "Lizenzvereinbarung"), T("Please read the licence agreement of " + BundleName + ".", "Bitte lesen Sie die Lizenzvereinbarung von " + BundleName + "."));
					break;
				case WizardPage.Maintenance:
					SetHeader(T("Change the installation", "Installation ändern"), T(BundleName + " is installed. Choose what to do.", BundleName + " ist installiert. Wählen Sie eine Aktion."));
					break;
				case WizardPage.InstallProgress:
					SetHeader(T("Installing", "Installation"), T("Please wait while " + BundleName + " is installed.", "Bitte warten Sie, während " + BundleName + " installiert wird."));
					break;
				case WizardPage.RepairProgress:
					SetHeader(T("Repairing", "Reparatur"), T("Please wait while " + BundleName + " is repaired.", "Bitte warten Sie, während " + BundleName + " repariert wird."));
					break;
				case WizardPage.UnistallProgress:
					SetHeader(T("Uninstalling", "Deinstallation"), T("Please wait while " + BundleName + " is removed.", "Bitte warten Sie, während " + BundleName + " entfernt wird."));
					break;
				case WizardPage.InstallComplete:
					SetHeader(T("Installation complete", "Installation abgeschlossen"), "");
					_messageLabel.Text = T(BundleName + " has been installed.", BundleName + " wurde installiert.");
					break;
				case WizardPage.RepairComplete:
					SetHeader(T("Repair complete", "Reparatur abgeschlossen"), "");
					_messageLabel.Text = T(BundleName + " has been repaired.", BundleName + " wurde repariert.");
					break;
				case WizardPage.UninstallComplete:
					SetHeader(T("Uninstall complete", "Deinstallation abgeschlossen"), "");
					_messageLabel.Text = T(BundleName + " has been removed.", BundleName + " wurde entfernt.");
					break;
				case WizardPage.InstallError:
					SetHeader(T("Setup failed", "Setup fehlgeschlagen"), "");
					_messageLabel.Text = T("The setup could not be completed.", "Das Setup konnte nicht abgeschlossen werden.") + System.Environment.NewLine + System.Environment.NewLine + _errorMessage;
					break;
			}
		}

		private void SetHeader(string title, string subtitle)
		{
			_titleLabel.Text = title;
			_subtitleLabel.Text = subtitle;
		}

		/// <summary>
		/// Any mode other than Repair or Uninstall maps to the install page; CompletePage follows
		/// the same rule.
		/// </summary>
		private static WizardPage ProgressPage(InstallerModes mode)
		{
			switch (mode)
			{
				case InstallerModes.Repair:
					return WizardPage.RepairProgress;
				case InstallerModes.Uninstall:
					return WizardPage.UnistallProgress;
				default:
					return WizardPage.InstallProgress;
			}
		}

		private static WizardPage CompletePage(InstallerModes mode)
		{
			switch (mode)
			{
				case InstallerModes.Repair:
					return WizardPage.RepairComplete;
				case InstallerModes.Uninstall:
					return WizardPage.UninstallComplete;
				default:
					return WizardPage.InstallComplete;
			}
		}

		/// <summary>
		/// Any launch action other than Repair or Uninstall is handled as an install.
		/// </summary>
		private static InstallerModes ModeOf(LaunchAction action)
		{
			switch (action)
			{
				case LaunchAction.Repair:
					return InstallerModes.Repair;
				case LaunchAction.Uninstall:
					return InstallerModes.Uninstall;
				default:
					return InstallerModes.Install;
			}
		}

		private static LaunchAction ActionOf(InstallerModes mode)
		{
			switch (mode)
			{
				case InstallerModes.Repair:
					return LaunchAction.Repair;
				case InstallerModes.Uninstall:
					return LaunchAction.Uninstall;
				default:
					return LaunchAction.Install;
			}
		}

		/// <summary>
		/// Runs an action on the UI thread; with no window there is nothing to show.
		/// </summary>
		private void OnUI(Action action)
		{
			// Silent runs have no controls, and a disposed form must not be touched, so the action
			// is dropped.
			if (_display == Display.None || IsDisposed)
				return;

			// Calls from the engine's thread are queued to the UI thread without waiting; before
			// the handle exists, or when already on the UI thread, the action runs at once on the
			// calling thread.
			if (IsHandleCreated && InvokeRequired)
				BeginInvoke(action);
			else
				action();
		}

		#endregion

		#region user actions

		/// <summary>
		/// With FadeIn the opacity rises by 0.1 every 20 ms, reaching full in about ten ticks, or
		/// 200 ms.
		/// </summary>
		private void OnShown(object sender, EventArgs e)
		{
			if (FadeIn)
			{
				Opacity = 0;
				_fadeTimer = new System.Windows.Forms.Timer { Interval = 20 };
				_fadeTimer.Tick += (s, a) =>
				{
					Opacity = Math.Min(1.0, Opacity + 0.1);
					if (Opacity >= 1.0)
						_fadeTimer.Stop();
				};
				_fadeTimer.Start();
			}

			// Detect starts only after the window is shown, so its results find the controls
			// built.
			_application.Engine.Detect();
		}

		/// <summary>
		/// Resets the progress controls before switching to the progress page, so a second action
		/// does not start at the old percentage.
		/// </summary>
		private void StartAction(InstallerModes mode)
		{
			Mode = mode;
			_applying = true;
			_progressBar.Value = 0;
			_percentLabel.Text = "0 %";
			_statusLabel.Text = "";
			ShowPage(ProgressPage(mode));
			_application.Engine.Log(LogLevel.Standard, "InstallDialog: planning " + ActionOf(mode));
			// Planning is asynchronous; OnPlanComplete continues with apply.
			_application.Engine.Plan(ActionOf(mode));
		}

		private void Cancel()
		{
			// While applying, cancel only sets a flag the engine callbacks read; before apply it
			// closes the window with UserExit.
			if (_applying)
			{
				// The engine is asked to stop at its next callback; the page changes when it
				// reports the apply complete.
				_cancelRequested = true;
				_cancelButton.Enabled = false;
				_statusLabel.Text = T("Cancelling ...", "Wird abgebrochen ...");
				return;
			}

			Result = ActionResult.UserExit;
			Close();
		}

		/// <summary>
		/// Without this check, closing during apply would destroy the form while engine events
		/// still arrive.
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// The window stays open while the engine applies; closing it asks for cancel.
			if (_applying)
			{
				e.Cancel = true;
				Cancel();
			}
		}

		#endregion

		#region engine events

		private void OnDetectBegin(object sender, DetectBeginEventArgs e)
		{
			// The flag may still be set by a present package in OnDetectPackageComplete.
			_bundleInstalled = e.Installed;
		}

		private void OnDetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
		{
			_application.Engine.Log(LogLevel.Verbose, "InstallDialog: detected " + _metaData.FindPackageName(e.PackageId) + " " + e.State);
			// A single present package is enough to offer maintenance.
			if (e.State == PackageState.Present)
				_bundleInstalled = true;
		}

		private void OnDetectComplete(object sender, DetectCompleteEventArgs e)
		{
			// A failed detect goes straight to the error page with the status in hex, e.g.
			// "Detect: 0x80070005".
			if (!Hresult.Succeeded(e.Status))
			{
				Fail(string.Format("Detect: 0x{0:X8}", e.Status));
				return;
			}

			// Only a full UI waits for a choice by the user.
			if (_display == Display.Full)
			{
				OnUI(() => ShowPage(_bundleInstalled ? WizardPage.Maintenance : WizardPage.InstallLicense));
				return;
			}

			// Passive and silent runs do what the command line says at once.
			Mode = ModeOf(_application.Command.Action);
			_applying = true;
			OnUI(() => ShowPage(ProgressPage(Mode)));
			_application.Engine.Plan(ActionOf(Mode));
		}

		private void OnPlanComplete(object sender, PlanCompleteEventArgs e)
		{
			if (!Hresult.Succeeded(e.Status))
			{
				Fail(string.Format("Plan: 0x{0:X8}", e.Status));
				return;
			}

			// The window handle is passed as the parent for apply; a silent run or a window
			// without a handle passes zero.
			_application.Engine.Apply(_display == Display.None || !IsHandleCreated ? IntPtr.Zero : Handle);
		}

		private void OnExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
		{
			// Replacing the result with Cancel is how a pending cancel reaches the engine;
			// otherwise the engine's own result is kept.
			e.Result = _cancelRequested ? Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel : e.Result;
			string name = _metaData.FindPackageName(e.PackageId);
			string text;
			switch (Mode)
			{
				case InstallerModes.Repair:
					text = T("Repairing ", "Reparatur von ") + name;
					break;
				case InstallerModes.Uninstall:
					text = T("Removing ", "Entfernen von ") + name;
					break;
				default:
					text = T("Installing ", "Installation von ") + name;
					break;
			}
			_application.Engine.Log(LogLevel.Verbose, "InstallDialog: " + text);
			OnUI(() => _statusLabel.Text = text);
		}

		private void OnExecuteProgress(object sender, ExecuteProgressEventArgs e)
		{
			e.Result = _cancelRequested ? Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel : e.Result;
			// Both progress events share one setter, so the bar follows whichever event arrives
			// last.
			SetProgress(e.OverallPercentage);
		}

		private void OnProgress(object sender, ProgressEventArgs e)
		{
			e.Result = _cancelRequested ? Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel : e.Result;
			SetProgress(e.OverallPercentage);
		}

		private void SetProgress(int percentage)
		{
			// Clamps to 0 to 100 because the bar's Maximum is 100, e.g. 104 shows as 100 %.
			int value = Math.Max(0, Math.Min(100, percentage));
			OnUI(() =>
			{
				_progressBar.Value = value;
				_percentLabel.Text = value + " %";
			});
		}

		private void OnError(object sender, ErrorEventArgs e)
		{
			// Each error overwrites the previous one, so the most recent engine error is shown
			// unless Fail already stored a message.
			_errorMessage = _metaData.FindPackageName(e.PackageId) + ": " + e.ErrorMessage + " (" + e.ErrorCode + ")";
			_application.Engine.Log(LogLevel.Error, "InstallDialog: " + _errorMessage);
		}

		private void OnApplyComplete(object sender, ApplyCompleteEventArgs e)
		{
			// Cleared first, so the Close calls that follow are not stopped by OnFormClosing.
			_applying = false;

			// Success wins even when a cancel was requested but came too late.
			if (Hresult.Succeeded(e.Status))
			{
				Result = ActionResult.Success;
				Finish(CompletePage(Mode));
			}
			else if (e.Status == UserExitStatus || _cancelRequested)
			{
				// A cancel closes the window without a final page and releases a silent
				// constructor.
				Result = ActionResult.UserExit;
				_application.Engine.Log(LogLevel.Standard, "InstallDialog: cancelled");
				_applyDone.Set();
				OnUI(Close);
			}
			else
			{
				// With no error event, the page shows only the status in hex.
				if (_errorMessage == null)
					_errorMessage = string.Format("0x{0:X8}", e.Status);
				Fail(_errorMessage);
			}
		}

		private void Fail(string message)
		{
			_applying = false;
			// The first message is kept, so an engine error reported earlier is not replaced by
			// the generic status text.
			if (_errorMessage == null)
				_errorMessage = message;
			Result = ActionResult.Failure;
			_application.Engine.Log(LogLevel.Error, "InstallDialog: failed: " + message);
			Finish(WizardPage.InstallError);
		}

		/// <summary>
		/// A full UI shows the final page and waits for Finish; a passive one closes itself.
		/// </summary>
		private void Finish(WizardPage page)
		{
			// Set before any UI work, because in a silent run OnUI does nothing and the
			// constructor must still return.
			_applyDone.Set();
			if (_display == Display.Full)
				OnUI(() => ShowPage(page));
			else
				OnUI(() => Close());
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unsubscribing stops later engine events from reaching a disposed form.
				_application.DetectBegin -= OnDetectBegin;
				_application.DetectPackageComplete -= OnDetectPackageComplete;
				_application.DetectComplete -= OnDetectComplete;
				_application.PlanComplete -= OnPlanComplete;
				_application.ExecutePackageBegin -= OnExecutePackageBegin;
				_application.ExecuteProgress -= OnExecuteProgress;
				_application.Progress -= OnProgress;
				_application.Error -= OnError;
				_application.ApplyComplete -= OnApplyComplete;
				_fadeTimer?.Dispose();
				_applyDone.Close();
			}

			base.Dispose(disposing);
		}
	}
}
