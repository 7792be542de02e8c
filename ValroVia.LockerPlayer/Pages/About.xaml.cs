using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Media.Animation;

namespace ValroVia.LockerPlayer.Pages
{
    public partial class About : PhoneApplicationPage
    {
    }
}
