using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using ValroVia.LockerPlayer;
using System.Windows.Media;

namespace ValroVia.LockerPlayer.Pages
{
    public partial class MediaPlayer : PhoneApplicationPage
    {
    }
}
