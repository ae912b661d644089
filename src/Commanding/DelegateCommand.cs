using System;
using System.Windows.Input;

namespace WordHelper.Swedish.WindowsPhoneClient.Commanding
{
    /// <summary>
    /// An <see cref="ICommand"/> whose delegates take the command parameter for <see cref="Execute(object)"/> and <see cref="CanExecute(object)"/>.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Func<object, bool> canExecute;
        private readonly Action<object> executeAction;
        private bool canExecuteCache;

        /// <summary>
        /// Creates a new instance of a <see cref="DelegateCommand"/> with the <see cref="ICommand"/> delegates.
        /// </summary>
        /// <param name="executeAction">The <see cref="ICommand"/> delegate.</param>
        /// <param name="canExecute">The <see cref="ICommand"/> CanExecute query.</param>
        public DelegateCommand(Action<object> executeAction, Func<object, bool> canExecute)
        {
            this.executeAction = executeAction;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Determines if the command can be executed
        /// </summary>
        public bool CanExecute(object parameter)
        {
            // Each call re-runs the predicate and raises CanExecuteChanged only when its result
            // differs from the last call. With the always-true predicates in MainViewModel the
            // event fires just once, when the cache first goes from false to true.
            bool temp = canExecute(parameter);

            if (canExecuteCache != temp)
            {
                canExecuteCache = temp;
                if (CanExecuteChanged != null)
                {
                    // Handlers run before the new value is returned, so a handler that calls
                    // CanExecute again sees the cached value and does not raise the event a second
                    // time.
                    CanExecuteChanged(this, new EventArgs());
                }
            }

            return canExecuteCache;
        }

        /// <summary>
        /// Raised when the result of <see cref="CanExecute(object)"/> changes
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Executes the command.
        /// </summary>
        public void Execute(object parameter)
        {
            executeAction(parameter);
        }
    }
}
