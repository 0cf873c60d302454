/*
 * Observable model that MapperConfig fills from either FileListResponse type. Files may be null if
 * the source supplies none, and replacing the array raises a change notification, but editing its
 * items does not.
 */
using GalaSoft.MvvmLight;
using TachoDataAccess.Enums;


namespace TachoDataAccess.Models
{
    public class FileList : ObservableObject
    {
        private OperationStatus _statusField;
        private RenmemexDataFile[] _filesField;

        public OperationStatus Status
        {
            get { return _statusField; }
            set { Set(() => Status, ref _statusField, value); }
        }

        public RenmemexDataFile[] Files
        {
            get { return _filesField; }
            set { Set(() => Files, ref _filesField, value); }
        }
    }
}
