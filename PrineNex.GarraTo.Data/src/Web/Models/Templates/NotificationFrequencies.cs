namespace PrineNex.GarraTo.Data.Web.Models.Templates
{
    /// <summary>
    /// Represents various frequencies of email notifications. The underlying integer is the value in minutes.
    /// </summary>
    public enum NotificationFrequencies
    {
        /// <summary>
        /// No notifications.
        /// </summary>
        Disable = -1,

        /// <summary>
        /// Instant notification.
        /// </summary>
        Instant = 0,

        /// <summary>
        /// Hourly notification.
        /// </summary>
        Hourly = 60,

        /// <summary>
        /// Daily notification.
        /// </summary>
        Daily = 24 * 60,

        /// <summary>
        /// Weekly notification.
        /// </summary>
        Weekly = 7 * 24 * 60
    }
}
