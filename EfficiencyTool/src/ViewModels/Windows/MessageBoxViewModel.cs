using EfficiencyTool.Common.Extends;
using Stylet;
using System.Collections.Generic;
using System.Windows;

namespace EfficiencyTool.ViewModels.Windows
{
    /// <summary>
    /// Dialog state for a message box; the view reads Message, Image and Buttons and reports the
    /// pressed button back through ButtonClicked.
    /// </summary>
    public class MessageBoxViewModel : ViewModelBase, IMessageBoxViewModel
    {
        public MessageBoxViewModel()
        {
        }

        /// <summary>
        /// This holds the Message Box message text.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// This holds the result of what button the user clicked.
        /// </summary>
        public MessageBoxResult ClickedButton { get; protected set; } = MessageBoxResult.None;

        /// <summary>
        /// This will hold the image for the message box.
        /// </summary>
        public MessageBoxImage Image { get; set; }

        /// <summary>
        /// This is the buttons to show in the Message Box.
        /// </summary>
        public MessageBoxButton Buttons { get; set; }

        /// <summary>
        /// ClickedButton stays None until a button is clicked, so closing the dialog any other way
        /// reads as None.
        /// </summary>
        public void ButtonClicked(MessageBoxResult button) => ClickedButton = button;

        public void Setup(string messageBoxText, string caption = null,
                          MessageBoxButton buttons = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None,
                          MessageBoxResult defaultResult = MessageBoxResult.None,
                          MessageBoxResult cancelResult = MessageBoxResult.None,
                          IDictionary<MessageBoxResult, string> buttonLabels = null, FlowDirection? flowDirection = null, TextAlignment? textAlignment = null)
        {
            // A null caption leaves the existing DisplayName as the title.
            if (caption != null)
                this.DisplayName = caption;
            this.Message = messageBoxText;
            this.Buttons = buttons;
            this.Image = icon;
        }
    }
}
