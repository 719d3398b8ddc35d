/*
 * Describes one editor action, CombineIntoText, by its fixed action type, its localized name and
 * tip, and groups of option descriptors that the editor's views bind to. The constructor fills the
 * Conventional, Output and Other groups once. In each AtomicOperationInfo entry, TemplateType
 * chooses the input template and Items lists the selectable choices. Every settable property
 * stores a new value and raises a change notification through the base only when that value
 * differs from the stored one, so bound views refresh without redundant events.
 */
using System;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Each instance builds its own descriptor collections in the constructor, so selections made
    /// in one instance's collections do not show up in another's.
    /// </summary>
    public class CombineIntoTextAtomicOperation: AtomicOperationBase
    {
        public override ActionType ActionType
        {
            get { return ActionType.CombineIntoText; }
        }

        public override string Name
        {
            // The lookup runs on every read, so Name reflects the language table in effect when it
            // is read. The Titles and Labels in the constructor, by contrast, are resolved once at
            // construction.
            get { return LanguageUtil.GetValue(LanguageKey.CombineIntoText); }
        }

        public override string Tip
        {
            get { return LanguageUtil.GetValue(LanguageKey.CombineIntoText_Tip); }
        }

        public override string TutorialUrl
        {
            get { return "https://docs.example/guide/how-to-use-windows-shortcuts.html"; }
        }

        private BindableCollection<AtomicOperationInfo> _conventional;
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return _conventional; }
            set
            {
                // The static object.Equals treats two nulls as equal, and it treats reassigning
                // the same collection instance as no change, so neither case raises a
                // notification.
                if (Equals(_conventional, value))
                {
                    return;
                }
                _conventional = value;
                // The name comes from nameof, so renaming the property keeps the notified name in
                // step with the binding path.
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// The constructor never assigns this field, so Advanced reads as null until a caller sets
        /// it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;
        public override BindableCollection<AtomicOperationInfo> Advanced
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

        private BindableCollection<AtomicOperationInfo> _output;
        public override BindableCollection<AtomicOperationInfo> Output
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

        private BindableCollection<AtomicOperationInfo> _other;
        public override BindableCollection<AtomicOperationInfo> Other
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

        /// <summary>
        /// Delay is held as raw text, so empty or non-numeric input is stored unchanged. Nothing in
        /// this class sets DelayIsError in response to it.
        /// </summary>
        private string _delay;
        public override string Delay
        {
            get { return _delay; }
            set
            {
                // Ordinal comparison is case- and whitespace-sensitive: "5" replacing " 5" counts
                // as a change and raises a notification.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        private bool _isDelay;
        public override bool IsDelay
        {
            get { return _isDelay; }
            set
            {
                // A repeated assignment of the same flag is ignored, so bindings that echo their
                // value back do not loop.
                if (_isDelay == value)
                {
                    return;
                }
                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        private bool _isShowDelay;
        public override bool IsShowDelay
        {
            get { return _isShowDelay; }
            set
            {
                if (_isShowDelay == value)
                {
                    return;
                }
                _isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        /// <summary>
        /// This flag is only stored and announced here; the checks that would set it live outside
        /// this class.
        /// </summary>
        private bool _delayIsError;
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

        public CombineIntoTextAtomicOperation()
        {
            // The field is assigned directly rather than through the Conventional setter, so no
            // change notification fires while the object is still being built.
            _conventional = new BindableCollection<AtomicOperationInfo>()
                {
                    new AtomicOperationInfo()
                    {
                        // Only POSITION uses the multiple-input template and carries its own Tip.
                        // The other five entries use the single-input template and have no Tip.
                        // Every entry offers NO first and then YES. Each Id is the LanguageKey
                        // member name from enum ToString, such as "NO", so it stays the same in
                        // every language while the Label is translated.
                        TemplateType = AtomicOperationType.CanMultipleInputSelect,
                        Type = LanguageKey.POSITION,
                        Title = LanguageUtil.GetValue(LanguageKey.POSITION),
                        Tip = LanguageUtil.GetValue(LanguageKey.CombineIntoText_Position_Tip),
                        Items = new BindableCollection<AtomicOperationItemInfo>
                        {
                            new AtomicOperationItemInfo(){ Id = LanguageKey.NO.ToString(), Label = LanguageUtil.GetValue(LanguageKey.NO) },
                            new AtomicOperationItemInfo(){ Id = LanguageKey.YES.ToString(), Label = LanguageUtil.GetValue(LanguageKey.YES) },
                        }
                    },
                     new AtomicOperationInfo()
                    {
                        TemplateType = AtomicOperationType.CanSingleInputSelect,
                        Type = LanguageKey.DefaultBrowser,
                        Title = LanguageUtil.GetValue(LanguageKey.DefaultBrowser),
                        Items = new BindableCollection<AtomicOperationItemInfo>
                        {
                            new AtomicOperationItemInfo(){ Id = LanguageKey.NO.ToString(), Label = LanguageUtil.GetValue(LanguageKey.NO) },
                            new AtomicOperationItemInfo(){ Id = LanguageKey.YES.ToString(), Label = LanguageUtil.GetValue(LanguageKey.YES) },
                        }
                    },
                     new AtomicOperationInfo()
                    {
                        TemplateType = AtomicOperationType.CanSingleInputSelect,
                        Type = LanguageKey.WINDOW_SCROLLING,
                        Title = LanguageUtil.GetValue(LanguageKey.WINDOW_SCROLLING),
                        Items = new BindableCollection<AtomicOperationItemInfo>
                        {
                            new AtomicOperationItemInfo(){ Id = LanguageKey.NO.ToString(), Label = LanguageUtil.GetValue(LanguageKey.NO) },
                            new AtomicOperationItemInfo(){ Id = LanguageKey.YES.ToString(), Label = LanguageUtil.GetValue(LanguageKey.YES) },
                        }
                    },
                     new AtomicOperationInfo()
                    {
                        TemplateType = AtomicOperationType.CanSingleInputSelect,
                        Type = LanguageKey.SET_THE_RIGHT_KEY,
                        Title = LanguageUtil.GetValue(LanguageKey.SET_THE_RIGHT_KEY),
                        Items = new BindableCollection<AtomicOperationItemInfo>
                        {
                            new AtomicOperationItemInfo(){ Id = LanguageKey.NO.ToString(), Label = LanguageUtil.GetValue(LanguageKey.NO) },
                            new AtomicOperationItemInfo(){ Id = LanguageKey.YES.ToString(), Label = LanguageUtil.GetValue(LanguageKey.YES) },
                        }
                    },
                     new AtomicOperationInfo()
                    {
                        TemplateType = AtomicOperationType.CanSingleInputSelect,
                        Type = LanguageKey.MOVE_THE_MOUSE,
                        Title = LanguageUtil.GetValue(LanguageKey.MOVE_THE_MOUSE),
                        Items = new BindableCollection<AtomicOperationItemInfo>
                        {
                            new AtomicOperationItemInfo(){ Id = LanguageKey.NO.ToString(), Label = LanguageUtil.GetValue(LanguageKey.NO) },
                            new AtomicOperationItemInfo(){ Id = LanguageKey.YES.ToString(), Label = LanguageUtil.GetValue(LanguageKey.YES) },
                        }
                    },
                     new AtomicOperationInfo()
                    {
                        TemplateType = AtomicOperationType.CanSingleInputSelect,
                        Type = LanguageKey.CLICK_MOUSE,
                        Title = LanguageUtil.GetValue(LanguageKey.CLICK_MOUSE),
                        Items = new BindableCollection<AtomicOperationItemInfo>
                        {
                            new AtomicOperationItemInfo(){ Id = LanguageKey.NO.ToString(), Label = LanguageUtil.GetValue(LanguageKey.NO) },
                            new AtomicOperationItemInfo(){ Id = LanguageKey.YES.ToString(), Label = LanguageUtil.GetValue(LanguageKey.YES) },
                        }
                    },
                };

            // Output holds a single descriptor, which chooses the order the combined text is
            // produced in.
            _output = new BindableCollection<AtomicOperationInfo>()
                {
                    new AtomicOperationInfo()
                    {
                        // The single-select template offers exactly two choices, forward first and
                        // reverse second. Their Ids are the LanguageKey names
                        // THE_FORWARD_DIRECTION and Reverse, which any code reading the selection
                        // must match exactly.
                        TemplateType = AtomicOperationType.SingleSelect,
                        Type = LanguageKey.THE_ORDER,
                        Title = LanguageUtil.GetValue(LanguageKey.THE_ORDER),
                        Items = new BindableCollection<AtomicOperationItemInfo>
                        {
                            new AtomicOperationItemInfo(){ Id = LanguageKey.THE_FORWARD_DIRECTION.ToString(), Label = LanguageUtil.GetValue(LanguageKey.THE_FORWARD_DIRECTION) },
                            new AtomicOperationItemInfo(){ Id = LanguageKey.Reverse.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Reverse) },
                        }
                    },
                };

            // Other holds only the field for naming the variable that receives the result.
            _other = new BindableCollection<AtomicOperationInfo>()
                {
                    new AtomicOperationInfo()
                    {
                        // This entry uses a plain single-input template, so it has no Items list,
                        // unlike the select-based entries above.
                        TemplateType = AtomicOperationType.SingleInput,
                        Type = LanguageKey.Variable_Name,
                        Title = LanguageUtil.GetValue(LanguageKey.Variable_Name),
                    } 
                };

            // Setting the backing field directly starts the delay controls shown with no
            // notification, while IsDelay and DelayIsError keep their default of false.
            _isShowDelay = true;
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
    }
}
