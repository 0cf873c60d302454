using GalaSoft.MvvmLight;
using TachoDataAccess.Enums;


namespace TachoDataAccess.Models
{
    public class FileList : ObservableObject
    {
        private TachoDataAccess.Enums.OperationStatus _statusField;
        private TachoDataAccess.Models.RenmemexDataFile[] _filesField;

        public TachoDataAccess.Enums.OperationStatus Status
        {
            get { return _statusField; }
            set { Set(() => Status, ref _statusField, value); }
        }

        public TachoDataAccess.Models.RenmemexDataFile[] Files
        {
            get { return _filesField; }
            set { Set(() => Files, ref _filesField, value); }
        }
    }
}
