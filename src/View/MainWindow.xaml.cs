/*
 * Download window code-behind: it hands loading and closing to MainViewModel's commands, and uses
 * the located IDialogService for dialog ownership, folder picking and logout confirmation.
 */
using System.ComponentModel;
using System.Windows;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using TachoDataAccess.Enums;
using TachoDataAccess.Messages;
using TachoDataAccess.Service;
using TachoDataAccess.ViewModel;

namespace TachoDataAccess.View
{
	public partial class MainWindow : Window
	{
		private readonly IDialogService _dialogService;

		public MainWindow()
		{
			InitializeComponent();
			_dialogService = ServiceLocator.Current.GetInstance<IDialogService>();
		}

		private MainViewModel ViewModel
		{
			get { return (MainViewModel)DataContext; }
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			_dialogService.SetOwner(this);
			ViewModel.LoadWindowCommand.Execute(null);
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			ViewModel.ClosingWindowCommand.Execute(null);
		}

		private void Logout_Click(object sender, RoutedEventArgs e)
		{
			if (_dialogService.LogoutConfirmation())
			{
				// App then shows a new LoginWindow and closes this one, which raises this window's
				// Closing event.
				Messenger.Default.Send(new NavigationMessage(WindowType.Login));
			}
		}

		private void Browse_Click(object sender, RoutedEventArgs e)
		{
			string folder = _dialogService.SelectFolder(ViewModel.DownloadPath);
			// A null or empty result, such as a cancelled dialog, leaves DownloadPath as it was.
			if (!string.IsNullOrEmpty(folder))
			{
				ViewModel.DownloadPath = folder;
			}
		}
	}
}
