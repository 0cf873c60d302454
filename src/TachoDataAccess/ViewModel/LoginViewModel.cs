/*
 * Runs the login window. On load, it copies the stored session into the injected UserSession. On
 * login, it encrypts a newly typed password into that session and calls the business service; a
 * non-null result counts as success, so the session is saved or deleted according to RememberMe
 * and a navigation message opens the download window. If LoadWindowCommand runs before
 * LoginCommand, a remembered password can be used without retyping. ChangePasswordCommand discards
 * that remembered password.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Win32;
using TachoDataAccess.Messages;
using GalaSoft.MvvmLight.Messaging;
using TachoDataAccess.Enums;
using TachoDataAccess.Service;
using TachoDataAccess.Models;
using TachoDataAccess.Classes;
using TachoDataAccess.MVVMLight;
using TachoDataAccess.Logging;

namespace TachoDataAccess.ViewModel
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class LoginViewModel : ViewModelBase
    {
        #region Members
        private readonly IBusinessLogicService _service;
        private readonly ILogger _logger;
        /// <summary>
        /// Key passed to StringCipher.Encrypt for the typed password; fixed at construction.
        /// </summary>
        private readonly string _passphrase;
        private UserSession _userSession;
        /// <summary>
        /// Holds the plain typed password only until Login encrypts it into UserSession.Password or
        /// LoadWindow clears it.
        /// </summary>
        private string _password;
        /// <summary>
        /// True only when the loaded session has a stored password and RememberMe set.
        /// </summary>
        private bool _isPasswordPreset;
        private bool _isAuthError;
        private bool _isBusy;
        #endregion

        #region Initialization
        public UserSession UserSession
        {
            get
            {
                return _userSession;
            }
            set
            {
                Set(() => UserSession, ref _userSession, value);
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                Set(() => Password, ref _password, value);
            }
        }

        public bool IsPasswordPreset
        {
            get
            {
                return _isPasswordPreset;
            }
            set
            {
                Set(() => IsPasswordPreset, ref _isPasswordPreset, value);
            }
        }

        public bool IsAuthError
        {
            get
            {
                return _isAuthError;
            }
            set
            {
                Set(() => IsAuthError, ref _isAuthError, value);
            }
        }

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                Set(() => IsBusy, ref _isBusy, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the LoginViewModel class.
        /// </summary>
        public LoginViewModel(IBusinessLogicService businessService, UserSession session, ILogger logger)
        {
            UserSession = session;
            _service = businessService;
            _logger = logger;
            _passphrase = "PLACEHOLDER_CIPHER_PASSPHRASE";

            // Login is enabled when a user name exists and either a typed password or a stored one
            // is present. For example, user name set with an empty Password and a remembered
            // UserSession.Password still allows login.
            this.LoginCommand = new AsyncRelayCommand(Login,
                () => !string.IsNullOrEmpty(UserSession.UserName) &&
                (!string.IsNullOrEmpty(Password) || !string.IsNullOrEmpty(UserSession.Password))
                );
            this.LoadWindowCommand = new AsyncRelayCommand(LoadWindow);
            this.ChangePasswordCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ChangePassword);
        }
        #endregion

        #region Commands
        public GalaSoft.MvvmLight.Command.RelayCommand ChangePasswordCommand { get; private set; }
        private void ChangePassword()
        {
            // Clearing the stored password means the can-execute check now depends on a newly
            // typed Password.
            this.IsPasswordPreset = false;
            this.UserSession.Password = null;
        }

        public GalaSoft.MvvmLight.Command.RelayCommand LoadWindowCommand { get; private set; }
        private async Task LoadWindow()
        {
            IsBusy = true;
            // StartNew with an async delegate yields a nested task. Unwrap makes the await wait
            // for setUserSession to finish rather than only for it to start.
            await Task.Factory.StartNew(() => setUserSession()).Unwrap();
            // Only reached after setUserSession has copied the stored values, so the check sees
            // the loaded password and RememberMe flag.
            IsPasswordPreset = !string.IsNullOrEmpty(UserSession.Password) && UserSession.RememberMe;
            Password = null;
            IsBusy = false;
            // The session fields were changed directly rather than through bound properties, so
            // the command's enabled state is re-evaluated explicitly.
            LoginCommand.RaiseCanExecuteChanged();
        }

        public GalaSoft.MvvmLight.Command.RelayCommand LoginCommand { get; private set; }
        private async Task Login()
        {
            IsAuthError = false;
            IsBusy = true;
            List<RenmemexDataFile> res = null;

            // A typed password takes precedence over a remembered one. It is encrypted into the
            // session and the plain copy is cleared. Otherwise the already stored password is used
            // as is.
            if (!string.IsNullOrEmpty(Password))
            {
                UserSession.Password = StringCipher.Encrypt(Password, _passphrase);
                Password = null;
            }

            await Task.Factory.StartNew(async () =>
                {
                    // A null result is treated as a failed login, which skips the save or delete
                    // below.
                    res = await _service.GetFilesByDatesAsync(DateTime.UtcNow, null);
                    if (res != null)
                    {
                        // RememberMe decides whether the session, including the encrypted
                        // password, is kept for the next LoadWindow or removed.
                        if (UserSession.RememberMe)
                            await _service.SaveUserSession(UserSession);
                        else
                            await _service.DeleteUserSession(UserSession);
                    }
                }
            ).Unwrap();

            if (res != null)
            {
                //Login successful; load Download window.
                Messenger.Default.Send(new NavigationMessage(WindowType.DownloadClient));
            }
            else
            {
                // Reset at the start of each Login, so the error shows only for the latest
                // attempt.
                IsAuthError = true;
            }
            IsBusy = false;
        }

        /// <summary>
        /// Copies fields into the existing UserSession instead of replacing it, so the object given
        /// to the constructor is the one updated. When no stored session exists, the current values
        /// are left unchanged.
        /// </summary>
        private async Task setUserSession()
        {
            UserSession tmpSession = await _service.GetUserSession();
            if (tmpSession != null)
            {
                UserSession.Id = tmpSession.Id;
                UserSession.UserName = tmpSession.UserName;
                UserSession.Password = tmpSession.Password;
                UserSession.RememberMe = tmpSession.RememberMe;
            }
        }
        #endregion
    }
}
