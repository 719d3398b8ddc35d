/*
 * Base view-model for one atomic-operation editor panel. Subclasses supply four groups of UI
 * fields (Conventional, Advanced, Output, Other), the delay properties and the selection and
 * button handlers. The base fills those fields from the saved step. Assigning Data runs InitData,
 * which finds each field's saved variable by Type and hands it to SetVariable. SetVariable sets
 * the field according to its TemplateType and may call back into the subclass handlers. Assigning
 * Variables runs InitVariables, which appends variable-pool entries to each dropdown's Items. A
 * saved reference to a pool variable is matched by Label, so it is found only if that option is
 * already in Items; setting Variables before Data allows the match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.Bases
{
    /// <summary>
    /// 原子操作基类
    /// </summary>
    public abstract class AtomicOperationBase : NotifyPropertyChanged
    {
        /// <summary>
        /// 组合动作操作编辑器事件聚合标记
        /// </summary>
        public string CombinationActionEditorEventAggregatorToken { get; set; }

        #region 字段

        /// <summary>
        /// 备注
        /// </summary>
        private string _Remark;

        /// <summary>
        /// 垂直偏移量
        /// </summary>
        private double _VerticalOffset;

        /// <summary>
        /// 可滚动高度
        /// </summary>
        private double _ScrollableHeight;

        /// <summary>
        /// 是否为裁剪文本
        /// </summary>
        private bool _IsTextTrimmed;

        /// <summary>
        /// 操作数据
        /// </summary>
        protected ActionList _Data;

        /// <summary>
        /// 变量池
        /// </summary>
        protected List<VariablePoolInfo> _Variables;

        #endregion

        #region 属性

        /// <summary>
        /// 操作类型
        /// </summary>
        public abstract ActionType ActionType { get; }
        /// <summary>
        /// 名称
        /// </summary>
        public abstract string Name { get; }
        /// <summary>
        /// 提示
        /// </summary>
        public abstract string Tip { get; }

        /// <summary>
        /// 教程地址
        /// </summary>
        public abstract string TutorialUrl { get; }

        /// <summary>
        /// 常规
        /// </summary>
        public abstract BindableCollection<AtomicOperationInfo> Conventional { get; set; }

        /// <summary>
        /// 高级
        /// </summary>
        public abstract BindableCollection<AtomicOperationInfo> Advanced { get; set; }

        /// <summary>
        /// 输出
        /// </summary>
        public abstract BindableCollection<AtomicOperationInfo> Output { get; set; }

        /// <summary>
        /// 其他
        /// </summary>
        public abstract BindableCollection<AtomicOperationInfo> Other { get; set; }

        /// <summary>
        /// 延时
        /// </summary>
        public abstract string Delay { get; set; }

        /// <summary>
        /// 是否为延时
        /// </summary>
        public abstract bool IsDelay { get; set; }

        /// <summary>
        /// 是否显示延时输入框
        /// </summary>
        public abstract bool IsShowDelay { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            // Setter compares ordinally and raises PropertyChanged only when the text actually
            // changes.
            get => _Remark;
            set
            {
                if(string.Equals(_Remark,value,StringComparison.Ordinal))
                    return;
                _Remark = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// 延时是否为错误
        /// </summary>
        public abstract bool DelayIsError { get; set; }

        /// <summary>
        /// 单选下拉选择改变
        /// </summary>
        /// <param name="item">UI数据</param>
        public abstract void SingleSelectChangedCmd(AtomicOperationInfo item);

        /// <summary>
        /// 多选下拉选择改变
        /// </summary>
        /// <param name="item">UI数据</param>
        public abstract void MultipleSelectChangedCmd(AtomicOperationInfo item);

        /// <summary>
        /// 可输入单选下拉选择改变
        /// </summary>
        /// <param name="item">UI数据</param>
        public abstract void SingleInputSelectChangedCmd(AtomicOperationInfo item);

        /// <summary>
        /// 可输入多选下拉选择改变
        /// </summary>
        /// <param name="item">UI数据</param>
        public abstract void MultipleInputSelectChangedCmd(AtomicOperationInfo item);

        /// <summary>
        /// 按钮命令
        /// </summary>
        /// <param name="item">选项数据</param>
        public abstract void ButtonCmd(AtomicOperationItemInfo item);

        /// <summary>
        /// 更新界面
        /// </summary>
        public abstract void UpdateUI();

        /// <summary>
        /// 垂直偏移量
        /// </summary>
        public double VerticalOffset
        {
            get => _VerticalOffset;
            set
            {
                // Exact double comparison. Both IsShowRemark and IsShowTitle depend on the offset,
                // so both are re-announced with it.
                if(_VerticalOffset == value)
                    return;
                _VerticalOffset = value;
                OnPropertyChanged(nameof(IsShowRemark));
                OnPropertyChanged(nameof(IsShowTitle));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 可滚动高度
        /// </summary>
        public double ScrollableHeight
        {
            get => _ScrollableHeight;
            set
            {
                // Only IsShowRemark depends on the scrollable height. Example: height 300 and
                // offset 150 leave 150 > 110, so the remark shows if the Other field of type 备注
                // has non-blank InputValue. At offset 200, 100 is too little and it hides.
                if(_ScrollableHeight == value)
                    return;
                _ScrollableHeight = value;
                OnPropertyChanged(nameof(IsShowRemark));
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// 是否可以显示备注
        /// </summary>
        public bool IsShowRemark =>(ScrollableHeight - VerticalOffset) > 110 && !string.IsNullOrEmpty((Other.FirstOrDefault(x=> Equals(LanguageKey.备注,x.Type))?.InputValue)?.Trim());
        /// <summary>
        /// 是否可以显示标题
        /// </summary>
        public bool IsShowTitle => VerticalOffset > 60;

        /// <summary>
        /// 是否为裁剪文本
        /// </summary>
        public bool IsTextTrimmed
        {
            // Standard change-checked setter, notifying only on a real change.
            get => _IsTextTrimmed;
            set
            {
                if(_IsTextTrimmed == value)
                    return;
                _IsTextTrimmed = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 操作数据
        /// </summary>
        public virtual ActionList Data
        {
            get => _Data;
            set
            {
                // Assigning the same instance again does nothing, so fields are not refilled.
                if(Equals(_Data, value))
                    return;
                
                // A null value makes InitData return early and leaves _Data as it was, yet
                // PropertyChanged is still raised.
                InitData(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="data">操作数据</param>
        protected virtual void InitData(ActionList data)
        {
            if(data == null)
                return;
            
            // Stored before the loops so subclass handlers invoked from SetVariable already see
            // the new data.
            _Data = data;
            
            //赋值输入变量
            if(Conventional != null)
            {
                // Conventional and Advanced fields read from InputVariables, while Output and
                // Other fields read from OutputVariables.
                foreach (var item in Conventional)
                {
                    SetVariable(item,_Data.InputVariables);
                }
            }
            if(Advanced != null)
            {
                foreach (var item in Advanced)
                {
                    SetVariable(item,_Data.InputVariables);
                }
            }
            //赋值输出变量
            if(Output != null)
            {
                foreach (var item in Output)
                {
                    SetVariable(item,_Data.OutputVariables);
                }
            }
            //赋值输出变量
            if(Other != null)
            {
                foreach (var item in Other)
                {
                    SetVariable(item,_Data.OutputVariables);
                }
            }

            // Panels without a delay box skip the delay values entirely, leaving Delay and IsDelay
            // untouched.
            if(!IsShowDelay)
                return;
            
            // Only runs when the panel shows a delay box. The delay entry becomes text; a missing
            // entry or a null value leaves Delay null. The keys are the ones SaveCmd writes and
            // the engine reads after running the step.
            Delay = _Data.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.OperationMulInterval)?.Value?.ToString();
            // A missing OperationIsMul entry leaves IsDelay unchanged. A present entry must hold a
            // boxed bool for the cast to succeed.
            var checkBox = _Data.InputVariables.FirstOrDefault(x => x.Type == LanguageKey.OperationIsMul);
            if(checkBox != null)
                IsDelay = (bool) checkBox.Value;
        }

        /// <summary>
        /// 设置变量数据
        /// </summary>
        /// <param name="item">需要操作的UI数据</param>
        /// <param name="VariableInfos">变量数据</param>
        protected virtual void SetVariable(AtomicOperationInfo item,List<VariableInfo> VariableInfos)
        {
            // Takes the first saved variable whose Type equals the field's Type. With no match the
            // field keeps its current state.
            var variable = VariableInfos.FirstOrDefault(x => x.Type == item.Type);
            if(variable == null)
                return;

            #region 下拉选择

            // Covers the three single-value dropdown kinds. MultipleSelect keeps a list of choices
            // and is handled further down.
            if (Equals(AtomicOperationType.CanMultipleInputSelect, item.TemplateType)
                || Equals(AtomicOperationType.CanSingleInputSelect,item.TemplateType)
                || Equals(AtomicOperationType.SingleSelect, item.TemplateType))
            {
                // For fields that accept variables, an empty variable Name means a literal value
                // was stored instead of a reference to a pool variable.
                if(item.IsCanUseVariable)
                {
                    if(string.IsNullOrEmpty(variable.Name))
                    {
                        // Only these four value types are restored from a literal. Any other type
                        // leaves the field unset.
                        switch (variable.ValueType)
                        {
                            case VariableValueType.String:
                            case VariableValueType.NUMBER0_String:
                            case VariableValueType.Int:
                            case VariableValueType.Double:
                            {
                                // Compares the value text to option Ids. The empty-Name condition
                                // keeps pool-variable options out of the match. Example: value 5
                                // selects the option with Id "5" and no Name.
                                item.Item = item.Items.FirstOrDefault(x => x.Id == variable.Value?.ToString() && string.IsNullOrEmpty(x.Name));
                                if(item.Item == null)
                                {
                                    // No literal option matched, so the custom option is chosen
                                    // and the raw text goes into the input box.
                                    item.Item = item.Items.FirstOrDefault(x => x.Id == LanguageKey.自定义.ToString());
                                    item.InputValue = variable.Value?.ToString();
                                }
                                if(item.Item != null)
                                {
                                    // The box is editable only when the custom option is selected.
                                    item.IsReadOnly = item.Item.Id != LanguageKey.自定义.ToString();
                                    // SingleSelect gets no handler call in this literal branch.
                                    // The break leaves the switch, ending the method.
                                    if(Equals(AtomicOperationType.CanSingleInputSelect,item.TemplateType))
                                    {
                                        SingleInputSelectChangedCmd(item);
                                        break;
                                    }
                                    if(Equals(AtomicOperationType.CanMultipleInputSelect,item.TemplateType))
                                    {
                                        MultipleInputSelectChangedCmd(item);
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A named variable is a pool reference and is matched by Label.
                        // InitVariables sets Label to the pool variable's name.
                        item.Item = item.Items.FirstOrDefault(x => x.Label == variable.Name);
                        if(item.Item != null)
                        {
                            // Each template type gets its own change handler. The return ends the
                            // method once the matching one has run.
                            if(Equals(AtomicOperationType.SingleSelect, item.TemplateType))
                            {
                                SingleSelectChangedCmd(item);
                                return;
                            }
                            if(Equals(AtomicOperationType.CanSingleInputSelect, item.TemplateType))
                            {
                                SingleInputSelectChangedCmd(item);
                                return;
                            }
                            if(Equals(AtomicOperationType.CanMultipleInputSelect, item.TemplateType))
                            {
                                MultipleInputSelectChangedCmd(item);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    if (Equals(AtomicOperationType.SingleSelect, item.TemplateType))
                    {
                        // Without variable support, SingleSelect restores only an exact Id match.
                        // Otherwise Item is left null and no handler runs.
                        item.Item = item.Items.FirstOrDefault(x => x.Id == variable.Value?.ToString());
                        if(item.Item != null)
                        {
                            SingleSelectChangedCmd(item);
                            return;
                        }
                    }
                    else
                    {
                        // For the input-select kinds, an unknown value falls back to the custom
                        // option with the raw text as input.
                        item.Item = item.Items.FirstOrDefault(x => x.Id == variable.Value?.ToString());
                        if(item.Item == null)
                        {
                            item.Item = item.Items.FirstOrDefault(x => x.Id == LanguageKey.自定义.ToString());
                            if(item.Item != null)
                            {
                                // Item here is always the custom option, so IsReadOnly becomes
                                // false.
                                item.IsReadOnly = item.Item?.Id != LanguageKey.自定义.ToString();
                                if(Equals(AtomicOperationType.CanSingleInputSelect, item.TemplateType))
                                    SingleInputSelectChangedCmd(item);
                                else if (Equals(AtomicOperationType.CanMultipleInputSelect,item.TemplateType))
                                    MultipleInputSelectChangedCmd(item);
                            }
                            // The raw text is written even when no custom option exists, so the
                            // typed value is kept.
                            item.InputValue = variable.Value?.ToString();
                        }
                        else
                        {
                            // An exact Id match calls the handler for the kind but leaves
                            // IsReadOnly as it was.
                            if(Equals(AtomicOperationType.CanSingleInputSelect,item.TemplateType))
                            {
                                SingleInputSelectChangedCmd(item);
                                return;
                            }
                            if(Equals(AtomicOperationType.CanMultipleInputSelect,item.TemplateType))
                            {
                                MultipleInputSelectChangedCmd(item);
                                return;
                            }
                        }
                    }
                }
                
            }

            #endregion

            #region 多选下拉选择

            else if (Equals(AtomicOperationType.MultipleSelect,item.TemplateType))
            {
                // The value holds a JSON list of MultipleSelectInfo. Entries with a Name match
                // options by Name, the rest by Id. Unmatched entries are skipped, and matches are
                // appended to SelectedItems without clearing it.
                foreach (var data in JsonUtil.JsonToObject<List<MultipleSelectInfo>>(variable.Value?.ToString()))
                {
                    if(string.IsNullOrEmpty(data.Name))
                    {
                        var target = item.Items.FirstOrDefault(x => x.Id == data.Id);
                        if(target != null) 
                            item.SelectedItems.Add(target);
                    }
                    else
                    {
                        var target = item.Items.FirstOrDefault(x => x.Name == data.Name);
                        if(target !=  null)
                            item.SelectedItems.Add(target);
                    }
                }
            }

            #endregion

            #region 输入框

            else if (Equals(AtomicOperationType.SingleInput, item.TemplateType)
                     || Equals(AtomicOperationType.MultipleInput,item.TemplateType)
                     || Equals(AtomicOperationType.Button,item.TemplateType))
            {
                // Text inputs and buttons both keep the saved value as text.
                item.InputValue = variable.Value?.ToString();
            }

            #endregion

            #region 复选框

            else if (Equals(AtomicOperationType.CheckBox,item.TemplateType))
            {
                // The unboxing cast requires the stored value to be a bool.
                item.IsChecked = (bool)variable.Value;
            }

            #endregion
           
        }

        /// <summary>
        /// 变量池
        /// </summary>
        public virtual List<VariablePoolInfo> Variables
        {
            get => _Variables;
            set
            {
                // Same guard as Data: reassigning the same list is ignored.
                if(Equals(_Variables, value))
                    return;
                
                // A null list is ignored by InitVariables but still raises PropertyChanged.
                InitVariables(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 初始化变量池
        /// </summary>
        /// <param name="variables">变量池数据</param>
        protected virtual void InitVariables(List<VariablePoolInfo> variables)
        {
            if (variables == null)
                return;
            
            // Stored before the loops because SetVariable(item) enumerates the Variables property,
            // not the argument.
            _Variables = variables;
            
            // All four groups are scanned. Only dropdown-type fields are changed.
            if(Conventional != null)
            {
                foreach (var item in Conventional)
                {
                    SetVariable(item);
                }
            }
            if(Advanced != null)
            {
                foreach (var item in Advanced)
                {
                    SetVariable(item);
                }
            }
            if(Output != null)
            {
                foreach (var item in Output)
                {
                    SetVariable(item);
                }
            }
            if(Other != null)
            {
                foreach (var item in Other)
                {
                    SetVariable(item);
                }
            }
        }

        /// <summary>
        /// 设置变量选项
        /// </summary>
        protected virtual void SetVariable(AtomicOperationInfo item)
        {
            #region 下拉选择 & 输入下拉

            // Unlike the restore overload, this also covers MultipleSelect, so pool variables can
            // be picked there too.
            if (Equals(AtomicOperationType.CanMultipleInputSelect, item.TemplateType)
                || Equals(AtomicOperationType.CanSingleInputSelect,item.TemplateType)
                || Equals(AtomicOperationType.SingleSelect, item.TemplateType)
                || Equals(AtomicOperationType.MultipleSelect,item.TemplateType))
            {
                // Fields that don't accept variables get no pool options.
                if(item.IsCanUseVariable)
                {
                    foreach (var data in Variables)
                    {
                        // An empty ValueTypes list accepts every pool variable. Otherwise only
                        // variables whose ValueType is listed are offered. Example: ValueTypes
                        // [Int] skips a String variable.
                        if(item.ValueTypes.Count <= 0 || item.ValueTypes.Contains(data.ValueType))
                        {
                            // Name and Label are both the pool name, which the Label lookup in the
                            // restore path relies on. Id is not set, so the Id-based lookups never
                            // pick these options.
                            var model = new AtomicOperationItemInfo
                            {
                                ValueType = data.ValueType,
                                Name = data.Name,
                                Label = data.Name
                            };
                            // Options are appended to the existing Items; nothing is cleared
                            // first.
                            item.Items.Add(model);
                        }
                    }
                }
            }

            #endregion
        }
        #endregion    
    }
}
