/*
 * Describes one context-menu entry as a node in a recursive tree. Each node carries an identifier,
 * a ContextMenuType, display text, an icon, a tip and a command, plus a Menus collection of child
 * nodes of the same type. Type, Icon, Header, Tip and Menus notify on change, while Id and Command
 * store silently, so later changes to those two are not reported to bindings. The constructor
 * creates an empty Menus collection, so a new node is a leaf with zero children rather than a null
 * list.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using Stylet;

namespace EfficiencyTool.Models.Windows
{
    public class MainActionContextMenuInfo : NotifyPropertyChanged
    {
        private string id;
        private ContextMenuType type;
        private string icon;
        private string header;
        private string tip;
        private string command;
        /// <summary>
        /// The list refers to its own type, and this class puts no limit on nesting depth, so code
        /// that walks it recursively goes as deep as the data does.
        /// </summary>
        private BindableCollection<MainActionContextMenuInfo> menus;

        /// <summary>
        /// 标识符
        /// </summary>
        public string Id
        {
            get => id;
            set => id = value;
        }

        /// <summary>
        /// 菜单类型
        /// </summary>
        public ContextMenuType Type
        {
            get => type;
            set
            {
                if (type == value)
                {
                    return;
                }

                type = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon
        {
            get => icon;
            set
            {
                if (string.Equals(icon, value))
                {
                    return;
                }

                icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        /// <summary>
        /// 显示文本
        /// </summary>
        public string Header
        {
            get => header;
            set
            {
                if (string.Equals(header, value))
                {
                    return;
                }

                header = value;
                OnPropertyChanged(nameof(Header));
            }
        }

        /// <summary>
        /// 提示文字
        /// </summary>
        public string Tip
        {
            get => tip;
            set
            {
                if (string.Equals(tip, value))
                {
                    return;
                }

                tip = value;
                OnPropertyChanged(nameof(Tip));
            }
        }

        /// <summary>
        /// 指令
        /// </summary>
        public string Command
        {
            get => command;
            set => command = value;
        }

        /// <summary>
        /// 子菜单
        /// </summary>
        public BindableCollection<MainActionContextMenuInfo> Menus
        {
            get => menus;
            set
            {
                // object.Equals on two collections compares references. Assigning a different
                // collection with the same items therefore still notifies, and assigning null
                // replaces the list.
                if (Equals(menus, value))
                {
                    return;
                }

                menus = value;
                OnPropertyChanged(nameof(Menus));
            }
        }

        public MainActionContextMenuInfo()
        {
            menus = new BindableCollection<MainActionContextMenuInfo>();
        }
    }
}
