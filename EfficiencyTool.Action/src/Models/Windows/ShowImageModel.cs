/*
 * Holds what an image window shows: raw image bytes or a GIF path, its width and height, and a few
 * plain settings. Image, GifPath, Width and Height call OnPropertyChanged when they change.
 * ImageTip (which starts true), Area and DisplayLocation are plain auto-properties that never
 * notify.
 */
using System;
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Action.Models.Windows
{
    /// <summary>
    /// 展示图片数据类
    /// </summary>
    public class ShowImageModel: NotifyPropertyChanged
    {
        /// <summary>
        /// 图片
        /// </summary>
        private byte[] _image;

        /// <summary>
        /// Equals on a byte array compares references. Assigning a new array with the same bytes
        /// still notifies, while changing bytes inside the current array does not.
        /// </summary>
        public byte[] Image
        {
            get => _image;
            set
            {
                if (Equals(_image, value)) return;
                _image = value;
                OnPropertyChanged(nameof(Image));
            }
        }

        /// <summary>
        /// Gif路径
        /// </summary>
        private string _gifPath;

        public string GifPath
        {
            get => _gifPath;
            set
            {
                if (string.Equals(_gifPath, value, StringComparison.Ordinal)) return;
                _gifPath = value;
                OnPropertyChanged(nameof(GifPath));
            }
        }
        
        /// <summary>
        /// 图片展示
        /// </summary>
        public bool ImageTip { get; set; } = true;

        /// <summary>
        /// 宽
        /// </summary>
        private double _width = 100;
        /// <summary>
        /// Width and Height both start at 100, so an instance is 100 by 100 before either is set.
        /// </summary>
        public double Width
        {
            get => _width;
            set
            {
                if (_width == value) return;
                _width = value;
                OnPropertyChanged(nameof(Width));
            }
        }
        
        /// <summary>
        /// 高
        /// </summary>
        private double _height = 100;
        public double Height
        {
            get => _height;
            set
            {
                if (_height == value) return;
                _height = value;
                OnPropertyChanged(nameof(Height));
            }
        }

        /// <summary>
        /// 范围
        /// </summary>
        public string Area { get; set; }
        
        /// <summary>
        /// 命令操作后展示位置
        /// </summary>
        public string DisplayLocation { get; set; }
    }
}
