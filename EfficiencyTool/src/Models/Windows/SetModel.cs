/*
 * Holds settings-window state: the content currently shown, a dictionary of contents keyed by
 * string, and the window state. Content and WindowState notify on change. Contents stores silently
 * and starts as an empty dictionary, so lookups on a new instance find nothing instead of failing
 * on null.
 */
using System.Collections.Generic;
using System.Windows;
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Models.Windows
{
    public class SetModel : NotifyPropertyChanged
    {
        private object content;
        private Dictionary<string, object> contents;
        private WindowState windowState;

        /// <summary>
        /// 内容
        /// </summary>
        public object Content
        {
            get => content;
            set
            {
                // object.Equals is used here, so reassigning the same content object is ignored.
                if (Equals(content, value))
                {
                    return;
                }

                content = value;
                OnPropertyChanged(nameof(Content));
            }
        }

        public Dictionary<string, object> Contents
        {
            get => contents;
            set => contents = value;
        }

        public WindowState WindowState
        {
            get => windowState;
            set
            {
                if (windowState == value)
                {
                    return;
                }

                windowState = value;
                OnPropertyChanged(nameof(WindowState));
            }
        }

        public SetModel()
        {
            contents = new Dictionary<string, object>();
        }
    }
}
