/*
 * Sets the About page's text from the localized strings once the page's components are
 * initialized.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace ValroVia.LockerPlayer.Pages
{
    public partial class About : PhoneApplicationPage
    {
        public About()
        {
            InitializeComponent();
            aboutTxt.Text = LocalizedStrings.About;
        }

    }
}
