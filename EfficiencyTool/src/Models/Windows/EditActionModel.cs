/*
 * Holds the editable state of one action as bindable properties: text fields, boolean flags, a
 * collection of selectable tags and the MainActionInfo being edited. Every property except Id and
 * IsUploadImage has a setter that compares the new value with the stored one and calls
 * OnPropertyChanged only on a real change. Reassigning the same value therefore sends no
 * notification to bound listeners. No property reads another, so they can be set in any order.
 */
using System;
using EfficiencyTool.Common.Extends;
using Stylet;

namespace EfficiencyTool.Models.Windows
{
    /// <summary>
    /// Derives from NotifyPropertyChanged, whose OnPropertyChanged each setter calls with nameof,
    /// so the raised name stays in step with the property name if it is renamed.
    /// </summary>
    public class EditActionModel:NotifyPropertyChanged
    {
        private string _image;
        private string _name;
        private bool _nameIsError;
        private string _tip;
        private string _manualLink;
        private string _downloads;
        private bool _downloadsIsError;
        private string _sharer;
        private bool _isTest;
        private bool _isFormal;
        private string _label;
        private bool _isCanCommand;
        private bool _isUploadImage;
        private BindableCollection<EditActionTagInfo> _tags;
        private MainActionInfo _item;
        private string _hotkey;

        /// <summary>
        /// Plain auto-property, so assigning Id raises no change notification.
        /// </summary>
        public string Id { get; set; }

        public string Image
        {
            get { return _image; }
            set
            {
                // The ordinal comparison is case-sensitive, so changing "Run" to "run" counts as a
                // change and notifies, while null to null returns early.
                if (string.Equals(_image, value, StringComparison.Ordinal))
                    return;
                _image = value;
                OnPropertyChanged(nameof(Image));
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                    return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public bool NameIsError
        {
            get { return _nameIsError; }
            set
            {
                // On a new instance the field is false, so setting false notifies nothing and only
                // the first true raises NameIsError.
                if (_nameIsError  == value)
                    return;

                _nameIsError = value;
                OnPropertyChanged(nameof(NameIsError));
            }
        }

        public string Tip
        {
            get { return _tip; }
            set
            {
                if (string.Equals(_tip, value, StringComparison.Ordinal))
                    return;
                _tip = value;
                OnPropertyChanged(nameof(Tip));
            }
        }

        public string ManualLink
        {
            get { return _manualLink; }
            set
            {
                if (string.Equals(_manualLink, value, StringComparison.Ordinal))
                    return;
                _manualLink = value;
                OnPropertyChanged(nameof(ManualLink));
            }
        }

        public string Downloads
        {
            get { return _downloads; }
            set
            {
                if (string.Equals(_downloads, value, StringComparison.Ordinal))
                    return;
                _downloads = value;
                OnPropertyChanged(nameof(Downloads));
            }
        }

        public bool DownloadsIsError
        {
            get { return _downloadsIsError; }
            set
            {
                if (_downloadsIsError == value)
                    return;
                _downloadsIsError = value;
                OnPropertyChanged(nameof(DownloadsIsError));
            }
        }

        public string Sharer
        {
            get { return _sharer; }
            set
            {
                if (string.Equals(_sharer, value, StringComparison.Ordinal))
                    return;
                _sharer = value;
                OnPropertyChanged(nameof(Sharer));
            }
        }

        public bool IsTest
        {
            get { return _isTest; }
            set
            {
                if (_isTest == value)
                    return;
                _isTest = value;
                OnPropertyChanged(nameof(IsTest));
            }
        }

        public bool IsFormal
        {
            get { return _isFormal; }
            set
            {
                if (_isFormal == value)
                    return;
                _isFormal = value;
                OnPropertyChanged(nameof(IsFormal));
            }
        }

        public string Label
        {
            get { return _label; }
            set
            {
                if (string.Equals(_label, value, StringComparison.Ordinal))
                    return;
                _label = value;
                OnPropertyChanged(nameof(Label));
            }
        }

        public bool IsCanCommand
        {
            get { return _isCanCommand; }
            set
            {
                if (_isCanCommand == value)
                    return;
                _isCanCommand = value;
                OnPropertyChanged(nameof(IsCanCommand));
            }
        }

        public bool IsUploadImage
        {
            get { return _isUploadImage; }
            // This setter writes the field with no equality check and no OnPropertyChanged call,
            // so a view bound to IsUploadImage is not told when code changes it.
            set { _isUploadImage = value; }
        }

        public BindableCollection<EditActionTagInfo> Tags
        {
            get { return _tags; }
            set
            {
                // The static Equals compares BindableCollection instances by reference. Replacing
                // Tags with a different collection that holds the same tags still notifies. Adding
                // or removing items in the existing collection never reaches this setter, so it
                // relies on the collection's own notifications.
                if (Equals(_tags, value))
                    return;
                _tags = value;
                OnPropertyChanged(nameof(Tags));
            }
        }

        public MainActionInfo Item
        {
            get { return _item; }
            set
            {
                // The static Equals returns true for the same reference or when both values are
                // null, and false when only one is null; otherwise it uses MainActionInfo's own
                // Equals.
                if (Equals(_item, value))
                    return;
                _item = value;
                OnPropertyChanged(nameof(Item));
            }
        }

        public string Hotkey
        {
            get { return _hotkey; }
            set
            {
                if (string.Equals(_hotkey, value, StringComparison.Ordinal))
                    return;
                _hotkey = value;
                OnPropertyChanged(nameof(Hotkey));
            }
        }

        /// <summary>
        /// The constructor sets fields rather than properties, so construction raises no
        /// notifications.
        /// </summary>
        public EditActionModel()
        {
            // IsCanCommand starts true, while every other flag keeps its default of false.
            _isCanCommand = true;
            // Tags starts as an empty collection, so callers can add tags without a null check,
            // though the setter still accepts null later.
            _tags = new BindableCollection<EditActionTagInfo>();
        }
    }
}
