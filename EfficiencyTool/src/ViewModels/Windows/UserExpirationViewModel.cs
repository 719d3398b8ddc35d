/*
 * Holds a UserExpirationModel for its view: the constructor creates it, and a property exposes it
 * and raises a change notification only when a different instance is assigned.
 */
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Models.Windows;

namespace EfficiencyTool.ViewModels.Windows
{
    public class UserExpirationViewModel : ViewModelBase
    {
        #region 变量

        /// <summary>
        /// 用户过期数据模型
        /// </summary>
        private UserExpirationModel _UserExpiration;

        #endregion 变量

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserExpirationViewModel()
        {
            // 初始化数据模型
            this.UserExpiration = new UserExpirationModel();
        }

        #endregion 构造函数

        #region 属性

        /// <summary>
        /// 用户过期数据模型
        /// </summary>
        public UserExpirationModel UserExpiration
        {
            get { return this._UserExpiration; }
            set
            {
                // Static Equals is null-safe, so the first assignment from null still notifies.
                if (Equals(this._UserExpiration, value))
                {
                    return;
                }

                this._UserExpiration = value;
                OnPropertyChanged();
            }
        }

        #endregion 属性
    }
}
