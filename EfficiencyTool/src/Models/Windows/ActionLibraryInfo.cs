/*
 * Holds the display and state values for one action library entry as a bindable object. Each
 * backed property compares the incoming value with its field and calls OnPropertyChanged only when
 * the value differs, so reassigning the same value does nothing. String properties compare
 * ordinally, so a change of case alone counts as a change, and null and empty strings count as
 * different values. The four auto-properties near the end have no such check and no notification.
 * The constructor sets the add button's text and enables the button.
 */
using System.Collections.Generic;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Models.Windows
{
    /// <summary>
    /// 动作库信息
    /// </summary>
    public class ActionLibraryInfo : NotifyPropertyChanged
    {
        private string _id;

        public string Id
        {
            get => _id;
            set
            {
                // Ordinal comparison: "abc" to "ABC" calls OnPropertyChanged. Null to null does
                // not, but null to "" does.
                if (!string.Equals(_id, value, System.StringComparison.Ordinal))
                {
                    _id = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _image;

        public string Image
        {
            get => _image;
            set
            {
                if (!string.Equals(_image, value, System.StringComparison.Ordinal))
                {
                    _image = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _name;

        public string Name
        {
            get => _name;
            set
            {
                if (!string.Equals(_name, value, System.StringComparison.Ordinal))
                {
                    _name = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _sharer;

        public string Sharer
        {
            get => _sharer;
            set
            {
                if (!string.Equals(_sharer, value, System.StringComparison.Ordinal))
                {
                    _sharer = value;
                    OnPropertyChanged();
                }
            }
        }

        private int _downloads;

        public int Downloads
        {
            get => _downloads;
            set
            {
                // Plain integer comparison. The count is stored as given with no lower bound, so a
                // negative value is accepted and notified like any other.
                if (_downloads != value)
                {
                    _downloads = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _tip;

        public string Tip
        {
            get => _tip;
            set
            {
                if (!string.Equals(_tip, value, System.StringComparison.Ordinal))
                {
                    _tip = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _manualLink;

        public string ManualLink
        {
            get => _manualLink;
            set
            {
                if (!string.Equals(_manualLink, value, System.StringComparison.Ordinal))
                {
                    _manualLink = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _addButtonText;

        public string AddButtonText
        {
            get => _addButtonText;
            set
            {
                if (!string.Equals(_addButtonText, value, System.StringComparison.Ordinal))
                {
                    _addButtonText = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _isWait;

        public bool IsWait
        {
            get => _isWait;
            set
            {
                if (_isWait != value)
                {
                    _isWait = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _addButtonIsEnabled;

        public bool AddButtonIsEnabled
        {
            get => _addButtonIsEnabled;
            set
            {
                if (_addButtonIsEnabled != value)
                {
                    _addButtonIsEnabled = value;
                    OnPropertyChanged();
                }
            }
        }

        private List<string> _tags;

        public List<string> Tags
        {
            get => _tags;
            set
            {
                // The static Equals on two lists falls back to reference equality here. Assigning
                // a new list with the same items still notifies, while adding or removing items in
                // the current list never passes through this setter.
                if (Equals(_tags, value))
                {
                    return;
                }

                _tags = value;
                OnPropertyChanged();
            }
        }

        private bool _isAdmin;

        public bool IsAdmin
        {
            get => _isAdmin;
            set
            {
                // The early return gives the same effect as the guarded blocks in the other
                // setters: an unchanged value leaves the field alone and skips OnPropertyChanged.
                if (_isAdmin == value)
                {
                    return;
                }

                _isAdmin = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The language the action is written for, e.g. "Chinese".
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Enable, Pin and IsActionOpen, like Language, are auto-properties, so assigning them
        /// never calls OnPropertyChanged.
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// Pinned actions fill the default pages.
        /// </summary>
        public bool Pin { get; set; }

        public bool IsActionOpen { get; set; }

        /// <summary>
        /// Both assignments go through the setters. The enable flag starts false, so setting it
        /// true calls OnPropertyChanged once. The text calls it as well unless the lookup returns
        /// null, which would equal the field's starting value.
        /// </summary>
        public ActionLibraryInfo()
        {
            AddButtonText = LanguageUtil.GetValue(LanguageKey.Commonly_ClickAdd);
            AddButtonIsEnabled = true;
        }
    }
}
