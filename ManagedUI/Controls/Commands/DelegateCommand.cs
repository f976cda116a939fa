using System;
using System.Windows.Input;

namespace ManagedUI.Controls.Commands
{
    /// <summary>
    /// A command that runs the delegates it is made with. Disposing it drops them, so a disposed
    /// command can no longer execute.
    /// </summary>
    public class DelegateCommand : ICommand, IDisposable
    {
        private Action m_Execute;
        private Func<bool> m_CanExecute;

        public DelegateCommand(Action execute, Func<bool> canExecute = null)
        {
            m_Execute = execute;
            m_CanExecute = canExecute ?? (() => true);
        }

        /// <summary>WPF asks CanExecute again whenever the CommandManager suggests it.</summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => m_Execute != null && m_CanExecute();

        public void Execute(object parameter) => m_Execute?.Invoke();

        public void Dispose()
        {
            m_Execute = null;
            m_CanExecute = null;
        }
    }

    /// <summary>A command whose delegates take the command parameter.</summary>
    public class DelegateCommand<T> : ICommand, IDisposable
    {
        private Action<T> m_Execute;
        private Func<T, bool> m_CanExecute;

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            m_Execute = execute;
            m_CanExecute = canExecute ?? (parameter => true);
        }

        /// <summary>WPF asks CanExecute again whenever the CommandManager suggests it.</summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => m_Execute != null && m_CanExecute((T)parameter);

        public void Execute(object parameter) => m_Execute?.Invoke((T)parameter);

        public void Dispose()
        {
            m_Execute = null;
            m_CanExecute = null;
        }
    }
}
