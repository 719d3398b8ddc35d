/*
 * Holds the bindable state of a wait window. That state covers title and tip text, an optional
 * progress bar driven by Value and MaxValue, an option list with its current pick, icon and font
 * size, and placement. Each notifying property stores a new value and calls OnPropertyChanged only
 * when it differs from the current one. WindowPosition and ActivationMode are plain
 * auto-properties with no notification, so a bound view sees only the values they hold when it
 * reads them.
 */
namespace EfficiencyTool.Action.Models.Windows
{
    using System.Windows;

    using Common.Enums;
    using Common.Extends;
    using Common.Models.DataStructures;

    using Stylet;

    public class WaitWindowModel : NotifyPropertyChanged
    {
        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value)) return;
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        private string _tip;
        public string Tip
        {
            get => _tip;
            set
            {
                if (string.Equals(_tip, value)) return;
                _tip = value;
                OnPropertyChanged(nameof(Tip));
            }
        }

        /// <summary>
        /// Value and MaxValue are independent: nothing here keeps Value within 0 to MaxValue or
        /// clamps it, and the ratio is whatever the caller sets, for example Value 3 with MaxValue
        /// 12 is one quarter.
        /// </summary>
        private double _value;
        public double Value
        {
            get => _value;
            set
            {
                if (_value == value) return;
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        private double _maxValue;
        public double MaxValue
        {
            get => _maxValue;
            set
            {
                if (_maxValue == value) return;
                _maxValue = value;
                OnPropertyChanged(nameof(MaxValue));
            }
        }

        /// <summary>
        /// Only a flag: setting it leaves Value and MaxValue unchanged.
        /// </summary>
        private bool _isShowProgressBar;
        public bool IsShowProgressBar
        {
            get => _isShowProgressBar;
            set
            {
                if (_isShowProgressBar == value) return;
                _isShowProgressBar = value;
                OnPropertyChanged(nameof(IsShowProgressBar));
            }
        }

        private string _optionValue;
        public string OptionValue
        {
            get => _optionValue;
            set
            {
                if (string.Equals(_optionValue, value)) return;
                _optionValue = value;
                OnPropertyChanged(nameof(OptionValue));
            }
        }

        /// <summary>
        /// Replacing the collection notifies; adding or removing items reports only through the
        /// collection's own events.
        /// </summary>
        private BindableCollection<CommonOptionInfo> _options = new BindableCollection<CommonOptionInfo>();
        public BindableCollection<CommonOptionInfo> Options
        {
            get => _options;
            set
            {
                if (Equals(_options, value)) return;
                _options = value;
                OnPropertyChanged(nameof(Options));
            }
        }

        private object _option;
        public object Option
        {
            get => _option;
            set
            {
                // The static Equals checks reference and null first, then uses the stored object's
                // Equals, so a different but equal instance raises nothing.
                if (Equals(_option, value)) return;
                _option = value;
                OnPropertyChanged(nameof(Option));
            }
        }

        /// <summary>
        /// A double, unlike FontSize's int; defaults to 20 against a font size of 12.
        /// </summary>
        private double _iconSize = 20;
        public double IconSize
        {
            get => _iconSize;
            set
            {
                if (_iconSize == value) return;
                _iconSize = value;
                OnPropertyChanged(nameof(IconSize));
            }
        }

        private int _fontSize = 12;
        public int FontSize
        {
            get => _fontSize;
            set
            {
                if (_fontSize == value) return;
                _fontSize = value;
                OnPropertyChanged(nameof(FontSize));
            }
        }

        /// <summary>
        /// Neither of these raises PropertyChanged, so changes after a view has read them are not
        /// pushed to it.
        /// </summary>
        public LanguageKey WindowPosition { get; set; }
        public LanguageKey ActivationMode { get; set; }

        /// <summary>
        /// Has no initializer, so it starts at WPF's zero value, Manual, under which Left and Top
        /// decide placement; UserInputModel defaults to CenterScreen instead.
        /// </summary>
        private WindowStartupLocation _windowStartupLocation;
        public WindowStartupLocation WindowStartupLocation
        {
            get => _windowStartupLocation;
            set
            {
                if (_windowStartupLocation == value) return;
                _windowStartupLocation = value;
                OnPropertyChanged(nameof(WindowStartupLocation));
            }
        }

        private double _left;
        public double Left
        {
            get => _left;
            set
            {
                // Exact double comparison, so NaN, which never equals itself, notifies on every
                // assignment.
                if (_left == value) return;
                _left = value;
                OnPropertyChanged(nameof(Left));
            }
        }

        private double _top;
        public double Top
        {
            get => _top;
            set
            {
                if (_top == value) return;
                _top = value;
                OnPropertyChanged(nameof(Top));
            }
        }
    }
}
