/*
 * Describes a text-processing action for the editor as bindable lists of parameter entries and
 * keeps those lists in step with the user's choices. The constructor fills three lists: the main
 * parameters (input, processing type, indices, directions, length, text to look for, delete flag),
 * the output-variable entries and one variable-name entry. Each list and flag is exposed through a
 * property that raises a change notification only when the value really changes. When the
 * processing-type selector changes, SingleSelectChangedCmd walks the main list and sets IsShow on
 * the entries that depend on that type. The other selection hooks, ButtonCmd and UpdateUI have
 * empty bodies.
 */
using System;
using System.Collections.Generic;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 数据处理
    /// </summary>
    public class TextProcessingAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Main parameter list built in the constructor. SingleSelectChangedCmd reads it through
        /// Conventional and changes IsShow on its entries in place; it never replaces the list.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        /// <summary>
        /// Never assigned in this class, so Advanced returns null until a caller sets it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;
        /// <summary>
        /// Output-variable entries built in the constructor. SingleSelectChangedCmd never walks
        /// this list, so a processing-type change leaves their visibility alone.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;
        /// <summary>
        /// Holds the single variable-name entry built in the constructor.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// Starts null because the constructor never sets it. It changes only through the Delay
        /// setter.
        /// </summary>
        private string delay;
        /// <summary>
        /// Starts false. The constructor leaves it at that default.
        /// </summary>
        private bool isDelay;
        /// <summary>
        /// Set to true at the end of the constructor through the field, so no notification is
        /// raised for that first value.
        /// </summary>
        private bool isShowDelay;
        /// <summary>
        /// Starts false. Nothing in this class sets it except the DelayIsError setter.
        /// </summary>
        private bool delayIsError;

        /// <summary>类型</summary>
        public override ActionType ActionType => ActionType.TextProcessing;
        /// <summary>
        /// Name and Tip are expression-bodied, so LanguageUtil is asked again on every read. The
        /// text follows whatever language is current at that moment, not the one current when the
        /// object was built.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.EditorTextProcessing);
        public override string Tip => LanguageUtil.GetValue(LanguageKey.TextProcessingTip);
        /// <summary>
        /// Returns a fixed string. Unlike Name and Tip, it is not looked up through LanguageUtil.
        /// </summary>
        public override string TutorialUrl => @"https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// The setter returns early when object.Equals reports the same value. Reassigning the same
        /// instance, or null over null, therefore raises nothing. A different list raises a change
        /// for Conventional, and from then on SingleSelectChangedCmd walks the new list instead of
        /// the one built in the constructor.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get
            {
                return conventional;
            }
            set
            {
                // object.Equals accepts null on either side. With the field already null and a
                // null value, the check returns early without a notification.
                if (object.Equals(conventional, value))
                {
                    return;
                }
                conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }
        /// <summary>
        /// Uses the same guard as Conventional. Because the field starts null, the first non-null
        /// assignment always counts as a change and is reported.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get
            {
                return advanced;
            }
            set
            {
                if (object.Equals(advanced, value))
                {
                    return;
                }
                advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// Same guarded setter. Replacing the list swaps every output entry at once; single entries
        /// can still be changed inside the current list without a property notification.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get
            {
                return output;
            }
            set
            {
                if (object.Equals(output, value))
                {
                    return;
                }
                output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        /// <summary>
        /// Same guarded setter as the other lists. Assigning null when the constructor's list is in
        /// place counts as a change and is reported.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get
            {
                return other;
            }
            set
            {
                if (object.Equals(other, value))
                {
                    return;
                }
                other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <summary>延后</summary>
        public override string Delay
        {
            get
            {
                return delay;
            }
            set
            {
                // The comparison is ordinal, so it is case- and whitespace-sensitive. For example
                // "10" and "10 " differ and raise a notification, while setting "10" twice raises
                // only one. null over null returns early.
                if (string.Equals(delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <summary>延后</summary>
        public override bool IsDelay
        {
            get
            {
                return isDelay;
            }
            set
            {
                // The early return keeps repeated writes of the same flag from raising
                // notifications. Setting false on a new object does nothing, since the field
                // already defaults to false.
                if (isDelay == value)
                {
                    return;
                }
                isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        /// <summary>显示延后</summary>
        public override bool IsShowDelay
        {
            get
            {
                return isShowDelay;
            }
            set
            {
                // The constructor leaves this field true, so the first assignment that raises a
                // notification is a false one.
                if (isShowDelay == value)
                {
                    return;
                }
                isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        /// <summary>延后是否错误</summary>
        public override bool DelayIsError
        {
            get
            {
                return delayIsError;
            }
            set
            {
                // As with the other flags, only a real change from false to true or back is
                // reported.
                if (delayIsError == value)
                {
                    return;
                }
                delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }
        /// <summary>
        /// 选择内容
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        /// <summary>
        /// 选择内容
        /// </summary>
        /// <param name="item"></param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        /// <summary>
        /// 选择内容
        /// </summary>
        /// <param name="item"></param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Only a change in the processing-type selector affects visibility. Selections in
            // other single-select entries, such as the search direction, skip the whole block and
            // change nothing. item must not be null, because its Type is read first. item.Item is
            // dereferenced in every visibility case, so it must also be non-null once a matching
            // entry is reached.
            if (LanguageKey.ProcessingType.Equals(item.Type))
            {
                // Every entry in the current Conventional list is visited. Each visibility is
                // recomputed from the newly chosen id alone, so an earlier selection leaves no
                // trace. For example, choosing CutString shows StartIndex, EndIndex and Length and
                // hides Contains, replaceDirection, Progress and searchDirection.
                foreach (var dAtomicOperationInfo in Conventional)
                {
                    // Dispatch is on the entry's Type key. InputText, ProcessingType and
                    // DeleteVariable have no case and fall to default, so their IsShow is never
                    // changed here.
                    switch (dAtomicOperationInfo.Type)
                    {
                        // With IsContains chosen, this entry and the search direction are shown.
                        // Every other processing type hides it.
                        case LanguageKey.Contains:
                            {
                                // The text to look for is shown for the contains mode.
                                dAtomicOperationInfo.IsShow = LanguageKey.IsContains.ToString().Equals(item.Item.Id);
                                break;
                            }
                        // For example, with GetLength chosen, this entry is hidden while
                        // searchDirection is shown.
                        case LanguageKey.Length:
                            {
                                // The number of characters to take is shown for the cut mode.
                                dAtomicOperationInfo.IsShow = LanguageKey.CutString.ToString().Equals(item.Item.Id);
                                break;
                            }
                        // The replace direction follows a single id, so choosing Replace or
                        // RegularReplace hides it like any other type.
                        case LanguageKey.replaceDirection:
                            {
                                // Shown only when the chosen id equals the StartMatch name
                                // exactly. The string comparison is case-sensitive.
                                dAtomicOperationInfo.IsShow = LanguageKey.StartMatch.ToString().Equals(item.Item.Id);
                                break;
                            }
                        // The progress entry depends on one id only. Choosing any other type, such
                        // as CutString, hides it.
                        case LanguageKey.Progress:
                            {
                                // Shown only for SearchPosition, which also shows StartIndex but
                                // not EndIndex.
                                dAtomicOperationInfo.IsShow = LanguageKey.SearchPosition.ToString().Equals(item.Item.Id);
                                break;
                            }
                        // With no processing type that needs it, such as ToUpper, this selector is
                        // hidden. Its selected item is kept, because only IsShow changes.
                        case LanguageKey.searchDirection:
                            {
                                // The search-direction selector is shown for any of these five
                                // modes. Of them, IsContains, LTrim, GetLength and Trim are
                                // offered in the processing-type list, while StartMatch is not.
                                // Adding a mode that needs a direction means adding its id to this
                                // chain as well.
                                dAtomicOperationInfo.IsShow = LanguageKey.IsContains.ToString().Equals(item.Item.Id) ||
                                                              LanguageKey.LTrim.ToString().Equals(item.Item.Id) ||
                                                              LanguageKey.StartMatch.ToString().Equals(item.Item.Id) ||
                                                              LanguageKey.GetLength.ToString().Equals(item.Item.Id) ||
                                                              LanguageKey.Trim.ToString().Equals(item.Item.Id);
                                break;
                            }
                        // For example, with SearchStartPosition chosen, this entry and StartIndex
                        // are shown while Length stays hidden.
                        case LanguageKey.EndIndex:
                            {
                                // End index is shown for CutString or SearchStartPosition.
                                // Comparisons use the enum name produced by ToString, so renaming
                                // either LanguageKey member silently changes which stored ids
                                // match.
                                dAtomicOperationInfo.IsShow = LanguageKey.CutString.ToString().Equals(item.Item.Id) || LanguageKey.SearchStartPosition.ToString().Equals(item.Item.Id);
                                break;
                            }
                        // Of all the dependent entries, the start index is tied to the most ids.
                        // With ToUpper, Concat or GetMD5 it is hidden like the rest.
                        case LanguageKey.StartIndex:
                            {
                                // All three comparisons run against the same id, and any one match
                                // shows the entry. For example, IsContains matches none, so
                                // StartIndex is hidden.
                                dAtomicOperationInfo.IsShow = LanguageKey.CutString.ToString().Equals(item.Item.Id) ||
                                                              LanguageKey.SearchPosition.ToString().Equals(item.Item.Id) ||
                                                              LanguageKey.SearchStartPosition.ToString().Equals(item.Item.Id);
                                break;
                            }
                        // Entries whose Type has no case above are left exactly as they were.
                        default:
                            {
                                break;
                            }
                    }
                }
            }
        }
        /// <summary>
        /// 选择内容
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        /// <summary>
        /// Has an empty body, so a button on any entry changes neither the lists nor the delay
        /// flags.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }


        /// <summary>
        /// 修改显示参数
        /// </summary>
        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Fills the conventional, output and other backing fields directly instead of through the
        /// properties, so building the object raises no notifications. No entry gets IsShow here,
        /// so until the first processing-type selection each dependent entry keeps
        /// AtomicOperationInfo's own default visibility. The start and end indices default to "0"
        /// and the length to "10", all typed as Number. The delete-variable checkbox starts
        /// checked. The processing-type and direction selectors set IsCanUseVariable to false.
        /// </summary>
        public TextProcessingAtomicOperation()
        {
            //常规
            conventional = new BindableCollection<AtomicOperationInfo>
                  {
               new AtomicOperationInfo
                      {
                          // The input entry accepts the seven value types listed and offers two
                          // items. The second item's id comes from NUMBER753_KeyBroad while its
                          // label is looked up with the InPut key, so id and label come from
                          // different keys. In the processing-type list several ids and labels
                          // differ in the same way, for example ToUpper with AllToUpperCase and
                          // FlipText with Reverse. SingleSelectChangedCmd compares ids, not
                          // labels.
                          TemplateType = AtomicOperationType.CanMultipleInputSelect,
                          Type = LanguageKey.InputText,
                          ValueTypes = new List<VariableValueType>
                          {
                              VariableValueType.Text,
                              VariableValueType.Variable,
                              VariableValueType.Boolean,
                              VariableValueType.Number,
                              VariableValueType.Date,
                              VariableValueType.Time,
                              VariableValueType.DateTime,
                          },
                          Title = LanguageUtil.GetValue(LanguageKey.Input),
                          Tip = LanguageUtil.GetValue(LanguageKey.InputTip),
                          Items = new BindableCollection<AtomicOperationItemInfo>
                          {
                              new AtomicOperationItemInfo { Id = LanguageKey.None.ToString(), Label = LanguageUtil.GetValue(LanguageKey.None) },
                              new AtomicOperationItemInfo { Id = LanguageKey.NUMBER753_KeyBroad.ToString(), Label = LanguageUtil.GetValue(LanguageKey.InPut) }
                          }
                      },
                new AtomicOperationInfo
                      {
                          TemplateType = AtomicOperationType.SingleSelect,
                          Type = LanguageKey.ProcessingType,
                          Title = LanguageUtil.GetValue(LanguageKey.TextProcessingType),
                          Tip = LanguageUtil.GetValue(LanguageKey.ProcessingTypeTip),
                          Items = new BindableCollection<AtomicOperationItemInfo>
                          {
                              new AtomicOperationItemInfo { Id = LanguageKey.RespectivelyToUpperCase.ToString(), Label = LanguageUtil.GetValue(LanguageKey.RespectivelyToUpperCase) },
                              new AtomicOperationItemInfo { Id = LanguageKey.RespectivelyToLowercase.ToString(), Label = LanguageUtil.GetValue(LanguageKey.RespectivelyToLowercase) },
                              new AtomicOperationItemInfo { Id = LanguageKey.ToUpper.ToString(), Label = LanguageUtil.GetValue(LanguageKey.AllToUpperCase) },
                              new AtomicOperationItemInfo { Id = LanguageKey.ToLower.ToString(), Label = LanguageUtil.GetValue(LanguageKey.AllToLowercase) },
                              new AtomicOperationItemInfo { Id = LanguageKey.CutString.ToString(), Label = LanguageUtil.GetValue(LanguageKey.CutString) },
                              new AtomicOperationItemInfo { Id = LanguageKey.All.ToString(), Label = LanguageUtil.GetValue(LanguageKey.All) },
                              new AtomicOperationItemInfo { Id = LanguageKey.Replace.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Replace) },
                              new AtomicOperationItemInfo { Id = LanguageKey.IsContains.ToString(), Label = LanguageUtil.GetValue(LanguageKey.IsContains) },
                              new AtomicOperationItemInfo { Id = LanguageKey.LTrim.ToString(), Label = LanguageUtil.GetValue(LanguageKey.TrimStart) },
                              new AtomicOperationItemInfo { Id = LanguageKey.RTrim.ToString(), Label = LanguageUtil.GetValue(LanguageKey.TrimEnd) },
                              new AtomicOperationItemInfo { Id = LanguageKey.TrimFirstAndLastLength.ToString(), Label = LanguageUtil.GetValue(LanguageKey.TrimFirstAndLastLength) },
                              new AtomicOperationItemInfo { Id = LanguageKey.GetLength.ToString(), Label = LanguageUtil.GetValue(LanguageKey.GetLength) },
                              new AtomicOperationItemInfo { Id = LanguageKey.Trim.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Trim) },
                              new AtomicOperationItemInfo { Id = LanguageKey.Concat.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Concat) },
                              new AtomicOperationItemInfo { Id = LanguageKey.FlipText.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Reverse) },
                              new AtomicOperationItemInfo { Id = LanguageKey.GetMD5.ToString(), Label = LanguageUtil.GetValue(LanguageKey.GetMD5) },
                              new AtomicOperationItemInfo { Id = LanguageKey.RegularReplace.ToString(), Label = LanguageUtil.GetValue(LanguageKey.RegularReplace) },
                              new AtomicOperationItemInfo { Id = LanguageKey.RegularGetValue.ToString(), Label = LanguageUtil.GetValue(LanguageKey.RegularGetValue) },
                              new AtomicOperationItemInfo { Id = LanguageKey.AesEncrypt.ToString(), Label = LanguageUtil.GetValue(LanguageKey.AesEncrypt) },
                              new AtomicOperationItemInfo { Id = LanguageKey.AesDecrypt.ToString(), Label = LanguageUtil.GetValue(LanguageKey.AesDecrypt) },
                              new AtomicOperationItemInfo { Id = LanguageKey.RegularIsMatch.ToString(), Label = LanguageUtil.GetValue(LanguageKey.RegularIsMatch) },
                          },
                          IsCanUseVariable = false,
                      },
                new AtomicOperationInfo
                      {
                          TemplateType = AtomicOperationType.CanSingleInputSelect,
                          Type = LanguageKey.StartIndex,
                          Title = LanguageUtil.GetValue(LanguageKey.StartIndex),
                          Tip = LanguageUtil.GetValue(LanguageKey.AtomicOperationForWindowPrompt1),
                          Items = new BindableCollection<AtomicOperationItemInfo>
                          {
                              new AtomicOperationItemInfo { Id = LanguageKey.None.ToString(), Label = LanguageUtil.GetValue(LanguageKey.None) },
                              new AtomicOperationItemInfo { Id = LanguageKey.InPut.ToString(), Label = LanguageUtil.GetValue(LanguageKey.InPut) }
                          },
                          InputValue = "0",
                          DefaultVariableType = VariableValueType.Number,
                      },
                new AtomicOperationInfo
                      {
                          TemplateType = AtomicOperationType.CanSingleInputSelect,
                          Type = LanguageKey.EndIndex,
                          Title = LanguageUtil.GetValue(LanguageKey.EndIndex),
                          Tip = LanguageUtil.GetValue(LanguageKey.AtomicOperationForWindowPrompt2),
                          Items = new BindableCollection<AtomicOperationItemInfo>
                          {
                              new AtomicOperationItemInfo { Id = LanguageKey.None.ToString(), Label = LanguageUtil.GetValue(LanguageKey.None) },
                              new AtomicOperationItemInfo { Id = LanguageKey.InPut.ToString(), Label = LanguageUtil.GetValue(LanguageKey.InPut) }
                          },
                          InputValue = "0",
                          DefaultVariableType = VariableValueType.Number,
                      },
                new AtomicOperationInfo
                      {
                          TemplateType = AtomicOperationType.CanSingleInputSelect,
                          Type = LanguageKey.Progress,
                          Title = LanguageUtil.GetValue(LanguageKey.Progress),

                          Items = new BindableCollection<AtomicOperationItemInfo>
                          {
                              new AtomicOperationItemInfo { Id = LanguageKey.None.ToString(), Label = LanguageUtil.GetValue(LanguageKey.None) },
                              new AtomicOperationItemInfo { Id = LanguageKey.InPut.ToString(), Label = LanguageUtil.GetValue(LanguageKey.InPut) }
                          },
                      },
                new AtomicOperationInfo
                      {
                          TemplateType = AtomicOperationType.SingleSelect,
                          Type = LanguageKey.searchDirection,
                          Title = LanguageUtil.GetValue(LanguageKey.searchDirection),

                          Items = new BindableCollection<AtomicOperationItemInfo>
                          {
                              new AtomicOperationItemInfo { Id = LanguageKey.forward_search.ToString(), Label = LanguageUtil.GetValue(LanguageKey.forward_search) },
                              new AtomicOperationItemInfo { Id = LanguageKey.back_search.ToString(), Label = LanguageUtil.GetValue(LanguageKey.back_search) },
                              new AtomicOperationItemInfo { Id = LanguageKey.forward_match.ToString(), Label = LanguageUtil.GetValue(LanguageKey.forward_match) },
                          },
                          IsCanUseVariable = false,
                      },
                new AtomicOperationInfo
                      {
                          TemplateType = AtomicOperationType.SingleSelect,
                          Type = LanguageKey.replaceDirection,
                          Title = LanguageUtil.GetValue(LanguageKey.replaceDirection),

                          Items = new BindableCollection<AtomicOperationItemInfo>
                          {
                              new AtomicOperationItemInfo { Id = LanguageKey.forward_search.ToString(), Label = LanguageUtil.GetValue(LanguageKey.forward_search) },
                              new AtomicOperationItemInfo { Id = LanguageKey.back_search.ToString(), Label = LanguageUtil.GetValue(LanguageKey.back_search) },
                              new AtomicOperationItemInfo { Id = LanguageKey.forward_match.ToString(), Label = LanguageUtil.GetValue(LanguageKey.forward_match) },
                          },
                          IsCanUseVariable = false,
                      },
                 new AtomicOperationInfo
                       {
                           TemplateType = AtomicOperationType.CanSingleInputSelect,
                           Type = LanguageKey.Length,
                           Title = LanguageUtil.GetValue(LanguageKey.Length),
                           Tip = LanguageUtil.GetValue(LanguageKey.substringLengthTips),
                           Items = new BindableCollection<AtomicOperationItemInfo>
                          {
                              new AtomicOperationItemInfo { Id = LanguageKey.None.ToString(), Label = LanguageUtil.GetValue(LanguageKey.None) },
                              new AtomicOperationItemInfo { Id = LanguageKey.InPut.ToString(), Label = LanguageUtil.GetValue(LanguageKey.InPut) }
                          },
                           InputValue = "10",
                           DefaultVariableType = VariableValueType.Number,
                       },
                 new AtomicOperationInfo
                       {
                           TemplateType = AtomicOperationType.CanSingleInputSelect,
                           Type = LanguageKey.Contains,
                           Title = LanguageUtil.GetValue(LanguageKey.Contains),
                           Tip = LanguageUtil.GetValue(LanguageKey.ContainsPrompts),
                           Items = new BindableCollection<AtomicOperationItemInfo>
                          {
                              new AtomicOperationItemInfo { Id = LanguageKey.None.ToString(), Label = LanguageUtil.GetValue(LanguageKey.None) },
                              new AtomicOperationItemInfo { Id = LanguageKey.InPut.ToString(), Label = LanguageUtil.GetValue(LanguageKey.InPut) }
                          },
                       },
                new AtomicOperationInfo
                      {
                          TemplateType = AtomicOperationType.CheckBox,
                          Type = LanguageKey.DeleteVariable,
                          Title = LanguageUtil.GetValue(LanguageKey.DeleteVariable),
                          Tip = LanguageUtil.GetValue(LanguageKey.SettingsExecutionIsDelete),
                          IsChecked = true,
                      },

             };

            //输出
            output = new BindableCollection<AtomicOperationInfo>
                  {
                      new AtomicOperationInfo
                      {
                          // Both output entries are single selects offering Input1 and InPut. Only
                          // this first one sets a default variable type (Variable); the Result
                          // entry leaves it unset.
                          TemplateType = AtomicOperationType.SingleSelect,
                          Type = LanguageKey.OutputVariableType,
                          Title = LanguageUtil.GetValue(LanguageKey.OutputVariableType),
                          Tip = LanguageUtil.GetValue(LanguageKey.OutputVariableTypeTip),
                          Items = new BindableCollection<AtomicOperationItemInfo>
                          {
                              new AtomicOperationItemInfo { Id = LanguageKey.Input1.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Input1) },
                              new AtomicOperationItemInfo { Id = LanguageKey.InPut.ToString(), Label = LanguageUtil.GetValue(LanguageKey.InPut) }
                          },
                          DefaultVariableType = VariableValueType.Variable,
                      },
                      new AtomicOperationInfo
                      {
                          TemplateType = AtomicOperationType.SingleSelect,
                          Type = LanguageKey.Result,
                          Title = LanguageUtil.GetValue(LanguageKey.OutputVariableName),
                          Tip = LanguageUtil.GetValue(LanguageKey.OutputVariableNameTip),
                          Items = new BindableCollection<AtomicOperationItemInfo>
                          {
                              new AtomicOperationItemInfo { Id = LanguageKey.Input1.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Input1) },
                              new AtomicOperationItemInfo { Id = LanguageKey.InPut.ToString(), Label = LanguageUtil.GetValue(LanguageKey.InPut) }
                          },
                      }
                  };
            //其他
            other = new BindableCollection<AtomicOperationInfo>
                {
                  new AtomicOperationInfo
                      {
                          // The only entry in the other list. It is a plain single input with a
                          // title but no tip or items.
                          TemplateType = AtomicOperationType.SingleInput,
                          Type = LanguageKey.VariableName,
                          Title = LanguageUtil.GetValue(LanguageKey.VariableName),
                      }
              };

            // Set last and through the field, so IsShowDelay reads true without a notification.
            // IsDelay stays false, Delay stays null and Advanced stays unset.
            isShowDelay = true;
        }
    }
}
