/*
 * Defines a simpler toast notification for the ToastNotifications library that holds only a
 * message and an icon type, with no command or colours, and is rendered through a
 * CustomDisplayPart.
 */
using ToastNotifications.Core;
using EfficiencyTool.Control.UserControls;
using EfficiencyTool.Control.Enums;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EfficiencyTool.Control.Controls
{
    public class CustomNotification : NotificationBase, INotifyPropertyChanged
    {
        private CustomDisplayPart _displayPart;
        /// <summary>
        /// Built on the first read and kept, so repeated reads return the same display part
        /// instance.
        /// </summary>
        public override NotificationDisplayPart DisplayPart => _displayPart ??= new CustomDisplayPart(this);
        /// <summary>
        /// 自定义消息
        /// </summary>
        /// <param name="message"></param>
        /// <param name="iconType"></param>
        /// <param name="options"></param>
        public CustomNotification(string message, IconType iconType, MessageOptions options = null) : base(message, options)
        {
            Message = message;
            IconType = iconType;
        }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 图标类型
        /// </summary>
        public IconType IconType { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
