// Stands in for burn.exe, the native engine of a WiX bundle (Windows only): its command line and
// the start of the bundle's managed bootstrapper application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace BurnHost
{
	public static class Program
	{
		/// <summary>
		/// burn's switches: /quiet (/q, /silent), /passive, /repair, /uninstall, /log file; NAME=value
		/// stays on the command line for the application. This host's own settings:
		/// -burnhost.installed[=Id,Id] (packages detected present; all without ids),
		/// -burnhost.applyfailure=HRESULT (the first package applied fails with it),
		/// -burnhost.delay=ms (pause per progress step, default 100).
		/// Returns the exit code the application passed to Engine.Quit.
		/// </summary>
		[STAThread]
		public static int Main(string[] args)
		{
			string commandLine;
			var engine = new BurnEngine(Parse(args, out commandLine));
			return engine.Run(commandLine);
		}

		/// <summary>
		/// Splits the command line into this host's settings and the command line the application
		/// gets.
		/// </summary>
		public static HostSettings Parse(string[] args, out string commandLine)
		{
			var settings = new HostSettings();
			var applicationArgs = new List<string>();

			for (int i = 0; i < args.Length; i++)
			{
				string arg = args[i];
				if (arg.StartsWith("-burnhost.", StringComparison.OrdinalIgnoreCase))
				{
					settings.Apply(arg.Substring("-burnhost.".Length));
					continue;
				}

				applicationArgs.Add(arg);
				if (arg.Length > 1 && (arg[0] == '/' || arg[0] == '-'))
				{
					switch (arg.Substring(1).ToLowerInvariant())
					{
						case "q":
						case "quiet":
						case "s":
						case "silent":
							settings.Display = Display.None;
							break;
						case "passive":
							settings.Display = Display.Passive;
							break;
						case "repair":
							settings.Action = LaunchAction.Repair;
							break;
						case "u":
						case "uninstall":
							settings.Action = LaunchAction.Uninstall;
							break;
						case "l":
						case "log":
							if (i + 1 < args.Length)
							{
								settings.LogFile = args[++i];
								applicationArgs.Add(args[i]);
							}
							break;
					}
				}
			}

			commandLine = string.Join(" ", applicationArgs.Select(Quote));
			return settings;
		}

		private static string Quote(string arg)
		{
			if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
				return arg;

			// CommandLineToArgvW's rules: backslashes before a quote are doubled, quotes escaped.
			var text = new System.Text.StringBuilder("\"");
			int slashes = 0;
			foreach (char c in arg)
			{
				if (c == '\\')
				{
					slashes++;
					continue;
				}

				text.Append('\\', c == '"' ? slashes * 2 + 1 : slashes);
				slashes = 0;
				text.Append(c);
			}

			text.Append('\\', slashes * 2);
			return text.Append('"').ToString();
		}
	}

	public class HostSettings
	{
		public Display Display = Display.Full;
		public LaunchAction Action = LaunchAction.Install;
		public string LogFile;
		public string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BootstrapperApplicationData.xml");
		/// <summary>Null: nothing installed; empty: every package installed.</summary>
		public HashSet<string> Installed;
		public int ApplyFailure;
		public int Delay = 100;

		public void Apply(string setting)
		{
			int eq = setting.IndexOf('=');
			string name = (eq < 0 ? setting : setting.Substring(0, eq)).ToLowerInvariant();
			string value = eq < 0 ? null : setting.Substring(eq + 1);

			switch (name)
			{
				case "installed":
					Installed = new HashSet<string>(value == null ? new string[0] : value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), StringComparer.Ordinal);
					break;
				case "applyfailure":
					ApplyFailure = value.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
						? unchecked((int)uint.Parse(value.Substring(2), NumberStyles.HexNumber))
						: int.Parse(value);
					break;
				case "delay":
					Delay = int.Parse(value);
					break;
				default:
					throw new ArgumentException("Unknown setting -burnhost." + setting);
			}
		}
	}

	/// <summary>
	/// burn's BOOTSTRAPPER_COMMAND as it hands it to the managed host, which reads it into Command.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct BootstrapperCommand
	{
		public uint action;
		public uint display;
		public uint restart;
		[MarshalAs(UnmanagedType.LPWStr)] public string wzCommandLine;
		public int nCmdShow;
		public uint resume;
		public IntPtr hwndSplashScreen;
		public int relation;
		[MarshalAs(UnmanagedType.Bool)] public bool passthrough;
		[MarshalAs(UnmanagedType.LPWStr)] public string wzLayoutDirectory;

		public Command ToCommand()
		{
			IntPtr native = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BootstrapperCommand)));
			try
			{
				Marshal.StructureToPtr(this, native, false);
				var command = (Command)Marshal.PtrToStructure(native, typeof(Command));
				Marshal.DestroyStructure(native, typeof(BootstrapperCommand));
				return command;
			}
			finally
			{
				Marshal.FreeHGlobal(native);
			}
		}
	}
}
