/*
 * Describes the clipboard-writing action to the action editor: a fixed action type, a localized
 * name and tip, and bindable groups of field descriptors that the editor shows as form controls.
 * The constructor fills three of these groups. The conventional group holds a string-or-file type
 * choice, a content selector, a text entry that accepts several variable value types, and a
 * completion checkbox that starts checked. The output group offers assignment of the result to a
 * string variable, and the other group holds one delay input. Every settable property raises a
 * change notification only when its value actually changes.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using System;
using System.Collections.Generic;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 写入到剪切板
    /// </summary>
    public class WriteToClipboardAtomicOperation : AtomicOperationBase
    {
        #region 属性
        // 操作类型
        public override ActionType ActionType
        {
            // Returns the same enum member for every instance, whatever the field values below
            // hold.
            get { return ActionType.WriteToClipboard; }
        }
        // 名称
        public override string Name
        {
            // Resolved through LanguageUtil on each read, so the name follows the language active
            // at read time. The titles and tips built in the constructor are resolved only once,
            // at construction.
            get { return LanguageUtil.GetValue(LanguageKey.WriteToClipboard); }
        }
        // 提示
        public override string Tip
        {
            // Same per-read lookup as Name, using a separate language key for the longer
            // description.
            get { return LanguageUtil.GetValue(LanguageKey.WriteTheSpecifiedContentToTheClipboard); }
        }
        // 教程地址
        public override string TutorialUrl
        {
            // A fixed address, the same in every language, unlike the localized name and tip.
            get { return "https://www.pdnob.com/guide/how-to-use-windows-shortcuts.html"; }
        }
        // 常规
        private Stylet.BindableCollection<AtomicOperationInfo> _conventional;
        /// <summary>
        /// Only replacing the whole collection goes through this setter. Adding or removing items
        /// inside a BindableCollection raises that collection's own change notifications instead.
        /// </summary>
        public override Stylet.BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return _conventional; }
            set
            {
                // The static Equals returns true when both sides are null or the same instance.
                // Reassigning the current collection therefore exits early without notifying
                // bindings.
                if (Equals(_conventional, value))
                {
                    return;
                }
                _conventional = value;
                // nameof keeps the notified name tied to the property, so renaming the property
                // cannot silently break bindings that listen for it.
                OnPropertyChanged(nameof(Conventional));
            }
        }
        // 高级
        private Stylet.BindableCollection<AtomicOperationInfo> _advanced;
        /// <summary>
        /// The constructor never assigns this group, so Advanced reads null until a collection is
        /// set.
        /// </summary>
        public override Stylet.BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return _advanced; }
            set
            {
                if (Equals(_advanced, value))
                {
                    return;
                }
                _advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }
        // 输出
        private Stylet.BindableCollection<AtomicOperationInfo> _output;
        /// <summary>
        /// Starts with one entry: a choice between not assigning and adding a variable, with String
        /// as the default variable type.
        /// </summary>
        public override Stylet.BindableCollection<AtomicOperationInfo> Output
        {
            get { return _output; }
            set
            {
                if (Equals(_output, value))
                {
                    return;
                }
                _output = value;
                OnPropertyChanged(nameof(Output));
            }
        }
        // 其他
        private Stylet.BindableCollection<AtomicOperationInfo> _other;
        /// <summary>
        /// Starts with a single one-line input keyed Secondsdelayed and carries no tip.
        /// </summary>
        public override Stylet.BindableCollection<AtomicOperationInfo> Other
        {
            get { return _other; }
            set
            {
                if (Equals(_other, value))
                {
                    return;
                }
                _other = value;
                OnPropertyChanged(nameof(Other));
            }
        }
        // 延迟
        private string _delay;
        /// <summary>
        /// Held as text rather than a number, so whatever was typed is stored as-is. This setter
        /// does no parsing or range checking.
        /// </summary>
        public override string Delay
        {
            get { return _delay; }
            set
            {
                // Ordinal comparison is exact and case-sensitive. Setting "2" again is skipped,
                // but "2.0" after "2" counts as a change and notifies. Null after null is skipped,
                // while an empty string after null notifies.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }
        // 是否有延迟
        private bool _isDelay;
        public override bool IsDelay
        {
            get { return _isDelay; }
            set
            {
                // Plain value comparison, so setting the same flag twice in a row raises one
                // notification, not two.
                if (_isDelay == value)
                {
                    return;
                }
                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }
        // 是否显示延迟
        private bool _isShowDelay;
        public override bool IsShowDelay
        {
            get { return _isShowDelay; }
            set
            {
                // Same guard as IsDelay; this flag is stored independently of IsDelay and of the
                // Delay text.
                if (_isShowDelay == value)
                {
                    return;
                }
                _isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }
        // 延迟是否错误
        private bool _delayIsError;
        /// <summary>
        /// Only stores and announces the flag. Nothing in this class derives it from the Delay
        /// text, so it reflects whatever value was last assigned.
        /// </summary>
        public override bool DelayIsError
        {
            get { return _delayIsError; }
            set
            {
                if (_delayIsError == value)
                {
                    return;
                }
                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public WriteToClipboardAtomicOperation()
        {
            // 常规
            _conventional = new Stylet.BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo { TemplateType =  AtomicOperationType.SingleSelect, Type = LanguageKey.DataType, Title = LanguageUtil.GetValue(LanguageKey.Type), Tip = LanguageUtil.GetValue(LanguageKey.TheTypeOfExecutionProcedure), Items = new Stylet.BindableCollection<AtomicOperationItemInfo> { new AtomicOperationItemInfo { Id = LanguageKey.TextType.ToString(), Label = LanguageUtil.GetValue(LanguageKey.String) }, new AtomicOperationItemInfo { Id = LanguageKey.File.ToString(), Label = LanguageUtil.GetValue(LanguageKey.File) } }, IsCanUseVariable = false },
                new AtomicOperationInfo { TemplateType = AtomicOperationType.CanMultipleInputSelect, Type = LanguageKey.Content, Title = LanguageUtil.GetValue(LanguageKey.Content), Tip = LanguageUtil.GetValue(LanguageKey.TheContentToBeOperated), Items = new Stylet.BindableCollection<AtomicOperationItemInfo> { new AtomicOperationItemInfo { Id = LanguageKey.Delete.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Delete) }, new AtomicOperationItemInfo { Id = LanguageKey.Add.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Add) } } },
                new AtomicOperationInfo {
                    TemplateType = AtomicOperationType.CanMultipleInputSelect, Type = LanguageKey.Text, ValueTypes = new List<VariableValueType>() { VariableValueType.Number, VariableValueType.String, VariableValueType.FilePath, VariableValueType.DirectoryPath, VariableValueType.ProcessName, VariableValueType.ProcessPath, VariableValueType.AllText }, Title = LanguageUtil.GetValue(LanguageKey.Text) , Tip = LanguageUtil.GetValue(LanguageKey.CanUseVariablesMultipleEntriesCanBeEntered),
                    Items =  new Stylet.BindableCollection<AtomicOperationItemInfo> { new AtomicOperationItemInfo { Id = LanguageKey.NUMBER753_KeyBroad.ToString(), Label = LanguageUtil.GetValue(LanguageKey.ManualInput) }, new AtomicOperationItemInfo { Id = LanguageKey.Delete.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Delete) }, new AtomicOperationItemInfo { Id = LanguageKey.Add.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Add) } }
                },
                new AtomicOperationInfo { TemplateType = AtomicOperationType.CheckBox, Type = LanguageKey.AfterTheExecutionIsFinished, Title = LanguageUtil.GetValue(LanguageKey.AfterTheExecutionIsFinished) ,Tip = LanguageUtil.GetValue(LanguageKey.AfterTheExecutionIsCompleted),IsChecked = true }
            };
            // 输出
            _output = new Stylet.BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo { TemplateType = AtomicOperationType.SingleSelect, Type = LanguageKey.AssignmentToTheVariable, Title = LanguageUtil.GetValue(LanguageKey.AssignmentToTheVariable), Tip = LanguageUtil.GetValue(LanguageKey.WhetherToAssignTheResultToAVariable), Items = new Stylet.BindableCollection<AtomicOperationItemInfo> { new AtomicOperationItemInfo { Id = LanguageKey.No.ToString(), Label = LanguageUtil.GetValue(LanguageKey.No) }, new AtomicOperationItemInfo { Id = LanguageKey.Add.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Add) } },DefaultVariableType = VariableValueType.String },
            };
            // 其他
            _other = new Stylet.BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo{TemplateType = AtomicOperationType.SingleInput, Type = LanguageKey.Secondsdelayed, Title = LanguageUtil.GetValue(LanguageKey.Secondsdelayed)},
            };
        }
        #endregion
        #region 命令
        /// <summary>
        /// 多个输入框所选中项改变命令
        /// </summary>
        /// <param name="item">更改的元素</param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }
        /// <summary>
        /// 单个输入框所选中项改变命令
        /// </summary>
        /// <param name="item">更改的元素</param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }
        /// <summary>
        /// 单选选中项改变命令
        /// </summary>
        /// <param name="item">更改的元素</param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {

        }
        /// <summary>
        /// 多选选中项改变命令
        /// </summary>
        /// <param name="item">更改的元素</param>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {

        }
        /// <summary>
        /// 按钮点击命令
        /// </summary>
        /// <param name="item">更改的元素</param>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {

        }
        #endregion
        #region 方法
        /// <summary>
        /// 更新界面
        /// </summary>
        public override void UpdateUI()
        {

        }
        #endregion
    }
}
