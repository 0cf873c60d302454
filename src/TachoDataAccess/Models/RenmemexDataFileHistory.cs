/*
 * Observable record of one downloaded file, stored as an SQLite row; every setter goes through
 * Set, which raises PropertyChanged only when the value actually changes.
 */
using System;
using GalaSoft.MvvmLight;
using TachoDataAccess.DAL;

namespace TachoDataAccess.Models
{
    public class RenmemexDataFileHistory : ObservableObject, IFileEntity
    {
        private string _filename;
        private int _id;
        private int _fileId;
        private DateTime? _downloadDateUtc;

        public string FileName
        {
            get { return _filename; }
            set { Set(() => FileName, ref _filename, value); }
        }

        /// <summary>
        /// SQLite assigns the key on insert, so a new instance starts at zero.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int Id
        {
            get { return _id; }
            set { Set(() => Id, ref _id, value); }
        }

        public int FileId
        {
            get { return _fileId; }

            set { Set(() => FileId, ref _fileId, value); }
        }

        /// <summary>
        /// An SQLite index on this column lets queries filter or sort by download time without a
        /// full table scan.
        /// </summary>
        [SQLite.Indexed]
        public DateTime? DownloadDateUtc
        {
            get { return _downloadDateUtc; }
            set { Set(() => DownloadDateUtc, ref _downloadDateUtc, value); }
        }
    }
}
