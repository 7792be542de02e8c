/*
 * Event data carrying the ValroViaCredentials that the credential form passes with its Saved
 * event.
 */
using System;
using Privavan.WindowsPhone.Music.ViewModel;

namespace Privavan.ValroVia.UserControls
{
    public class CredentialsEventArgs : EventArgs
    {
		private  ValroViaCredentials credentials;
		public ValroViaCredentials Creds
		{
			get
			{
				return credentials;
			}
			set
			{
				credentials = value;
			}
		}
	}
}
