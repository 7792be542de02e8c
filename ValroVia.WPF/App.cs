using System.Windows;
using Privavan.Windows.Music;

namespace ValroVia.WPF
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
	}
}
