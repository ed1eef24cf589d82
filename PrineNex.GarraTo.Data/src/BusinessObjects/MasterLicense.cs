/*
 * Models one stored master license row with an id and a license key, and lazily turns that key
 * into license terms such as edition, client count, version range, product and expiry date.
 * Reading most term properties first calls DecryptIfNeeded, which runs Decrypt once. Decrypt
 * strips the key's separators and drops one character, then hands the rest to DecodeKey. DecodeKey
 * decodes z-base-32, checks a two-byte hash tail, decrypts 16 bytes and turns them into a string
 * of decimal digits that Decrypt slices into fields. A separate constructor builds demo licenses
 * directly from values and marks them decoded.
 */
using System;
using System.IO;

using PrineNex.Common.Data.BusinessObjects;
using PrineNex.Common.Security;
using System.Security.Cryptography;
using PrineNex.Common.Data.BusinessObjects.MetaData;
using PrineNex.GarraTo.Data.Licensing;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    /// <summary>
    /// Business Object representing 'table' MasterLicense
    /// </summary>
    [Serializable]
    [DoNotObfuscateType]
    [TableInfo(typeof(MasterLicense))]
    public class MasterLicense : BusinessObjectBase
    {
        #region MasterLicenseId

        /// <summary>
        /// Property names are shared between the PropertyName attributes and the change event
        /// arguments, so the events report the same name the metadata uses.
        /// </summary>
        public const string MASTERLICENSEID_PROPERTYNAME = "MasterLicenseId";
        [PropertyName(MASTERLICENSEID_PROPERTYNAME)]
        [ColumnInfo(true)]
        private Guid _masterLicenseId;

        #endregion MasterLicenseId
        #region LicenseKey

        public const string LICENSEKEY_PROPERTYNAME = "LicenseKey";
        [PropertyName(LICENSEKEY_PROPERTYNAME)]
        [ColumnInfo(false)]
        private string _licenseKey;

        #endregion LicenseKey

        #region Constructor

        /// <summary>
        /// Every object made through this constructor gets a fresh identity up front, so a new row
        /// has a usable key before it is saved.
        /// </summary>
        public MasterLicense()
            : base()
        {
            _masterLicenseId = Guid.NewGuid();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the new id exists before the parent link is
        /// set.
        /// </summary>
        public MasterLicense(BusinessObject parent)
            : this()
        {
            this.SetParentBusinessObject(parent);
        }

        /// <summary>
        /// Objects rebuilt from a serialization stream are marked Clean, so restoring them does not
        /// count as an unsaved edit.
        /// </summary>
        public MasterLicense(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            this.ObjectState = BusinessObjectState.Clean;
        }

        #endregion Constructor

        #region UserCreationHandler

        /// <summary>
        /// Each call creates a new model context and returns the loader that context provides for
        /// this type.
        /// </summary>
        public static BusinessObjectDataLoader<MasterLicense> GetLoader()
        {
            GarraToPMModel context = new GarraToPMModel();
            return context.GetLoader<MasterLicense>();
        }

        #endregion UserCreationHandler

        #region Properties

        /// <summary>
        /// Property MasterLicenseId (Guid)
        /// </summary>
        [PromptName(MASTERLICENSEID_PROPERTYNAME)]
        [FieldName("_masterLicenseId")]
        [ColumnInfo(true)]
        public virtual Guid MasterLicenseId
        {
            get { return _masterLicenseId; }
            // The setter is private, so only this class can change the id after construction.
            private set
            {
                Guid oldValue = _masterLicenseId;
                // Events are raised only while the object is attached and the value really
                // changes, so detached objects and no-op assignments skip them.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs eventArgsChanging = new BusinessObjectPropertyValueChangingEventArgs(MASTERLICENSEID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(eventArgsChanging);
                    // A handler that sets Cancel on the changing event leaves the old id in place,
                    // and no changed event follows.
                    if (eventArgsChanging.Cancel)
                        return;
                }
                _masterLicenseId = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs eventArgsChanged = new BusinessObjectPropertyValueChangedEventArgs(MASTERLICENSEID_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(eventArgsChanged);
                }
            }
        }

        /// <summary>
        /// Property LicenseKey (string)
        /// </summary>
        [PromptName(LICENSEKEY_PROPERTYNAME)]
        [FieldName("_licenseKey")]
        [ColumnInfo(false, false, 50)]
        public virtual string LicenseKey
        {
            get { return _licenseKey; }
            set
            {
                string oldValue = _licenseKey;
                // Uses the same rule as MasterLicenseId: no events when detached or when the new
                // string equals the old one, and a cancelled changing event keeps the old key.
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangingEventArgs eventArgsChanging = new BusinessObjectPropertyValueChangingEventArgs(LICENSEKEY_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanging(eventArgsChanging);
                    if (eventArgsChanging.Cancel)
                        return;
                }
                // Assigning a new key does not reset Decrypted, so terms already decoded from the
                // previous key stay in the fields.
                _licenseKey = value;
                if (this.IsAttached && oldValue != value)
                {
                    BusinessObjectPropertyValueChangedEventArgs eventArgsChanged = new BusinessObjectPropertyValueChangedEventArgs(LICENSEKEY_PROPERTYNAME, oldValue, value);
                    this.OnPropertyValueChanged(eventArgsChanged);
                }
            }
        }


        /// <summary>
        /// These backing fields are filled by Decrypt or by the demo constructor, never by the ORM
        /// column attributes, so they are not persisted themselves.
        /// </summary>
        private int _edition;
        private int _maxClientCount;
        private DateTime _dateExpiration;
        private Int64 _maxGarraToSubVersion;
        private Int64 _minGarraToSubVersion;
        private Int64 _maxGarraToVersion;
        private Int64 _minGarraToVersion;
        private Int32 _maxStorageSize;
        private Int64 _product;
        /// <summary>
        /// Guards the lazy decode: while false, each getter that calls DecryptIfNeeded tries to
        /// decode the key again.
        /// </summary>
        private bool _decrypted = false;

        /// <summary>
        /// Five groups of six characters plus four dashes give 34 characters, matching
        /// DEFAULT_LENGTH.
        /// </summary>
        public const string DEFAULT_LICENSE_KEY = "XXXXXX-XXXXXX-XXXXXX-XXXXXX-XXXXXX";
        public const int DEFAULT_LENGTH = 34;

        /// <summary>
        /// Reading this, and most of the other term properties below, can trigger a full key decode
        /// on first access.
        /// </summary>
        public int Edition
        {
            get
            {
                DecryptIfNeeded();
                return _edition;
            }
        }
        public int MaxClientCount
        {
            get
            {
                DecryptIfNeeded();
                return _maxClientCount;
            }
        }
        public DateTime DateExpiration
        {
            get
            {
                DecryptIfNeeded();
                return _dateExpiration;
            }
        }
        public Int64 MaxGarraToSubVersion
        {
            get
            {
                DecryptIfNeeded();
                return _maxGarraToSubVersion;
            }
        }
        public Int64 MinGarraToSubVersion
        {
            get
            {
                DecryptIfNeeded();
                return _minGarraToSubVersion;
            }
        }
        public Int64 MaxGarraToVersion
        {
            get
            {
                DecryptIfNeeded();
                return _maxGarraToVersion;
            }
        }
        public Int64 MinGarraToVersion
        {
            get
            {
                DecryptIfNeeded();
                return _minGarraToVersion;
            }
        }
        /// <summary>
        /// Returns the field as it stands, without calling DecryptIfNeeded; Decrypt never assigns
        /// it, so it is only set by the demo constructor.
        /// </summary>
        public Int32 MaxStorageSize
        {
            get
            {
                return _maxStorageSize;
            }
        }
        public Int64 Product
        {
            get
            {
                DecryptIfNeeded();
                return _product;
            }
        }
        /// <summary>
        /// Public so callers can mark terms as already known; setting it to true stops any later
        /// decode attempt.
        /// </summary>
        public bool Decrypted
        {
            set { _decrypted = value; }
            get { return _decrypted; }
        }

        #endregion Properties

        #region Description

        public const string DESCRIPTION_PROPERTYNAME = "Description";

        [PromptName(DESCRIPTION_PROPERTYNAME)]
        [FieldName("_description")]
        public virtual string Description
        {
            get
            {
                // Texts start with a space because each one is appended straight after the count,
                // for example 3 plus " Users" gives "3 Users".
                string userText = " User";
                string clientText = " Client";

                // Only counts above one use the plural, so a count of 0 or 1 both read "User" or
                // "Client".
                if (MaxClientCount > 1)
                {
                    userText = " Users";
                    clientText = " Clients";
                }

                // Reading Edition here, and MaxClientCount above, can decode the key, so
                // Description may be the first thing that fills the fields.
                switch ((EditionCodes)Edition)
                {
                    case EditionCodes.Personal:
                        return string.Format("GarraTo PM Ver. {0} Personal Edition", MaxGarraToVersion);
                    case EditionCodes.Upgrade_Personal_To_PersonalPlus:
                        return string.Format("GarraTo PM Ver. {0} Personal to Personal Plus upgrade", MaxGarraToVersion);
                    case EditionCodes.Personal_Plus:
                        return string.Format("GarraTo PM Ver. {0} Personal Plus Edition", MaxGarraToVersion);

                    // Machine-based editions use the client text, while the user-based editions
                    // further down use the user text.
                    case EditionCodes.WorkgroupServer_OutlookClient_Machine:
                        return string.Format("GarraTo PM Ver. {0} Workgroup Edition: 1 Server, {1}{2}", MaxGarraToVersion, MaxClientCount, clientText);
                    case EditionCodes.EnterpriseServer_OutlookClient_Machine:
                        return string.Format("GarraTo PM Ver. {0} Enterprise Edition 1 Server, {1}{2}", MaxGarraToVersion, MaxClientCount, clientText);

                    // Demo editions show the expiry date instead of a count, formatted with the
                    // current culture's short date pattern.
                    case EditionCodes.Demo_Azure_Account:
                        return string.Format("GarraTo now DEMO Ver. {0} ({1})", MaxGarraToVersion, DateExpiration.ToShortDateString());
                    case EditionCodes.Demo_Personal:
                    case EditionCodes.Demo_WorkgroupServer_OutlookClient_Machine:
                    case EditionCodes.Demo_EnterpriseServer_OutlookClient_Machine:
                        return string.Format("GarraTo PM DEMO Ver. {0} ({1})", MaxGarraToVersion, DateExpiration.ToShortDateString());

                    case EditionCodes.OutlookClient_Extension_Machine:
                        return string.Format("GarraTo PM Ver. {0} Clientaccess extensionlicense: {1}{2}", MaxGarraToVersion, MaxClientCount, clientText);
                    case EditionCodes.Upgrade_WorkgroupToEnterpriseServer:
                        return string.Format("GarraTo PM Ver. {0} Workgroup Server To Enterprise Server Upgrade", MaxGarraToVersion);

                    case EditionCodes.OutlookClient_Extension_User:
                        return string.Format("GarraTo PM Ver. {0} Outlook Useraccess extensionlicense: {1}{2}", MaxGarraToVersion, MaxClientCount, userText);
                    case EditionCodes.WorkgroupServer_OutlookClient_User:
                        return string.Format("GarraTo PM Ver. {0} Workgroup Edition: 1 Server, {1}{2}", MaxGarraToVersion, MaxClientCount, userText);
                    case EditionCodes.EnterpriseServer_OutlookClient_User:
                        return string.Format("GarraTo Ver. {0} Enterprise Edition 1 Server, {1}{2}", MaxGarraToVersion, MaxClientCount, userText);

                    case EditionCodes.WebClient_Extension_User:
                        return string.Format("GarraTo PM Ver. {0} Webclient extensionlicense: {1}{2}", MaxGarraToVersion, MaxClientCount, userText);
                    case EditionCodes.EnterpriseServer_WebClient_User:
                        return string.Format("GarraTo PM Ver. {0} Enterprise Edition 1 Server, {1}{2}", MaxGarraToVersion, MaxClientCount, userText);
                    case EditionCodes.Universal_Extension_User:
                        return string.Format("GarraTo PM Ver. {0} Universal extensionlicense: {1}{2}", MaxGarraToVersion, MaxClientCount, userText);
                    case EditionCodes.EnterpriseServer_Universial_User:
                        return string.Format("GarraTo PM Ver. {0} Enterprise Edition 1 Server, {1}{2}", MaxGarraToVersion, MaxClientCount, userText);
                    case EditionCodes.Upgrade_OutlookClient_To_UniversalClient_User:
                        return string.Format("GarraTo PM Ver. {0} Outlook to Universal upgrade license: {1}{2}", MaxGarraToVersion, MaxClientCount, userText);
                    case EditionCodes.Upgrade_WebClient_To_UniversalClient_User:
                        return string.Format("GarraTo PM Ver. {0} Web to Universal upgrade license: {1}{2}", MaxGarraToVersion, MaxClientCount, userText);

                    // These account editions leave the version out of the text and show only the
                    // user count.
                    case EditionCodes.ProfessionalServer_Azure_Account:
                        return string.Format("GarraTo now Professional User: {0}{1}", MaxClientCount, userText);
                    case EditionCodes.EnterpriseServer_Azure_Account:
                        return string.Format("GarraTo now Enterprise User: {0}{1}", MaxClientCount, userText);

                    case EditionCodes.Viewer_Extension_User:
                        return string.Format("GarraTo PM Ver. {0} Viewer Useraccess extensionlicense: {1}{2}", MaxGarraToVersion, MaxClientCount, userText);
                    case EditionCodes.Upgrade_Viewer_To_OutlookClient_User:
                        return string.Format("GarraTo PM Ver. {0} Viewer to Outlook upgrade license: {1}{2}", MaxGarraToVersion, MaxClientCount, userText);
                    case EditionCodes.Upgrade_Viewer_To_WebClient_User:
                        return string.Format("GarraTo PM Ver. {0} Viewer to Web upgrade license: {1}{2}", MaxGarraToVersion, MaxClientCount, userText);
                    case EditionCodes.Upgrade_Viewer_To_UniversalClient_User:
                        return string.Format("GarraTo PM Ver. {0} Viewer to Universal upgrade license: {1}{2}", MaxGarraToVersion, MaxClientCount, userText);

                    // NONE, and any number that matches no listed code, produce an empty
                    // description instead of an error.
                    case EditionCodes.NONE:
                    default:
                        return String.Empty;
                }
            }
        }

        #endregion Description

        #region Private

        /// <summary>
        /// Decodes right away; if decoding fails, Decrypted stays false and the term getters try
        /// again on each read.
        /// </summary>
        public MasterLicense(string licenseKey)
            : this()
        {
            this._licenseKey = licenseKey;
            this.Decrypt();
        }


		/// <summary>
		/// Generator for Demo Master Licenses without unencrypted Code. (Attention: do not use this method for commercial licenses)
		/// </summary>
		/// <param name="editionCodes"></param>
		/// <param name="userCount"></param>
		/// <param name="storagePerUser"></param>
		/// <param name="extraStorage"></param>
		/// <param name="validUntil"></param>
		public MasterLicense(EditionCodes editionCodes, int userCount, int storagePerUser, int extraStorage, DateTime validUntil)
        {
            // Set before anything reads Edition. IsDemoKey below goes through the Edition getter,
            // and with Decrypted already true it cannot try to decode the random key assigned
            // next.
            Decrypted = true;

            // The key is a random GUID string of 36 characters, which fits the column length of 50
            // but is not a decodable license code.
            LicenseKey = Guid.NewGuid().ToString();
            _minGarraToVersion = 0;
            _minGarraToSubVersion = 0;
            // An open version range from 0 to Int32.MaxValue, so any version check against these
            // limits passes.
            _maxGarraToVersion = Int32.MaxValue;
            _maxGarraToSubVersion = Int32.MaxValue;
            // This constructor does not chain to this(), so the id initializer in the
            // parameterless constructor does not run here.
            _edition = (int)editionCodes;
            _maxClientCount = userCount;
            _product = 1;
            _dateExpiration = validUntil;

            // storage size 
            _maxStorageSize = userCount * storagePerUser + extraStorage; // extra storage space for server license

            // if Demo then limit storage size to 5 GB
            if (_maxStorageSize > 5 && IsDemoKey)
            {
                // Example continued: for a demo edition, 7 is above 5, so the size becomes 5.
                // Non-demo editions keep 7.
                _maxStorageSize = 5;
            }
        }


        /// <summary>
        /// Decrypt code first
        /// </summary>
        private void DecryptIfNeeded()
        {
            // if not yet decrypted the decrypt
            if (!Decrypted)
            {
                // When Decrypt fails, its result is ignored and Decrypted stays false, so the
                // getter returns whatever the fields hold, which is zero or default for a fresh
                // object.
                Decrypt();
            }
        }


        /// <summary>
        /// Checking the hashsum which was saved with the encrypted code
        /// </summary>
        /// <param name="encryptedKey"></param>
        /// <returns></returns>
        private bool CheckHashSum(byte[] encryptedKey)
        {
            // Expects at least 18 bytes: 16 data bytes followed by two check bytes.
            int numKeyBytes = 16;

            MD5 hasher = MD5.Create();
            byte[] keyData = new byte[numKeyBytes];

            Array.Copy(encryptedKey, keyData, numKeyBytes);

            // MD5 is taken over the 16 data bytes only, never over the check bytes.
            byte[] encodedHash = hasher.ComputeHash(keyData);


            // Two chosen bytes of the 16-byte MD5 digest, at indexes 3 and 8, must equal the two
            // trailing bytes. Any other mismatch returns false.
            if ((encodedHash[3] == encryptedKey[16]) && (encodedHash[8] == encryptedKey[17]))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Start to decrypt the code
        /// </summary>
        /// <param name="encodedHexString"></param>
        /// <returns></returns>
        private string DecodeKey(string encodedHexString)
        {
            int numKeyBytes = 16;
            // Input is lower-cased first, so upper-case keys decode the same way. 18 bytes are 144
            // bits, and z-base-32 carries 5 bits per character, so 29 characters (145 bits) are
            // needed.
            byte[] encryptedKey = new ZBase32Encoder().Decode(encodedHexString.ToLower());

            // Any decoded length other than 18 returns null, which Decrypt treats as an
            // undecodable key.
            if (encryptedKey.Length != numKeyBytes + 2)
            {
                return null;
            }

            // HashCode überprüfen
            if (!IQSecurity.CheckHashSum(encryptedKey))
            {
                return null;
            }


            // Verschlüsselten Key aus dem Array holen
            byte[] keyData = new byte[numKeyBytes];
            // Only the first 16 bytes are decrypted; the two check bytes are left behind.
            Array.Copy(encryptedKey, keyData, numKeyBytes);

            //entschlüsseln mit vorhandenem IQSecurty-Objekt
            IQSecurity IQS = new IQSecurity("<LICENSE_DECRYPTION_KEY>", null, 4, 4);

            //hexString zu Bit-Array konvertieren
            System.Collections.BitArray ba = new System.Collections.BitArray(IQS.DecryptToBytes(keyData));


            //Entschlüsselung entsprechend GarraTo_Lizenzsystem_2.5.pdf und GarraTo_Lizenzsystem_2.6.pdf
            string strTemp = "";
            // The loop body adds 3 and the increment adds 1, so i moves 4 bits per pass: 128 bits
            // make 32 groups. Reading ba[i + 3] relies on the bit count being a multiple of 4.
            for (int i = 0; i < ba.Length; i += 3, i++)
            {
                // The first bit of each group becomes the most significant digit. For example bits
                // 1,0,1,1 give "1011", which is 11.
                string DualValue1 = (Convert.ToInt16(ba[i])).ToString() + (Convert.ToInt16(ba[i + 1])).ToString() + (Convert.ToInt16(ba[i + 2])).ToString() + (Convert.ToInt16(ba[i + 3])).ToString();
                // The decimal value is appended as text, so 0 to 9 adds one character and 10 to 15
                // adds two. Decrypt then reads fields by fixed positions in this string.
                strTemp = strTemp + (Convert.ToInt16(DualValue1, 2));
            }

            return strTemp;
        }


        /// <summary>
        /// Decryption, reading code information and putting them into attributes   
        /// </summary>
        /// <returns></returns>
        private bool Decrypt()
        {
            try
            {
                // A key in DEFAULT_LICENSE_KEY form loses its four dashes here, going from 34 to
                // 30 characters.
                string licenseKeyString = this._licenseKey.Replace("-", string.Empty);
                // Removes the character at index 4, leaving 29 characters, which is exactly the
                // z-base-32 length DecodeKey needs for 18 bytes. A null key or one shorter than 5
                // characters throws, and the catch returns false.
                licenseKeyString = licenseKeyString.Remove(4, 1); // delete 5. char as SeedData
                // Trim runs after the removal, so leading spaces would shift which character index
                // 4 hits.
                licenseKeyString = licenseKeyString.Trim();

                string sLicenseCode = DecodeKey(licenseKeyString);

                // Decrypted becomes true as soon as any code string comes back, before the fields
                // are parsed.
                Decrypted = !String.IsNullOrEmpty(sLicenseCode);
                if (!Decrypted)
                {
                    return false;
                }

                // alle Strings in Members umwandeln
                _product = Int64.Parse(sLicenseCode.Substring(0, 2));
                _edition = int.Parse(sLicenseCode.Substring(2, 2));
                _minGarraToVersion = Int64.Parse(sLicenseCode.Substring(4, 2));
                _minGarraToSubVersion = Int64.Parse(sLicenseCode.Substring(6, 1));
                _maxGarraToVersion = Int64.Parse(sLicenseCode.Substring(7, 2));
                _maxGarraToSubVersion = Int64.Parse(sLicenseCode.Substring(9, 1));
                // The five digits count days from 1899-12-30, the same zero day that OLE
                // Automation dates use, so "00001" means one day after it.
                _dateExpiration = new DateTime(1899, 12, 30).AddDays(double.Parse(sLicenseCode.Substring(10, 5)));
                _maxClientCount = int.Parse(sLicenseCode.Substring(15, 4));
                return true;
            }
            catch
            {
                // If a parse throws after Decrypted was set, false is returned while Decrypted
                // stays true, and any fields already parsed keep their new values.
                return false;
            }
        }

        /// <summary>
        /// Checksum generation
        /// </summary>
        /// <param name="p_strKey"></param>
        /// <returns></returns>
        private string GetCheckSum(string p_strKey)
        {
            string MyKey;
            // Only the first 16 characters count, and a shorter input throws. They are then split
            // into four blocks of 4.
            MyKey = p_strKey.Substring(0, 16);

            int i;
            long j;
            string s;
            string w;
            string x;
            string y;
            string z;

            s = MyKey.Substring(0, 4);
            w = MyKey.Substring(4, 4);
            x = MyKey.Substring(8, 4);
            y = MyKey.Substring(12, 4);

            // Each upper-case letter becomes its character code, so "A1B2" turns into "651662" and
            // the block grows longer. Any other non-digit, such as a lower-case letter, later
            // makes long.Parse throw.
            for (i = (int)'A'; i <= (int)'Z'; i++)
            {
                s = s.Replace(Convert.ToChar(i).ToString(), i.ToString());
                w = w.Replace(Convert.ToChar(i).ToString(), i.ToString());
                x = x.Replace(Convert.ToChar(i).ToString(), i.ToString());
                y = y.Replace(Convert.ToChar(i).ToString(), i.ToString());
            }

            // j is a step counter that walks 1 to 9, jumps from 10 to 65 ('A'), runs to 90 ('Z'),
            // and wraps from 91 back to 1. It is never reset between blocks, so each block's
            // result depends on all earlier blocks.
            j = 1;
            for (i = 1; i <= s.Length; i++)
            {
                // A block steps j once for each unit of digit times position, adding those
                // products up. For example "1200" gives 1×1 + 2×2 = 5 steps, so j goes from 1 to
                // 6.
                for (long k = 1; k <= (long.Parse(s.Substring(i - 1, 1)) * i); k++)
                {
                    j = j + 1;
                    if (j == 10)
                    {
                        j = (int)'A';
                    }
                    if (j == (int)'Z' + 1)
                    {
                        j = 1;
                    }
                }
            }

            // Because j is only ever 1–9 or 65–90, each block produces exactly one character: a
            // digit or a letter.
            if ((j >= (int)'A') && (j <= (int)'Z'))
            {
                z = Convert.ToChar(j).ToString();
            }
            else
            {
                z = j.ToString();
            }

            // The second block continues from the j that the first block left behind. Variable s
            // is reused here to hold this block's output character.
            for (i = 1; i <= w.Length; i++)
            {
                for (long k = 1; k <= (long.Parse(w.Substring(i - 1, 1)) * i); k++)
                {
                    j = j + 1;
                    if (j == 10)
                    {
                        j = (int)'A';
                    }
                    if (j == (int)'Z' + 1)
                    {
                        j = 1;
                    }
                }
            }
            if ((j >= (int)'A') && (j <= (int)'Z'))
            {
                s = Convert.ToChar(j).ToString();
            }
            else
            {
                s = j.ToString();
            }

            // The third block's result is stored in w, and the fourth block's result below is
            // stored in x, so the names do not match the blocks they came from.
            for (i = 1; i <= x.Length; i++)
            {
                for (long k = 1; k <= (long.Parse(x.Substring(i - 1, 1)) * i); k++)
                {
                    j = j + 1;
                    if (j == 10)
                    {
                        j = (int)'A';
                    }
                    if (j == (int)'Z' + 1)
                    {
                        j = 1;
                    }
                }
            }
            if ((j >= (int)'A') && (j <= (int)'Z'))
            {
                w = Convert.ToChar(j).ToString();
            }
            else
            {
                w = j.ToString();
            }

            for (i = 1; i <= y.Length; i++)
            {
                for (long k = 1; k <= (long.Parse(y.Substring(i - 1, 1)) * i); k++)
                {
                    j = j + 1;
                    if (j == 10)
                    {
                        j = (int)'A';
                    }
                    if (j == (int)'Z' + 1)
                    {
                        j = 1;
                    }
                }
            }
            if ((j >= (int)'A') && (j <= (int)'Z'))
            {
                x = Convert.ToChar(j).ToString();
            }
            else
            {
                x = j.ToString();
            }
            // Joins the four one-character results, so the checksum is always 4 characters long.
            return z + s + w + x;
        }

        /// <summary>
        /// returns a random number
        /// </summary>
        /// <param name="LowerLimit"></param>
        /// <param name="UpperLimit"></param>
        private int RandomID(int LowerLimit, int UpperLimit)
        {
            // Each call makes a new Random instance. Next returns a value from LowerLimit up to
            // but not including UpperLimit, and throws ArgumentOutOfRangeException if LowerLimit
            // is greater than UpperLimit.
            Random rnd = new Random();
            int rtn;
            rtn = rnd.Next(LowerLimit, UpperLimit);
            return rtn;
        }

        /// <summary>
        /// moves the character n steps 
        /// </summary>
        /// <param name="BaseString"></param>
        /// <param name="MovingSteps"></param>
        private string MoveCharToRight(string BaseString, long MovingSteps)
        {
            long i;
            string strtemp;
            strtemp = BaseString;
            for (i = 1; i <= MovingSteps; i++)
            {
                // Each step moves the first character to the end, so "ABCD" with 2 steps gives
                // "CDAB". An empty string throws as soon as any step runs, and zero or negative
                // steps return the input unchanged.
                strtemp = strtemp.Substring(1) + strtemp.Substring(0, 1);
            }
            return strtemp;
        }

        /// <summary>
        /// Moves the character n steps to the left
        /// </summary>
        /// <param name="BaseString"></param>
        /// <param name="MovingSteps"></param>
        private string MoveCharToLeft(string BaseString, long MovingSteps)
        {
            long i;
            string strtemp;
            strtemp = (BaseString);
            for (i = 1; i <= MovingSteps; i++)
            {
                // Each step moves the last character to the front, so "ABCD" with 1 step gives
                // "DABC". An empty string throws here too.
                strtemp = strtemp.Substring(strtemp.Length - 1, 1) + strtemp.Substring(0, strtemp.Length - 1);
            }
            return strtemp;
        }

        /// <summary>
        /// Count right
        /// </summary>
        /// <param name="Base"></param>
        /// <param name="MovingSteps"></param>
        private long MoveRight(long Base, long MovingSteps)
        {
            long i;
            long temp;
            temp = Base;

            for (i = 1; i <= MovingSteps; i++)
            {
                // Counts up within 0 to 99 and wraps to 0, so 98 moved 3 steps gives 99, 0, 1. A
                // start of 100 or more never hits the wrap test and just keeps counting up.
                if ((100) == temp + 1)
                {
                    temp = 0;
                }
                else
                {
                    temp = temp + 1;
                }
            }
            return temp;
        }

        /// <summary>
        /// Count left
        /// </summary>
        /// <param name="Base"></param>
        /// <param name="MovingSteps"></param>
        private long MoveLeft(long Base, long MovingSteps)
        {
            long i;
            long temp;
            temp = Base;

            for (i = 1; i <= MovingSteps; i++)
            {
                // Counts down within 0 to 99 and wraps to 99, so 1 moved 3 steps gives 0, 99, 98.
                // A negative start never wraps and keeps falling.
                if (-1 == temp - 1)
                {
                    temp = 99;
                }
                else
                {
                    temp = temp - 1;
                }
            }
            return temp;
        }


        /// <summary>
        /// Reads Edition, so on an undecoded object this check can trigger Decrypt. Only these four
        /// edition codes count as demo codes.
        /// </summary>
        public bool IsDemoKey
        {
            get
            {
                return Edition == (int) EditionCodes.Demo_Personal 
                    || Edition == (int) EditionCodes.Demo_WorkgroupServer_OutlookClient_Machine
                    || Edition == (int) EditionCodes.Demo_EnterpriseServer_OutlookClient_Machine
                    || Edition == (int) EditionCodes.Demo_Azure_Account;
            }
        }
        #endregion Private
    }
}
