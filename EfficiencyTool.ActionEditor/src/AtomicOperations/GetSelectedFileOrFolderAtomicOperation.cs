/*
 * Holds the editor settings for an action that works on the currently selected file or folder, as
 * lists of setting entries a view can bind to. The constructor fills three of the four lists,
 * Conventional, Output and Other, with fixed entries. Each entry is keyed by a LanguageKey in
 * Type, and its localized title, tip and option labels are read once at that point. Every property
 * setter compares the new value with the stored one and raises OnPropertyChanged only on a real
 * change. The constructor writes the backing fields directly, so building the object sends no
 * change notifications.
 */
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 获取当前选中的文件或文件夹 原子操作
    /// </summary>
    public class GetSelectedFileOrFolderAtomicOperation : Bases.AtomicOperationBase
    {
        /// <summary>
        /// Main settings entries built in the constructor: the wait time, the operation choice and
        /// the hide-tip checkbox.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        /// <summary>
        /// The constructor never assigns this field, so Advanced returns null until something sets
        /// it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;
        /// <summary>
        /// Five result slots built in the constructor, each able to target a variable or text.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;
        /// <summary>
        /// Holds only the free-text description entry.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// Starts as null because the constructor never sets it, while isDelay and delayIsError
        /// start at the bool default of false.
        /// </summary>
        private string delay;
        private bool isDelay;
        /// <summary>
        /// The constructor sets this to true, so the delay input starts out shown even though
        /// isDelay is false.
        /// </summary>
        private bool isShowDelay;
        private bool delayIsError;

        /// <summary>
        /// Fixed for the class, unlike the entry lists, which are created for each instance.
        /// </summary>
        public override ActionType ActionType => ActionType.GetSelectedFileOrFolderVar;

        /// <summary>
        /// Expression-bodied, so the localized text is looked up on every read, while the entry
        /// titles and labels are captured once in the constructor.
        /// </summary>
        public override string Name => EfficiencyTool.Common.Utils.LanguageUtil.GetValue(LanguageKey.use_windows_shortcut_section_getselectedfileorfolder);

        /// <summary>
        /// Also looked up on each read, like Name.
        /// </summary>
        public override string Tip => EfficiencyTool.Common.Utils.LanguageUtil.GetValue(LanguageKey.use_windows_shortcut_section_getselectedfileorfolder_tip);

        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return conventional; }
            set
            {
                // The static Equals calls the instance Equals, which compares references unless
                // the collection type overrides it. Assigning the same instance again sends no
                // notification, while a new collection holding identical entries still notifies.
                if (Equals(conventional, value))
                    return;
                conventional = value;
                OnPropertyChanged();
            }
        }

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return advanced; }
            set
            {
                // Same guard as Conventional: notifying again with an unchanged reference would
                // only make bindings refresh for nothing.
                if (Equals(advanced, value))
                    return;
                advanced = value;
                OnPropertyChanged();
            }
        }

        public override BindableCollection<AtomicOperationInfo> Output
        {
            get { return output; }
            set
            {
                // Reassigning the Output list notifies only when the reference differs; edits to
                // entries inside the list do not pass through this setter.
                if (Equals(output, value))
                    return;
                output = value;
                OnPropertyChanged();
            }
        }

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get { return other; }
            set
            {
                // Same reference guard as the other list properties.
                if (Equals(other, value))
                    return;
                other = value;
                OnPropertyChanged();
            }
        }

        public override string Delay
        {
            get { return delay; }
            set
            {
                // The comparison is ordinal, so it is exact and case-sensitive. Changing "200" to
                // "200 " counts as a change and notifies, and so does going from null to any
                // string.
                if (string.Equals(delay, value, StringComparison.Ordinal))
                    return;
                delay = value;
                OnPropertyChanged();
            }
        }

        public override bool IsDelay
        {
            get { return isDelay; }
            set
            {
                // Setting the current value again returns early, so a two-way binding that writes
                // back the same bool cannot loop through repeated notifications.
                if (isDelay == value)
                    return;
                isDelay = value;
                OnPropertyChanged();
            }
        }

        public override bool IsShowDelay
        {
            get { return isShowDelay; }
            set
            {
                // Same early-return guard, and it applies to the true value the constructor
                // stores.
                if (isShowDelay == value)
                    return;
                isShowDelay = value;
                OnPropertyChanged();
            }
        }

        public override bool DelayIsError
        {
            get { return delayIsError; }
            set
            {
                // The guard keeps repeated writes of the same error state from raising extra
                // notifications.
                if (delayIsError == value)
                    return;
                delayIsError = value;
                OnPropertyChanged();
            }
        }

        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        public override void UpdateUI()
        {
        }

        public GetSelectedFileOrFolderAtomicOperation()
        {
            // In each entry, TemplateType selects how the entry is presented, Type identifies it
            // by LanguageKey, and Title and Tip are resolved now in the current language.
            conventional = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // This entry pairs a typed value with a choice between variable and text.
                    // InputValue "200" is the starting text, and DefaultVariableType Int is the
                    // type expected when a variable is chosen.
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type =  LanguageKey.common_wait_time,
                    Title = EfficiencyTool.Common.Utils.LanguageUtil.GetValue(LanguageKey.common_wait_time),
                    Tip =EfficiencyTool.Common.Utils.LanguageUtil.GetValue(LanguageKey.common_wait_time_tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo(){
                            // Ids are the enum member names from ToString, so renaming a
                            // LanguageKey member changes the stored Id. This entry uses common_var
                            // while the output entries use common_variable, so code matching on
                            // Ids must use the Id that each entry defines.
                            Id = LanguageKey.common_var.ToString(),
                            Label = EfficiencyTool.Common.Utils.LanguageUtil.GetValue(LanguageKey.common_var),
                        },
                        new AtomicOperationItemInfo(){
                            Id = LanguageKey.common_text.ToString(),
                            Label = EfficiencyTool.Common.Utils.LanguageUtil.GetValue(LanguageKey.common_text)
                        }
                    },
                    InputValue="200",
                    DefaultVariableType=VariableValueType.Int,
                },
                new AtomicOperationInfo(){
                    TemplateType= AtomicOperationType.SingleSelect,
                    Type=LanguageKey.common_operation,
                    Title=LanguageUtil.GetValue(LanguageKey.common_operation),
                    Tip=LanguageUtil.GetValue(LanguageKey.get_selectedfile_operation_tip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            // The operation has twelve fixed options. IsCanUseVariable false below
                            // means the choice comes only from this list and not from a variable.
                            // No option is marked as preselected here.
                            Id=LanguageKey.common_copy.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_copy)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_paste_and_open.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_paste_and_open)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_part_5_move.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_part_5_move)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_open.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_open)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_get_selected_file.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_get_selected_file)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_rename_name.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_rename_name)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_property.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_property)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_delete.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_delete)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_sort.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_sort)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_customize.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_customize)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_getselectedfileorfolder.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_getselectedfileorfolder)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_refresh.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_refresh)
                        },
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo(){
                    TemplateType=AtomicOperationType.CheckBox,
                    Type=LanguageKey.common_hide_tip,
                    Title=LanguageUtil.GetValue(LanguageKey.common_hide_tip),
                    Tip=LanguageUtil.GetValue(LanguageKey.common_hide_tip_tip),
                    IsChecked=true
                },
            };

            // Five output slots, each offering the same variable and text pair. Their
            // DefaultVariableType values, in order, are Bool, String, none, none and Int, so a
            // variable chosen for a slot is expected to hold that type.
            output = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo
                {
                    // The file-type result defaults to Bool, so a variable that receives it is
                    // expected to hold a true or false value.
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.common_search_file_type,
                    Title=LanguageUtil.GetValue(LanguageKey.common_search_file_type),
                    Tip=LanguageUtil.GetValue(LanguageKey.am_get_selected_file_or_folder_file_type_tip),
                    Items=new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            // Id comes from common_variable here, not the common_var used by the
                            // wait-time entry.
                            Id=LanguageKey.common_variable.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_variable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_text.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_text)
                        },
                    },
                    DefaultVariableType= VariableValueType.Bool
                },
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.common_save_result,
                    Title=LanguageUtil.GetValue(LanguageKey.common_save_result),
                    Tip=LanguageUtil.GetValue(LanguageKey.am_get_selected_file_or_folder_result_tip),
                    Items=new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            // The saved result defaults to String, which suits a path or name
                            // value.
                            Id=LanguageKey.common_variable.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_variable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_text.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_text)
                        },
                    },
                    DefaultVariableType= VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.common_save_full_or_file_name,
                    Title=LanguageUtil.GetValue(LanguageKey.common_save_full_or_file_name),
                    Tip=LanguageUtil.GetValue(LanguageKey.am_get_selected_file_or_folder_path_type_tip),
                    Items=new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            // This slot sets no DefaultVariableType, so it keeps whatever default
                            // AtomicOperationInfo gives that property.
                            Id=LanguageKey.common_variable.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_variable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_text.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_text)
                        },
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.common_fail,
                    Title=LanguageUtil.GetValue(LanguageKey.common_fail),
                    Tip=LanguageUtil.GetValue(LanguageKey.common_fail_tip),
                    Items=new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            // The failure slot, like the path-type slot above, leaves
                            // DefaultVariableType unset.
                            Id=LanguageKey.common_variable.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_variable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_text.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_text)
                        },
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.common_timeout,
                    Title=LanguageUtil.GetValue(LanguageKey.common_timeout),
                    Tip=LanguageUtil.GetValue(LanguageKey.common_timeout_tip),
                    Items=new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            // The timeout slot defaults to Int, the same type as the wait-time
                            // input.
                            Id=LanguageKey.common_variable.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_variable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.common_text.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.common_text)
                        }
                    },
                    DefaultVariableType=VariableValueType.Int
                },
            };

            other = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo
                {
                    // A plain single input with no Tip and no Items, since free text needs no
                    // option list.
                    TemplateType=AtomicOperationType.SingleInput,
                    Type=LanguageKey.common_description,
                    Title=LanguageUtil.GetValue(LanguageKey.common_description)
                },
            };

            // Written to the field instead of the IsShowDelay property, so no change notification
            // fires during construction.
            isShowDelay = true;
        }
    }
}
