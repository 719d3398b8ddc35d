/*
 * Groups the fields of one form under an Id, as a bindable collection of FillOutFormInfo items. Id
 * is a plain property with no change notification. Forms notifies only when a new collection
 * instance is assigned, not when its items change.
 */
using EfficiencyTool.Common.Extends;
using Stylet;

namespace EfficiencyTool.Action.Models.Windows
{
    public class FillOutFormModel:NotifyPropertyChanged
    {
        /// <summary>
        /// 任务名称
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 表单
        /// </summary>
        private BindableCollection<FillOutFormInfo> _forms = new BindableCollection<FillOutFormInfo>();
        public BindableCollection<FillOutFormInfo> Forms
        {
            get => _forms;
            set
            {
                if (Equals(_forms, value)) return;
                _forms = value;
                OnPropertyChanged(nameof(Forms));
            }
        }
    }
}
