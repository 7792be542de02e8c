/*
 * Event data carrying a view model of type T and a message text; both are plain settable fields
 * with no checks, so either may be left unset.
 */
using System;

namespace Privavan.MP3
{
	/// <summary>
	/// Summary description for MusicServiceEventArgs
	/// </summary>
	public class MusicServiceEventArgs<T> : EventArgs
	{
		#region ViewModel Property

		private T _viewModel;

		public T ViewModel
		{
			get { return _viewModel; }
			set { _viewModel = value; }
		}

		#endregion

		#region Message Property

		private string _message;

		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		#endregion
	}
}
