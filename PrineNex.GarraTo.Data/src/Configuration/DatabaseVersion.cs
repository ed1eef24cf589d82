using System;

namespace PrineNex.GarraTo.Data.Configuration
{
    /// <summary>
    /// Contains only constants for easier updatability.
    /// </summary>
    internal class DatabaseVersion
    {
        /// <summary>
        /// Has to be increased with a new GarraTo major version where the entity model changed.
        /// </summary>
        public const int LAST_DBCHANGE_MAJOR = 9;

        /// <summary>
        /// Has to be increased with a new GarraTo minor version where the entity model changed.
        /// </summary>
        public const int LAST_DBCHANGE_MINOR = 0;

        /// <summary>
        /// Should be equal to the installed version. Will be automatically loaded from the loaded assembly.
        /// </summary>
        public static readonly int LAST_UPDATE_VERSION_MAJOR;

        /// <summary>
        /// Should be equal to the installed version. Will be automatically loaded from the loaded assembly.
        /// </summary>
        public static readonly int LAST_UPDATE_VERSION_MINOR;

        /// <summary>
        /// Should be equal to the installed version. Will be automatically loaded from the loaded assembly.
        /// </summary>
        public static readonly int LAST_UPDATE_VERSION_REVISION;

        static DatabaseVersion()
        {
            Version version = typeof(DatabaseVersion).Assembly.GetName().Version;
            LAST_UPDATE_VERSION_MAJOR = version.Major;
            LAST_UPDATE_VERSION_MINOR = version.Minor;
            LAST_UPDATE_VERSION_REVISION = version.Revision;
        }
    }
}
