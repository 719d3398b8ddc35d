/*
 * Holds one selectable application entry: its display name, its path, its shortcut target path and
 * its icon bytes. Name, Path and Image notify on change, while TargetPath stores silently.
 */
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Models.Windows
{
    /// <summary>
    /// 应用信息
    /// </summary>
    public class SelectApplicationInfo : NotifyPropertyChanged
    {
        private string name;
        private string path;
        private string targetPath;
        /// <summary>
        /// Held as raw bytes; this class does not decode them.
        /// </summary>
        private byte[] image;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value))
                {
                    return;
                }
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// 路径
        /// </summary>
        public string Path
        {
            get => path;
            set
            {
                if (string.Equals(path, value))
                {
                    return;
                }
                path = value;
                OnPropertyChanged(nameof(Path));
            }
        }

        /// <summary>
        /// 快捷方式指向的目标路径
        /// </summary>
        public string TargetPath
        {
            get => targetPath;
            // No change notification is raised, so a binding on TargetPath shows only the value
            // present when it was read.
            set => targetPath = value;
        }

        /// <summary>
        /// 图标
        /// </summary>
        public byte[] Image
        {
            get => image;
            set
            {
                // object.Equals on arrays compares references, so a new array holding identical
                // bytes still counts as a change and notifies.
                if (Equals(image, value))
                {
                    return;
                }
                image = value;
                OnPropertyChanged(nameof(Image));
            }
        }
    }
}
