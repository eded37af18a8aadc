/*
 * Code-behind for the play view that only loads its XAML.
 */
using System.Windows.Controls;

namespace ClientLauncher.Views;

public partial class PlayView : UserControl
{
    public PlayView()
    {
        InitializeComponent();
    }
}
