// Stand-in for the maker's TS.MvvmLight library: the members this project calls, handed on to
// MvvmLightLibs.
using System;

namespace TS.MvvmLight.Command
{
    /// <summary>
    /// A command that runs an action with its parameter.
    /// </summary>
    public class DelegateCommand<T> : GalaSoft.MvvmLight.Command.RelayCommand<T>
    {
        public DelegateCommand(Action<T> execute) : base(execute)
        {
        }

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute) : base(execute, canExecute)
        {
        }
    }
}
