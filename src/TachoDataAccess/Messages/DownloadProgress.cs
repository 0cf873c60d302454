/*
 * Observable progress report for a single file, where Current and Total are plain counts supplied
 * by the sender. The constructor assigns through the setters, so every property goes through Set
 * and raises change notification when its value differs.
 */
using GalaSoft.MvvmLight;
using TachoDataAccess.Models;

namespace TachoDataAccess.Messages
{
    public class DownloadProgress : ObservableObject
    {
        private RenmemexDataFile _file;
        public DownloadProgress(RenmemexDataFile file, int current, int total)
        {
            this.File = file;
            this.Current = current;
            this.Total = total;
        }

        public RenmemexDataFile File
        {
            get { return _file; }
            set { Set(() => File, ref _file, value); }
        }

        private int _current;
        public int Current
        {
            get { return _current; }
            set { Set(() => Current, ref _current, value); }
        }

        private int _total;
        public int Total
        {
            get { return _total; }
            set { Set(() => Total, ref _total, value); }
        }
    }
}
