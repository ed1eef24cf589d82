/*
 * Holds the client version that the configuration data requires, plus a last-update version, each
 * as major and minor numbers. The IDataModel constructor reads four configuration rows, from the
 * given model or from the business object cache when none is given. It turns their text values
 * into two Version objects. IsValidVersion and IsValidWebVersion then compare a caller's version
 * against the required one. They check a fixed list of pairs that are accepted across differing
 * minors, then fall back to an exact major and minor match.
 */
using System;
using System.Linq;
using PrineNex.Common.Data;

namespace PrineNex.GarraTo.Data.BusinessObjects
{
    public class RequiredClientConfiguration
    {
        /// <summary>
        /// Not read or assigned by any code in this class.
        /// </summary>
        private static RequiredClientConfiguration _instance;

        private System.Version _version;
        public System.Version Version
        {
            get { return _version; }
        }
        private System.Version _lastUpdateVersion;
        public System.Version LastUpdateVersion
        {
            get { return _lastUpdateVersion; }
        }

        /// <summary>
        /// Major, Minor and the LastUpdate properties read through to the stored Version objects,
        /// so they need those to be set.
        /// </summary>
        public int Major
        {
            get { return Version.Major; }
        }
        public int Minor
        {
            get { return Version.Minor; }
        }
        public int LastUpdateMajor
        {
            get { return LastUpdateVersion.Major; }
        }

        public int LastUpdateMinor
        {
            get { return LastUpdateVersion.Minor; }
        }

        public RequiredClientConfiguration() : this(null) { }
        /// <summary>
        /// A null model, as the parameterless constructor passes, means the cached Configurations
        /// collection is queried in memory instead of the model's queryable.
        /// </summary>
        public RequiredClientConfiguration(IDataModel model)
        {
            var major = 0;
            var minor = 0;
            var lastUpdateMajor = 0;
            var lastUpdateMinor = 0;


            var configurations = model == null ? BusinessObjects.Caching.BusinessObjectCache.Configurations.AsQueryable() : model.GetQueryable<Configuration>();
            try
            {
                var majorConfiguration = configurations.FirstOrDefault(c => c.ConfigurationId == new Guid("D76AA177-A7A4-487C-8316-2F67C79F74CB"));
                var majorStr = majorConfiguration != null ? majorConfiguration.Value : string.Empty;
                var minorConfiguration = configurations.FirstOrDefault(c => c.ConfigurationId == new Guid("6136713A-F7D7-4FD6-90BA-179E2D0EBAB3"));
                var minorStr = minorConfiguration != null ? minorConfiguration.Value : string.Empty;

                // A missing row yields an empty string, which fails to parse and leaves 0, so
                // absent settings give version 0.0.
                if (!int.TryParse(majorStr, out major))
                {
                    major = 0;
                }
                if (!int.TryParse(minorStr, out minor))
                {
                    minor = 0;
                }

                var lastUpdateMajorConfiguration = configurations.FirstOrDefault(c => c.ConfigurationId == new Guid("A6F8E7F3-D5FF-4451-A50A-46910E3B0ED4"));
                var lastUpdateMajorStr = lastUpdateMajorConfiguration != null ? lastUpdateMajorConfiguration.Value : string.Empty;
                var lastUpdateMinorConfiguration = configurations.FirstOrDefault(c => c.ConfigurationId == new Guid("5CA29801-4E47-44ED-9D0F-B5FABDBE7327"));
                var lastUpdateMinorStr = lastUpdateMinorConfiguration != null ? lastUpdateMinorConfiguration.Value : string.Empty;
                if (!int.TryParse(lastUpdateMajorStr, out lastUpdateMajor))
                {
                    lastUpdateMajor = 0;
                }
                if (!int.TryParse(lastUpdateMinorStr, out lastUpdateMinor))
                {
                    lastUpdateMinor = 0;
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                // new Version throws for a negative part, so a stored value such as "-1" makes the
                // constructor throw here despite the empty catch.
                this._version = new Version(major, minor);
                this._lastUpdateVersion = new Version(lastUpdateMajor, lastUpdateMinor);
            }
        }

        /// <summary>
        /// Sets only the required version. LastUpdateVersion is left null by this constructor.
        /// </summary>
        public RequiredClientConfiguration(int majorVersion, int minorVersion)
        {
            this._version = new Version(majorVersion, minorVersion);
        }


        /// <summary>
        /// The parameter is the version being checked, and this instance's Major and Minor are the
        /// required ones. Each listed pair accepts a specific mismatch. For example, a version of
        /// 5.3 against a required 5.0 returns true. A version of 8.2 against a required 8.1 is also
        /// accepted.
        /// </summary>
        public bool IsValidVersion(Version version)
        {
            // Ver 5.1
            if (version.Major == 5 && version.Minor == 1 && this.Major == 5 && this.Minor == 0)
            {
                return true;
            }
            // Ver 5.2
            if (version.Major == 5 && version.Minor == 2 && this.Major == 5 && this.Minor == 0)
            {
                return true;
            }
            // Ver 5.3
            if (version.Major == 5 && version.Minor == 3 && this.Major == 5 && this.Minor == 0)
            {
                return true;
            }
            // Ver 5.4
            if (version.Major == 5 && version.Minor == 4 && this.Major == 5 && this.Minor == 0)
            {
                return true;
            }
            // Ver 5.5
            if (version.Major == 5 && version.Minor == 5 && this.Major == 5 && this.Minor == 0)
            {
                return true;
            }
            // Ver 5.6
            if (version.Major == 5 && version.Minor == 6 && this.Major == 5 && this.Minor == 0)
            {
                return true;
            }

            // Ver 5.6 - 5.5
            if (version.Major == 5 && version.Minor == 5 && this.Major == 5 && this.Minor == 5)
            {
                return true;
            }
            // Ver 5.6 - 5.6
            if (version.Major == 5 && version.Minor == 6 && this.Major == 5 && this.Minor == 5)
            {
                return true;
            }

            // Ver 6.0 - 6.0
            if (version.Major == 6 && version.Minor == 0 && this.Major == 6 && this.Minor == 0)
            {
                return true;
            }
            // Ver 6.5 - 6.5
            if (version.Major == 6 && version.Minor == 5 && this.Major == 6 && this.Minor == 5)
            {
                return true;
            }

            // Ver 6.6 - 6.5
            if (version.Major == 6 && version.Minor == 6 && this.Major == 6 && this.Minor == 5)
            {
                return true;
            }

            // Ver 6.7 - 6.7
            if (version.Major == 6 && version.Minor == 7 && this.Major == 6 && this.Minor == 7)
            {
                return true;
            }
            // Ver 7.1 - 7.last and older
            if (version.Major == 7 && version.Minor <= 1 && this.Major == 7 && this.Minor <= 1)
            {
                // Accepts any minor up to 1 on both sides when both majors are 7. So a version of
                // 7.0 passes against a required 7.1, and 7.1 passes against a required 7.0.
                return true;
            }
            // Ver 7.6 - 7.5
            if (version.Major == 7 && version.Minor == 6 && this.Major == 7 && this.Minor == 5)
            {
                return true;
            }

            // Ver 8.2 - 8.1
            if (version.Major == 8 && version.Minor == 2 && this.Major == 8 && this.Minor == 1)
            {
                return true;
            }

            // When no listed pair matches, both major and minor must be equal. For example, 8.2
            // against a required 8.0 reaches here and returns false on the minor check.
            if (this.Major != version.Major)
            {
                return false;
            }

            if (this.Minor != version.Minor)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies a separate list of accepted pairs for the web client, followed by the same exact
        /// major and minor fallback as IsValidVersion.
        /// </summary>
        public bool IsValidWebVersion(Version version)
        {
            // Ver 6.6 - 6.5
            if (version.Major == 6 && version.Minor == 6 && this.Major == 6 && this.Minor == 5)
            {
                return true;
            }

            // Ver 6.7 - 6.7
            if (version.Major == 6 && version.Minor == 7 && this.Major == 6 && this.Minor == 7)
            {
                return true;
            }

            // Ver 7.0.0 - 7.0.0
            if (version.Major == 7 && version.Minor <= 0 && this.Major == 7 && this.Minor <= 0)
            {
                // Version minors cannot be negative, so this accepts only 7.0 against a required
                // 7.0.
                return true;
            }

            // Ver 7.1.0 - 7.0.0
            if (version.Major == 7 && version.Minor <= 1 && this.Major == 7 && this.Minor <= 0)
            {
                // Extends the previous case: a version of 7.0 or 7.1 is accepted when the required
                // version is 7.0.
                return true;
            }

            // Ver 7.6 - 7.5
            if (version.Major == 7 && version.Minor == 6 && this.Major == 7 && this.Minor == 5)
            {
                return true;
            }

            if (this.Major != version.Major)
            {
                return false;
            }

            if (this.Minor != version.Minor)
            {
                return false;
            }

            return true;
        }
    }
}
