/*
 * Wraps a task-returning delegate as an MVVM Light RelayCommand, so bound UI triggers start it
 * without waiting, while code can await the same delegate through ExecuteAsync.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

namespace TachoDataAccess.MVVMLight {

  public class AsyncRelayCommand : RelayCommand {
    private readonly Func<Task> _asyncExecute;
    private readonly Action _execute;

    /// <summary>
    /// The lambda becomes an async void Action for the base class, so Execute returns before the
    /// task finishes.
    /// </summary>
    public AsyncRelayCommand(Func<Task> asyncExecute) : this(asyncExecute, async () => await asyncExecute(), null) { }

    public AsyncRelayCommand(Func<Task> asyncExecute, Func<bool> canExecute) : this(asyncExecute, async () => await asyncExecute(), canExecute) { }

    private AsyncRelayCommand(Func<Task> asyncExecute, Action execute, Func<bool>  canExecute)
      : base(execute, canExecute) {
      _asyncExecute = asyncExecute;
      _execute = execute;
    }
    
    /// <summary>
    /// Executes the command.
    /// </summary>
    public Task ExecuteAsync() {
      return _asyncExecute();
    }
  }

}
