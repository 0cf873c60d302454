/*
 * SQLite-net entity for a stored login, observable for binding.
 */
using GalaSoft.MvvmLight;
using SQLite;
using System;
using TachoDataAccess.DAL;
using TachoDataAccess.Enums;
using TachoDataAccess.RdlFileStorageService;

namespace TachoDataAccess.Models
{
    public class UserSession : ObservableObject, IEntity
    {
        private int _id;
        /// <summary>
        /// AutoIncrement lets SQLite assign Id on insert, so new rows can leave it at 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id
        {
            get { return _id; }
            set { Set(() => Id, ref _id, value); }
        }

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set { Set(() => UserName, ref _userName, value); }
        }

        private bool _rememberMe;
        public bool RememberMe
        {
            get { return _rememberMe; }
            set { Set(() => RememberMe, ref _rememberMe, value); }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set { Set(() => Password, ref _password, value); }
        }

        /// <summary>
        /// Plain auto-property: it is stored like the other columns but raises no PropertyChanged
        /// when set.
        /// </summary>
        public ClientType Type { get; set; }
    }
}
