/*
 * Holds the general-settings values as bindable properties: a language string, a language-changed
 * flag and three on/off options. Every setter compares the new value with the stored one and
 * returns early when they match, so OnPropertyChanged is called only on a real change. Strings are
 * compared with string.Equals, which treats two nulls as equal. No field is initialised, so
 * Language starts null and every flag starts false until outside code assigns them.
 */
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Models.UserControls
{
    public class GeneralSetModel : NotifyPropertyChanged
    {
        private string language;
        private bool isLanguageChanged;
        private bool autoStart;
        private bool showStartSuccess;
        private bool updateReminder;

        /// <summary>
        /// 语言
        /// </summary>
        public string Language
        {
            get => language;
            set
            {
                // string.Equals is ordinal and case-sensitive, so changing only the letter case,
                // e.g. "en" to "EN", still counts as a change and notifies.
                if (string.Equals(language, value))
                {
                    return;
                }

                language = value;
                OnPropertyChanged(nameof(Language));
            }
        }

        /// <summary>
        /// 是否已更改语言
        /// </summary>
        public bool IsLanguageChanged
        {
            get => isLanguageChanged;
            set
            {
                // This flag is stored separately and is not derived from Language: nothing in this
                // class sets it when Language changes, so the caller must set it.
                if (isLanguageChanged == value)
                {
                    return;
                }
                isLanguageChanged = value;
                OnPropertyChanged(nameof(IsLanguageChanged));
            }
        }

        /// <summary>
        /// 开机自启
        /// </summary>
        public bool AutoStart
        {
            get => autoStart;
            set
            {
                if (autoStart == value)
                {
                    return;
                }

                autoStart = value;
                OnPropertyChanged(nameof(AutoStart));
            }
        }

        /// <summary>
        /// 启动成功弹窗提示
        /// </summary>
        public bool ShowStartSuccess
        {
            get => showStartSuccess;
            set
            {
                if (showStartSuccess == value)
                {
                    return;
                }
                showStartSuccess = value;
                OnPropertyChanged(nameof(ShowStartSuccess));
            }
        }

        /// <summary>
        /// 版本更新提醒
        /// </summary>
        public bool UpdateReminder
        {
            get => updateReminder;
            set
            {
                if (updateReminder == value)
                {
                    return;
                }

                updateReminder = value;
                OnPropertyChanged(nameof(UpdateReminder));
            }
        }

        public GeneralSetModel()
        {

        }
    }
}
