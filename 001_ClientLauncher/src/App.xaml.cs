using System.Globalization;
using System.IO;
using System.Windows;

namespace ClientLauncher;

public partial class App : Application
{
    /// <summary>
    /// Runs the headless path first: a number is the exit code, null opens the launcher window.
    /// </summary>
    private async void OnStartup(object sender, StartupEventArgs e)
    {
        var exitCode = await LauncherBootstrap.RunAsync(e.Args);
        if (exitCode is { } code)
        {
            Shutdown(code);
            return;
        }

        MainWindow = new MainWindow { DataContext = LauncherBootstrap.CreateShell(e.Args) };
        MainWindow.Show();
    }

    /// <summary>
    /// Appends the error, with its time, to a log beside the launcher's config file.
    /// </summary>
    public static void SaveError(Exception ex)
    {
        try
        {
            var directory = Path.GetDirectoryName(LauncherCore.LauncherSettings.DefaultConfigPath) ?? AppContext.BaseDirectory;
            var line = $"[{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)}] {ex}{Environment.NewLine}";
            File.AppendAllText(Path.Combine(directory, "Launcher.Errors.log"), line);
        }
        catch
        {
        }
    }
}
