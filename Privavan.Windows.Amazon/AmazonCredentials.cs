using System.Configuration;

namespace Privavan.Windows.Amazon
{
    /// <summary>
    /// The keys of an Amazon product advertising account.
    /// </summary>
    public class AmazonCredentials
    {
        /// <summary>
        /// Reads the keys from the appSettings amazonAccessKey, amazonSecretKey and amazonAssociateTag.
        /// </summary>
        public AmazonCredentials()
        {
            AccessKey = ConfigurationManager.AppSettings["amazonAccessKey"];
            SecretKey = ConfigurationManager.AppSettings["amazonSecretKey"];
            AssociateTag = ConfigurationManager.AppSettings["amazonAssociateTag"];
        }

        public string AccessKey { get; set; }
        public string SecretKey { get; set; }
        public string AssociateTag { get; set; }
    }
}
