/*
 * Holds the form state for building or editing one basic action. This covers what the action shows
 * (image, title, explanation), its action type, the target fields used by each type, an editable
 * list of input orders, and a set of per-field error flags. Almost every property uses the same
 * guarded setter, which stores the value and calls OnPropertyChanged only when it differs from the
 * field. ActionStatus and Item are the exceptions: their bare setters never notify. The
 * constructor gives the text fields non-null starting values and creates an empty input-order
 * collection, so callers can read and append without null checks.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Control.Controls;
using Stylet;

namespace EfficiencyTool.Models.Windows
{
    /// <summary>
    /// 可视化创建动作的model
    /// </summary>
    public class CreateBasicActionModel : NotifyPropertyChanged
    {
        private byte[] _image;

        /// <summary>
        /// 图片
        /// </summary>
        public byte[] Image
        {
            get => _image;
            set
            {
                // Equals on two byte arrays is reference equality. A new array with identical
                // bytes still notifies, and editing bytes inside the current array does not.
                if (!Equals(_image, value))
                {
                    _image = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _title;

        /// <summary>
        /// 动作名
        /// </summary>
        public string Title
        {
            get => _title;
            set
            {
                // Ordinal check: an edit that only changes letter case still counts as a change,
                // and null and "" are treated as different.
                if (!string.Equals(_title, value, System.StringComparison.Ordinal))
                {
                    _title = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _explain;

        /// <summary>
        /// 说明
        /// </summary>
        public string Explain
        {
            get => _explain;
            set
            {
                if (!string.Equals(_explain, value, System.StringComparison.Ordinal))
                {
                    _explain = value;
                    OnPropertyChanged();
                }
            }
        }

        private ActionType? _actionType;

        /// <summary>
        /// 动作类型
        /// </summary>
        public ActionType? ActionType
        {
            get => _actionType;
            set
            {
                // Lifted comparison on a nullable enum: null to any type, or any type back to
                // null, counts as a change, while null to null does not.
                if (_actionType != value)
                {
                    _actionType = value;
                    OnPropertyChanged();
                }
            }
        }

        private OpenFileType? _openFileType;

        /// <summary>
        /// 打开的文件类型 ActionType为OpenFileOrFolder的时候有用
        /// </summary>
        public OpenFileType? OpenFileType
        {
            get => _openFileType;
            set
            {
                // Follows the same nullable rule as ActionType. Nothing in this model ties the two
                // together, so OpenFileType can hold a value whatever ActionType is.
                if (_openFileType != value)
                {
                    _openFileType = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _url;

        /// <summary>
        /// URL ActionType为打开URL有用
        /// </summary>
        public string Url
        {
            get => _url;
            set
            {
                if (!string.Equals(_url, value, System.StringComparison.Ordinal))
                {
                    _url = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _sendText;

        /// <summary>
        /// 发送的文本 ActionType为发送文本的时候有用
        /// </summary>
        public string SendText
        {
            get => _sendText;
            set
            {
                // Ordinal, so any character difference in the text, including case, calls
                // OnPropertyChanged.
                if (!string.Equals(_sendText, value, System.StringComparison.Ordinal))
                {
                    _sendText = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _filePath;

        /// <summary>
        /// 发送的文件路径 ActionType为发送文件的时候有用
        /// </summary>
        public string FilePath
        {
            get => _filePath;
            set
            {
                // FilePath, FolderPath and ApplicationPath compare ordinally, so C:\A and c:\a
                // count as different values even though Windows file paths ignore case.
                if (!string.Equals(_filePath, value, System.StringComparison.Ordinal))
                {
                    _filePath = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _folderPath;

        /// <summary>
        /// 文件夹路径 ActionType为OpenFileOrFolder的时候打开文件夹有用
        /// </summary>
        public string FolderPath
        {
            get => _folderPath;
            set
            {
                if (!string.Equals(_folderPath, value, System.StringComparison.Ordinal))
                {
                    _folderPath = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _applicationPath;

        /// <summary>
        /// 软件路径
        /// </summary>
        public string ApplicationPath
        {
            get => _applicationPath;
            set
            {
                if (!string.Equals(_applicationPath, value, System.StringComparison.Ordinal))
                {
                    _applicationPath = value;
                    OnPropertyChanged();
                }
            }
        }

        private BindableCollection<CreateBasicActionInputOrderInfo> _inputOrders;

        /// <summary>
        /// 指令
        /// </summary>
        public BindableCollection<CreateBasicActionInputOrderInfo> InputOrders
        {
            get => _inputOrders;
            set
            {
                // Reference check only. Swapping in a different collection notifies, while adding,
                // removing or reordering items in the current one never passes through this
                // setter.
                if (!Equals(_inputOrders, value))
                {
                    _inputOrders = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _cmd;

        /// <summary>
        /// 命令
        /// </summary>
        public string Cmd
        {
            get => _cmd;
            set
            {
                // Cmd follows the same ordinal rule. The constructor sets it to "", so it is not
                // null on a freshly built model.
                if (!string.Equals(_cmd, value, System.StringComparison.Ordinal))
                {
                    _cmd = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Starts as Create from this initializer, and the constructor assigns Create again.
        /// </summary>
        private ActionStatus _actionStatus = ActionStatus.Create;

        /// <summary>
        /// 当前状态
        /// </summary>
        public ActionStatus ActionStatus
        {
            get => _actionStatus;
            // Bare setter: changing the status calls no OnPropertyChanged, so anything bound to it
            // is not told of the change through this property.
            set => _actionStatus = value;
        }

        private MainActionInfo _item;

        /// <summary>
        /// 更新动作有用
        /// </summary>
        public MainActionInfo Item
        {
            get => _item;
            // Stored as given, with no change check and no notification.
            set => _item = value;
        }

        private bool _isErrorApplication;

        /// <summary>
        /// 是否软件路径错误
        /// </summary>
        public bool IsErrorApplication
        {
            get => _isErrorApplication;
            set
            {
                // Each error flag stores only a bool and notifies when it changes. Nothing in this
                // model sets them, so their values come entirely from whoever assigns them.
                if (_isErrorApplication != value)
                {
                    _isErrorApplication = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _isErrorActionType;

        /// <summary>
        /// 动作类型验证错误
        /// </summary>
        public bool IsErrorActionType
        {
            get => _isErrorActionType;
            set
            {
                if (_isErrorActionType != value)
                {
                    _isErrorActionType = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _isFilePathError;

        /// <summary>
        /// 是否文件路径输入错误
        /// </summary>
        public bool IsFilePathError
        {
            get => _isFilePathError;
            set
            {
                if (_isFilePathError != value)
                {
                    _isFilePathError = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _isFolderPathError;

        /// <summary>
        /// 是否文件夹输入错误
        /// </summary>
        public bool IsFolderPathError
        {
            get => _isFolderPathError;
            set
            {
                if (_isFolderPathError != value)
                {
                    _isFolderPathError = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _isUrlError;

        /// <summary>
        /// URL错误
        /// </summary>
        public bool IsUrlError
        {
            get => _isUrlError;
            set
            {
                if (_isUrlError != value)
                {
                    _isUrlError = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _isTitleError;

        /// <summary>
        /// 标题错误
        /// </summary>
        public bool IsTitleError
        {
            get => _isTitleError;
            set
            {
                if (_isTitleError != value)
                {
                    _isTitleError = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _isSendTextError;

        /// <summary>
        /// IsSendTextError
        /// </summary>
        public bool IsSendTextError
        {
            get => _isSendTextError;
            set
            {
                if (_isSendTextError != value)
                {
                    _isSendTextError = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _isInputOrdersError;

        /// <summary>
        /// InputOrdersError
        /// </summary>
        public bool IsInputOrdersError
        {
            get => _isInputOrdersError;
            set
            {
                if (_isInputOrdersError != value)
                {
                    _isInputOrdersError = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _isCmdError;

        /// <summary>
        /// IsCmdError
        /// </summary>
        public bool IsCmdError
        {
            get => _isCmdError;
            set
            {
                if (_isCmdError != value)
                {
                    _isCmdError = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _isShowCmdWindow;

        /// <summary>
        /// 显示CMD窗口
        /// </summary>
        public bool IsShowCmdWindow
        {
            get => _isShowCmdWindow;
            set
            {
                // Starts false, since the constructor leaves it unset.
                if (_isShowCmdWindow != value)
                {
                    _isShowCmdWindow = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _imageIsMouseOver;

        /// <summary>
        /// ImageIsMouseOver
        /// </summary>
        public bool ImageIsMouseOver
        {
            get => _imageIsMouseOver;
            set
            {
                // Mouse-over state is held like the other flags and calls OnPropertyChanged on
                // each actual change.
                if (_imageIsMouseOver != value)
                {
                    _imageIsMouseOver = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Assignments run through the setters, so each value that differs from its field's default
        /// calls OnPropertyChanged during construction.
        /// </summary>
        public CreateBasicActionModel()
        {
            Title = "";
            Explain = "";
            Url = "https://";
            SendText = "";
            // Creating the collection here keeps InputOrders non-null on a new model until
            // something assigns null to it.
            InputOrders = new BindableCollection<CreateBasicActionInputOrderInfo>();
            Cmd = "";
            ActionStatus = ActionStatus.Create;
        }
    }
}
