/*
 * Holds the string and flag state for a login window. Each setter returns early when the new value
 * equals the stored one; otherwise it stores the value and calls OnPropertyChanged from the
 * NotifyPropertyChanged base with its own property name. The six string properties share one
 * pattern, and the single bool follows it using ==. No property reads another and no call order is
 * needed. The empty constructor leaves every string null and the flag false.
 */
using EfficiencyTool.Common.Extends;
using System;

namespace EfficiencyTool.Models.Windows
{
    public class LoginModel : NotifyPropertyChanged
    {
        private string _ShowWindow;

        public string ShowWindow
        {
            get { return _ShowWindow; }
            set
            {
                // The static string.Equals compares ordinally and accepts nulls, so assigning null
                // over null, or an identical string, returns before any notification.
                if (string.Equals(_ShowWindow, value)) return;
                _ShowWindow = value;
                OnPropertyChanged(nameof(ShowWindow));
            }
        }

        private string _Set;

        public string Set
        {
            get { return _Set; }
            set
            {
                if (string.Equals(_Set, value)) return;
                _Set = value;
                OnPropertyChanged(nameof(Set));
            }
        }
        private string _Stop;

        public string Stop
        {
            get { return _Stop; }
            set
            {
                if (string.Equals(_Stop, value)) return;
                _Stop = value;
                OnPropertyChanged(nameof(Stop));
            }
        }
        private string _Start;

        public string Start
        {
            get { return _Start; }
            set
            {
                if (string.Equals(_Start, value)) return;
                _Start = value;
                OnPropertyChanged(nameof(Start));
            }
        }

        private string _Restart;

        public string Restart
        {
            get { return _Restart; }
            set
            {
                if (string.Equals(_Restart, value)) return;
                _Restart = value;
                OnPropertyChanged(nameof(Restart));
            }
        }

        private string _Quit;

        public string Quit
        {
            get { return _Quit; }
            set
            {
                if (string.Equals(_Quit, value)) return;
                _Quit = value;
                OnPropertyChanged(nameof(Quit));
            }
        }

        private bool _IsInitializationOCR;

        public bool IsInitializationOCR
        {
            get { return _IsInitializationOCR; }
            set
            {
                // Booleans compare with ==, so only a true/false flip reaches the notification.
                if (_IsInitializationOCR == value) return;
                _IsInitializationOCR = value;
                OnPropertyChanged(nameof(IsInitializationOCR));
            }
        }

        public LoginModel()
        {
        }


    }
}
