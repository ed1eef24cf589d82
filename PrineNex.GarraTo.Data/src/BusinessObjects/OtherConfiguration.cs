using System;
using PrineNex.Common.Data;
using PrineNex.Common.Data.BusinessObjects;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
	/// <summary>
	/// Class for misc configurations
	/// </summary>
	/// <remarks>
	/// <para>Provides configutation values, that don't fit into other existing categories</para>
	/// </remarks>
	[Serializable]
	public class OtherConfiguration : ConfigurationBase
	{


		/// <summary>
		/// Writes the name straight to the current account and saves it at once, unlike the setters
		/// below that only change the Configurations collection. With no current account the call
		/// does nothing.
		/// </summary>
		public void SetAccountName(string name)
		{
			if (Contact.CurrentAccount != null)
			{
				Contact.CurrentAccount.AccountName = name;
				Contact.CurrentAccount.SaveChanges();
			}
		}

		public string GetAccountName()
		{
			// Returns an empty string rather than null when no account is current, so callers can
			// bind the result directly.
			return Contact.CurrentAccount == null ? string.Empty : Contact.CurrentAccount.AccountName;
		}

		/// <summary>
		/// Static Universal Identifier (SUI) of the Option-Dialog Configuration
		/// </summary>
		private static readonly Guid Option_Dialog_State = new Guid("CDD05D58-170D-4aaa-8B43-F5C4F0077CF5");

		/// <summary>
		/// Get the current state of the Option-Dialog
		/// </summary>
		/// <returns></returns>
		public static Contact GetOptionDialogLock()
		{

			// Loads the lock record directly through the loader instead of through Configurations,
			// so each call sees the stored state rather than this instance's cached copy.
			var config = Configuration.GetLoader().LoadSingle(Option_Dialog_State);

			// A missing record, a null value and an empty value all mean the dialog is unlocked,
			// and null is returned.
			if (config != null && !string.IsNullOrEmpty(config.Value))
			{
				var editor = Contact.GetEditorBySid(config.Value);

				// A stored id that matches no editor still counts as locked. An empty Contact is
				// returned so callers can tell "locked by an unknown user" apart from "unlocked"
				// (null).
				return editor ?? new Contact();
			}

			return null;
		}

		/// <summary>
		/// Set the state of the Option-Dialog
		/// </summary>
		/// <param name="contact">The contact whose ID indicates the person who edits the dialog</param>
		public static void SetOptionDialogLock(Contact contact)
		{
			// Loads the stored lock record afresh so an existing row is updated rather than
			// duplicated.
			var config = Configuration.GetLoader().LoadSingle(Option_Dialog_State);

			if (config == null)
				config = new Configuration();

			// The fixed key is set on both new and loaded records, so the row id always equals
			// Option_Dialog_State.
			config.SetPrimaryKeyValue(Option_Dialog_State);


			// Passing null clears the lock. GetOptionDialogLock then treats the null value as
			// unlocked.
			config.Value = contact == null ? null : contact.Sid;
			config.Key = "Option_Dialog_State";
			// Saved immediately, unlike the instance setters, so other sessions see the lock
			// without a separate save of this configuration.
			config.SaveChanges();
		}

		/// <summary>
		/// SUI for the Activity Dialog Configuration
		/// </summary>
		private static readonly Guid ActivityDialog_Show_Flag = new Guid("a26d8670-e0a7-11dd-ad8b-0800200c9a66");
		private static readonly Guid Time_Warning_Project_Complete = new Guid("6FA569E9-54F8-4983-8663-C9808D047C9E");
		private static readonly Guid Time_Warning_Project_End_Exeeded = new Guid("5770F8D3-56F4-48F5-9460-B135A26E1E75");
		private static readonly Guid Time_Warning_Planning_End_Exeeded = new Guid("19A83771-0F05-4721-ABBA-3B05C1FE2BBC");

		public bool GetTimeWarningProjectCompleteEnabled()
		{
			// Missing entry returns true, so the warning is on by default. A stored value that is
			// not an integer falls through and returns false. Any non-zero integer counts as
			// enabled.
			var config = Configurations[Time_Warning_Project_Complete];
			if (config != null)
			{
				int result;
				bool parseFlag = int.TryParse(config.Value, out result);
				if (parseFlag)
				{
					return result != 0;
				}
			}
			else
			{
				return true;
			}


			return false;
		}

		/// <summary>
		/// Sets the indication, wheter the user should see a dialog warning about not entering time information, while completing a project.
		/// </summary>
		public void SetTimeWarningProjectComplete(bool value)
		{
			// Creates the entry on first use under the fixed id. The change lives only in
			// Configurations until that collection is saved elsewhere.
			Configuration config = Configurations[Time_Warning_Project_Complete];
			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(Time_Warning_Project_Complete);
				config.Key = "Time_Warning_Project_Complete";
				this.Configurations.Add(config);
			}

			// Stored as "1"/"0" so the integer parse in the matching getter reads it back.
			config.Value = value ? "1" : "0";

		}

		public bool GetTimeWarningProjectEndExeededEnabled()
		{
			// Same rules as the project-complete warning: a missing entry gives true, an
			// unparsable value gives false, and non-zero gives true.
			var config = Configurations[Time_Warning_Project_End_Exeeded];
			if (config != null)
			{
				int result;
				bool parseFlag = int.TryParse(config.Value, out result);
				if (parseFlag)
				{
					return result != 0;
				}
			}
			else
			{
				return true;
			}


			return false;
		}

		/// <summary>
		/// Sets the indication, wheter the user should see a dialog warning when the project end is exceeded.
		/// </summary>
		public void SetTimeWarningProjectEndExceeded(bool value)
		{
			// The Key text keeps the "Exeeded" spelling of the field name. Changing it would
			// create a different stored key from existing rows.
			Configuration config = Configurations[Time_Warning_Project_End_Exeeded];
			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(Time_Warning_Project_End_Exeeded);
				config.Key = "Time_Warning_Project_End_Exeeded";
				this.Configurations.Add(config);
			}


			config.Value = value ? "1" : "0";

		}

		public bool GetTimeWarningPlanningEndExeededEnabled()
		{
			// Same defaults as the other time warnings: a missing entry gives true, an unparsable
			// value gives false.
			var config = Configurations[Time_Warning_Planning_End_Exeeded];
			if (config != null)
			{
				int result;
				bool parseFlag = int.TryParse(config.Value, out result);
				if (parseFlag)
				{
					return result != 0;
				}
			}
			else
			{
				return true;
			}


			return false;
		}

		/// <summary>
		/// Sets the indication, wheter the user should see a dialog warning when the planning end is exceeded.
		/// </summary>
		public void SetTimeWarningPlanningEndExceeded(bool value)
		{
			// Created on first set under the fixed id, then the value is written as "1" or "0".
			Configuration config = Configurations[Time_Warning_Planning_End_Exeeded];
			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(Time_Warning_Planning_End_Exeeded);
				config.Key = "Time_Warning_Planning_End_Exeeded";
				this.Configurations.Add(config);
			}


			config.Value = value ? "1" : "0";

		}

		/// <summary>
		/// Universal Identifier for the Show Progress Flag
		/// </summary>
		private static readonly Guid ActivityDialog_Show_Progress = new Guid("c498c420-e0a3-11dd-ad8b-0800200c9a66");

		/// <summary>
		/// SUI for the Search Doamin GUID of secondary search domain
		/// </summary>
		private static readonly Guid SearchDoamin_Text = new Guid("F4EC1D48-0662-4b7a-8143-ACA4B74C8CF1");

		/// <summary>
		/// SUI for the Compute Project Progress flag
		/// </summary>
		private static readonly Guid Compute_Progress = new Guid("5e432090-6586-4d52-bd16-cf4df73cd01e");

		/// <summary>
		/// Suid of the CalendarView Configuration
		/// </summary>
		public static readonly Guid Calendar_View = new Guid("798485f5-728d-4281-8d3f-dea13ee89324");

		/// <summary>
		/// Suid of Management View
		/// </summary>
		public static readonly Guid Management_View = new Guid("509cf684-7d88-47da-b862-aaf09d633a44");

		/// <summary>
		/// The unique ID of the flag "Empty ActionGroups allowed"
		/// </summary>
		public static readonly Guid Empty_Action_Group_Allowed = new Guid("78f9e5b2-d334-11dc-876f-be2756d89593");

        /// <summary>
        /// The unique ID of the flag for activated share point sync feature
        /// </summary>
        public static readonly Guid SharePoint_Client_Sync = new Guid("D82944FE-AC67-4091-9966-AD3DC4C3FF29");

        /// <summary>
        /// The unique ID of the flag private settings on Privacy Settings Page visible false or true
        /// </summary>
        public static readonly Guid Privacy_Settings_Enabled = new Guid("a2971170-336e-4041-bc1d-15b9bd9a326d");
        /// <summary>
        /// The unique ID of the flag update settings on Privacy Settings Page visible false or true
        /// </summary>
        public static readonly Guid Update_Settings_Enabled = new Guid("9126633d-29af-408c-a8d9-c2510b10335a");

        /// <summary>
		/// The unique ID of the flag if contact management is enabled or not
		/// </summary>
		public static readonly Guid Contact_Management = new Guid("D98660FD-BF47-43CC-BB84-646A83E59EEB");

		/// <summary>
		/// The unique ID of the flag for indicating the ablility to change the parent of a task
		/// </summary>
		private static readonly Guid Override_Permission_Planning_Modify = new Guid("cd618410-e17b-11dd-ad8b-0800200c9a66");

		/// <summary>
		/// The unique ID of the time limit to allow modifying action time in time tracking.
		/// </summary>
		private static readonly Guid ActionModifyTimeLimit = new Guid("36AB7FB7-600B-4083-8630-5296E1135582");

		/// <summary>
		/// SUI used by Outlook Plugin
		/// </summary>
		private static readonly Guid Outlook_Item_Category_Tag = new Guid("956C2FDB-0946-42af-BB93-932E04600E24");

		private static readonly Guid MARGINVALUES = new Guid("ae2dba1b-2092-4536-8389-9914db638652");

		private static readonly Guid STANDARDVALUES = new Guid("1a5b4e8d-5d1d-4cf4-9ed9-9eb7bab8a80f");

		/// <summary>
		/// SUID for automatic distribution of client licenses
		/// </summary>
		public static readonly Guid AUTOMATIC_CLIENTLICENSE_DISTRIBUTION = new Guid("2B80A12D-D403-4D49-8002-77D45F1F1BD2");

		/// <summary>
		/// SUID for the url of the exchange server
		/// </summary>
		public static readonly Guid EXCHANGE_SERVER_URL = new Guid("2868874a-60e4-474d-a2ad-2aee033d965b");

		/// <summary>
		/// SUID of the work duration per day in the management view
		/// </summary>
		public static readonly Guid WORK_DURATION_PER_DAY = new Guid("ac44cd39-ff70-4ffd-99af-408d0ee93aee");

		/// <summary>
		/// SUID of the refresh interval in the workpackages view
		/// </summary>
		public static readonly Guid WORKPACKAGES_REFRESH_INTERVAL = new Guid("E30D7354-BBEF-4EFF-BD1B-DA7D7DC03B4C");

        /// <summary>
        /// SUID of the Currency Symbol
        /// </summary>
        public static readonly Guid CURRENCY_SYMBOL = new Guid("aeddc360-cdc9-48e9-be09-f7aa1b7cfb3d");
       
        /// <summary>
        /// SUID of the custom color for Resource Overview Allocated
        /// </summary>
		public static readonly Guid CUSTOM_COLOR_RESSOURCE_OVERVIEW_ALLOCATED = new Guid("0315F20F-7C8B-42A5-ABBC-441637F6042D");
        
        /// <summary>
        /// SUID of the custom color for Resource Overview Over Allocated
        /// </summary> 
		public static readonly Guid CUSTOM_COLOR_RESSOURCE_OVERVIEW_OVER_ALLOCATED = new Guid("09C04846-D4C2-4A88-BE5D-890EF53ACED9");
        
        /// <summary>
        /// SUID for color configuration for Resource Overview Over Allocated
        /// </summary>
		public static readonly Guid CUSTOM_COLOR_RESSOURCE_OVERVIEW_OVER_ALLOCATED_MAX = new Guid("DDA3235B-9B0B-45ED-8C83-7139B58E44FE");
        
        /// <summary>
        /// SUID for color configuration (True = Custom, False = Default)
        /// </summary>
		public static readonly Guid DEFAULT_OR_CUSTOM_COLOR_FOR_RESOURCE_OVERVIEW = new Guid("79F7F99A-1229-4BBB-828D-1DC63A624D0C");
        
        /// <summary>
        /// SUID for share point connections
        /// </summary> 
		public static readonly Guid SHAREPOINT_CLIENTSYNC_PATH = new Guid("4739E8DE-359D-4055-8BA1-463722595017");
        
        /// <summary>
        /// SUID for share point connections
        /// </summary> 
		public static readonly Guid SHAREPOINT_CLIENTSYNC_LIST = new Guid("9BA8D97D-A04A-4848-90FF-F118C2E34C89");
        
        /// <summary>
        /// SUID for share point connections
        /// </summary> 
		public static readonly Guid SHAREPOINT_CLIENTSYNC_COLUMNS = new Guid("E1406BFC-C87D-4B39-B078-359335AEAD7F");
        
        /// <summary>
        /// SUID for the prenotification time value
        /// </summary>
		public static readonly Guid PRENOTIFICATION_VALUE = new Guid("0ED1C0F9-DB3F-40B3-ADB5-34DE04F86295");
        
        /// <summary>
        /// SUID for the prenotification flag
        /// </summary> 
		public static readonly Guid PRENOTIFICATION_ENABLED = new Guid("E0F7E936-AA98-4059-B339-280BA0B8AF0B");

		public string GetSearchDomainText()
		{
			// A missing entry yields an empty string. A stored null is returned as is.
			Configuration config = Configurations[SearchDoamin_Text];

			if (config != null)
			{
				return config.Value;
			}

			return string.Empty;
		}

		public int GetWorkDurationPerDay()
		{
			// Values outside 1..23, unparsable values and a missing entry all fall back to 1. For
			// example, "8" gives 8, while "24" or "abc" gives 1.
			Configuration config = Configurations[WORK_DURATION_PER_DAY];
			int result;

			if (config != null && int.TryParse(config.Value, out result))
			{
				if (result >= 1 && result <= 23)
				{
					return result;
				}
			}

			return 1;
		}

		/// <summary>
		/// The stored Key is "Secondary_Search_Domain", not the field name, so lookups by key must
		/// use that text.
		/// </summary>
		public void SetSearchDomainText(string value)
		{
			Configuration config = Configurations[SearchDoamin_Text];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(SearchDoamin_Text);
				config.Key = "Secondary_Search_Domain";
				Configurations.Add(config);
			}

			config.Value = value;
		}

		public string GetExchangeUrl()
		{
			// A missing entry gives an empty string. The value is returned unvalidated.
			Configuration config = Configurations[EXCHANGE_SERVER_URL];

			if (config != null)
			{
				return config.Value;
			}

			return string.Empty;
		}

		/// <summary>
		/// The value is stored verbatim. The method name differs from the getter GetExchangeUrl.
		/// </summary>
		public void SetExchangeServerUrl(string value)
		{
			Configuration config = Configurations[EXCHANGE_SERVER_URL];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(EXCHANGE_SERVER_URL);
				config.Key = "Exchange_Url";
				Configurations.Add(config);
			}

			config.Value = value;
		}

		public bool GetAutomaticLicenseDistributionEnabled()
		{
			// On by default: only an entry that parses to exactly 0 disables distribution. Missing
			// or unparsable values give true.
			var config = Configurations[AUTOMATIC_CLIENTLICENSE_DISTRIBUTION];

			if (config != null)
			{
				int result;
				bool parseFlag = int.TryParse(config.Value, out result);

				if (parseFlag && result == 0)
				{
					return false;
				}
			}

			return true;
		}

		public void SetAutomaticLicenseDistribution(bool value)
		{
			var config = Configurations[AUTOMATIC_CLIENTLICENSE_DISTRIBUTION];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(AUTOMATIC_CLIENTLICENSE_DISTRIBUTION);
				config.Key = "Automatic_License_Distribution";
				Configurations.Add(config);
			}

			config.Value = value ? "1" : "0";
		}

		/// <summary>
		/// Stores any int as given. The getter's 1..23 clamp is applied only on read, so 0 or 30 is
		/// saved but read back as 1.
		/// </summary>
		public void SetWorkDurationPerDay(int value)
		{
			Configuration config = Configurations[WORK_DURATION_PER_DAY];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(WORK_DURATION_PER_DAY);
				config.Key = "WorkingHoursPerDay";
				Configurations.Add(config);
			}

			config.Value = value.ToString();
		}

		public bool GetComputeProgressEnabled()
		{
			// Off by default: a missing or unparsable entry gives false, and any non-zero integer
			// gives true.
			var config = Configurations[Compute_Progress];

			if (config != null)
			{
				int result;
				bool parseFlag = int.TryParse(config.Value, out result);

				if (parseFlag)
				{
					return result != 0;
				}
			}

			return false;
		}

		public void SetComputeProgressEnabled(bool value)
		{
			var config = Configurations[Compute_Progress];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(Compute_Progress);
				config.Key = "Compute_Progress";
				Configurations.Add(config);
			}

			config.Value = value ? "1" : "0";
		}

		/// <summary>
		/// Gets the time limit for modifying action time in time tracking (default 30)
		/// </summary>
		public int GetTimeTrackingModifyTimeLimit()
		{
			// Defaults to 30 when missing or unparsable. Negative and zero values pass through
			// unchanged.
			var config = Configurations[ActionModifyTimeLimit];
			int result;

			if (config != null && int.TryParse(config.Value, out result))
			{
				return result;
			}

			return 30;
		}

		/// <summary>
		/// Stores the raw int. The getter applies its default of 30 only when the entry is missing
		/// or unparsable.
		/// </summary>
		public void SetTimeTackingModifyTimeLimit(int value)
		{
			var config = Configurations[ActionModifyTimeLimit];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(ActionModifyTimeLimit);
				config.Key = "ActionModifyTimeLimit";
				Configurations.Add(config);
			}

			config.Value = value.ToString();
		}

		public bool GetOutlookItemCategoryTagEnabled()
		{
			var config = Configurations[Outlook_Item_Category_Tag];
			int result;

			// On unless the stored value parses to 0. The short-circuit order means result is read
			// only after a successful parse.
			return config == null || !int.TryParse(config.Value, out result) || result != 0;
		}

		public void SetOutlookItemCategoryTag(bool value)
		{
			var config = Configurations[Outlook_Item_Category_Tag];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(Outlook_Item_Category_Tag);
				config.Key = "Outlook_Item_Category_Tag";
				Configurations.Add(config);
			}

			config.Value = value ? "1" : "0";
		}

		public int GetManagementViewStandardValue()
		{
			// Defaults to 160 when missing or unparsable. The stored Key is "StandardSollValue".
			var config = Configurations[STANDARDVALUES];
			int result;

			if (config != null && int.TryParse(config.Value, out result))
			{
				return result;
			}

			return 160;
		}

		public void SetManagementViewStandardValue(int value)
		{
			var config = Configurations[STANDARDVALUES];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(STANDARDVALUES);
				config.Key = "StandardSollValue";
				Configurations.Add(config);
			}

			config.Value = value.ToString();
		}

		public string GetManagementViewMarginValue()
		{
			// The default string is returned only when no entry exists. A stored null or empty
			// value is returned as is.
			var config = Configurations[MARGINVALUES];

			if (config != null)
			{
				return config.Value;
			}

			return "v 30/v 60/v 61/";
		}

		public void SetManagementViewMarginValue(string value)
		{
			var config = Configurations[MARGINVALUES];

			if (config == null)
			{
				// The Key for the margin values is "Conditions", not the field name.
				config = new Configuration();
				config.SetPrimaryKeyValue(MARGINVALUES);
				config.Key = "Conditions";
				Configurations.Add(config);
			}

			config.Value = value;
		}

		public string GetSharePointClientsSyncPath()
		{
			// The placeholder path is returned only when no entry exists, so callers get text even
			// before any setup.
			var config = Configurations[SHAREPOINT_CLIENTSYNC_PATH];

			if (config != null)
			{
				return config.Value;
			}

			return "http://SharePointServerPath/personal/yourname";
		}

		public void SetSharePointClientsSyncPath(string SharePointPath)
		{
			var config = Configurations[SHAREPOINT_CLIENTSYNC_PATH];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(SHAREPOINT_CLIENTSYNC_PATH);
				config.Key = "SHAREPOINT_CLIENTSYNC_PATH";
				Configurations.Add(config);
			}

			config.Value = SharePointPath;
		}

		public string GetSharePointClientsSyncList()
		{
			var config = Configurations[SHAREPOINT_CLIENTSYNC_LIST];

			if (config != null)
			{
				return config.Value;
			}

			// The default list name applies only when no entry exists.
			return "garrato_kunden";
		}

		public void SetSharePointClientsSyncList(string SharePointList)
		{
			var config = Configurations[SHAREPOINT_CLIENTSYNC_LIST];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(SHAREPOINT_CLIENTSYNC_LIST);
				config.Key = "SHAREPOINT_CLIENTSYNC_LIST";
				Configurations.Add(config);
			}

			config.Value = SharePointList;
		}

		public string GetSharePointClientsSyncColumns()
		{
			var config = Configurations[SHAREPOINT_CLIENTSYNC_COLUMNS];

			if (config != null)
			{
				return config.Value;
			}

			// The default is a comma-separated column list. Callers split the stored value the
			// same way.
			return "Firmenname,Abkürzung,Kurzzeichen";
		}

		public void SetSharePointClientsSyncColumns(string SharePointColumns)
		{
			var config = Configurations[SHAREPOINT_CLIENTSYNC_COLUMNS];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(SHAREPOINT_CLIENTSYNC_COLUMNS);
				config.Key = "SHAREPOINT_CLIENTSYNC_COLUMNS";
				Configurations.Add(config);
			}

			config.Value = SharePointColumns;
		}
		
		/// <summary>
		/// Gibt die Aktualisierungsintervallzeit für Workpackages an.
		/// </summary> 
		public TimeSpan GetWorkpackagesRefreshInterval()
		{
			// The default of 5 minutes applies only when no entry exists. An unparsable value
			// gives 10, and anything below 1 is raised to 1. For example, "0.5" gives 1 minute and
			// "abc" gives 10 minutes.
			Configuration config = Configurations[OtherConfiguration.WORKPACKAGES_REFRESH_INTERVAL];
			var ret = 5d;
			
			// double.TryParse uses the current culture, so the decimal separator written by the
			// setter must match the one used on read.
			if (config != null && !double.TryParse(config.Value, out ret))
			{
				//ungültige schreibweise reparieren
				ret = 10;
			}

			if (ret < 1)
			{
				//Mindestens 1 Minute setzen
				ret = 1;
			}

			return TimeSpan.FromMinutes(ret);
		}


		#region "Additional Configurations (no settings)"

        /// <summary>
        /// Gibt das gewünschte Währungssymbol zurück
        /// </summary> 
        public string GetCurrencySymbol()
        {
            // An empty string, not null, is returned when no symbol is configured.
            Configuration config = Configurations[OtherConfiguration.CURRENCY_SYMBOL];

            if (config != null)
			{
                return config.Value;
			}

			return string.Empty;
        }

        /// <summary>
        /// Setzt das gewünschte Währungssymbol
        /// </summary> 
        public void SetCurrencySymbol (string symbol)
        {
            Configuration config = Configurations[CURRENCY_SYMBOL];

            if (config == null)
            {
                config = new Configuration();
                config.SetPrimaryKeyValue(CURRENCY_SYMBOL);
                config.Key = "Currency_Symbol";
                Configurations.Add(config);
            }

            config.Value = symbol;
        }
            

		/// <summary>
		/// Setzt die Aktualisierungsintervallzeit für Workpackages
		/// </summary> 
		public void SetWorkpackagesRefreshInterval(TimeSpan interval)
		{
			// Stored in minutes as text. For example, 90 seconds is written as "1.5" and 20
			// seconds as "1".
			Configuration config = Configurations[OtherConfiguration.WORKPACKAGES_REFRESH_INTERVAL];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(OtherConfiguration.WORKPACKAGES_REFRESH_INTERVAL);
				config.Key = "WORKPACKAGES_REFRESH_INTERVAL";
				Configurations.Add(config);
			}

			// Values under one minute are written as "1", matching the lower bound applied by the
			// getter.
			config.Value = interval.TotalMinutes < 1 ? "1" : interval.TotalMinutes.ToString();
		}

		public void SetPreNotificationTimeValue(int days)
		{
			var config = Configurations[PRENOTIFICATION_VALUE];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(PRENOTIFICATION_VALUE);
				config.Key = "PRENOTIFICATION_TIME_VALUE";
				Configurations.Add(config);
			}

			// Stores the number of days as given, with no range check.
			config.Value = days.ToString();
		}

		public int GetPreNotificationTimeValue()
		{
			var config = Configurations[PRENOTIFICATION_VALUE];

			// default 1 Tag
			var value = 1;

			if (config != null)
			{
				int.TryParse(config.Value, out value);
				return value;
			}

			return value;
		}

		public bool GetPreNotificationEnabled()
		{
			// Off by default: a missing or unparsable entry gives false.
			var config = Configurations[PRENOTIFICATION_ENABLED];

			if (config != null)
			{
				int result;
				bool parseFlag = int.TryParse(config.Value, out result);


				if (parseFlag)
				{
					return result != 0;
				}

			}

			return false;
		}

        public void SetPreNotification(bool value)
        {
            var config = Configurations[PRENOTIFICATION_ENABLED];

			if(config == null)
            {
                config = new Configuration();
                config.SetPrimaryKeyValue(PRENOTIFICATION_ENABLED);
                config.Key = "PRENOTIFICATION_ENABLED";
                Configurations.Add(config);
            }

            config.Value = value == true ? "1" : "0";
        }

        /// <summary>
        /// Get wether private settings should set visible false or true on personal settings page.
        /// </summary>
        public bool GetPrivacySettingsEnabled()
        {
            // Visible by default: only an integer other than 1 hides the settings. An unparsable
            // value counts as visible.
            var config = Configurations[Privacy_Settings_Enabled];

            if (config != null)
            {
                int result;
                bool parseFlag = int.TryParse(config.Value, out result);


                if (parseFlag && result != 1)
                {
                    return false;
                }
                
            }

            return true;
        }

        public void SetPrivacySettingsEnabled(bool value)
        {
            var config = Configurations[Privacy_Settings_Enabled];

            if (config == null)
            {
                config = new Configuration();
                config.SetPrimaryKeyValue(Privacy_Settings_Enabled);
                config.Key = "Privacy_Settings_Enabled";
                Configurations.Add(config);
            }

            config.Value = value == true ? "1" : "0";
        }

        /// <summary>
        /// Get wether update settings should set visible false or true on personal settings page.
        /// </summary>
        public bool GetUpdateSettingsEnabled()
        {
            // Same rule as privacy settings: only a parsed integer other than 1 returns false.
            var config = Configurations[Update_Settings_Enabled];

            if (config != null)
            {
                int result;
                bool parseFlag = int.TryParse(config.Value, out result);


                if (parseFlag && result != 1)
                {
                    return false;
                }

            }

            return true;

        }
        /// <summary>
        /// Set wether update settings should set visible false or true on personal settings page.
        /// </summary>
        /// <param name="value"></param>
        public void SetUpdateSettingsEnabled(bool value)
        {
            var config = Configurations[Update_Settings_Enabled];

            if (config == null)
            {
                config = new Configuration();
                config.SetPrimaryKeyValue(Update_Settings_Enabled);
                config.Key = "Update_Settings_Enabled";
                Configurations.Add(config);
            }

            config.Value = value == true ? "1" : "0";
        }

         /// <summary>
        /// Gets the custom color for Resource Overview Allocated
        /// </summary>
		public int GetCustomColorRessourceOverviewAllocated()
		{
			// 0 is returned when the entry is missing or unparsable. The int is the stored colour
			// value as written by the setter.
			var config = Configurations[CUSTOM_COLOR_RESSOURCE_OVERVIEW_ALLOCATED];

			int ret = 0;

			if (config != null)
			{
				int.TryParse(config.Value, out ret);
				return ret;
			}
            
			return ret;

		}

        /// <summary>
        /// Gets the custom color for Resource Overview Over Allocated
        /// </summary>
		public int GetCustomColorRessourceOverviewOverAllocated()
		{
			var config = Configurations[CUSTOM_COLOR_RESSOURCE_OVERVIEW_OVER_ALLOCATED];

			int ret = 0;

			if (config != null)
			{
				int.TryParse(config.Value, out ret);
				return ret;
			}
            
			return ret;

		}

        /// <summary>
        /// Gets the custom color for Resource Overview Over Allocated Max
        /// </summary>
		public int GetCustomColorRessourceOverviewOverAllocatedMax()
		{
			var config = Configurations[CUSTOM_COLOR_RESSOURCE_OVERVIEW_OVER_ALLOCATED_MAX];

			int ret = 0;

			if (config != null)
			{
				int.TryParse(config.Value, out ret);
				return ret;
			}
            
			return ret;

		}

        /// <summary>
        /// Gets the custom color for Resource Overview Custom or Default (True = Custom)
        /// </summary>
		public bool GetCustomColorConfigSetting()
		{
			// Stored as "True"/"False" via bool.ToString, not "1"/"0". A value that fails
			// bool.TryParse yields false, while a missing entry yields true.
			var config = Configurations[DEFAULT_OR_CUSTOM_COLOR_FOR_RESOURCE_OVERVIEW];

			// default (True = Custom)
			bool ret = true;

			if (config != null)
			{
				bool.TryParse(config.Value, out ret);
				return ret;
			}
            
			return ret;

		}

        /// <summary>
        /// Sets the custom color for Resource Overview Allocated
        /// </summary>
		public void SetCustomColorRessourceOverviewAllocated(int customColor)
		{
			Configuration config = Configurations[CUSTOM_COLOR_RESSOURCE_OVERVIEW_ALLOCATED];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(CUSTOM_COLOR_RESSOURCE_OVERVIEW_ALLOCATED);
				config.Key = "CUSTOM_COLOR_RESOURCE_OVERVIEW_ALLOCATED";
				Configurations.Add(config);
			}

			config.Value = customColor.ToString();
		}

        /// <summary>
        /// Sets the custom color for Resource Overview Over Allocated
        /// </summary>
		public void SetCustomColorRessourceOverviewOverAllocated(int customColor)
		{
			Configuration config = Configurations[CUSTOM_COLOR_RESSOURCE_OVERVIEW_OVER_ALLOCATED];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(CUSTOM_COLOR_RESSOURCE_OVERVIEW_OVER_ALLOCATED);
				config.Key = "CUSTOM_COLOR_RESOURCE_OVERVIEW_OVER_ALLOCATED";
				Configurations.Add(config);
			}

			config.Value = customColor.ToString();
		}

        /// <summary>
        /// Sets the custom color for Resource Overview Over Allocated Max
        /// </summary>
		public void SetCustomColorRessourceOverviewOverAllocatedMax(int customColor)
		{
			Configuration config = Configurations[CUSTOM_COLOR_RESSOURCE_OVERVIEW_OVER_ALLOCATED_MAX];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(CUSTOM_COLOR_RESSOURCE_OVERVIEW_OVER_ALLOCATED_MAX);
				// The Key spelling "RESSOURCE" differs from the other two colour keys. Existing
				// rows depend on this exact text.
				config.Key = "CUSTOM_COLOR_RESSOURCE_OVERVIEW_OVER_ALLOCATED_MAX";
				Configurations.Add(config);
			}

			config.Value = customColor.ToString();
		}

		/// <summary>
		/// Sets the configuration setting for Resource Overview (True = Custom, False = Default)
		/// </summary>
		public void SetCustomColorConfigSetting(bool colorConfig)
		{
			Configuration config = Configurations[DEFAULT_OR_CUSTOM_COLOR_FOR_RESOURCE_OVERVIEW];

			if (config == null)
			{
				config = new Configuration();
				config.SetPrimaryKeyValue(DEFAULT_OR_CUSTOM_COLOR_FOR_RESOURCE_OVERVIEW);
				config.Key = "DEFAULT_OR_CUSTOM_COLOR_FOR_RESOURCE_OVERVIEW";
				Configurations.Add(config);
			}

			// Written with bool.ToString ("True"/"False") to match the bool.TryParse in
			// GetCustomColorConfigSetting.
			config.Value = colorConfig.ToString();
		} 

		#endregion
	}
}
