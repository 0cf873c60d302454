/*
 * Backs the main window of a tachograph file download client. It lists remote data files in one of
 * three modes (new only, by date range, or all) and downloads the selected or not-yet-downloaded
 * files to a configured folder. A timer repeats the refresh-and-download cycle while auto download
 * is on in the user state. Loading the window must run first, because it resolves the user state
 * and download path that later commands read. Per-item property handlers keep the select-all flags
 * in step with the files' own selection state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using TachoDataAccess.Logging;
using TachoDataAccess.Messages;
using TachoDataAccess.Models;
using TachoDataAccess.MVVMLight;
using TachoDataAccess.Service;

namespace TachoDataAccess.ViewModel
{

  public class MainViewModel : ViewModelBase
  {

    #region fields

    private readonly IBusinessLogicService _service;
    private readonly ILogger _logger;
    private readonly IDialogService _dialogService;

    /// <summary>
    /// Holds the files handed to the service for the current download; it is set and cleared inside
    /// DownloadFiles.
    /// </summary>
    private List<RenmemexDataFile> _selectedForDownload;
    /// <summary>
    /// Drives the periodic auto-download cycle; it is created stopped and is started only by
    /// UpdateAndDownload.
    /// </summary>
    private DispatcherTimer _dispatcherTimer;


    private bool _isBusy;
    private bool _isDownload;
    private DownloadProgress _downloadProgress;

    private string _downloadPath;
    /// <summary>
    /// Starts as true, so the download path counts as usable until LoadWindow fails to resolve it.
    /// </summary>
    private bool _isDownloadValid = true;

    private bool _isHistory;

    private bool _isAllSelectedExplicitly;
    private bool _isAllSelected;

    private bool _isAll;
    private bool _isNewOnly;
    private bool _isByDate;

    private DateTime? _startDate;
    private DateTime? _endDate;
    private DateTime? _updateDateUtc;

    private UserSession _userSession;
    private UserState _userState;

    private ObservableCollection<RenmemexDataFile> _files;

    private ObservableCollection<RenmemexDataFileHistory> _history;





    /// <summary>
    /// Non-null only while DownloadFiles is awaiting the service, which is what lets CancelDownload
    /// reach a running download.
    /// </summary>
    private CancellationTokenSource _tokenSource;

    #endregion fields

    #region public constructors

    public MainViewModel(IBusinessLogicService businessService, IDialogService dialogService, UserSession session, ILogger logger)
    {
      UserSession = session;
      _service = businessService;
      _dialogService = dialogService;
      _logger = logger;


      // New-only is the starting list mode, so the first UpdateFiles call from LoadWindow fetches
      // new files unless auto download switches the mode to all.
      IsNewOnly = true;
      AutoDownloadCommand = new AsyncRelayCommand(AutoDownload, CanAutoDownload);
      LoadRemoteFilesCommand = new AsyncRelayCommand(LoadRemoteFiles, CanLoad);
      LoadHistoryCommand = new AsyncRelayCommand(LoadHistory, CanLoad);
      LoadWindowCommand = new AsyncRelayCommand(LoadWindow);
      ClosingWindowCommand = new RelayCommand(ClosingWindow);


      DownloadCommand = new AsyncRelayCommand(Download, CanDownload);
      CancelDownloadCommand = new RelayCommand(CancelDownload);
      ChangeModeCommand = new RelayCommand(ChangeMode, () => !IsBusy && !IsDownload);
      SelectAllCommand = new RelayCommand<bool>(SelectAll, CanSelectAll);
      SelectItemCommand = new RelayCommand<RenmemexDataFile>(SelectItem);


      ClearStartDateCommand = new RelayCommand(ClearStartDate);
      ClearEndDateCommand = new RelayCommand(ClearEndDate);

      // Download progress comes in as messenger messages rather than as a return value from the
      // service call.
      Messenger.Default.Register<DownloadProgress>(this, HandleDownloadProgress);

      _dispatcherTimer = new DispatcherTimer();
      _dispatcherTimer.Tick += dispatcherTimer_Tick;
      // The interval is read from settings in whole minutes; for example, a setting of 15 gives a
      // tick every 15 minutes once the timer is started.
      _dispatcherTimer.Interval = new TimeSpan(0, Properties.Settings.Default.AutoDownloadMinutes, 0);
    }

    #endregion public constructors

    #region Properties

    public bool IsBusy { get { return _isBusy; } set { Set(() => IsBusy, ref _isBusy, value); } }
    public bool IsDownload { get { return _isDownload; } set { Set(() => IsDownload, ref _isDownload, value); } }

    public DownloadProgress DownloadProgress { get { return _downloadProgress; } set { Set(() => DownloadProgress, ref _downloadProgress, value); } }

    public string DownloadPath { get { return _downloadPath; } set { Set(() => DownloadPath, ref _downloadPath, value); } }
    public bool IsDownloadPathValid { get { return _isDownloadValid; } set { Set(() => IsDownloadPathValid, ref _isDownloadValid, value); } }

    public bool IsHistory { get { return _isHistory; } set { Set(() => IsHistory, ref _isHistory, value); } }

    public bool IsAllSelectedExplicitly { get { return _isAllSelectedExplicitly; } set { Set(() => IsAllSelectedExplicitly, ref _isAllSelectedExplicitly, value); } }
    public bool IsAllSelected { get { return _isAllSelected; } set { Set(() => IsAllSelected, ref _isAllSelected, value); } }

    /// <summary>
    /// The three mode flags are exclusive only when one is set to true, because that clears the
    /// other two. Setting a flag to false changes nothing else, so all three can be false at once,
    /// and UpdateFiles then falls through to its last branches.
    /// </summary>
    public bool IsAll { get { return _isAll; } set { Set(() => IsAll, ref _isAll, value); if (value) { IsNewOnly = false; IsByDate = false; } } }
    public bool IsNewOnly { get { return _isNewOnly; } set { Set(() => IsNewOnly, ref _isNewOnly, value); if (value) { IsByDate = false; IsAll = false; } } }
    public bool IsByDate { get { return _isByDate; } set { Set(() => IsByDate, ref _isByDate, value); if (value) { IsNewOnly = false; IsAll = false; } } }

    public DateTime? StartDate
    {
      get { return _startDate; }
      set
      {
        Set(() => StartDate, ref _startDate, value);
        // Keeps the range non-empty. If the new start is on or after the end, the end moves to one
        // day after the start; for example, a start on day 10 with an end on day 9 gives an end on
        // day 11. The EndDate setter then sees a start before the end and changes nothing more.
        if (value != null && EndDate != null && EndDate <= value)
          EndDate = value.Value.AddDays(1);
      }
    }

    public DateTime? EndDate
    {
      get { return _endDate; }
      set
      {
        Set(() => EndDate, ref _endDate, value);
        // Mirrors the StartDate rule: a start on or after the new end is pulled back to one day
        // before the end.
        if (value != null && StartDate != null && StartDate >= value)
          StartDate = value.Value.AddDays(-1);
      }
    }




    public DateTime? UpdateDateUtc { get { return _updateDateUtc; } set { Set(() => UpdateDateUtc, ref _updateDateUtc, value); } }

    public UserSession UserSession { get { return _userSession; } set { Set(() => UserSession, ref _userSession, value); } }
    public UserState UserState { get { return _userState; } set { Set(() => UserState, ref _userState, value); } }

    /// <summary>
    /// Created lazily, so callers never get null from the getter. The setter unhooks the old
    /// collection and hooks the new one, so selection changes on items keep reaching
    /// CheckSelection.
    /// </summary>
    public ObservableCollection<RenmemexDataFile> Files
    {
      get
      {
        if (_files == null)
        {
          _files = new ObservableCollection<RenmemexDataFile>();
          SetHandlers(_files);
        }

        return _files;
      }
      set
      {
        ClearHandlers(_files);
        Set(() => Files, ref _files, value);
        SetHandlers(_files);
      }
    }

    /// <summary>
    /// In new-only mode this builds a new collection on every read, holding only items with IsNew
    /// set. In the other modes it returns the Files instance itself.
    /// </summary>
    public ObservableCollection<RenmemexDataFile> FilteredFiles { get { return Files != null && IsNewOnly ? new ObservableCollection<RenmemexDataFile>(Files.Where(f => f.IsNew)) : Files; } }

    public ObservableCollection<RenmemexDataFileHistory> History { get { return _history ?? (_history = new ObservableCollection<RenmemexDataFileHistory>()); } set { Set(() => History, ref _history, value); } }

    #endregion Properties

    #region commands


    #region AutoDownload

    public RelayCommand AutoDownloadCommand { get; private set; }
    /// <summary>
    /// Saves the user state first and then acts on its AutoDownload flag. If the flag is on, it
    /// runs an initial full refresh and download, which also starts the timer. If it is off, the
    /// timer is stopped. An invalid path turns the flag off and shows the wrong-path dialog
    /// instead.
    /// </summary>
    private async Task AutoDownload()
    {
      IsBusy = true;

      if (IsDownloadPathValid)
      {
        IsAll = true;
        // StartNew with an async lambda returns a task of a task; Unwrap makes the await wait for
        // the inner work and not just for it to start.
        await Task.Factory.StartNew(async () =>
        {
          await _service.SaveUserState(UserState);
          if (UserState.AutoDownload)
          {
            await UpdateAndDownload(true);
          }
          else
          {
            _dispatcherTimer.Stop();
          }
        }).Unwrap();
      }
      else
      {
        UserState.AutoDownload = false;
        // The dialog is scheduled on the captured UI synchronization context, because it must not
        // open on a pool thread.
        await Task.Factory.StartNew(() => _dialogService.WrongPath(), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
      }

      IsBusy = false;
    }

    private void dispatcherTimer_Tick(object sender, EventArgs e)
    {
      // A tick is skipped while a download is running. A faulted cycle is only logged, so the
      // exception does not go unobserved.
      if (!IsDownload)
        Task.Factory.StartNew(UpdateAndDownload).Unwrap().ContinueWith(t => _logger.LogException(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
    }

    private async Task UpdateAndDownload()
    {
      await UpdateAndDownload(false);
    }

    /// <summary>
    /// The timer is stopped for the whole cycle, so ticks cannot overlap a running refresh. The
    /// finally block restarts it even if the refresh or download throws.
    /// </summary>
    private async Task UpdateAndDownload(bool isInitial)
    {
      _dispatcherTimer.Stop();
      try
      {
        IsBusy = true;
        await UpdateFiles(isInitial);
        IsBusy = false;

        await DownloadFiles();
      }
      finally
      {
        _dispatcherTimer.Start();
      }
    }


    #endregion AutoDownload

    #region LoadRemoteFiles

    public RelayCommand LoadRemoteFilesCommand { get; private set; }
    private async Task LoadRemoteFiles()
    {
      IsBusy = true;
      await Task.Factory.StartNew(() => UpdateFiles()).Unwrap();
      IsBusy = false;
    }

    /// <summary>
    /// Rebuilds Files according to the active mode, always sorted by FileId from highest to lowest.
    /// A null result from the service leaves the current list in place. UpdateDateUtc is stamped in
    /// every case.
    /// </summary>
    private async Task UpdateFiles(bool refreshAllFiles = false)
    {
      if (IsNewOnly)
      {
        var files = await _service.GetNewFilesAsync();
        if (files != null)
        {
          Files = new ObservableCollection<RenmemexDataFile>(files.OrderByDescending(f => f.FileId));
          // A non-empty new-file list marks the selection as all-selected explicitly.
          if (Files.Count > 0) IsAllSelectedExplicitly = true;
        }
      }
      else if (IsByDate)
      {
        // The local date pickers are converted to UTC before querying; a cleared date is passed on
        // as null.
        var files = await _service.GetFilesByDatesAsync(StartDate?.ToUniversalTime(), EndDate?.ToUniversalTime());
        if (files != null)
        {
          Files = new ObservableCollection<RenmemexDataFile>(files.OrderByDescending(f => f.FileId));
        }
      }
      else if (UserState.AutoDownload)
      {
        List<RenmemexDataFile> all;
        // The initial auto-download cycle fetches the full list from the service, while timer
        // cycles reuse the files already shown and only ask for new ones.
        if (refreshAllFiles)
        {
          all = await _service.GetFilesByDatesAsync();
        }
        else
        {
          all = Files.ToList();
        }

        if (all != null)
        {
          var newFiles = await _service.GetNewFilesAsync() ?? new List<RenmemexDataFile>();
          var newFilesIds = newFiles.Select(f => f.FileId);

          // New entries replace old ones with the same id. For example, old ids {1,2,3} and new
          // ids {3,4} keep 1 and 2, add 3 and 4 from the new list, and sort to 4,3,2,1.
          var allfiles = all.Where(f => !(newFilesIds.Any(id => id == f.FileId))).ToList();
          allfiles.AddRange(newFiles);

          Files = new ObservableCollection<RenmemexDataFile>(allfiles.OrderByDescending(f => f.FileId));
        }

        all = null;

      }
      else
      {
        var files = await _service.GetFilesByDatesAsync();
        if (files != null)
        {
          Files = new ObservableCollection<RenmemexDataFile>(files.OrderByDescending(f => f.FileId));
        }
      }

      UpdateDateUtc = DateTime.UtcNow;
    }

    #endregion LoadRemoteFiles

    #region LoadHistory

    public RelayCommand LoadHistoryCommand { get; private set; }
    /// <summary>
    /// Switches the view to history and replaces History with the service's records, newest
    /// download date first.
    /// </summary>
    private async Task LoadHistory()
    {
      IsHistory = true;

      IsBusy = true;
      await Task.Factory.StartNew(async () =>
      {
        var filesHist = await _service.GetFilesHistoryAsync();
        var files = new ObservableCollection<RenmemexDataFileHistory>(filesHist.OrderByDescending(f => f.DownloadDateUtc));
        History = files;
      }).Unwrap();
      IsBusy = false;
    }

    #endregion LoadHistory



    #region LoadWindow Command

    public RelayCommand LoadWindowCommand { get; private set; }
    /// <summary>
    /// Loads the stored user state. If the service returns none and none is held yet, it creates
    /// one for the session user and saves it. It then resolves the download folder and finally
    /// either starts the auto-download cycle or loads files once in the current mode.
    /// </summary>
    private async Task LoadWindow()
    {
      IsBusy = true;
      await Task.Factory.StartNew(async () =>
      {
        var state = await _service.GetUserState();
        if (state != null)
        {
          UserState = state;
        }

        if (UserState == null)
        {
          UserState = new UserState { UserName = UserSession.UserName };
          await _service.SaveUserState(UserState);
        }

        try
        {
          // GetFullPath throws on a malformed setting; the catch turns that into an invalid-path
          // state instead of failing the window load.
          DownloadPath = Path.GetFullPath(Properties.Settings.Default.DownloadFolder);
          IsDownloadPathValid = true;
        }
        catch (Exception)
        {
          _logger.LogError(string.Format("Invalid download path has been detected. {0}", Properties.Settings.Default.DownloadFolder));
          // The path field then holds a readable message instead of a path, and
          // IsDownloadPathValid is what stops it from being used as a folder.
          DownloadPath = string.Format("Invalid download path: {0}", Properties.Settings.Default.DownloadFolder);
          IsDownloadPathValid = false;
          // Auto download is switched off and saved, so the next start does not try to download to
          // a bad folder.
          if (UserState.AutoDownload)
          {
            UserState.AutoDownload = false;
            await _service.SaveUserState(UserState);
          }
        }
      }).Unwrap();
      // Auto download works on the full list, so the mode is forced to all before UpdateFiles runs
      // its merge branch.
      if (UserState.AutoDownload) IsAll = true;
      await Task.Factory.StartNew(async () =>
      {
        if (UserState.AutoDownload)
        {
          await UpdateAndDownload(true);
        }
        else
        {
          await UpdateFiles();
        }
      }).Unwrap();
      IsBusy = false;
    }

    #endregion LoadWindow Command



    #region Closing Window Command

    public RelayCommand ClosingWindowCommand { get; private set; }
    /// <summary>
    /// Stops the timer so no refresh cycle starts while the window is closing.
    /// </summary>
    public void ClosingWindow()
    {
      _dispatcherTimer.Stop();
    }

    #endregion Closing Window Command



    #region Download Command

    public RelayCommand DownloadCommand { get; private set; }
    private async Task Download()
    {
      if (IsDownloadPathValid)
      {
        await Task.Factory.StartNew(DownloadFiles).Unwrap();
      }
      else
      {
        await Task.Factory.StartNew(() => _dialogService.WrongPath(), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
      }
    }

    /// <summary>
    /// In auto mode it takes every file with no download date; otherwise it takes the files the
    /// user selected. Afterwards, in new-only mode the downloaded files are removed from the list.
    /// In the other modes each downloaded file is given the download date of the first item the
    /// service returned.
    /// </summary>
    private async Task DownloadFiles()
    {
      IsDownload = true;

      if (UserState.AutoDownload)
      {
        _selectedForDownload = new List<RenmemexDataFile>(Files.Where(f => (f.DownloadDateUtc == null)).ToList());
      }
      else
      {
        _selectedForDownload = new List<RenmemexDataFile>(Files.Where(f => f.IsSelected).ToList());
      }


      if (_selectedForDownload.Count > 0)
      {
        List<RenmemexDataFile> downloaded;
        // A fresh token source per download lets CancelDownload stop this download only; it is
        // disposed and cleared once the service call returns.
        _tokenSource = new CancellationTokenSource();
        downloaded = await _service.DownloadFilesAsync(UserState, DownloadPath, _selectedForDownload, _tokenSource.Token);

        if (Files != null && downloaded != null)
        {
          var downloadDate = downloaded.FirstOrDefault()?.DownloadDateUtc;
          var dwn = Files.Where(f => downloaded.Any(df => df.FileId == f.FileId)).ToList();
          if (IsNewOnly)
          {
            foreach (var f in dwn)
            {
              Files.Remove(f);
            }
          }
          else
          {
            dwn.ForEach(file => file.DownloadDateUtc = downloadDate);
          }
        }

        _tokenSource.Dispose();
        _tokenSource = null;
      }

      _selectedForDownload = null;

      DownloadProgress = null;
      IsDownload = false;
    }

    #endregion Download Command



    #region CancelDownload

    public RelayCommand CancelDownloadCommand { get; private set; }
    /// <summary>
    /// Does nothing when no download is running or when cancellation was already requested.
    /// </summary>
    private void CancelDownload()
    {
      if (_tokenSource != null)
        if (!_tokenSource.IsCancellationRequested)
        {
          _tokenSource.Cancel();
        }
    }

    #endregion CancelDownload



    #region ChangeMode

    public RelayCommand ChangeModeCommand { get; private set; }
    /// <summary>
    /// Leaves the history view and drops the loaded history records.
    /// </summary>
    private void ChangeMode()
    {
      IsHistory = false;
      History = new ObservableCollection<RenmemexDataFileHistory>();
    }

    #endregion ChangeMode



    #region Select Command

    public RelayCommand<bool> SelectAllCommand { get; private set; }

    /// <summary>
    /// Deselecting clears every item and both select-all flags. Selecting sets every item and
    /// IsAllSelected but leaves the explicit flag as it was. Each item change also runs
    /// CheckSelection through F_PropertyChanged.
    /// </summary>
    private void SelectAll(bool select)
    {
      if (Files != null)
      {
        if (!select)
        {
          Files.ForEach(f => f.IsSelected = false);
          IsAllSelected = false;
          IsAllSelectedExplicitly = false;
        }
        else
        {
          Files.ForEach(f => f.IsSelected = true);
          IsAllSelected = true;
        }
      }
    }

    public RelayCommand<RenmemexDataFile> SelectItemCommand { get; private set; }

    /// <summary>
    /// Only ever selects; this command never clears an item's selection.
    /// </summary>
    private void SelectItem(RenmemexDataFile file)
    {
      if (file != null)
      {
        file.IsSelected = true;
      }
    }

    /// <summary>
    /// Keeps IsAllSelected equal to "no item is unselected". Any unselected item clears both flags.
    /// An empty list has no unselected items, so it counts as all selected.
    /// </summary>
    public void CheckSelection()
    {
      if (Files != null)
      {
        if (Files.Any(f => !(f.IsSelected)))
        {
          if (IsAllSelected)
          {
            IsAllSelected = false;
            IsAllSelectedExplicitly = false;
          }
        }
        else
        {
          if (!IsAllSelected)
          {
            IsAllSelected = true;
          }
        }
      }
    }

    #endregion Select Command



    #region Clear Dates

    public RelayCommand ClearStartDateCommand { get; private set; }
    private void ClearStartDate()
    {
      StartDate = null;
    }

    public RelayCommand ClearEndDateCommand { get; private set; }
    private void ClearEndDate()
    {
      EndDate = null;
    }

    #endregion Clear Dates

    #endregion commands

    #region messaging

    private void HandleDownloadProgress(DownloadProgress progress)
    {
      DownloadProgress = progress;
    }
    #endregion messaging

    #region helpers

    private bool HasSelected()
    {
      if (Files == null)
        return false;

      return Files.Any(f => f.IsSelected);
    }

    #endregion helpers

    #region CanExecute

    private bool CanLoad()
    {
      return !(IsBusy || IsDownload);
    }

    /// <summary>
    /// Download needs a usable path, no running load or download, and at least one selected file.
    /// </summary>
    private bool CanDownload()
    {
      return IsDownloadPathValid && !(IsBusy || IsDownload) && HasSelected();
    }

    private bool CanAutoDownload()
    {
      return IsDownloadPathValid && !(IsBusy || IsDownload);
    }

    private bool CanSelectAll(bool select)
    {
      return Files != null && Files.Count > 0;
    }

    #endregion CanExecute



    #region Files collections management to smoothly change the display data

    /// <summary>
    /// Removes the collection handler and every per-item handler, so a replaced collection stops
    /// calling CheckSelection.
    /// </summary>
    private void ClearHandlers(ObservableCollection<RenmemexDataFile> files)
    {
      if (files != null)
      {
        files.CollectionChanged -= Files_CollectionChanged;
      }
      if (files?.Count > 0)
      {
        files.ForEach(f => { f.PropertyChanged -= F_PropertyChanged; });
      }
    }

    void SetHandlers(ObservableCollection<RenmemexDataFile> files)
    {
      if (files != null)
      {
        files.CollectionChanged += Files_CollectionChanged;
      }
      if (files?.Count > 0)
      {
        files.ForEach(f => { f.PropertyChanged += F_PropertyChanged; });
      }
    }

    /// <summary>
    /// Hooks items as they are added and unhooks them as they are removed. Every item must
    /// implement INotifyPropertyChanged, or the cast throws.
    /// </summary>
    void Files_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e?.OldItems != null)
        foreach (var o in e.OldItems)
          ((INotifyPropertyChanged)o).PropertyChanged -= F_PropertyChanged;

      if (e?.NewItems != null)
        foreach (var n in e.NewItems)
          ((INotifyPropertyChanged)n).PropertyChanged += F_PropertyChanged;
    }

    /// <summary>
    /// Only changes to IsSelected trigger a recheck of the select-all flags.
    /// </summary>
    void F_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(RenmemexDataFile.IsSelected))
      {
        CheckSelection();
      }
    }
    #endregion Files collections management to smoothly change the display data
  }
}
