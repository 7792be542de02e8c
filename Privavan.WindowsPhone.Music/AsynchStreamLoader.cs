/*
 * Fetches a remote resource as a stream and hands it to listeners through the StreamReady event.
 * Each loader creates one WebClient. GetStream starts the read, and the
 * completion handler raises the event only for a read that neither failed nor was cancelled, so a
 * failed read raises nothing.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;

namespace Privavan.WindowsPhone.Music
{
    public class AsynchStreamLoaderEventArgs : EventArgs
    {
        public Stream Stream { get; set; }
    }

    public class AsynchStreamLoader
    {
        /// <summary>
        /// Occurs when the stream has been retrieved.
        /// </summary>
        public event EventHandler<AsynchStreamLoaderEventArgs> StreamReady;

        /// <summary>
        /// Provides the <see cref="StreamReady"/> event.
        /// </summary>
        /// <param name="s">The <see cref="Stream"/> that has been acquired.</param>
        protected virtual void OnStreamReady( Stream s )
        {
            if ( StreamReady != null )
            {
                StreamReady( this, new AsynchStreamLoaderEventArgs()
                {
                    Stream = s
                } );
            }
        }

        private WebClient client;

        public AsynchStreamLoader()
        {
            client = new WebClient();
            client.OpenReadCompleted += new OpenReadCompletedEventHandler( client_OpenReadCompleted );
        }

        public void GetStream( Uri uri )
        {
            try
            {
                // Every call uses the same WebClient, so a second GetStream while a read is still
                // running throws. The catch below drops that exception, and StreamReady is not
                // raised for that call.
                client.OpenReadAsync(uri);

            }
            catch ( Exception )
            {
            }
        }

        private void client_OpenReadCompleted( object sender, OpenReadCompletedEventArgs e )
        {
            if ( e.Error == null && !e.Cancelled )
                OnStreamReady(e.Result);
        }
    }

}
