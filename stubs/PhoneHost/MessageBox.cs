/*
 * STUB: a plain stand-in for the phone host's message box (System.Windows.MessageBox on Windows
 * Phone), compiled only into the phone library's build here. It writes the message to the console
 * instead of showing it.
 */
using System;

namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public static class MessageBox
    {
        public static void Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("[MessageBox] " + caption + ": " + messageBoxText);
        }
    }
}
