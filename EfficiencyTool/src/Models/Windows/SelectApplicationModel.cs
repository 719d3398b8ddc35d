/*
 * Holds the state of the application-picker window: the search text, the collection shown to the
 * view, a refresh-allowed flag and a loading flag. The full list of applications lives in a static
 * field, so it is shared by every instance and outlives any one of them, while Applications
 * belongs to each instance. The constructor starts with an empty search string, an empty
 * collection and refreshing allowed.
 */
using System.Collections.Generic;
using EfficiencyTool.Common.Extends;
using Stylet;

namespace EfficiencyTool.Models.Windows
{
    /// <summary>
    /// 选择应用程序窗口视图模型
    /// </summary>
    public class SelectApplicationModel : NotifyPropertyChanged
    {

        private string fileName;
        private BindableCollection<SelectApplicationInfo> applications;
        private bool isCanRefresh;
        /// <summary>
        /// This list is static and initialised once per process. Replacing it through
        /// ApplicationList affects all instances, and doing so raises no change notification.
        /// </summary>
        private static List<SelectApplicationInfo> applicationList = new List<SelectApplicationInfo>();

        /// <summary>
        /// 搜索框内容
        /// </summary>
        public string FileName
        {
            get => fileName;
            set
            {
                if (string.Equals(fileName, value))
                {
                    return;
                }
                fileName = value;
                OnPropertyChanged(nameof(FileName));
            }
        }

        /// <summary>
        /// 应用集合
        /// </summary>
        public BindableCollection<SelectApplicationInfo> Applications
        {
            get => applications;
            set
            {
                if (Equals(applications, value))
                {
                    return;
                }

                applications = value;
                OnPropertyChanged(nameof(Applications));
            }
        }

        /// <summary>
        /// 是否能刷新
        /// </summary>
        public bool IsCanRefresh
        {
            get => isCanRefresh;
            set
            {
                if (isCanRefresh == value)
                {
                    return;
                }

                isCanRefresh = value;
                OnPropertyChanged(nameof(IsCanRefresh));
            }
        }

        /// <summary>
        /// 全部应用集合
        /// </summary>
        public static List<SelectApplicationInfo> ApplicationList
        {
            get => applicationList;
            set => applicationList = value;
        }

        /// <summary>
        /// Declared apart from the other fields but works the same way: it is false until set and
        /// notifies only on change.
        /// </summary>
        private bool loading;

        /// <summary>
        /// 加载中状态
        /// </summary>
        public bool Loading
        {
            get => loading;
            set
            {
                if (loading == value)
                {
                    return;
                }
                loading = value;
                OnPropertyChanged(nameof(Loading));
            }
        }

        public SelectApplicationModel()
        {
            // Starts as an empty string rather than null, so a first assignment of "" returns
            // early without notifying.
            fileName = "";
            applications = new BindableCollection<SelectApplicationInfo>();
            isCanRefresh = true;
        }
    }
}
