/*
 * Backs the general settings panel. On construction, a background task reads every saved config
 * row and maps the AutoStart, ShowStartSuccess and UpdateReminder keys onto a GeneralSetModel. The
 * same task then sets the current language and applies the auto-start state. When the view reports
 * a toggle, SetConfigCmd writes that flag back to the same config table. LanguageChangedCmd
 * applies a new language to the app and the OCR component, then notifies other view models through
 * the event aggregator.
 */
using System.Collections.Generic;
using System.Globalization;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Models.UserControls;
using ScreenshotOCRCommon.Heplers;
using Stylet;
using System;
using System.Threading.Tasks;
using CommonRegister.Helpers;

namespace EfficiencyTool.ViewModels.UserControls
{
    public class GeneralSetViewModel : ViewModelBase
    {
        #region 变量

        /// <summary>
        /// 通用设置数据模型
        /// </summary>
        private GeneralSetModel _GeneralSet;

        #endregion 变量

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public GeneralSetViewModel()
        {
            // 初始化数据模型
            this.GeneralSet = new GeneralSetModel();

            // 加载设置
            Task.Run(() =>
            {
                // 设置值
                try
                {
                    // This runs on a thread-pool thread, so the model is filled in after the
                    // constructor has already returned.
                    var configHelper = new ConfigSqliteHelper();
                    var configs = configHelper.ReadFullTable();
                    foreach (var config in configs)
                    {
                        // Keys are compared with the enum member's name, which is the same string
                        // SetConfigCmd receives and stores. Rows with other keys are skipped, and
                        // if a key appears twice the later row wins.
                        if (Equals(config.Key, $"{ConfigKey.AutoStart}"))
                        {
                            // bool.ToString() writes "True", so only that exact string reads back
                            // as true. Any other value, including null, gives false.
                            this.GeneralSet.AutoStart = Equals("True", config.Value);
                        }
                        else if (Equals(config.Key, $"{ConfigKey.ShowStartSuccess}"))
                        {
                            this.GeneralSet.ShowStartSuccess = Equals("True", config.Value);
                        }
                        else if (Equals(config.Key, $"{ConfigKey.UpdateReminder}"))
                        {
                            this.GeneralSet.UpdateReminder = Equals("True", config.Value);
                        }
                    }

                    // Language comes from LanguageUtil, not from the config rows read above.
                    this.GeneralSet.Language = LanguageUtil.GetCurrentLanguage();

                    // 开机启动检索检查
                    AutoStart();
                }
                catch (Exception ex)
                {
                    // A failure anywhere in the read stops the remaining steps, including
                    // AutoStart, and is only logged.
                    LogUtil.Logger.Error(ex.Message, ex);
                }
            });
        }

        #endregion 构造函数

        #region 属性

        /// <summary>
        /// 通用设置数据模型
        /// </summary>
        public GeneralSetModel GeneralSet
        {
            get { return this._GeneralSet; }
            set
            {
                // Static Equals is null-safe and, unless the model overrides Equals, compares
                // references, so re-assigning the same instance raises no notification.
                if (Equals(this._GeneralSet, value))
                {
                    return;
                }

                this._GeneralSet = value;
                OnPropertyChanged();
            }
        }

        #endregion 属性

        #region 命令

        /// <summary>
        /// 保存配置命令
        /// </summary>
        /// <param name="key">配置项的key值</param>
        public void SetConfigCmd(string key)
        {
            // 保存或替换配置
            var config = new Config
            {
                Key = key
            };

            if (Equals(key, $"{ConfigKey.AutoStart}"))
            {
                // The model already holds the new toggle value here, so the stored text is "True"
                // or "False".
                config.Value = this.GeneralSet.AutoStart.ToString();

                // 开机启动检索检查
                AutoStart();

                // 发送统计请求
                if (this.GeneralSet.AutoStart)
                {
                    // Only switching auto-start on is reported; switching it off is saved without
                    // a report.
                    this.AsynSend("Set_Up", "Auto_Start", "");
                }
            }
            else if (Equals(key, $"{ConfigKey.ShowStartSuccess}"))
            {
                config.Value = this.GeneralSet.ShowStartSuccess.ToString();
            }
            else if (Equals(key, $"{ConfigKey.UpdateReminder}"))
            {
                config.Value = this.GeneralSet.UpdateReminder.ToString();
            }

            // For a key other than the three handled above, the row is still written with only its
            // Key set.
            var configHelper = new ConfigSqliteHelper();
            configHelper.InsertOrReplace(config);
        }

        /// <summary>
        /// 语言切换事件
        /// </summary>
        public void LanguageChangedCmd()
        {
            // 初始化不调用方法
            if (!this.GeneralSet.IsLanguageChanged)
            {
                // While the flag is false, a call only sets it and returns. Every later call
                // applies the selected language.
                this.GeneralSet.IsLanguageChanged = true;
                return;
            }

            // The steps below read the language back through LanguageUtil.GetValue, so this call
            // must come first.
            LanguageUtil.SetCurrentLanguage(this.GeneralSet.Language, true);

            // The OCR language is only updated on a 64-bit operating system.
            if (Environment.Is64BitOperatingSystem)
            {
                SetOCRLanguage();
            }

            // 设置控件资源
            ResourceDictionaryHelper.InitLanguageResource(new CultureInfo(LanguageUtil.GetValue(LanguageKey.LanguageValue)));

            // 发指令到MainWindow刷新通知图标菜单
            var data = new Dictionary<string, object> { { "RestartNotifyIcon", null } };
            // The message carries just the RestartNotifyIcon key with a null value and goes out on
            // the LoginViewModelToken channel.
            EventAggregator.Publish(data, EventAggregatorToken.LoginViewModelToken);

            // 发指令到CombinationActionEditor刷新语言
            data = new Dictionary<string, object> { { "RefreshLanguage", null } };
            foreach (var token in EventAggregatorToken.CombinationActionEditorViewModelTokens)
            {
                // The same dictionary instance is published once for each editor token in the
                // list.
                EventAggregator.Publish(data, token);
            }

            // 发送统计请求
            this.AsynSend("Set_Up", "Select_Language", LanguageUtil.GetValue(LanguageKey.LanguageValue).ToLower());
        }

        #endregion 命令

        #region 方法

        /// <summary>
        /// 开机自动启动
        /// </summary>
        public void AutoStart()
        {
            // Passes the current flag; this runs both after loading and after every AutoStart
            // toggle.
            FileUtil.CreateDesktopShortcut(this.GeneralSet.AutoStart);
        }

        /// <summary>
        /// 设置OCR语言
        /// </summary>
        public void SetOCRLanguage()
        {
            var language = LanguageUtil.GetValue(LanguageKey.LanguageValue);
            // Only "en-US" is shortened to "en". Every other value reaches CreateSpecificCulture
            // unchanged, which throws CultureNotFoundException for a name it does not know.
            if (Equals("en-US", language))
            {
                language = "en";
            }
            FunctionHepler.SetInfos(CultureInfo.CreateSpecificCulture(language), "截图OCR");
        }


        #endregion 方法
    }
}
