/*
 * Code-behind for the borderless main window. It applies custom chrome once the native window
 * exists, and lets the header or the top 64 units drag the window while button clicks still work.
 * Escape closes the settings flyout, and closing the window shuts the application down.
 */
using System.Windows;
using System.Windows.Input;
using ClientLauncher.Native;
using ClientLauncher.ViewModels;

namespace ClientLauncher;

public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();
        // SourceInitialized is the first point where the native window handle exists.
        SourceInitialized += (_, _) => WindowChrome.Apply(this);
        Closed += static (_, _) => System.Windows.Application.Current.Shutdown(0);
    }

    private void OnHeaderMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        DragFromChrome(e);
    }

    private void OnWindowPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // As a preview handler it sees presses before child controls do, so the whole top strip
        // acts as a drag area.
        if (e.GetPosition(this).Y <= 64)
            DragFromChrome(e);
    }

    private void OnWindowPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        if (e.Key != System.Windows.Input.Key.Escape || DataContext is not ShellViewModel shell || !shell.IsSettingsOpen)
            return;

        shell.IsSettingsOpen = false;
        e.Handled = true;
    }

    /// <summary>
    /// Double clicks and presses on buttons are left alone. DragMove throws
    /// InvalidOperationException if the left button is no longer down, and that exception is
    /// ignored.
    /// </summary>
    private void DragFromChrome(MouseButtonEventArgs e)
    {
        if (e.ClickCount == 2 || IsInsideButton(e.OriginalSource as DependencyObject))
            return;

        try
        {
            DragMove();
            e.Handled = true;
        }
        catch (InvalidOperationException)
        {
        }
    }

    /// <summary>
    /// Walks up the visual tree from the pressed element to find any enclosing button.
    /// </summary>
    private static bool IsInsideButton(DependencyObject? source)
    {
        while (source is not null)
        {
            if (source is System.Windows.Controls.Primitives.ButtonBase)
                return true;
            source = System.Windows.Media.VisualTreeHelper.GetParent(source);
        }

        return false;
    }

    private void OnMinimizeClick(object sender, RoutedEventArgs e)
    {
        WindowState = System.Windows.WindowState.Minimized;
    }

    private void OnCloseClick(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
