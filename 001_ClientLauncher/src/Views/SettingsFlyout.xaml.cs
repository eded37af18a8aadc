/*
 * Code-behind for the settings flyout that only loads its XAML.
 */
using System.Windows.Controls;

namespace ClientLauncher.Views;

public partial class SettingsFlyout : UserControl
{
    public SettingsFlyout()
    {
        InitializeComponent();
    }
}
