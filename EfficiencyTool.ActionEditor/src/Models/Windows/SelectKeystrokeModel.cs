/*
 * Holds a keystroke choice: four modifier flags (Ctrl, Shift, Alt, Win) plus a collection of key
 * groups. Each flag notifies only when it actually changes. The modifiers start false and Keys
 * starts empty.
 */
using System;
using EfficiencyTool.Common.Extends;
using Stylet;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    public class SelectKeystrokeModel : NotifyPropertyChanged
    {
        public bool Ctrl
        {
            get => _ctrl;
            set
            {
                if (_ctrl == value)
                {
                    return;
                }

                _ctrl = value;
                OnPropertyChanged();
            }
        }

        public bool Shift
        {
            get => _shift;
            set
            {
                if (_shift == value)
                {
                    return;
                }

                _shift = value;
                OnPropertyChanged();
            }
        }

        public bool Alt
        {
            get => _alt;
            set
            {
                if (_alt == value)
                {
                    return;
                }

                _alt = value;
                OnPropertyChanged();
            }
        }

        public bool Win
        {
            get => _win;
            set
            {
                if (_win == value)
                {
                    return;
                }

                _win = value;
                OnPropertyChanged();
            }
        }

        public BindableCollection<SelectKeystrokeKeyInfo> Keys
        {
            get => _keys;
            set
            {
                if (Equals(_keys, value))
                {
                    return;
                }

                _keys = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Initialized here so that code adding groups before any assignment never meets null.
        /// </summary>
        private BindableCollection<SelectKeystrokeKeyInfo> _keys = new BindableCollection<SelectKeystrokeKeyInfo>();

        /// <summary>
        /// Each instance gets its own fresh GUID string when it is created, so two models carry
        /// different tokens unless a caller overwrites one.
        /// </summary>
        public string EventAggregatorToken { get; set; } = Guid.NewGuid().ToString();

        private bool _ctrl;
        private bool _shift;
        private bool _alt;
        private bool _win;
    }
}
