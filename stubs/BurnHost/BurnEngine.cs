// Stands in for burn.exe, the native engine of a WiX bundle (Windows only): the engine interface
// the bootstrapper application calls, and detect, plan and apply answered by raising the
// application's callbacks for the packages of BootstrapperApplicationData.xml. Nothing is installed.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace BurnHost
{
	public class BurnEngine : IBootstrapperEngine
	{
		private const int S_OK = 0;
		private const int E_NOTFOUND = unchecked((int)0x80070490);
		private const int E_MOREDATA = unchecked((int)0x800700EA);
		private const int E_INVALIDARG = unchecked((int)0x80070057);
		/// <summary>HRESULT_FROM_WIN32(ERROR_INSTALL_USEREXIT): the application cancelled.</summary>
		private const int E_USEREXIT = unchecked((int)0x80070642);

		private class Package
		{
			public string Id;
			public PackageState State;
			public ActionState Execute;
		}

		private readonly HostSettings _settings;
		private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
		private readonly object _lock = new object();
		/// <summary>
		/// Holds only the three variables the constructor sets and those the application sets,
		/// unlike burn, which also supplies its built-in variables.
		/// </summary>
		private readonly Dictionary<string, string> _variables = new Dictionary<string, string>(StringComparer.Ordinal);
		private readonly List<Package> _packages = new List<Package>();
		private readonly StreamWriter _log;
		private readonly List<string> _lines = new List<string>();
		private IBootstrapperApplication _application;
		private bool _bundleInstalled;
		private LaunchAction _plannedAction;
		private int _exitCode;

		public BurnEngine(HostSettings settings)
		{
			_settings = settings;
			if (settings.LogFile != null)
				_log = new StreamWriter(settings.LogFile, true, Encoding.UTF8) { AutoFlush = true };

			var ns = XNamespace.Get("http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData");
			var data = XDocument.Load(settings.DataFile);
			var bundle = data.Root.Element(ns + "WixBundleProperties");
			foreach (var element in data.Root.Elements(ns + "WixPackageProperties"))
			{
				string id = (string)element.Attribute("Package");
				// Package state comes from the -burnhost.installed setting, not from the machine
				// as in burn: a null set marks every package absent, an empty set marks every one
				// present, and a list marks only the named ones present.
				bool present = settings.Installed != null && (settings.Installed.Count == 0 || settings.Installed.Contains(id));
				_packages.Add(new Package { Id = id, State = present ? PackageState.Present : PackageState.Absent });
			}

			if (settings.Installed != null)
			{
				foreach (var id in settings.Installed.Where(id => _packages.All(p => p.Id != id)))
					throw new ArgumentException("-burnhost.installed names a package that is not in the bundle: " + id);
			}

			// The bundle counts as installed when any package is present, whereas burn goes by the
			// bundle's own registration.
			_bundleInstalled = _packages.Any(p => p.State == PackageState.Present);
			_variables["WixBundleName"] = (string)bundle?.Attribute("DisplayName") ?? "";
			_variables["WixBundleInstalled"] = _bundleInstalled ? "1" : "0";
			_variables["WixBundleAction"] = ((int)settings.Action).ToString();
		}

		/// <summary>Variables as the application left them.</summary>
		public IDictionary<string, string> Variables
		{
			get { lock (_lock) return new Dictionary<string, string>(_variables); }
		}

		/// <summary>Log lines written so far.</summary>
		public IList<string> LogLines
		{
			get { lock (_lock) return _lines.ToList(); }
		}

		/// <summary>
		/// Creates the application as burn's managed host does, starts it and runs the engine's
		/// queue on this thread until the application calls Quit.
		/// </summary>
		public int Run(string commandLine)
		{
			WriteLog("Burn stand-in: " + _settings.Display + " " + _settings.Action + ", command line: " + commandLine);

			var command = new BootstrapperCommand
			{
				action = (uint)_settings.Action,
				display = (uint)_settings.Display,
				restart = 1, // Restart.Never
				wzCommandLine = commandLine,
				nCmdShow = 1,
			}.ToCommand();

			IBootstrapperApplicationFactory factory = new BootstrapperApplicationFactory();
			_application = factory.Create(this, ref command);
			_application.OnStartup();

			foreach (var action in _queue.GetConsumingEnumerable())
				action();

			_application.OnShutdown();
			WriteLog("Exit code " + _exitCode);
			_log?.Dispose();
			return _exitCode;
		}

		private void WriteLog(string line)
		{
			string text = DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;
			lock (_lock)
			{
				Console.Out.WriteLine(text);
				Console.Out.Flush();
				_log?.WriteLine(text);
				_lines.Add(line);
			}
		}

		#region detect, plan, apply (on the engine thread)

		private void RunDetect()
		{
			int status = S_OK;
			WriteLog("Detect begin, " + _packages.Count + " packages, bundle installed: " + _bundleInstalled);
			if (_application.OnDetectBegin(_bundleInstalled, _packages.Count) == Result.Cancel)
				status = E_USEREXIT;

			foreach (var package in _packages)
			{
				if (status != S_OK)
					break;
				if (_application.OnDetectPackageBegin(package.Id) == Result.Cancel)
				{
					status = E_USEREXIT;
					break;
				}
				WriteLog("Detected package: " + package.Id + ", state: " + package.State);
				_application.OnDetectPackageComplete(package.Id, S_OK, package.State);
			}

			WriteLog(string.Format("Detect complete, result: 0x{0:x}", status));
			_application.OnDetectComplete(status);
		}

		private void RunPlan(LaunchAction action)
		{
			int status = S_OK;
			_plannedAction = action;
			WriteLog("Plan begin, action: " + action);
			if (_application.OnPlanBegin(_packages.Count) == Result.Cancel)
				status = E_USEREXIT;

			foreach (var package in _packages)
			{
				if (status != S_OK)
					break;

				RequestState requested;
				switch (action)
				{
					case LaunchAction.Uninstall:
						requested = RequestState.Absent;
						break;
					case LaunchAction.Repair:
						requested = package.State == PackageState.Present ? RequestState.Repair : RequestState.Present;
						break;
					default:
						requested = RequestState.Present;
						break;
				}

				if (_application.OnPlanPackageBegin(package.Id, ref requested) == Result.Cancel)
				{
					status = E_USEREXIT;
					break;
				}

				package.Execute = ActionOf(package.State, requested);
				WriteLog("Planned package: " + package.Id + ", state: " + package.State + ", requested: " + requested + ", execute: " + package.Execute);
				_application.OnPlanPackageComplete(package.Id, S_OK, package.State, requested, package.Execute, ActionState.None);
			}

			WriteLog(string.Format("Plan complete, result: 0x{0:x}", status));
			_application.OnPlanComplete(status);
		}

		private static ActionState ActionOf(PackageState state, RequestState requested)
		{
			bool present = state == PackageState.Present;
			switch (requested)
			{
				case RequestState.Present:
					return present ? ActionState.None : ActionState.Install;
				case RequestState.Repair:
					return present ? ActionState.Repair : ActionState.Install;
				case RequestState.Absent:
				case RequestState.ForceAbsent:
					return present ? ActionState.Uninstall : ActionState.None;
				default:
					return ActionState.None;
			}
		}

		private void RunApply()
		{
			int status = S_OK;
			var executing = _packages.Where(p => p.Execute != ActionState.None).ToList();
			// Uninstall runs the packages in reverse order, as burn does.
			if (_plannedAction == LaunchAction.Uninstall)
				executing.Reverse();

			WriteLog("Apply begin, " + executing.Count + " packages to execute");
			if (_application.OnApplyBegin() == Result.Cancel)
				status = E_USEREXIT;
			else
			{
				_application.OnApplyPhaseCount(2);
				if (_application.OnRegisterBegin() == Result.Cancel)
					status = E_USEREXIT;
				_application.OnRegisterComplete(status);
			}

			if (status == S_OK && _application.OnExecuteBegin(executing.Count) == Result.Cancel)
				status = E_USEREXIT;

			for (int i = 0; status == S_OK && i < executing.Count; i++)
			{
				var package = executing[i];
				if (_application.OnExecutePackageBegin(package.Id, true) == Result.Cancel)
				{
					status = E_USEREXIT;
					break;
				}

				int packageStatus = S_OK;
				// No package runs here. Progress is made up in six steps of 20 percent, 0 to 100,
				// unlike burn, which reports the package's own progress.
				for (int percent = 0; percent <= 100; percent += 20)
				{
					int overall = (i * 100 + percent) / executing.Count;
					if (_application.OnExecuteProgress(package.Id, percent, overall) == Result.Cancel
						|| _application.OnProgress(percent, overall) == Result.Cancel)
					{
						packageStatus = E_USEREXIT;
						break;
					}

					// The failure setting makes the first package fail half way.
					if (_settings.ApplyFailure != 0 && i == 0 && percent == 40)
					{
						packageStatus = _settings.ApplyFailure;
						string message = string.Format("Failed to {0} package {1}: 0x{2:x8}", package.Execute.ToString().ToLowerInvariant(), package.Id, packageStatus);
						WriteLog(message);
						_application.OnError(ErrorType.WindowsInstaller, package.Id, packageStatus & 0xFFFF, message, 0, 0, new string[0], 0);
						break;
					}

					if (_settings.Delay > 0)
						Thread.Sleep(_settings.Delay);
				}

				WriteLog(string.Format("Executed package: {0}, action: {1}, result: 0x{2:x}", package.Id, package.Execute, packageStatus));
				_application.OnExecutePackageComplete(package.Id, packageStatus, ApplyRestart.None, 0);
				status = packageStatus;
				if (status == S_OK)
					package.State = package.Execute == ActionState.Uninstall ? PackageState.Absent : PackageState.Present;
			}

			_application.OnExecuteComplete(status);
			if (status == S_OK && _plannedAction == LaunchAction.Uninstall)
			{
				_application.OnUnregisterBegin();
				_application.OnUnregisterComplete(status);
			}

			_bundleInstalled = _packages.Any(p => p.State == PackageState.Present);
			WriteLog(string.Format("Apply complete, result: 0x{0:x}", status));
			_application.OnApplyComplete(status, ApplyRestart.None);
		}

		#endregion

		#region IBootstrapperEngine

		public void GetPackageCount(out int pcPackages)
		{
			pcPackages = _packages.Count;
		}

		public int GetVariableNumeric(string wzVariable, out long pllValue)
		{
			pllValue = 0;
			lock (_lock)
			{
				string value;
				if (!_variables.TryGetValue(wzVariable, out value))
					return E_NOTFOUND;
				return long.TryParse(value, out pllValue) ? S_OK : E_INVALIDARG;
			}
		}

		public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue)
		{
			string value;
			lock (_lock)
			{
				if (!_variables.TryGetValue(wzVariable, out value))
					return E_NOTFOUND;
			}

			// The caller gives its buffer size in characters; a short buffer gets the size needed.
			if (wzValue == IntPtr.Zero || pcchValue < value.Length + 1)
			{
				pcchValue = value.Length + 1;
				return E_MOREDATA;
			}

			char[] chars = (value + "\0").ToCharArray();
			Marshal.Copy(chars, 0, wzValue, chars.Length);
			pcchValue = value.Length;
			return S_OK;
		}

		public int GetVariableVersion(string wzVariable, out long pqwValue)
		{
			pqwValue = 0;
			lock (_lock)
			{
				string value;
				Version version;
				if (!_variables.TryGetValue(wzVariable, out value))
					return E_NOTFOUND;
				if (!Version.TryParse(value.TrimStart('v', 'V'), out version))
					return E_INVALIDARG;
				pqwValue = ((long)version.Major << 48) | ((long)Math.Max(0, version.Minor) << 32) | ((long)Math.Max(0, version.Build) << 16) | (long)Math.Max(0, version.Revision);
				return S_OK;
			}
		}

		public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut)
		{
			// [Name] is replaced by the variable's value, an unknown one by nothing.
			string result;
			lock (_lock)
			{
				// Escapes such as [\[] contain a backslash, so the pattern skips them and they
				// stay as written, whereas burn turns them into the escaped character.
				result = Regex.Replace(wzIn, @"\[([^\[\]\\]+)\]", m =>
				{
					string value;
					return _variables.TryGetValue(m.Groups[1].Value, out value) ? value : "";
				});
			}

			if (wzOut == null || pcchOut < result.Length + 1)
			{
				pcchOut = result.Length + 1;
				return E_MOREDATA;
			}

			wzOut.Clear().Append(result);
			pcchOut = result.Length;
			return S_OK;
		}

		public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut)
		{
			string result = Regex.Replace(wzIn, @"[\[\]{}]", m => "[\\" + m.Value + "]");
			if (wzOut == null || pcchOut < result.Length + 1)
			{
				pcchOut = result.Length + 1;
				return E_MOREDATA;
			}

			wzOut.Clear().Append(result);
			pcchOut = result.Length;
			return S_OK;
		}

		/// <summary>
		/// Every call throws here, whereas burn evaluates the condition and sets pf.
		/// </summary>
		public void EvaluateCondition(string wzCondition, out bool pf)
		{
			throw new NotSupportedException("The burn stand-in evaluates no conditions.");
		}

		public void Log(LogLevel level, string wzMessage)
		{
			WriteLog("[" + level + "] " + wzMessage);
		}

		public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult)
		{
			throw new NotSupportedException("The burn stand-in runs no embedded bundles.");
		}

		public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult)
		{
			throw new NotSupportedException("The burn stand-in runs no embedded bundles.");
		}

		public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash)
		{
			throw new NotSupportedException("The burn stand-in has no updates.");
		}

		public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath)
		{
			throw new NotSupportedException("The burn stand-in acquires no payloads.");
		}

		public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword)
		{
			throw new NotSupportedException("The burn stand-in acquires no payloads.");
		}

		public void SetVariableNumeric(string wzVariable, long llValue)
		{
			SetVariable(wzVariable, llValue.ToString());
		}

		public void SetVariableString(string wzVariable, IntPtr wzValue)
		{
			SetVariable(wzVariable, wzValue == IntPtr.Zero ? null : Marshal.PtrToStringUni(wzValue));
		}

		public void SetVariableVersion(string wzVariable, long qwValue)
		{
			SetVariable(wzVariable, string.Format("{0}.{1}.{2}.{3}", (qwValue >> 48) & 0xFFFF, (qwValue >> 32) & 0xFFFF, (qwValue >> 16) & 0xFFFF, qwValue & 0xFFFF));
		}

		private void SetVariable(string name, string value)
		{
			lock (_lock)
			{
				if (value == null)
					_variables.Remove(name);
				else
					_variables[name] = value;
			}
			WriteLog("Variable: " + name + " = " + (value ?? "(removed)"));
		}

		/// <summary>
		/// The body is empty because this stub has no splash screen, whereas burn closes its own.
		/// </summary>
		public void CloseSplashScreen()
		{
		}

		public void Detect(IntPtr hwndParent)
		{
			_queue.Add(RunDetect);
		}

		public void Plan(LaunchAction action)
		{
			_queue.Add(() => RunPlan(action));
		}

		/// <summary>
		/// Returns success without starting an elevated process, which burn does start for work
		/// that needs more rights.
		/// </summary>
		public int Elevate(IntPtr hwndParent)
		{
			// Nothing here needs rights the process lacks.
			return S_OK;
		}

		public void Apply(IntPtr hwndParent)
		{
			_queue.Add(RunApply);
		}

		public void Quit(int dwExitCode)
		{
			_queue.Add(() =>
			{
				_exitCode = dwExitCode;
				_queue.CompleteAdding();
			});
		}

		public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout)
		{
			throw new NotSupportedException("The burn stand-in launches no approved exes.");
		}

		#endregion
	}
}
