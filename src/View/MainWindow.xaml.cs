using System.ComponentModel;
using System;
using System.Windows;
using System.Windows.Input;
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
		private readonly EventHandler _requerySuggested;

		public MainWindow()
		{
			InitializeComponent();
			_dialogService = ServiceLocator.Current.GetInstance<IDialogService>();
			// The plain RelayCommand doesn't requery by itself; CommandManager holds this handler weakly.
			_requerySuggested = RequerySuggested;
			CommandManager.RequerySuggested += _requerySuggested;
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

		private void RequerySuggested(object sender, EventArgs e)
		{
			MainViewModel vm = ViewModel;
			vm.AutoDownloadCommand.RaiseCanExecuteChanged();
			vm.LoadRemoteFilesCommand.RaiseCanExecuteChanged();
			vm.LoadHistoryCommand.RaiseCanExecuteChanged();
			vm.DownloadCommand.RaiseCanExecuteChanged();
			vm.ChangeModeCommand.RaiseCanExecuteChanged();
			vm.SelectAllCommand.RaiseCanExecuteChanged();
		}

		private void Logout_Click(object sender, RoutedEventArgs e)
		{
			if (_dialogService.LogoutConfirmation())
			{
				Messenger.Default.Send(new NavigationMessage(WindowType.Login));
			}
		}

		private void Browse_Click(object sender, RoutedEventArgs e)
		{
			string folder = _dialogService.SelectFolder(ViewModel.DownloadPath);
			if (!string.IsNullOrEmpty(folder))
			{
				ViewModel.DownloadPath = folder;
			}
		}
	}
}
