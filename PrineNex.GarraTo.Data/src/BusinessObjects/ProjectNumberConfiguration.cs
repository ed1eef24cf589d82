using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Settings for how project numbers are built: an optional prefix, an optional running counter
    /// padded to a fixed width, and an optional suffix.
    /// </summary>
    [Serializable]
    public class ProjectNumberConfiguration : ConfigurationBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectNumberConfiguration" /> class
        /// </summary>
        public ProjectNumberConfiguration()
            : base()
        {
        }

        #region Präfix
        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, ob Prefix verwendet wird
        /// </summary>
        private static Guid ProjectNumber_Prefix_Enabled = new Guid("6F1053B7-B257-4DF3-8C87-D7323B7A7E62");

        /// <summary>
        /// Ermittlt ob diese Einstellung aktiviert ist
        /// </summary>
        /// <returns></returns>
        public bool GetPrefixIsEnabled()
        {
            Configuration configuration = Configurations[ProjectNumber_Prefix_Enabled];

            int intValue;
            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                if (int.TryParse(configuration.Value, out intValue))
                {
                    if (intValue != 0) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Legt fest ob diese Einstellung aktiviert ist
        /// </summary>
        /// <param name="value"></param>
        public void SetPrefixIsEnabled(bool value)
        {
            // Unlike several other setters in this class, a missing entry is skipped silently
            // here.
            Configuration configuration = Configurations[ProjectNumber_Prefix_Enabled];

            if (configuration != null)
            {
                configuration.Value = value ? "1" : "0";
            }
        }

        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, welcher Präfix verwendet wird
        /// </summary>
        private static Guid ProjectNumber_Prefix_Type = new Guid("4F0FF403-51F5-4DE2-ACE8-EA6180944AAA");

        /// <summary>
        /// Ermittelt welcher Präfix verwendet wird
        /// </summary>
        /// <returns></returns>
        public NumberPrefixType GetPrefixType()
        {
            Configuration configuration = Configurations[ProjectNumber_Prefix_Type];

            int intValue;
            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                // Values that parse but match no enum member fall back to None instead of casting
                // an undefined value.
                if (int.TryParse(configuration.Value, out intValue) && Enum.IsDefined(typeof(NumberPrefixType), intValue))
                {
                    return (NumberPrefixType)Enum.Parse(typeof(NumberPrefixType), configuration.Value);
                }
            }

            return NumberPrefixType.None;
        }

        /// <summary>
        /// Legt fest welcher Präfix verwendet wird
        /// </summary>
        /// <param name="value"></param>
        public void SetPrefixType(NumberPrefixType value)
        {
            // Rejects casts of integers that are not members of the enum, so only defined values
            // are ever stored.
            if (!Enum.IsDefined(typeof(NumberPrefixType), (int)value))
            {
                throw new ArgumentOutOfRangeException("value");
            }

            Configuration configuration = Configurations[ProjectNumber_Prefix_Type];

            if (configuration != null)
            {
                configuration.Value = ((int)value).ToString();
            }
        }

        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, Festen Text für Präfix verwenden
        /// </summary>
        private static Guid ProjectNumber_Prefix_FixText = new Guid("D12F505D-62B9-445F-B468-007CA77DE47D");

        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, Regex für Präfix verwenden
        /// </summary>
        private static Guid ProjectNumber_Prefix_RegexRule = new Guid("16916AE0-CBD2-406E-B91D-3FC7187B1CC4"); 

        /// <summary>
        /// Ermittelt den für Präfix zu verwendenden, festen Text
        /// </summary>
        /// <returns></returns>
        public string GetPrefixFixText()
        {
            Configuration configuration = Configurations[ProjectNumber_Prefix_FixText];

            if (configuration != null) return configuration.Value;

            return null;
        }

        /// <summary>
        /// Legt den für Präfix zu verwendenden, festen Text fest
        /// </summary>
        /// <param name="value"></param>
        public void SetPrefixFixText(string value)
        {
            Configuration configuration = Configurations[ProjectNumber_Prefix_FixText];

            // A null value throws on Trim. Input that is blank after trimming is stored as null,
            // so the FixText check treats it as unset.
            value = string.Empty.Equals(value.Trim()) ? null : value.Trim();

            if (configuration != null)
            {
                configuration.Value = value;
            }
        }

        /// <summary>
        /// Ermittelt den für Präfix zu verwendenden RegEx
        /// </summary>
        /// <returns></returns>
        public string GetPrefixRegexRule()
        {
            Configuration configuration = Configurations[ProjectNumber_Prefix_RegexRule];
            if (configuration != null) return configuration.Value;

            return null;
        }

        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, dem STD. Wert für das Präfix
        /// </summary>
        private static Guid ProjectNumber_Prefix_RegexDefault = new Guid("F05A6528-41ED-43A3-B441-2E8C45A0FEBD");

        /// <summary>
        /// Legt den für Präfix zu verwendenden, STD. Wert fest
        /// </summary>
        /// <param name="value"></param>
        public void SetPrefixRegexDefault(string value)
        {
            Configuration configuration = Configurations[ProjectNumber_Prefix_RegexDefault];

            value = string.Empty.Equals(value.Trim()) ? null : value.Trim();

            if (configuration != null)
            {
                configuration.Value = value;
            }
        }

        /// <summary>
        /// Ermittelt den für Präfix zu verwendenden STD. Wert
        /// </summary>
        /// <returns></returns>
        public string GetPrefixRegexDefault()
        {
            Configuration configuration = Configurations[ProjectNumber_Prefix_RegexDefault];
            if (configuration != null) return configuration.Value;

            return null;
        }

        /// <summary>
        /// Legt den für Präfix zu verwendenden RegEx fest
        /// </summary>
        /// <param name="value"></param>
        public void SetPrefixRegexRule(string value)
        {
            Configuration configuration = Configurations[ProjectNumber_Prefix_RegexRule];

            value = string.Empty.Equals(value.Trim()) ? null : value.Trim();

            if (configuration != null)
            {
                configuration.Value = value;
            }
        }
        #endregion

        #region Hochlaufendender Zähler
        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, ob hochlaufender Zähler im Nr-Kreislauf verwendet wird
        /// </summary>
        private static Guid ProjectNumber_Incremential_Enabled = new Guid("9e5b77c8-ff4d-4f56-af0e-479fe27410ec");

        /// <summary>
        /// Ermittlt ob diese Einstellung aktiviert ist
        /// </summary>
        /// <returns></returns>
        public bool GetIncrementialIsEnabled()
        {
            Configuration configuration = Configurations[ProjectNumber_Incremential_Enabled];

            int intValue;
            // Same rule as the other flags: only a parsable, non-zero integer turns the counter
            // on.
            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                if (int.TryParse(configuration.Value, out intValue))
                {
                    if (intValue != 0) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Legt fest ob diese Einstellung aktiviert ist
        /// </summary>
        /// <param name="value"></param>
        public void SetIncrementialIsEnabled(bool value)
        {
            Configurations[ProjectNumber_Incremential_Enabled].Value = value ? "1" : "0";
        }

        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, der Anfangsnummer für den Zähler
        /// </summary>
        private static Guid ProjectNumber_Incremential_BeginNumber = new Guid("65176570-2e85-4e15-81bc-2a51b3c36c89");

        /// <summary>
        /// Ermittelt die verwendete Anfangsnummer des hochlaufenden Zählers
        /// </summary>
        /// <returns></returns>
        public int GetIncremetialBeginNumber()
        {
            Configuration configuration = Configurations[ProjectNumber_Incremential_BeginNumber];
            // Holds the last number given out, not only the start value; BuildProjectNumber writes
            // each new number back here.
            if (configuration != null) return configuration.GetValue<int>();

            return 0;
        }

        /// <summary>
        /// Legt die zu verwendende Anfangsnummer des hochlaufenden Zählers fest
        /// </summary>
        /// <param name="value"></param>
        public void SetIncremetialBeginNumber(decimal value)
        {
            // A decimal with a fractional part is stored as it is, for example "5.5".
            Configurations[ProjectNumber_Incremential_BeginNumber].Value = value.ToString();
        }

        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, die Anzahl der Ziffern für den hochlaufenden Zähler
        /// </summary>
        private static Guid ProjectNumber_Incremential_Digits = new Guid("b90d8fe2-030e-4700-af54-d7cb6e5da881");

        /// <summary>
        /// Ermittelt die verwendete Anzahl Ziffern für den hochlaufenden Zähler
        /// </summary>
        /// <returns></returns>
        public decimal GetIncremetialDigits()
        {
            Configuration configuration = Configurations[ProjectNumber_Incremential_Digits];

            decimal decimalValue;
            // Falls back to zero when the value is missing or not a number, and then any value
            // length fails IsIncrementialValid.
            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                if (decimal.TryParse(configuration.Value, out decimalValue))
                {
                    return decimalValue;
                }
            }

            return decimal.Zero;
        }

        /// <summary>
        /// Legt die zu verwendende Anzahl Ziffern für den hochlaufenden Zähler fest
        /// </summary>
        /// <param name="value"></param>
        public void SetIncremetialDigits(decimal value)
        {
            Configurations[ProjectNumber_Incremential_Digits].Value = value.ToString();
        }
        #endregion

        #region Suffix
        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, ob Suffix verwendet wird
        /// </summary>
        private static Guid ProjectNumber_Suffix_Enabled = new Guid("f1a4edc6-73e8-4175-bb80-50341a7c4bdb");

        /// <summary>
        /// Ermittlt ob diese Einstellung aktiviert ist
        /// </summary>
        /// <returns></returns>
        public bool GetSuffixIsEnabled()
        {
            Configuration configuration = Configurations[ProjectNumber_Suffix_Enabled];

            int intValue;
            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                if (int.TryParse(configuration.Value, out intValue))
                {
                    if (intValue != 0) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Legt fest ob diese Einstellung aktiviert ist
        /// </summary>
        /// <param name="value"></param>
        public void SetSuffixIsEnabled(bool value)
        {
            Configurations[ProjectNumber_Suffix_Enabled].Value = value ? "1" : "0";
        }

        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, welcher Suffix verwendet wird
        /// </summary>
        private static Guid ProjectNumber_Suffix_Type = new Guid("78f0eab0-dc40-484f-ba83-6b1b081aa5fe");

        /// <summary>
        /// Ermittelt welcher Suffix verwendet wird
        /// </summary>
        /// <returns></returns>
        public NumberSuffixType GetSuffixType()
        {
            Configuration configuration = Configurations[ProjectNumber_Suffix_Type];

            int intValue;
            if (configuration != null && !string.IsNullOrEmpty(configuration.Value))
            {
                if (int.TryParse(configuration.Value, out intValue) && Enum.IsDefined(typeof(NumberSuffixType), intValue))
                {
                    return (NumberSuffixType)Enum.Parse(typeof(NumberSuffixType), configuration.Value);
                }
            }

            return NumberSuffixType.None;
        }

        /// <summary>
        /// Legt fest welcher Suffix verwendet wird
        /// </summary>
        /// <param name="value"></param>
        public void SetSuffixType(NumberSuffixType value)
        {
            // Same guard as SetPrefixType, but the write below has no null check on the entry.
            if (!Enum.IsDefined(typeof(NumberSuffixType), (int)value))
            {
                throw new ArgumentOutOfRangeException("value");
            }

            Configurations[ProjectNumber_Suffix_Type].Value = ((int)value).ToString();
        }

        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, Festen Text für Suffix verwenden
        /// </summary>
        private static Guid ProjectNumber_Suffix_FixText = new Guid("6021d76f-9f79-49d1-8f3b-296ebf185fe7");

        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, Regex für Suffix verwenden
        /// </summary>
        private static Guid ProjectNumber_Suffix_RegexRule = new Guid("0E3F6B9A-ABEA-42CD-B10A-E98294EDDF8D");

        /// <summary>
        /// Ermittelt den für Suffix zu verwendenden, festen Text
        /// </summary>
        /// <returns></returns>
        public string GetSuffixFixText()
        {
            Configuration configuration = Configurations[ProjectNumber_Suffix_FixText];

            if (configuration != null) return configuration.Value;
            return null;
        }

        /// <summary>
        /// Legt den für Suffix zu verwendenden, festen Text fest
        /// </summary>
        /// <param name="value"></param>
        public void SetSuffixFixText(string value)
        {
            Configuration configuration = Configurations[ProjectNumber_Suffix_FixText];
            // A null value throws on Trim; blank input is stored as null.
            value = string.Empty.Equals(value.Trim()) ? null : value.Trim();

            if (configuration != null)
            {
                configuration.Value = value;
            }
        }

        /// <summary>
        /// Ermittelt den für Suffix zu verwendenden RegEx
        /// </summary>
        /// <returns></returns>
        public string GetSuffixRegexRule()
        {
            Configuration configuration = Configurations[ProjectNumber_Suffix_RegexRule];

            if (configuration != null) return configuration.Value;
            return null;
        }

        /// <summary>
        /// Legt den für Suffix zu verwendenden RegEx fest
        /// </summary>
        /// <param name="value"></param>
        public void SetSuffixRegexRule(string value)
        {
            Configuration configuration = Configurations[ProjectNumber_Suffix_RegexRule];
            value = string.Empty.Equals(value.Trim()) ? null : value.Trim();

            if (configuration != null)
            {
                configuration.Value = value;
            }
        }

        /// <summary>
        /// Zugriffsinformationen für die Konfiguration, der STD. Wert für den Suffix
        /// </summary>
        private static Guid ProjectNumber_Suffix_RegexDefault = new Guid("3ea138bb-6b9d-4d3e-8e15-54b8d24eb87c");

        /// <summary>
        /// Legt den für Suffix zu verwendenden, STD. Wert fest
        /// </summary>
        /// <param name="value"></param>
        public void SetSuffixRegexDefault(string value)
        {
            Configuration configuration = Configurations[ProjectNumber_Suffix_RegexDefault];
            value = string.Empty.Equals(value.Trim()) ? null : value.Trim();

            if (configuration != null)
            {
                configuration.Value = value;
            }
        }

        /// <summary>
        /// Ermittelt den für Suffix zu verwendenden STD. Wert
        /// </summary>
        /// <returns></returns>
        public string GetSuffixRegexDefault()
        {
            Configuration configuration = Configurations[ProjectNumber_Suffix_RegexDefault];

            if (configuration != null) return configuration.Value;
            return null;
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Liefert den STD-Wert für den Präfix aus den aktuellen DB-Konfigurationen
        /// </summary>
        /// <returns></returns>
        public string GetPrefixDefaultValue()
        {
            // An unconfigured or AnyText type gives an empty string, so the caller can prefill
            // nothing.
            switch (GetPrefixType())
            {
                case NumberPrefixType.FixText:
                    return GetPrefixFixText();
                case NumberPrefixType.Regex:
                    return GetPrefixRegexDefault();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Liefert den STD-Wert für den hochlaufenden Zähler aus den aktuellen DB-Konfigurationen
        /// </summary>
        /// <returns></returns>
        public string GetIncrementialDefaultValue()
        {
            // A fixed placeholder shown in place of a number; the real number is only assigned in
            // BuildProjectNumber.
            string numberValue = "auto";
            return numberValue;
        }

        /// <summary>
        /// Liefert den STD-Wert für den Suffix aus den aktuellen DB-Konfigurationen
        /// </summary>
        /// <returns></returns>
        public string GetSuffixDefaultValue()
        {
            switch (GetSuffixType())
            {
                case NumberSuffixType.FixText:
                    return GetSuffixFixText();
                case NumberSuffixType.Regex:
                    return GetSuffixRegexDefault();
                default:
                    return string.Empty;
            }
        }


        /// <summary>
        /// Prüft den Präfix auf syntaktische Richtigkeit gegen die aktuelle DB-Konfigurationseinstellung
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsPrefixValid(ProjectNumberConfiguration configuration, string value)
        {
            // Both arguments are required even when the prefix is off, so a null value throws
            // before the enabled check.
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (value == null)
                throw new ArgumentNullException("value");

            if (configuration.GetPrefixIsEnabled())
            {
                NumberPrefixType type = configuration.GetPrefixType();

                switch (type)
                {
                    // The prefix is the only part that rejects an empty string; AnyText for the
                    // suffix accepts it.
                    case NumberPrefixType.AnyText:
                        // immer gültig, außer leerer String
                        if (value.Equals(string.Empty)) return false;

                        return true;
                    case NumberPrefixType.FixText:
                        // nur gült, wenn exakt der Inhalt übereinstimmt
                        if (configuration.GetPrefixFixText() == null || !configuration.GetPrefixFixText().Equals(value)) return false;

                        return true;
                    case NumberPrefixType.Regex:
                        // nur gült, wenn die Regeln gelten
                        if (configuration.GetPrefixRegexRule() == null) return false;
                        Regex regex = new Regex(configuration.GetPrefixRegexRule());
                        Match m = regex.Match(value);
                        // The match must span the whole value. Example: rule "[A-Z]{2}" accepts
                        // "AB" but not "ABC", where only "AB" matched.
                        if (m != null && m.Success && m.Value == value) return true;

                        return false;
                    default:
                        return false;
                }
            }
            else
            {
                // gilt immer, da nicht aktiviert
                return true;
            }
        }

        /// <summary>
        /// Prüft den hochlaufenden Zähler auf syntaktische Richtigkeit gegen die aktuelle DB-Konfigurationseinstellung
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsIncrementialValid(ProjectNumberConfiguration configuration, string value)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (value == null)
                throw new ArgumentNullException("value");

            if (configuration.GetIncrementialIsEnabled())
            {
                // The length must equal the digit count exactly. Example: with 4 digits "0042"
                // passes and "42" fails.
                if (Convert.ToDecimal(value.Length) != configuration.GetIncremetialDigits()) return false;

                // es ist ein Int zu sein
                int i;
                // Besides digits, int.TryParse also accepts a sign or surrounding spaces when the
                // length fits.
                if (!int.TryParse(value, out i)) return false;
            }

            // sonst gilt es immer, da nicht aktiviert
            return true;
        }

        /// <summary>
        /// Prüft den Suffix auf syntaktische Richtigkeit gegen die aktuelle DB-Konfigurationseinstellung
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsSuffixValid(ProjectNumberConfiguration configuration, string value)
        {
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (value == null)
                throw new ArgumentNullException("value");
            if (configuration.GetSuffixIsEnabled())
            {
                NumberSuffixType type = configuration.GetSuffixType();

                switch (type)
                {
                    case NumberSuffixType.AnyText:
                        // immer gültig
                        return true;
                    case NumberSuffixType.FixText:
                        // nur gült, wenn exakt der Inhalt übereinstimmt
                        if (configuration.GetSuffixFixText() == null || !configuration.GetSuffixFixText().Equals(value))
                            return false;
                        return true;
                    case NumberSuffixType.Regex:
                        // nur gült, wenn die Regeln gelten
                        if (configuration.GetSuffixRegexRule() == null) return false;
                        Regex regex = new Regex(configuration.GetSuffixRegexRule());
                        Match m = regex.Match(value);
                        // Same full-match rule as for the prefix.
                        if (m != null && m.Success && m.Value == value) return true;
                        return false;
                    default:
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Baut aus den gegebenen Prefixen und Suffix in Abhängigkeit für die aktuellen Konfigurationen die Projektnummer neu auf.
        /// </summary>
        /// <param name="prefix"></param>
        /// <param name="suffix"></param>
        /// <param name="maxNumber"></param>
        /// <returns></returns>
        public string BuildProjectNumber(string prefix, string suffix, ref int maxNumber)
        {
            StringBuilder newNumber = new StringBuilder();

            if (GetPrefixIsEnabled())
            {
                newNumber.Append(prefix);
            }

            if (GetIncrementialIsEnabled())
            {
                using (var model = new GarraToPMModel())
                {
                    // The counter is read fresh in its own context, not from the cached
                    // Configurations, so each call builds on the last saved number.
                    maxNumber = 0;
                    Configuration config = model.GetLoader<Configuration>().LoadSingle(ProjectNumber_Incremential_BeginNumber);
                    if (config != null)
                    {
                        maxNumber = config.GetValue<int>();
                    }

                    // Neue Laufnummer erzeugen und in Konfiguration speichern
                    maxNumber = maxNumber + 1;
                    if (config != null)
                        config.Value = maxNumber.ToString();

                    model.SaveChanges();

                    // Auffüllung mit 0 auf Digits Breite
                    string newId = maxNumber.ToString().PadLeft(Convert.ToInt32(GetIncremetialDigits()), '0');
                    newNumber.Append(newId);
                }
            }

            // The parts are joined without separators, in the order prefix, counter, suffix.
            if (GetSuffixIsEnabled())
            {
                newNumber.Append(suffix);
            }

            return newNumber.ToString();
        }


        #endregion
    }
}
