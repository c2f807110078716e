/*
 * Holds the English interface texts as public fields; BaseConfig gives one shared instance through
 * Current, which the tests read to build the expected labels and log lines.
 */
using Sunny.UI;

namespace Obsalin
{
    public class FormTranslation : BaseConfig<FormTranslation>
    {
        public string Start = "Start";
        public string Stop = "Stop";
        public string ReadyToStart = "Ready to start";
        public string SessionNotCompleted = "The last run did not finish. Go on with it?";
        /// <summary>
        /// The tests expect a blocked page's log message to be this text, a space, then the page
        /// URL.
        /// </summary>
        public string PageNotLoaded = "Blocked or not loaded:";
        public string Finished = "Finished";
        public string Options = "Options";
        public string Filters = "Filters";
        public string Login = "Login";
        public string Username = "Username";
        public string Password = "Password";
        public string IsSaveOnlyHasPhone = "Only save who has a phone";
        public string Interval = "Interval";
        public string GetList = "Get list";
        public string NextPage = "Next page";
        public string GetDetail = "Get detail";
        public string Seconds = "seconds";
        public string FilterBlockedUrls = "Blocked URLs";
        public string ResetDefault = "Reset default";
        /// <summary>
        /// The tests expect this after the initials preview in the settings dialog, following a
        /// space.
        /// </summary>
        public string PhoneInitial = "Phone initials kept";
    }
}
