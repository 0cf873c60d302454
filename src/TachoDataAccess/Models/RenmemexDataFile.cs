/*
 * Observable model of one file. Each setter goes through Set, which raises PropertyChanged only
 * when the new value differs.
 */
using GalaSoft.MvvmLight;
using System;

namespace TachoDataAccess.Models
{
    public class RenmemexDataFile : ObservableObject
    {
        private string _filename;
        public string FileName
        {
            get { return _filename; }
            set { Set(() => FileName, ref _filename, value); }
        }

        private int _id;
        public int Id
        {
            get { return _id; }
            set { Set(() => Id, ref _id, value); }
        }

        private int _fileId;
        /// <summary>
        /// Filled from the service's id by MapperConfig, separately from Id.
        /// </summary>
        public int FileId
        {
            get { return _fileId; }
            set { Set(() => FileId, ref _fileId, value); }
        }

        private bool _isNew;
        public bool IsNew
        {
            get { return _isNew; }
            set { Set(() => IsNew, ref _isNew, value); }
        }

        /// <summary>
        /// For arrays, Set compares references. Assigning a new array raises a notification, but
        /// changing bytes inside the current array does not.
        /// </summary>
        private byte[] _content;
        public byte[] Content
        {
            get { return _content; }
            set { Set(() => Content, ref _content, value); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        private DateTime? _downloadDateUtc;
        public DateTime? DownloadDateUtc
        {
            get { return _downloadDateUtc; }
            set { Set(() => DownloadDateUtc, ref _downloadDateUtc, value); }
        }
    }
}
