using System.Windows.Controls;
using ValroVia.LockerPlayer;
using Microsoft.Phone.Controls;

namespace ValroVia.LockerPlayer.UserControls
{
    /// <summary>
    /// User control to provide ValroVia login capabilities.
    /// </summary>
    public partial class Credentials : UserControl
    {
    }
}
