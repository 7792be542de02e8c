/*
 * STUB: a stand-in for the phone's System.Security.Cryptography.ProtectedData (mscorlib.Extensions),
 * compiled only into the phone library's build here. It hands on to ASP.NET Core's data protection,
 * whose keys are kept for this user of this machine. The library passes no entropy.
 */
using Microsoft.AspNetCore.DataProtection;

namespace System.Security.Cryptography
{
    public static class ProtectedData
    {
        private static readonly IDataProtector Protector =
            DataProtectionProvider.Create( "Privavan.WindowsPhone.Music" ).CreateProtector( "ProtectedData" );

        public static byte[] Protect( byte[] userData, byte[] optionalEntropy )
        {
            return Protector.Protect( userData );
        }

        public static byte[] Unprotect( byte[] encryptedData, byte[] optionalEntropy )
        {
            return Protector.Unprotect( encryptedData );
        }
    }
}
