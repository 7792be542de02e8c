namespace Privavan.WindowsPhone.Music.ValroVia
{
    /// <summary>
    /// Defines service parameters that are used when invoking the AlbumArt service
    /// </summary>
    public class AlbumArtServiceParameters : ServiceParameters
    {
        /// <summary>
        /// Gets or sets the album service key.
        /// </summary>
        /// <value>The album service key.</value>
        public string AlbumServiceKey
        {
            get { return GetParameter(ServiceKeys.album_id.ToString()); }
            set { SetParameter(ServiceKeys.album_id.ToString(), value); }
        }



        /// <summary>
        /// Gets or sets the size of the album art image
        /// </summary>
        /// <value>The size.</value>
        public AlbumArtSizeOptions Size
        {
            get { return (AlbumArtSizeOptions) System.Enum.Parse(typeof (AlbumArtSizeOptions), GetParameter("size"), true); }
            set { SetParameter("size", value.ToString()); }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AlbumArtServiceParameters"/> class.
        /// </summary>
        public AlbumArtServiceParameters()
        {
            SessionId = SecurityProvider.Token.SessionID;
        }
    }
}
