namespace Privavan.WindowsPhone.Music.ViewModel
{
    /// <summary>
    /// The values of <see cref="AuthenticationToken.Status"/>.
    /// </summary>
    public static class AuthenticationStatus
    {
        public const int Failed = 0;
        public const int Success = 1;
    }
}
