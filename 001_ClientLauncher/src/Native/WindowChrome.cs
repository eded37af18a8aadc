/*
 * Asks the Desktop Window Manager to give a WPF window dark mode, rounded corners and a Mica
 * backdrop by setting three window attributes, one call each.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ClientLauncher.Native;

internal static class WindowChrome
{
    private const int DwmwaUseImmersiveDarkMode = 20;
    private const int DwmwaWindowCornerPreference = 33;
    private const int DwmwaSystemBackdropType = 38;
    private const int DwmwcpRound = 2;
    private const int DwmSbtMica = 2;

    [DllImport("dwmapi.dll")]
    private static extern int DwmSetWindowAttribute(
        IntPtr hwnd,
        int attribute,
        ref int attributeValue,
        int attributeSize);

    public static void Apply(Window window)
    {
        if (!OperatingSystem.IsWindows())
        {
            return;
        }

        var hwnd = new WindowInteropHelper(window).Handle;
        // The handle stays zero until the window's native window has been created, so calling
        // Apply before then does nothing.
        if (hwnd == IntPtr.Zero)
        {
            return;
        }

        SetAttribute(hwnd, DwmwaUseImmersiveDarkMode, 1);
        SetAttribute(hwnd, DwmwaWindowCornerPreference, DwmwcpRound);
        SetAttribute(hwnd, DwmwaSystemBackdropType, DwmSbtMica);
    }

    private static void SetAttribute(IntPtr hwnd, int attribute, int value)
    {
        try
        {
            // The returned status is discarded and any exception is swallowed, so a failure on one
            // attribute does not stop the others from being tried.
            _ = DwmSetWindowAttribute(hwnd, attribute, ref value, sizeof(int));
        }
        catch
        {
        }
    }
}
