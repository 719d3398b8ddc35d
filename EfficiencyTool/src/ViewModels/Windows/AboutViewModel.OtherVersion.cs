/*
 * Two command methods each pass a link type (AboutProduct or AboutHomePage) and
 * ProductInfo.ProductId to the LinkToAddress extension, which is called on a null object, so where
 * the link leads is decided entirely by that extension. Version and ExpirationTime are plain
 * settable strings, and the constructor does nothing.
 */
using System;
using EfficiencyTool.Common;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using log4net;

namespace EfficiencyTool.ViewModels.Windows
{
    public class AboutViewModel : ViewModelBase
    {
        public AboutViewModel()
        {

        }

        #region 属性

        /// <summary>
        /// 版本信息
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 过期时间
        /// </summary>
        public string ExpirationTime { get; set; }
        #endregion

        /// <summary>
        /// 关于产品
        /// </summary>
        public void AboutProductCmd()
        {
            ((object)null).LinkToAddress(TSCommon.ProductLinkType.AboutProduct, ProductInfo.ProductId);
        }

        /// <summary>
        /// 软件主页
        /// </summary>
        public void AboutHomePageCmd()
        {
            ((object)null).LinkToAddress(TSCommon.ProductLinkType.AboutHomePage, ProductInfo.ProductId);
        }
    }
}
