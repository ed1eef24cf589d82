using System;
using System.Collections.Generic;
using System.Net;
using PrineNex.Common.Web;

namespace PrineNex.GarraTo.Data.Web.Clients
{
    /// <summary>
    /// Base class for the GarraTo web client classes.
    /// </summary>
    public class WebClientBase
    {
        #region private fields

        /// <summary>
        /// Set once in the constructor; holds host and auth token for all requests.
        /// </summary>
        private readonly WebClientConnectionBuilder _connectionBuilder;
       
        #endregion // private fields

        #region constructors

        protected WebClientBase(string connectionString)
        {
            _connectionBuilder = new WebClientConnectionBuilder(connectionString);
        }

        #endregion // constructors

        #region protected properties

        /// <summary>
        /// Name of the service for serve URL.
        /// </summary>
        protected virtual String ServiceName
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Connection information for the webservice
        /// </summary>
        protected WebClientConnectionBuilder ConnectionBuilder
        {
            get { return _connectionBuilder; }
        }

        /// <summary>
        /// Even if it will be a WebApiControllerRequest, 
        /// the URI for the Control was not changed to api/{controller}/{action}, 
        /// but just /{controller}/{action}
        /// </summary>
        protected virtual bool UseMvcRoute
        {
            get { return false; }
        }

        #endregion // protected properties

        #region protected methods

        // set the Headers in the request header, used in a lot of web services to check for authorizations
        protected Dictionary<HttpRequestHeader, String> Getauthorization()
        {
            // Every request sends the stored token as the Authorization header.
            return new Dictionary<HttpRequestHeader, String> { { HttpRequestHeader.Authorization, ConnectionBuilder.AuthToken } };
        }

        // creates the connection URL to the web service
        // here it will usually use the ConnectionBuilder
        protected Uri GetServiceUrl(String action)
        {
            Uri url = ConnectionBuilder.DefaultHost;

            String baseUrl = url.GetLeftPart(UriPartial.Authority);
            if(UseMvcRoute)
                url = new Uri(baseUrl);

            // Result has the form host + service + "/" + action, e.g.
            // ".../Notification/NotifyContact" on the MVC route.
            return new Uri(url.ToString() + ServiceName + "/" + action);
        }
        #endregion // protected methods
    }
}
