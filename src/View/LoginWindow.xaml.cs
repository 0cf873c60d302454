/*
 * Login window code-behind: it runs the view model's LoadWindowCommand on load and copies each
 * PasswordBox change into Password, since PasswordBox.Password cannot be bound.
 */
using System.Windows;
using TachoDataAccess.ViewModel;

namespace TachoDataAccess.View
{
	public partial class LoginWindow : Window
	{
		public LoginWindow()
		{
			InitializeComponent();
		}

		private LoginViewModel ViewModel
		{
			get { return (LoginViewModel)DataContext; }
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			ViewModel.LoadWindowCommand.Execute(null);
		}

		private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			ViewModel.Password = PasswordBox.Password;
		}
	}
}
