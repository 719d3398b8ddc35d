/*
 * Defines a toast notification for the ToastNotifications library that carries a message, an icon
 * type and a command string. When constructed, it picks foreground and background colour strings
 * from the icon type. Its display part is a CustomGlobalDisplayPart, built on first request and
 * given this notification.
 */
using ToastNotifications.Core;
using EfficiencyTool.Control.UserControls;
using EfficiencyTool.Control.Enums;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EfficiencyTool.Control.Controls
{
    public class CustomGlobalNotification : NotificationBase, INotifyPropertyChanged
    {
        private CustomGlobalDisplayPart _displayPart;
        /// <summary>
        /// Created on the first read and reused afterwards, so each notification has one display
        /// part.
        /// </summary>
        public override NotificationDisplayPart DisplayPart => _displayPart ??= new CustomGlobalDisplayPart(this);
        /// <summary>
        /// 自定义消息
        /// </summary>
        /// <param name="message">消息</param>
        /// <param name="iconType">图标类型</param>
        /// <param name="command">命令</param>
        /// <param name="options"></param>
        public CustomGlobalNotification(string message, IconType iconType, string command, MessageOptions options = null) : base(message, options)
        {
            Message = message;
            IconType = iconType;
            Command = command;
            // Info and Success share white text on green, while Warn uses orange text on white.
            // Any value not listed leaves both colours null. The colours are hex strings, not
            // brushes.
            switch (IconType)
            {
                case IconType.Info:
                case IconType.Success:
                    Foreground = "#FFF";
                    Background = "#8BD06B";
                    break;
                case IconType.Warn:
                    Foreground = "#FD9244";
                    Background = "#FFF";
                    break;
                case IconType.Error:
                    Foreground = "#FFF";
                    Background = "#F95353";
                    break;
            }
        }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 前景色
        /// </summary>
        public string Foreground { get; set; }
        /// <summary>
        /// 背景色
        /// </summary>
        public string Background { get; set; }
        /// <summary>
        /// 图标类型枚举
        /// </summary>
        public IconType IconType { get; set; }
        /// <summary>
        /// 执行的命令
        /// </summary>
        public string Command { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
