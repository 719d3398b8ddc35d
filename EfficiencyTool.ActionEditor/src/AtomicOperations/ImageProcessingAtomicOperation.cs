/*
 * Defines the image-processing atomic operation for the action editor: it reports a fixed action
 * type, a localized name and tip, and a tutorial address, and it builds the option lists the
 * editor binds to. Each option is an AtomicOperationInfo whose TemplateType picks the kind of
 * control and whose Items hold the choices. The bindable properties raise a change notification
 * only when the value really changes. The constructor writes the backing fields directly, so
 * nothing is raised while the object is being built. At edit time only SingleSelectChangedCmd does
 * any work: a choice in the OperatingSystemTemplate selector switches which Conventional entries
 * are visible.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Image-processing variant of AtomicOperationBase; all behaviour beyond property storage lives
    /// in the constructor's option lists and in SingleSelectChangedCmd.
    /// </summary>
    public class ImageProcessingAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Always reports ImageProcessing, whatever options are set, so the rest of the editor can
        /// tell this operation apart from others of the base type.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.ImageProcessing; }
        }

        /// <summary>
        /// The name is looked up through LanguageUtil on every read rather than cached, so it
        /// follows whatever language LanguageUtil resolves at the time of the read; the same holds
        /// for Tip below.
        /// </summary>
        public override string Name { get => LanguageUtil.GetValue(LanguageKey.ImageProcessing); }

        public override string Tip { get => LanguageUtil.GetValue(LanguageKey.ImageProcessing_Tip); }

        /// <summary>
        /// Unlike Name and Tip, the tutorial address is a constant and is not run through
        /// LanguageUtil.
        /// </summary>
        public override string TutorialUrl { get => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html"; }

        /// <summary>
        /// Backing field for the main option list, filled by the constructor and walked by
        /// SingleSelectChangedCmd to switch entries on and off.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Conventional;
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _Conventional;
            set
            {
                // Assigning the collection that is already held returns early, so bound views are
                // not told to rebind; only assigning a different collection raises
                // PropertyChanged.
                if (Equals(_Conventional, value))
                {
                    return;
                }

                _Conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// The constructor never fills this field, so Advanced stays null until something assigns
        /// it; code that reads it must allow for null.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Advanced;
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _Advanced;
            set
            {
                if (Equals(_Advanced, value))
                {
                    return;
                }

                _Advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// Holds the result options (Bool and Number) built in the constructor.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Output;
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _Output;
            set
            {
                if (Equals(_Output, value))
                {
                    return;
                }

                _Output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        /// <summary>
        /// Holds the single ResultPlace text input built in the constructor.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Other;
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _Other;
            set
            {
                if (Equals(_Other, value))
                {
                    return;
                }

                _Other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <summary>
        /// The delay is kept as raw text, not as a number; nothing in this class parses or checks
        /// it.
        /// </summary>
        private string _Delay;
        public override string Delay
        {
            get => _Delay;
            set
            {
                // string.Equals compares ordinally and treats two nulls as equal, so setting null
                // over null raises no notification.
                if (string.Equals(_Delay, value))
                {
                    return;
                }

                _Delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <summary>
        /// Plain flag with change notification; this class never reads or sets it apart from its
        /// property.
        /// </summary>
        private bool _IsDelay;
        public override bool IsDelay
        {
            get => _IsDelay;
            set
            {
                if (_IsDelay == value)
                {
                    return;
                }

                _IsDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        /// <summary>
        /// Set to true by the constructor, so the delay controls start in the shown state for this
        /// operation.
        /// </summary>
        private bool _IsShowDelay;
        public override bool IsShowDelay
        {
            get => _IsShowDelay;
            set
            {
                if (_IsShowDelay == value)
                {
                    return;
                }

                _IsShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        /// <summary>
        /// Error flag for the delay input; nothing in this class sets it, so whatever validates
        /// Delay must update it.
        /// </summary>
        private bool _DelayIsError;
        public override bool DelayIsError
        {
            get => _DelayIsError;
            set
            {
                if (_DelayIsError == value)
                {
                    return;
                }

                _DelayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <summary>
        /// Left empty, so changes to multiple-input selectors such as Compare have no side effects
        /// in this operation; the same applies to the single-input override below.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Reacts only to a change in the OperatingSystemTemplate selector. For each Conventional
        /// entry covered by the switch, IsShow becomes true only when the selected item's Id
        /// matches the Id tied to that entry. Example: choosing Scale shows Resize and Wait and
        /// hides Color, Gray, Alpha, Chroma, Compare, Crop and Rotate. Choosing XMLDocument, Json
        /// or Coordinate matches no case, so every entry covered by the switch is hidden.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Any other selector passed in leaves every entry's visibility untouched.
            if (LanguageKey.OperatingSystemTemplate.Equals(item.Type))
            {
                // Take_Screenshot, the selector itself and Loop are not covered by the switch, so
                // their IsShow is never changed here.
                foreach (var x in Conventional)
                {
                    switch (x.Type)
                    {
                        // Ids are compared as strings made with LanguageKey.ToString(), the same
                        // form the constructor uses for the selector items. If either side changes
                        // its form, no case will match and the entry stays hidden.
                        case LanguageKey.Color:
                            x.IsShow = item.Item.Id == LanguageKey.WebClipboard.ToString();
                            break;
                        // Gray and Alpha share one trigger, so they are always shown or hidden
                        // together.
                        case LanguageKey.Gray:
                        case LanguageKey.Alpha:
                            x.IsShow = item.Item.Id == LanguageKey.Advanced.ToString();
                            break;
                        case LanguageKey.Chroma:
                            x.IsShow = item.Item.Id == LanguageKey.FoldersFiles.ToString();
                            break;
                        case LanguageKey.Compare:
                            x.IsShow = item.Item.Id == LanguageKey.ExtractRegex.ToString();
                            break;
                        // Resize and Wait are both tied to the Scale choice.
                        case LanguageKey.Resize:
                        case LanguageKey.Wait:
                            x.IsShow = item.Item.Id == LanguageKey.Scale.ToString();
                            break;
                        // Crop and Rotate are both tied to the Transform choice.
                        case LanguageKey.Crop:
                        case LanguageKey.Rotate:
                            x.IsShow = item.Item.Id == LanguageKey.Transform.ToString();
                            break;
                        // Entries without a case keep whatever IsShow they already had.
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Left empty; a multi-select change has no effect in this operation, and neither do button
        /// presses or UpdateUI below.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Builds the option lists in a fixed order; the order of the initializer is the order of
        /// the items in the collection, and Loop is added last. Assigning the backing fields
        /// directly skips the setters, so no PropertyChanged fires during construction.
        /// </summary>
        public ImageProcessingAtomicOperation()
        {
            // Every input-select entry offers the same two items, ByCoordinate and None, each with
            // an Id made from its LanguageKey and a localized label.
            var conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The screenshot entry defaults its variable type to Number and has no
                    // InputValue. It has no case in SingleSelectChangedCmd, so its visibility is
                    // never toggled.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Take_Screenshot,
                    Title = LanguageUtil.GetValue(LanguageKey.Take_Screenshot),
                    Tip = LanguageUtil.GetValue(LanguageKey.Take_Screenshot_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Ids are the LanguageKey names as strings, so code that looks an item
                            // up by Id must use the same ToString form.
                            Id = LanguageKey.ByCoordinate.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ByCoordinate)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                    },
                    DefaultVariableType = VariableValueType.Number
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.OperatingSystemTemplate,
                    Title = LanguageUtil.GetValue(LanguageKey.OperatingSystemTemplate),
                    Tip = LanguageUtil.GetValue(LanguageKey.OperatingSystemTemplate_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // These nine Ids are the values SingleSelectChangedCmd compares
                            // against. Six of them (WebClipboard, Advanced, FoldersFiles,
                            // ExtractRegex, Scale, Transform) have a matching case there; the
                            // other three have none. IsCanUseVariable is false, so this selector
                            // cannot take a variable.
                            Id = LanguageKey.WebClipboard.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.WebClipboard)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Advanced.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Advanced)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.XMLDocument.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.XMLDocument)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Json.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Json)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Coordinate.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Coordinate)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.FoldersFiles.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.FoldersFiles)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.ExtractRegex.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ExtractRegex)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Scale.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Scale)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Transform.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Transform)
                        }
                    },
                    IsCanUseVariable = false
                }, new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Color,
                    Title = LanguageUtil.GetValue(LanguageKey.Color),
                    Tip = LanguageUtil.GetValue(LanguageKey.Color_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Color is the only entry with an Integer default variable type, and
                            // it starts with the text "50".
                            Id = LanguageKey.ByCoordinate.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ByCoordinate)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                    },
                    InputValue = "50",
                    DefaultVariableType = VariableValueType.Integer
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.Alpha,
                    Title = LanguageUtil.GetValue(LanguageKey.Alpha),
                    Tip = LanguageUtil.GetValue(LanguageKey.Alpha_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Alpha, Gray and Chroma share the same set-up: InputValue "0" and
                            // Decimal as the default variable type.
                            Id = LanguageKey.ByCoordinate.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ByCoordinate),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Decimal
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Gray,
                    Title = LanguageUtil.GetValue(LanguageKey.Gray),
                    Tip = LanguageUtil.GetValue(LanguageKey.Gray_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Gray mirrors Alpha exactly apart from its type, title and tip keys.
                            Id = LanguageKey.ByCoordinate.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ByCoordinate),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        }
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Decimal
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.Chroma,
                    Title = LanguageUtil.GetValue(LanguageKey.Chroma),
                    Tip = LanguageUtil.GetValue(LanguageKey.Chroma_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Chroma has the same defaults as Gray and Alpha but a different
                            // trigger in SingleSelectChangedCmd (FoldersFiles).
                            Id = LanguageKey.ByCoordinate.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ByCoordinate),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        }
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Decimal
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type=LanguageKey.Compare,
                    Title = LanguageUtil.GetValue(LanguageKey.Compare),
                    Tip = LanguageUtil.GetValue(LanguageKey.Compare_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Compare is the only CanMultipleInputSelect entry. It sets no
                            // InputValue or DefaultVariableType, so those keep the values
                            // AtomicOperationInfo gives them by default.
                            Id = LanguageKey.ByCoordinate.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ByCoordinate),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.Wait,
                    Title = LanguageUtil.GetValue(LanguageKey.Wait),
                    Tip = LanguageUtil.GetValue(LanguageKey.Wait_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Wait sets only the two standard items, with no default value or
                            // variable type.
                            Id = LanguageKey.ByCoordinate.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ByCoordinate),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.Resize,
                    Title = LanguageUtil.GetValue(LanguageKey.Resize),
                    Tip = LanguageUtil.GetValue(LanguageKey.Resize_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Resize starts with a comma-separated default text; nothing here
                            // splits or checks it.
                            Id = LanguageKey.ByCoordinate.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ByCoordinate),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        }
                    },
                    InputValue = "256,48,32,16"
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.Rotate,
                    Title = LanguageUtil.GetValue(LanguageKey.Rotate),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Rotate, like Crop below, sets no Tip, so its tip keeps the value
                            // AtomicOperationInfo gives it by default.
                            Id = LanguageKey.ByCoordinate.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ByCoordinate),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        }
                    }
                },new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.Crop,
                    Title = LanguageUtil.GetValue(LanguageKey.Crop),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Crop is the last entry in the initializer, so it comes just before
                            // Loop.
                            Id = LanguageKey.ByCoordinate.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ByCoordinate),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        }
                    }
                }
            };
            // Added after the initializer, so Loop is always the last Conventional entry. It is a
            // checkbox that starts checked, and its tip uses the _continue key instead of a
            // Loop_Tip key.
            conventional.Add(new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.Loop,
                Title = LanguageUtil.GetValue(LanguageKey.Loop),
                Tip = LanguageUtil.GetValue(LanguageKey._continue),
                IsChecked = true
            });

            // Written to the field, not to Conventional, so no change notification is raised
            // during construction.
            _Conventional = conventional;


            // Output holds two single-selects, each choosing between InputResultPlace and None.
            // They differ in their default variable type (Bool and Number), and Number has no tip.
            var output = new BindableCollection<AtomicOperationInfo>
            {
                 new AtomicOperationInfo
                 {
                     TemplateType = AtomicOperationType.SingleSelect,
                     Type=LanguageKey.Bool,
                     Title = LanguageUtil.GetValue(LanguageKey.Bool),
                     Tip = LanguageUtil.GetValue(LanguageKey.Bool_Tip),
                     Items = new BindableCollection<AtomicOperationItemInfo>
                     {
                         new AtomicOperationItemInfo
                         {
                             // The InputResultPlace and None Ids follow the same
                             // LanguageKey.ToString form as every other item Id in this class.
                             Id = LanguageKey.InputResultPlace.ToString(),
                             Label = LanguageUtil.GetValue(LanguageKey.InputResultPlace),
                         },
                         new AtomicOperationItemInfo
                         {
                             Id = LanguageKey.None.ToString(),
                             Label = LanguageUtil.GetValue(LanguageKey.None)
                         }
                     },
                     DefaultVariableType = VariableValueType.Bool
                 },
                 new AtomicOperationInfo
                 {
                     TemplateType = AtomicOperationType.SingleSelect,
                     Type=LanguageKey.Number,
                     Title = LanguageUtil.GetValue(LanguageKey.Number),
                     Items = new BindableCollection<AtomicOperationItemInfo>
                     {
                         new AtomicOperationItemInfo
                         {
                             Id = LanguageKey.InputResultPlace.ToString(),
                             Label = LanguageUtil.GetValue(LanguageKey.InputResultPlace),
                         },
                         new AtomicOperationItemInfo
                         {
                             Id = LanguageKey.None.ToString(),
                             Label = LanguageUtil.GetValue(LanguageKey.None)
                         }
                     },
                     DefaultVariableType = VariableValueType.Number
                 }
            };
            // Stored directly for the same reason as Conventional: no notification while
            // constructing.
            _Output = output;

            // Other holds a single plain text input for the result place, with no items, tip or
            // default value.
            _Other = new BindableCollection<AtomicOperationInfo>
            {
                 new AtomicOperationInfo
                 {
                     TemplateType = AtomicOperationType.SingleInput,
                     Type=LanguageKey.ResultPlace,
                     Title = LanguageUtil.GetValue(LanguageKey.ResultPlace)
                 }
            };

            // Set through the field, so the shown state is in place before any view binds without
            // raising IsShowDelay.
            _IsShowDelay = true;
        }
    }
}
