/*
 * Runs the commands of the general settings page, each reading or changing the GeneralSet model,
 * which must be assigned before any command runs. A window-mode toggle flips a config flag. A
 * language change switches the theme language only when it differs, then after a short delay
 * updates the stored language index, the language list and the loaded texts inside Invoke. The
 * auto-start command picks a helper from the AutoStart flag and shows a warning message box when
 * that helper returns false. The OCR language is written directly to the XML config.
 */
using System;
using System.Windows;
using EfficiencyTool.Common;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Helper.EventHandler;
using EfficiencyTool.Models.UserControls;
using YYYExtends;

namespace EfficiencyTool.ViewModels.UserControls
{
    /// <summary>
    /// 通用设置 视图模型
    /// </summary>
    public class GeneralSetViewModel : ViewModelBase
    {
        #region 属性

        /// <summary>
        /// Backing model for every command below; a null value makes each command that reads it
        /// throw.
        /// </summary>
        private GeneralSetModel _GeneralSet;

        public GeneralSetModel GeneralSet
        {
            get => this._GeneralSet;
            set
            {
                this._GeneralSet = value;
                this.NotifyOfPropertyChange();
            }
        }

        #endregion

        #region 构造函数

        public GeneralSetViewModel()
        { }

        #endregion

        #region 命令

        /// <summary>
        /// Only the key "Wnd" is handled; any other key does nothing.
        /// </summary>
        public void SetConfigCmd(string key)
        {
            switch (key)
            {
                case "Wnd":
                    // Flips between 0 and 1: a WindowMode of 0 becomes 1, and any other value,
                    // such as 1 or 2, becomes 0.
                    this.GeneralSet.Config.WindowMode = this.GeneralSet.Config.WindowMode == 0 ? 1 : 0;
                    break;
            }
        }

        /// <summary>
        /// An unlisted language key leaves the theme unchanged, but the delayed step still runs for
        /// it.
        /// </summary>
        public void LanguageChangedCmd()
        {
            switch (this.GeneralSet.CurLanguageKey)
            {
                case LanguageKey.VerySimpleChineseKey:
                    // The check skips reassigning Language when the theme already reports the
                    // wanted code.
                    if (WpfTheme.Default.CurrentLanguage != "cn")
                        WpfTheme.Default.Language = "cn";
                    break;

                case LanguageKey.TraditionalChineseKey:
                    if (WpfTheme.Default.CurrentLanguage != "cn_fc")
                        WpfTheme.Default.Language = "cn_fc";
                    break;

                case LanguageKey.EnglishKey:
                    if (WpfTheme.Default.CurrentLanguage != "en")
                        WpfTheme.Default.Language = "en";
                    break;
            }

            // The rest waits 50 units after the theme switch and runs inside Invoke, so the index,
            // list and texts are updated after the theme change.
            this.Delay(50).ContinueWith(u =>
            {
                this.Invoke(() =>
                {
                    // Stores the Index of the key's ChoiceAttribute as an int, so each LanguageKey
                    // used here needs that attribute.
                    SP.Config.Lang = (int)this.GeneralSet.CurLanguageKey.GetAttribute<ChoiceAttribute>().Index;
                    this.GeneralSet.ArLanguageInfo.PushByParam(this.GeneralSet.CurLanguageKey);
                    LoadText.Language(this.GeneralSet.CurLanguageKey);
                });
            });
        }

        public void AutoStart()
        {
            // The bool switch covers both values, so one helper runs on every call.
            switch (this.GeneralSet.AutoStart)
            {
                case true:
                    // A false result only produces a warning; GeneralSet.AutoStart keeps the value
                    // the user set.
                    if (!Shell.SetAutoStart(XmlConfigHelper.StartFileName))
                    {
                        this.IoC.Get<MsgBoxViewModel>().MsgBox(CmnLangDictHelper.Ins.GetLangTextByKey("SetAutoStartFailTip"), MsgState.Warn);
                    }
                    break;

                case false:
                    if (!XmlConfigHelper.SetAutoStart(Utils.ProcessExecutablePath))
                    {
                        this.IoC.Get<MsgBoxViewModel>().MsgBox(CmnLangDictHelper.Ins.GetLangTextByKey("CancelAutoStartFailTip"), MsgState.Warn);
                    }
                    break;
            }
        }

        /// <summary>
        /// 设置OCR语言
        /// </summary>
        public void SetOCRLanguage()
        {
            // Saves the current OCR language under the "OCRLanguage" key with no check on its
            // value.
            XmlConfigHelper.SetConfigValue("OCRLanguage", this.GeneralSet.Config.OCRInfo.OCRLanguage);
        }

        #endregion
    }
}
