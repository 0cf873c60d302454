// Stand-in for MVVM Light (GalaSoft.MvvmLight, MvvmLightLibs), which no package registry serves here.
// Only the members that the program calls; the work is handed on to CommunityToolkit.Mvvm. The relay commands are
// also requeried whenever WPF's CommandManager suggests it: MainViewModel never raises CanExecuteChanged itself.
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace GalaSoft.MvvmLight
{
    public class ObservableObject : CommunityToolkit.Mvvm.ComponentModel.ObservableObject
    {
        protected bool Set<T>(Expression<Func<T>> propertyExpression, ref T field, T newValue)
        {
            return SetProperty(ref field, newValue, ((MemberExpression)propertyExpression.Body).Member.Name);
        }
    }

    public class ViewModelBase : ObservableObject
    {
    }
}

namespace GalaSoft.MvvmLight.Command
{
    /// <summary>The ICommand members of both relay commands, forwarded to a CommunityToolkit.Mvvm command.</summary>
    public abstract class ToolkitCommand : ICommand
    {
        protected ToolkitCommand(IRelayCommand command)
        {
            Command = command;
        }

        protected IRelayCommand Command { get; private set; }

        public event EventHandler CanExecuteChanged
        {
            add { Command.CanExecuteChanged += value; CommandManager.RequerySuggested += value; }
            remove { Command.CanExecuteChanged -= value; CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return Command.CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            Command.Execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            Command.NotifyCanExecuteChanged();
        }
    }

    public class RelayCommand : ToolkitCommand
    {
        public RelayCommand(Action execute, Func<bool> canExecute = null)
            : base(canExecute == null
                ? new CommunityToolkit.Mvvm.Input.RelayCommand(execute)
                : new CommunityToolkit.Mvvm.Input.RelayCommand(execute, canExecute))
        {
        }
    }

    public class RelayCommand<T> : ToolkitCommand
    {
        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
            : base(canExecute == null
                ? new CommunityToolkit.Mvvm.Input.RelayCommand<T>(execute)
                : new CommunityToolkit.Mvvm.Input.RelayCommand<T>(execute, x => canExecute(x)))
        {
        }
    }
}

namespace GalaSoft.MvvmLight.Messaging
{
    public class Messenger
    {
        public static Messenger Default { get; } = new Messenger();

        public void Register<TMessage>(object recipient, Action<TMessage> action) where TMessage : class
        {
            // Registering the same recipient twice for one message type throws in
            // WeakReferenceMessenger, whereas MVVM Light accepts repeated registrations.
            WeakReferenceMessenger.Default.Register<object, TMessage>(recipient, (r, message) => action(message));
        }

        public void Send<TMessage>(TMessage message) where TMessage : class
        {
            WeakReferenceMessenger.Default.Send(message);
        }
    }
}
