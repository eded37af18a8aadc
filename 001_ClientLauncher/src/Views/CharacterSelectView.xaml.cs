/*
 * Code-behind for the character selection view that only loads its XAML.
 */
using System.Windows.Controls;

namespace ClientLauncher.Views;

public partial class CharacterSelectView : UserControl
{
    public CharacterSelectView()
    {
        InitializeComponent();
    }
}
