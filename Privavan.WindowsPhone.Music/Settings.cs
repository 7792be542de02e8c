namespace Privavan.WindowsPhone.Music
{
    /// <summary>
    /// Defines settings for the entire app
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Gets or sets a value indicating whether [enable PNS].
        /// </summary>
        /// <value><c>true</c> if [enable PNS]; otherwise, <c>false</c>.</value>
        public bool EnablePNS { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [suppress enable PNS dialog].
        /// </summary>
        /// <value><c>true</c> if [suppress enable PNS dialog]; otherwise, <c>false</c>.</value>
        public bool SuppressEnablePNSDialog { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [save logon credentials].
        /// </summary>
        /// <value><c>true</c> if [save logon credentials]; otherwise, <c>false</c>.</value>
        public bool SaveLogonCredentials { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Settings"/> class.
        /// </summary>
        public Settings()
        {
            EnablePNS = false;
            SaveLogonCredentials = true;
            SuppressEnablePNSDialog = false;
        }

        /// <summary>
        /// Gets the opt in message.
        /// </summary>
        /// <returns></returns>
        public static string GetOptInMessage()
        {
            return Strings.OptInMessage1;
        }

    }
}
