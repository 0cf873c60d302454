/*
 * Shows the WPF app's modal prompts and folder picker: a logout OK/Cancel confirmation, an error
 * about a wrong download path, and folder selection. Once SetOwner stores a window, both message
 * boxes are attached to it; until then they show without an owner.
 */
using System.Windows;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;

namespace TachoDataAccess.Service
{
	public class DialogService : IDialogService
	{
		/// <summary>
		/// One dialog instance is reused for every SelectFolder call.
		/// </summary>
		private readonly FolderBrowserDialog dialog = new FolderBrowserDialog();
		private Window _owner;

		public bool LogoutConfirmation()
		{
			const string message = "Are you sure?";
			const string title = "Logout";

			const MessageBoxButton button = MessageBoxButton.OKCancel;
			const MessageBoxImage icon = MessageBoxImage.Question;

			// Returns true only for OK; Cancel or closing the box gives false.
			return (_owner != null
				? MessageBox.Show(_owner, message, title, button, icon)
				: MessageBox.Show(message, title, button, icon)) == MessageBoxResult.OK;
		}

		public string SelectFolder(string startUpPath)
		{
			dialog.SelectedPath = startUpPath;
			var result = dialog.ShowDialog();
			// Stays empty when the dialog is cancelled, so callers must handle an empty result.
			var folder = "";
			if (result == DialogResult.OK)
			{
				folder = dialog.SelectedPath;
			}
			return folder;
		}

		public void WrongPath()
		{
			const string message = "Download path has incorrect value.";
			const string title = "Wrong download path";

			const MessageBoxButton button = MessageBoxButton.OK;
			const MessageBoxImage icon = MessageBoxImage.Error;

			if (_owner != null)
			{
				MessageBox.Show(_owner, message, title, button, icon);
				return;
			}
			MessageBox.Show(message, title, button, icon);
		}

		public void SetOwner(Window owner)
		{
			_owner = owner;
		}
	}
}
