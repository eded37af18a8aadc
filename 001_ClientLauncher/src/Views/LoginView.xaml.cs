/*
 * Copies the password by hand between the PasswordBox and LoginViewModel.Password in both
 * directions.
 */
using System.Windows;
using ClientLauncher.ViewModels;

namespace ClientLauncher.Views;

public partial class LoginView
{
    public LoginView()
    {
        InitializeComponent();
        // On load, fills the box from the view model, writing only when the two values differ.
        Loaded += (_, _) =>
        {
            if (DataContext is LoginViewModel vm && PasswordInput.Password != vm.Password)
                PasswordInput.Password = vm.Password;
        };
    }

    private void OnPasswordChanged(object sender, RoutedEventArgs e)
    {
        if (DataContext is LoginViewModel vm)
            vm.Password = PasswordInput.Password;
    }
}
