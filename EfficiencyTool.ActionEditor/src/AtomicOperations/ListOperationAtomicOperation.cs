/*
 * Defines the list-operation action for the action editor: its action type, localized name and
 * tip, and the option rows the editor shows, grouped into conventional, output and other
 * collections. The constructor fills those groups and leaves Advanced null. Each choice uses a
 * LanguageKey enum name as its Id and the localized text as its Label. When the action-mode choice
 * changes, the folder-picker row is shown or hidden. The other change commands, the button command
 * and UpdateUI do nothing.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;
using System.Collections.Generic;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 列表操作
    /// </summary>
    public class ListOperationAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Fixed tag that identifies this action kind. It is the same for every instance.
        /// </summary>
        public override ActionType ActionType => ActionType.ListOperation;

        /// <summary>
        /// Looked up through LanguageUtil on each read, so the name follows the current language.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.ListOperation);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.TipListOperationTips);

        /// <summary>
        /// Fixed tutorial address for this action. It does not depend on the language.
        /// </summary>
        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        private BindableCollection<AtomicOperationInfo> conventional;
        /// <summary>
        /// Holds the main option rows built in the constructor. The setter raises a change
        /// notification only when a different collection is assigned.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => conventional;
            set
            {
                // Object.Equals is true for the same instance or for two nulls, so reassigning the
                // current collection raises no notification.
                if (Equals(conventional, value))
                {
                    return;
                }
                conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        private BindableCollection<AtomicOperationInfo> advanced;
        /// <summary>
        /// Never filled by the constructor, so it stays null until something assigns it.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => advanced;
            set
            {
                if (Equals(advanced, value))
                {
                    return;
                }
                advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        private BindableCollection<AtomicOperationInfo> output;
        /// <summary>
        /// Holds the extension, sort and sort-by rows. Each row offers a Full choice and a Variable
        /// choice.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => output;
            set
            {
                if (Equals(output, value))
                {
                    return;
                }
                output = value;
                OnPropertyChanged(nameof(Output));
            }
        }
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// Holds only the free-text filter row.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => other;
            set
            {
                if (Equals(other, value))
                {
                    return;
                }
                other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        private string delay;
        /// <summary>
        /// Kept as the raw text the user typed.
        /// </summary>
        public override string Delay
        {
            get => delay;
            set
            {
                // The ordinal comparison is case-sensitive and exact, so "10" and "10 " count as
                // different and both notify. Two nulls compare equal.
                if (string.Equals(delay, value, StringComparison.Ordinal))
                {
                    return;
                }

                delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        private Boolean isDelay;
        /// <summary>
        /// Like the other flags below, this notifies only on an actual true/false flip.
        /// </summary>
        public override Boolean IsDelay
        {
            get => isDelay;
            set
            {
                if (isDelay == value)
                {
                    return;
                }
                isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        private Boolean isShowDelay;
        /// <summary>
        /// Another flag that notifies only when its value changes.
        /// </summary>
        public override Boolean IsShowDelay
        {
            get => isShowDelay;
            set
            {
                if (isShowDelay == value)
                {
                    return;
                }
                isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        private Boolean delayIsError;
        /// <summary>
        /// Another flag that notifies only when its value changes.
        /// </summary>
        public override Boolean DelayIsError
        {
            get => delayIsError;
            set
            {
                if (delayIsError == value)
                {
                    return;
                }
                delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <summary>
        /// Writes the backing fields directly rather than the properties, so building the defaults
        /// raises no PropertyChanged events.
        /// </summary>
        public ListOperationAtomicOperation()
        {
            // Three rows in display order: storage location (Local or Variable, with
            // file-or-folder variables by default), action mode (List all or Folder, with
            // variables disabled) and the folder picker (Local or Variable).
            var conventional = new BindableCollection<AtomicOperationInfo>
            {
                // 存储位置
                new AtomicOperationInfo(){ TemplateType = AtomicOperationType.CanMultipleInputSelect, Type = LanguageKey.StorageLocation, Title = LanguageUtil.GetValue(LanguageKey.StorageLocation), Tip = LanguageUtil.GetValue(LanguageKey.ListStorageLocationTooltip), Items = new BindableCollection<AtomicOperationItemInfo>()
                { 
                    new AtomicOperationItemInfo(){ Id = LanguageKey.Local.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Local) },
                    new AtomicOperationItemInfo(){ Id = LanguageKey.Variable.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Variable) },
                }
                , DefaultVariableType= VariableValueType.FileOrFolder},

                // 操作
                new AtomicOperationInfo(){ TemplateType = AtomicOperationType.SingleSelect, Type = LanguageKey.ActionMode, Title = LanguageUtil.GetValue(LanguageKey.ActionMode), Tip = LanguageUtil.GetValue(LanguageKey.TipListingModeOfOperationType), Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo(){ Id = LanguageKey.ListAll.ToString(), Label = LanguageUtil.GetValue(LanguageKey.ListAll) },
                    new AtomicOperationItemInfo(){ Id = LanguageKey.Folder.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Folder) },
                }
                , IsCanUseVariable= false},

                // 选择文件夹
                new AtomicOperationInfo(){ TemplateType = AtomicOperationType.CanSingleInputSelect, Type = LanguageKey.PleaseSelectFolder, Title = LanguageUtil.GetValue(LanguageKey.PleaseSelectFolder), Tip = LanguageUtil.GetValue(LanguageKey.SelectDirectory), Items = new BindableCollection<AtomicOperationItemInfo>()
                { 
                    new AtomicOperationItemInfo(){ Id = LanguageKey.Local.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Local) },
                    new AtomicOperationItemInfo(){ Id = LanguageKey.Variable.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Variable) },
                }
                },
            };

            // Assigning the field skips the setter's notification; no view is bound yet during
            // construction.
            this.conventional = conventional;

            // Output rows. The sort row defaults variables to Number and the sort-by row to List;
            // the extension row sets no default variable type.
            var output = new BindableCollection<AtomicOperationInfo>
            {
                // 文件格式
                new AtomicOperationInfo(){ TemplateType = AtomicOperationType.SingleSelect, Type = LanguageKey.Extension, Title = LanguageUtil.GetValue(LanguageKey.Extension), Tip = LanguageUtil.GetValue(LanguageKey.TooltipListFileFormat), Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo(){ Id = LanguageKey.Full.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Full) },
                    new AtomicOperationItemInfo(){ Id = LanguageKey.Variable.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Variable) },
                }
                },

                // 搜索顺序
                new AtomicOperationInfo(){ TemplateType = AtomicOperationType.SingleSelect, Type = LanguageKey.Sort, Title = LanguageUtil.GetValue(LanguageKey.Sort), Tip = LanguageUtil.GetValue(LanguageKey.TooltipListSortOrder), Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo(){ Id = LanguageKey.Full.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Full) },
                    new AtomicOperationItemInfo(){ Id = LanguageKey.Variable.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Variable) },
                }
                , DefaultVariableType= VariableValueType.Number},

                new AtomicOperationInfo(){ TemplateType = AtomicOperationType.SingleSelect, Type = LanguageKey.SortBy, Title = LanguageUtil.GetValue(LanguageKey.SortBy), Tip = LanguageUtil.GetValue(LanguageKey.TooltipListSortFollowing), Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo(){ Id = LanguageKey.Full.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Full) },
                    new AtomicOperationItemInfo(){ Id = LanguageKey.Variable.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Variable) },
                }
                , DefaultVariableType = VariableValueType.List},

            };

            // Same direct field assignment as for the conventional rows.
            this.output = output;

            // A single text-input row with no choices or tip.
            var other = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo(){ TemplateType = AtomicOperationType.SingleInput, Type = LanguageKey.Filter, Title = LanguageUtil.GetValue(LanguageKey.Filter)},
            };
            this.other = other;
        }

        /// <summary>
        /// Multiple-input selection changes need no follow-up for this action.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Shows the folder picker only when the action mode asks for a folder. For example,
        /// choosing "Folder" sets its IsShow to true, and choosing "List all" sets it to false.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Only action-mode changes matter. Changes from the extension or sort rows fall
            // through untouched.
            if (item.Type == LanguageKey.ActionMode)
            {
                // The search runs over the current Conventional collection, so it still works if
                // that collection has been replaced.
                foreach (var r in Conventional)
                {

                    // Matches the row by its Type key rather than its position, so reordering the
                    // rows does not break the toggle.
                    if (r.Type == LanguageKey.PleaseSelectFolder)
                    {
                        // Compares against the enum name string, the same form used as each
                        // choice's Id. Here item.Item must be non-null, or reading Id throws.
                        r.IsShow = item.Item.Id == LanguageKey.Folder.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// This action defines no buttons, so button clicks are ignored.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// There is no derived UI state to refresh. Visibility is handled only in
        /// SingleSelectChangedCmd.
        /// </summary>
        public override void UpdateUI()
        {
        }
    }
}
