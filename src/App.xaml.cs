using System.Windows;
using System.Windows.Data;
using GalaSoft.MvvmLight.Messaging;
using TachoDataAccess.Enums;
using TachoDataAccess.Messages;
using TachoDataAccess.View;

namespace TachoDataAccess
{
	/// <summary>
	/// The application: starts with the login window and opens the window that a NavigationMessage names.
	/// </summary>
	public partial class App : Application
	{
		public App()
		{
			Messenger.Default.Register<NavigationMessage>(this, Navigate);
			// MainViewModel changes its bound collections on worker threads; let WPF take those changes.
			BindingOperations.CollectionRegistering += (sender, e) => BindingOperations.EnableCollectionSynchronization(e.Collection, e.Collection);
		}

		private void Navigate(NavigationMessage message)
		{
			Window next;
			switch (message.StateName)
			{
				case WindowType.Login:
					next = new LoginWindow();
					break;
				case WindowType.DownloadClient:
					next = new MainWindow();
					break;
				default:
					return;
			}
			Window previous = MainWindow;
			MainWindow = next;
			next.Show();
			if (previous != null)
			{
				previous.Close();
			}
		}
	}
}
