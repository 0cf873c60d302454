/*
 * Dialogs for logout confirmation, folder choice and a wrong-path notice, parented to a WPF
 * Window.
 */
using System.Windows;

namespace TachoDataAccess.Service
{
    public interface IDialogService
    {
        bool LogoutConfirmation();
        string SelectFolder(string startUpPath);
        void WrongPath();
        void SetOwner(Window owner);
    }
}
