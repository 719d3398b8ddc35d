/*
 * Builds the text for an About window and handles its two link commands. The constructor runs once
 * and fills both labels: a version label that drops the last dot-separated part of
 * GlobalVariable.Version, and an expiry label taken from the running assembly file's last write
 * time. Both are exposed through properties that notify bindings via SetAndNotify.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Extends;
using Stylet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TSCommon;

namespace EfficiencyTool.ViewModels.Windows
{
    /// <summary>
    /// 关于我们ViewModel
    /// </summary>
    public class AboutViewModel : ViewModelBase
    {
        #region 字段/属性       
        private string version;
        public string Version
        {
            get { return version; }
            set { SetAndNotify(ref version, value, nameof(Version)); }
        }

        /// <summary>
        /// 过期日期
        /// </summary>
        private string expirationTime;
        public string ExpirationTime
        {
            get { return expirationTime; }
            set { SetAndNotify(ref expirationTime, value, nameof(ExpirationTime)); }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public AboutViewModel()
        {
            //获取版本号
            var variables = GlobalVariable.Version.Split('.');
            List<string> versions = new List<string>();
            for (int i = 0; i < variables.Length - 1; i++)
            {
                versions.Add(variables[i]);
            }
            Version = $"{LanguageUtil.GetValue(LanguageKey.About_Version)}{string.Join(".", versions)}";

            //过期时间为可执行文件的最后修改时间
            ExpirationTime = $"{LanguageUtil.GetValue(LanguageKey.About_Expires)}{System.IO.File.GetLastWriteTime(GetType().Assembly.Location):yyyy-MM-dd}";
        }
        #endregion

        #region 命令            
        /// <summary>
        /// 产品说明
        /// </summary>
        public void AboutProductCmd()
        {
            // Opens the changelog link, with an empty extra argument.
            QuickerLinkModel.Instance().JumpLink(ProductLinkType.Changelog, string.Empty);
        }

        /// <summary>
        /// 官方主页
        /// </summary>
        public void AboutHomePageCmd()
        {
            // Opens the home page link in the same way.
            QuickerLinkModel.Instance().JumpLink(ProductLinkType.HomePage, string.Empty);
        }
        #endregion 
    }
}
