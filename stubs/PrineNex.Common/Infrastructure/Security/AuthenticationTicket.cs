// Stands in for the maker's framework PrineNex.Common (not available): the answer of the account service's token endpoint.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PrineNex.Common.Security
{
    /// <summary>
    /// OAuth token answer. A valid ticket carries an access token; a refused one may list the
    /// accounts (id, name) the user name belongs to in <see cref="Conflicts"/>.
    /// </summary>
    public class AuthenticationTicket
    {
        private Dictionary<Guid, string> _conflicts = new Dictionary<Guid, string>();

        public string access_token { get; set; }

        public string token_type { get; set; }

        public long expires_in { get; set; }

        public Dictionary<Guid, string> Conflicts
        {
            get { return _conflicts; }
            set { _conflicts = value ?? new Dictionary<Guid, string>(); }
        }

        [JsonIgnore]
        public bool IsValid
        {
            get { return !string.IsNullOrEmpty(access_token); }
        }
    }
}
