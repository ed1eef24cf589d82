/*
 * Detects the installed Outlook version and bitness by reading the Office subkeys under
 * HKEY_LOCAL_MACHINE twice: once through the managed Registry API and once through direct advapi32
 * calls. Current builds the result lazily through GetOutlookVersion. That method collects subkeys
 * named like "14.0" and reads each one's Outlook Bitness value into a version-to-bitness
 * dictionary. IterateAllOfficeVersionsViaWinApi then adds any versions that are missing and raises
 * x86 entries to x64. The highest version in the dictionary wins, and failures fall back to
 * version 12.0, x86. The static Engine is used for logging in the failure paths, so it needs to be
 * set before Current is first read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace GarraTo.Setup.Client.BootstrapperExtension.Environment
{
    /// <summary>
    /// class to get information about windows environment
    /// </summary>
    public class OutlookInfo
    {
        /// <summary>
        /// Root key handles and access flags for RegOpenKeyExW. GetRegistryKeyHandle ORs the
        /// requested access with KEY_WOW64_64KEY or KEY_WOW64_32KEY to choose which registry view
        /// is opened.
        /// </summary>
        public static UIntPtr HKEY_CLASSES_ROOT = (UIntPtr)0x80000000;
        public static UIntPtr HKEY_CURRENT_USER = (UIntPtr)0x80000001;
        public static UIntPtr HKEY_LOCAL_MACHINE = (UIntPtr)0x80000002;
        public static int KEY_QUERY_VALUE = 0x0001;
        public static int KEY_READ = 0x20019;
        public static int KEY_WOW64_64KEY = 0x0100;
        public static int KEY_WOW64_32KEY = 0x0200;
        
        /// <summary>
        /// Filled on the first read of Current and never reset afterwards.
        /// </summary>
        private static OutlookInfo _current;
        /// <summary>
        /// Return codes checked after each enumeration call: Success means an entry was read, and
        /// NoMoreEntries means the index has passed the last entry.
        /// </summary>
        public const int Success = 0;
        public const int NoMoreEntries = 259;
        /// <summary>
        /// Character capacity of the name and data buffers. The length arguments are reset to this
        /// capacity before every enumeration call, because the API overwrites them.
        /// </summary>
        public const int BufferMaxLength = 2048;

        /// <summary>
        /// Reads the name and data of the value at a given index, so GetStringValueFromWinApi can
        /// scan every value of a key. Passing null for lpType skips the type output.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegEnumValue(
            UIntPtr hKey,
            UInt32 dwIndex,
            StringBuilder lpValueName,
            ref Int32 lpcValueName,
            IntPtr lpReserved_MustBeZero,
            Int32[] lpType,
            StringBuilder lpDataName,
            ref Int32 lpcDataName);

        /// <summary>
        /// Opens a subkey under a root handle with the given access mask and returns its handle in
        /// phkResult. A nonzero result means the open failed.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int RegOpenKeyExW(
          UIntPtr hKey,
          string subKey,
          uint options,
          int sam,
          out UIntPtr phkResult);

        /// <summary>
        /// Reads the name of the subkey at a given index. The class outputs are passed as zero
        /// pointers, so only the name is requested.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegEnumKeyEx(
            UIntPtr hKey,       // handle to key to enumerate
            UInt32 dwIndex,     // subkey index
            StringBuilder lpValueName,     // subkey name
            ref int lpcValueName,    // size of subkey buffer
            IntPtr lpReserved_MustBeZero,    // reserved
            IntPtr lpType,          // class string buffer
            IntPtr lpDataName,  // size of class string buffer
            ref long lpcDataName    // last write time
            );

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="version"></param>
        /// <param name="bitness"></param>
        public OutlookInfo(Version version, Bitness bitness)
        {
            Version = version;
            Bitness = bitness;
        }

        /// <summary>
        /// Gets information about outlook
        /// </summary>
        public static OutlookInfo Current
        {
            // The first access runs the full detection. Later accesses return the same cached
            // instance, even if the registry has changed in between.
            get
            {
                if (_current == null)
                    _current = GetOutlookVersion();

                return _current;
            }
        }

        /// <summary>
        /// Outlook Version
        /// 11 = Outlook 2003
        /// 12 = Outlook 2007
        /// 14 = Outlook 2010
        /// </summary>
        public Version Version { get; private set; }  

        /// <summary>
        /// Bitness of Outlook 86=32bit Outlook, 64=64bit Outlook
        /// </summary>
        public Bitness Bitness { get; private set; }

        /// <summary>
        /// WiX Engine
        /// </summary>
        internal static Engine Engine { get; set; }

        /// <summary>
        /// Builds a version-to-bitness map from both registry readers and returns the entry with
        /// the highest version. Exceptions are caught and logged, and the default below is returned
        /// instead.
        /// </summary>
        private static OutlookInfo GetOutlookVersion()
        {
            // Fallback result for when nothing can be read or the map ends up empty: version 12.0,
            // 32-bit.
            OutlookInfo info = new OutlookInfo(new Version(12, 0), Bitness.x86);

            // version is read only by the log messages in the inner catch. value holds the last
            // Bitness text read by the managed loop.
            Version version = null;
            string value = string.Empty;

            try
            {
                // get version of hightest office version
                string[] officeVersions = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Office").GetSubKeyNames();
                List<Version> googleVersions = new List<Version>();

                foreach (var ov in officeVersions)
                {
                    // Accepts only names of two digits, a dot and one digit, e.g. "14.0" or
                    // "16.0". Names such as "9.0" or "Common" are skipped.
                    var r = new Regex(@"^\d\d\.\d$", RegexOptions.CultureInvariant);
                    if (r.IsMatch(ov))
                    {
                        googleVersions.Add(new Version(ov));
                    }
                }

                // Sort followed by Reverse gives descending order, e.g. 16.0, 15.0, 14.0.
                googleVersions.Sort();
                googleVersions.Reverse();


                // Gets an entry for each version whose Outlook subkey holds a parseable Bitness
                // value.
                Dictionary<Version, Bitness> officeBitness = new Dictionary<Version, Bitness>();

                foreach (var ov in googleVersions)
                {
                    // A version with a missing or unparseable Bitness value is skipped without
                    // logging; Enum.Parse throws for null or empty text.
                    try
                    {
                        // get bitness of outlook
                        RegistryKey outlookKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Office\\" + ov.Major + "." + ov.Minor + "\\Outlook");

                        if (outlookKey != null)
                        {
                            value = outlookKey.GetValue("Bitness") as string;
                            // Enum.Parse matches by name, so the text "x64" becomes Bitness.x64
                            // and "x86" becomes Bitness.x86.
                            officeBitness.Add(ov, (Bitness) Enum.Parse(typeof (Bitness), value));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // Adds versions the managed read missed and upgrades x86 entries to x64. If the
                // Office key cannot be opened here, the exception reaches the outer catch and the
                // default is returned, even when officeBitness already has entries.
                IterateAllOfficeVersionsViaWinApi(officeBitness);

                // sort list based on the key (version)
                var keyList = new List<Version>(officeBitness.Keys);
                // Descending order again, so keyList[0] is the newest version; e.g. keys {14.0,
                // 16.0} give 16.0.
                keyList.Sort();
                keyList.Reverse();

                try
                {
                    // On an empty map keyList[0] throws ArgumentOutOfRangeException. The catch
                    // below logs it, and info keeps its default.
                    info = new OutlookInfo(keyList[0], officeBitness[keyList[0]]);
                }
                catch (Exception ex)
                {
                    // The wording of the log text depends on which of value and version are
                    // non-null.
                    if (value != null && version != null)
                    {
                        Engine.Log(LogLevel.Standard,
                                   "Exception during ParsebitnessValue: Bitness: " + value + " \r\n OutlookVersion: " +
                                   version + System.Environment.NewLine + ex.Message);
                    }
                    else if (value == null)
                    {
                        Engine.Log(LogLevel.Standard,
                                   "Exception during ParsebitnessValue: OutlookVersion: " +
                                   version + System.Environment.NewLine + ex.Message);
                    }
                    else
                    {
                        Engine.Log(LogLevel.Standard,
                                   "Exception during ParsebitnessValue: Bitness: " + value + System.Environment.NewLine +
                                   ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when a registry read fails outside the inner tries. For example,
                // OpenSubKey returns null when the Office key is absent, and the GetSubKeyNames
                // call on it then throws.
                Engine.Log(LogLevel.Standard,
                           "Exception during reading OutlookInfo, Return default value" + System.Environment.NewLine +
                           ex.Message);
            }


            return info;
        }

        /// <summary>
        /// Iterate all Office versions in the registry based on WinApi calls for dictionary
        /// </summary>
        /// <param name="existingVersions">e.g. 12.0, Bitness.x64</param>
        private static void IterateAllOfficeVersionsViaWinApi(Dictionary<Version, Bitness> existingVersions)
        { 
            // The Office key is opened with KEY_READ so its subkeys can be enumerated, and the
            // versions are visited newest first.
            foreach (var ov in GetAllOfficeVersionsWinApi(GetRegistryKeyHandle("SOFTWARE\\Microsoft\\Office", HKEY_LOCAL_MACHINE, KEY_READ)))
            {
                // Each version is handled on its own, so a failure is logged and the loop moves on
                // to the next version.
                try
                {
                    if (existingVersions.ContainsKey(ov))
                    {
                        Bitness curBitness = existingVersions[ov];
                        // When no Bitness value is found the result is string.Empty, which makes
                        // Enum.Parse throw and lands in the catch.
                        Bitness newBitness = (Bitness)Enum.Parse(typeof(Bitness), GetBitnessValueFromWinApi(ov));

                        // Merge rule: an entry only ever moves from x86 to x64. Example: if the
                        // managed read mapped 16.0 to x86 and this read gives x64, 16.0 becomes
                        // x64. An existing x64 entry always stays x64.
                        if (curBitness == Bitness.x86 && newBitness == Bitness.x64)
                        {
                            existingVersions[ov] = newBitness;
                        } 
                    }
                    else
                    {
                        var bitness = (Bitness)Enum.Parse(typeof(Bitness), GetBitnessValueFromWinApi(ov));
                        existingVersions.Add(ov, bitness);    
                    }
                }
                catch (Exception e)
                {
                    Engine.Log(LogLevel.Standard, "Exception during WinApi: " + System.Environment.NewLine + "OL-Version: " + ov.ToString() + 
                        System.Environment.NewLine + e.Message);   
                }
            }
        }

        /// <summary>
        /// Gets all Microsoft Office versions (e.g. 14.0, 12.0, ...
        /// </summary>
        /// <param name="regKeyHandle">IntPtr of the registry key</param>
        /// <returns></returns>
        private static List<Version> GetAllOfficeVersionsWinApi(UIntPtr regKeyHandle)
        {
            // query all keys under Office and add valid version to a list
            List<Version> versions = new List<Version>();
            StringBuilder keyName = new StringBuilder(BufferMaxLength);
            string key;
            UInt32 i = 0;

            // Enumerates subkeys by index from 0 until the API reports NoMoreEntries. Any other
            // error code skips that index and moves to the next.
            while (true)
            {
                // Reset on every pass, because the call replaces this count with the length of the
                // name it wrote.
                int keyNameLength = keyName.Capacity;
                long classStringLength = 0;

                int returnValue = RegEnumKeyEx(regKeyHandle, i,
                    keyName, ref keyNameLength,
                    IntPtr.Zero, IntPtr.Zero, IntPtr.Zero,
                    ref classStringLength);

                if (returnValue == Success)
                {
                    key = keyName.ToString();

                    try
                    {
                        // Same two-digit, dot, one-digit filter as the managed loop. A name that
                        // fails to parse is skipped.
                        var r = new Regex(@"^\d\d\.\d$", RegexOptions.CultureInvariant);
                        if (r.IsMatch(key))
                        {
                            versions.Add(new Version(key));                                    
                        }
                    }
                    catch
                    {
                    }
                    
                    keyName.Length = 0;
                }
                else if (returnValue == NoMoreEntries)
                {
                    break;
                }

                i++;
            }

            // Returned newest first.
            versions.Sort();
            versions.Reverse();
            return versions;
        }


        /// <summary>
        /// Gets the Bitness from OutlookVersion
        /// </summary>
        /// <param name="outlookVersion">e.g. 14.0</param>
        /// <returns>e.g. "x64" or "x86"</returns>
        private static string GetBitnessValueFromWinApi(Version outlookVersion)
        {
            // Opens the version's Outlook subkey with query-value access and scans its values for
            // "Bitness". Returns string.Empty when no such value exists.
            return GetStringValueFromWinApi(
                    GetRegistryKeyHandle(
                        "SOFTWARE\\Microsoft\\Office\\" + outlookVersion.Major + "." +
                        outlookVersion.Minor + "\\Outlook",
                    HKEY_LOCAL_MACHINE,
                    KEY_QUERY_VALUE
                ), "Bitness");
        }


        /// <summary>
        /// Gets the UIntPtr of the registry via WinApi
        /// </summary>
        /// <param name="regKeyPath">registry e.g. "SOFTWARE\\Microsoft\\Office"</param>
        /// <param name="type">e.g.  HKEY_LOCAL_MACHINE</param>
        /// <param name="option">KEY_WOW64_32KEY, KEY_WOW64_64KEY, KEY_QUERY_VALUE</param>
        /// <returns>pointer on the registry</returns>
        private static UIntPtr GetRegistryKeyHandle(string regKeyPath, UIntPtr type, int option)
        {
            if (string.IsNullOrEmpty(regKeyPath))
            {
                throw new ArgumentNullException("regKeyPath", "GetRegistryKeyHandle: regKeyPath is null or empty.");
            }

            UIntPtr keyHandle;
            
            // Tries the 64-bit registry view first and falls back to the 32-bit view. An
            // ApplicationException is thrown only when both opens fail.
            if (RegOpenKeyExW(type, regKeyPath, 0, option | KEY_WOW64_64KEY, out keyHandle) != Success)
            {
                if (RegOpenKeyExW(type, regKeyPath, 0, option | KEY_WOW64_32KEY, out keyHandle) != Success)
                    throw new ApplicationException(string.Format("GetRegistryKeyHandle: Could not find registrykey [{0}\\{1}]", Microsoft.Win32.Registry.LocalMachine, regKeyPath));
            }

            return keyHandle;
        }

        /// <summary>
        /// Get a String value via WinApi of Registry handle e.g. "Bitness"
        /// </summary>
        /// <param name="regKeyHandle">registry e.g. the HKEY_LOCAL_MACHINE "SOFTWARE\\Microsoft\\Office"</param>
        /// <param name="valueNameToSearch">Name of value that will bee searched</param>
        /// <returns>Value content or string.Empty</returns>
        private static string GetStringValueFromWinApi(UIntPtr regKeyHandle, string valueNameToSearch)
        {
            StringBuilder valueName = new StringBuilder(BufferMaxLength);
            StringBuilder singleValue = new StringBuilder(BufferMaxLength);
            string value;
            UInt32 i = 0;

            // Walks the values by index until NoMoreEntries. The first value whose name matches
            // case-insensitively (e.g. "bitness" for "Bitness") returns its data as text.
            while (true)
            {
                // Both lengths are reset on every pass, because the call overwrites them with the
                // sizes it wrote.
                int nameLength = valueName.Capacity;
                int valueLength = singleValue.Capacity;

                int returnValue = RegEnumValue(
                    regKeyHandle,
                    i,
                    valueName,
                    ref nameLength,
                    IntPtr.Zero,
                    null,
                    singleValue,
                    ref valueLength);

                if (returnValue == Success)
                {
                    string valueNameString = valueName.ToString();
                    value = singleValue.ToString();
                    if (valueNameString.ToLower() == valueNameToSearch.ToLower())
                    {
                        return value;
                    }
                    
                    valueName.Length = 0;
                }
                else if (returnValue == NoMoreEntries)
                {
                    break;
                }

                i++;
            }
            // Reached only when no value name matched.
            return string.Empty; 
        }
    }
}
