/*
 * Per-user settings row for SQLite-net.
 */
using GalaSoft.MvvmLight;
using SQLite;
using System;
using TachoDataAccess.DAL;

namespace TachoDataAccess.Models
{
    public class UserState : ObservableObject, IEntity
    {
        private int _id;
        /// <summary>
        /// Assigned by SQLite on insert when left at 0.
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

        private bool _autoDownload;
        public bool AutoDownload
        {
            get { return _autoDownload; }
            set { Set(() => AutoDownload, ref _autoDownload, value); }
        }

        private DateTime _lastRequestDateUtc;
        /// <summary>
        /// Ignored by SQLite-net, so it is never stored and a loaded row always has
        /// default(DateTime) here until the code sets it.
        /// </summary>
        [Ignore]
        public DateTime LastRequestDateUtc
        {
            get { return _lastRequestDateUtc; }
            set { Set(() => LastRequestDateUtc, ref _lastRequestDateUtc, value); }
        }
    }
}
