/*
 * Exposes one UserExpirationModel to its view; the class has no commands.
 */
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Helper.EventHandler;
using EfficiencyTool.Models.Windows;

namespace EfficiencyTool.ViewModels.Windows
{
    /// <summary>
    /// 用户续期 视图模型
    /// </summary>
    public class UserExpirationViewModel : ViewModelBase
    {
        #region 属性

        private UserExpirationModel _UserExpiration;

        public UserExpirationModel UserExpiration
        {
            get => this._UserExpiration;
            // Assigning this raises no property-change notification, unlike the other view models
            // shown here.
            set => this._UserExpiration = value;
        }

        #endregion

        #region 构造函数

        public UserExpirationViewModel()
        {
        }

        #endregion
    }
}
