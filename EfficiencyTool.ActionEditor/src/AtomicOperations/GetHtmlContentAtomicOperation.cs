/*
 * Describes the editor action that fetches HTML content: it reports its action type, localized
 * name and tip, and builds the parameter descriptors a view binds to. The constructor fills three
 * of the four groups once: Conventional, Advanced and Output, each a BindableCollection of
 * AtomicOperationInfo. Every property setter compares the old and new value and raises a change
 * notification only when they differ. The selection and button handlers have empty bodies, so the
 * lists stay as the constructor built them unless a caller assigns a new collection.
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
    /// Derives from AtomicOperationBase and overrides its abstract or virtual members, so the
    /// editor can handle this action like any other one through the base type.
    /// </summary>
    public class GetHtmlContentAtomicOperation : AtomicOperationBase
    {
        #region 属性

        /// <summary>
        /// Ties this descriptor to ActionType.GetHTMLContent, so code that switches on ActionType
        /// reaches this class for that action.
        /// </summary>
        public override ActionType ActionType => ActionType.GetHTMLContent;

        /// <summary>
        /// Name and Tip are looked up through LanguageUtil on every read, not cached, so they
        /// follow whatever language LanguageUtil resolves at that moment.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.GetHTMLContent);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.GetHTMLContentTip);

        /// <summary>
        /// Unlike Name and Tip, this value is a fixed string and is not passed through
        /// LanguageUtil.
        /// </summary>
        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Backing field for Conventional; the constructor fills it with the main parameter rows.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                // The static Equals falls back to reference equality for collections, so assigning
                // a new collection with the same items still counts as a change and notifies.
                // Assigning the same instance, or null when the field is already null, returns
                // without notifying.
                if (Equals(_conventional, value))
                {
                    return;
                }

                _conventional = value;
                // Runs only after the field is updated, so a listener that reads the property
                // during the notification gets the new collection.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for Advanced, which holds the request method and return-value rows.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set
            {
                if (Equals(_advanced, value))
                {
                    return;
                }

                _advanced = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Backing field for Output, which holds the single row naming the result variable.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;

        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set
            {
                if (Equals(_output, value))
                {
                    return;
                }

                _output = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor never assigns Other, so it keeps the field's default unless code
        /// elsewhere sets it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other;

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set
            {
                if (Equals(_other, value))
                {
                    return;
                }

                _other = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Delay is held as text, not a number; the constructor does not set it.
        /// </summary>
        private string _delay;

        public override string Delay
        {
            get => _delay;
            set
            {
                // The ordinal comparison is exact and case-sensitive, so "5" and "05" count as
                // different values and the second assignment notifies.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }

                _delay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// IsDelay, IsShowDelay and DelayIsError use the same guard: assigning the value they
        /// already hold does not notify. The constructor sets none of them.
        /// </summary>
        private bool _isDelay;

        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                if (_isDelay == value)
                {
                    return;
                }

                _isDelay = value;
                OnPropertyChanged();
            }
        }

        private bool _isShowDelay;

        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set
            {
                if (_isShowDelay == value)
                {
                    return;
                }

                _isShowDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only stores and announces the flag; nothing in this class checks Delay against it.
        /// </summary>
        private bool _delayIsError;

        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                if (_delayIsError == value)
                {
                    return;
                }

                _delayIsError = value;
                OnPropertyChanged();
            }
        }

        #endregion 属性

        #region 事件

        /// <summary>
        /// The four selection handlers have empty bodies, so a change in any parameter row leaves
        /// the other rows and their visibility as they are.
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

        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Button clicks are ignored because this action has no rows that trigger extra work.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
            
        }

        /// <summary>
        /// Has an empty body, so calling it leaves every row as it is.
        /// </summary>
        public override void UpdateUI()
        {

        }

        #endregion 事件

        /// <summary>
        /// Each group is built in full and then assigned through its property setter, so each
        /// assignment raises one change notification for the whole group, not one per row.
        /// </summary>
        public GetHtmlContentAtomicOperation()
        {
            Conventional = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // Lets the user pick among the listed protocols or type a value; this row sets
                    // no InputValue, so it starts without a preset choice.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type=LanguageKey.SocketProtocol,
                    Title=LanguageUtil.GetValue(LanguageKey.SocketProtocol),
                    Tip=LanguageUtil.GetValue(LanguageKey.SocketProtocolTip),
                     Items=new BindableCollection<AtomicOperationItemInfo>()
                     {
                         new AtomicOperationItemInfo()
                         {
                             // Every item Id is the integer value of its LanguageKey written as
                             // decimal text, while Label is the localized text for the same key.
                             // Code that reads a selection can cast the parsed Id back to
                             // LanguageKey.
                             Id=((int)LanguageKey.TCP).ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.TCP)
                         },
                         new AtomicOperationItemInfo()
                         {
                             Id=((int)LanguageKey.UDP).ToString(),
                             Label=LanguageUtil.GetValue(LanguageKey.UDP)
                         }
                     }
                },
                 new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.Address,
                    Title=LanguageUtil.GetValue(LanguageKey.Address),
                    Tip=LanguageUtil.GetValue(LanguageKey.AddressTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // The address row lists four sources. Its InputValue is set to the Id
                            // of the Manual item, so it starts on manual entry.
                            Id=((int)LanguageKey.GetLocalIp).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.GetLocalIp)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.GetServerIp).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.GetServerIp)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.Manual).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Manual)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.GetNetworkInformation).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.GetNetworkInformation)
                        }
                    },
                    InputValue=((int)LanguageKey.Manual).ToString()
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.Port,
                    Title=LanguageUtil.GetValue(LanguageKey.Port),
                    Tip=LanguageUtil.GetValue(LanguageKey.ActionParameterPortTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // The port row reuses the local-IP and server-IP keys from the address
                            // row and adds Random. Its InputValue is the Random item's Id, so the
                            // port starts on Random.
                            Id=((int)LanguageKey.GetLocalIp).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.GetLocalIp)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.GetServerIp).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.GetServerIp)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.Random).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Random)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.GetNetworkInformation).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.GetNetworkInformation)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.Manual).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Manual)
                        }
                    },
                    InputValue=((int)LanguageKey.Random).ToString()
                },
                 new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.IP,
                    Title=LanguageUtil.GetValue(LanguageKey.IP),
                    Tip=LanguageUtil.GetValue(LanguageKey.GetNetworkInformationTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // A plain single choice between two IPs. IsCanUseVariable=false on
                            // this row keeps the user from binding it to a variable.
                            Id=((int)LanguageKey.MyIp).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.MyIp)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.ServerIp).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.ServerIp)
                        }
                    },
                    IsCanUseVariable=false
                },
                 new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.Return,
                    Title=LanguageUtil.GetValue(LanguageKey.Return),
                    Tip=LanguageUtil.GetValue(LanguageKey.GetResultTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Lists the outcomes the action can report: success, error, timeout,
                            // host not found and disconnect. Like the IP row, it cannot take a
                            // variable.
                            Id=((int)LanguageKey.Succeed).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Succeed)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.Error).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Error)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.Timeout).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Timeout)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.HostNotFound).ToString(),Label=LanguageUtil.GetValue(LanguageKey.HostNotFound)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.Disconnect).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Disconnect)
                        }
                    },
                    IsCanUseVariable=false
                },
                 new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.Encoding,
                    Title=LanguageUtil.GetValue(LanguageKey.Encoding),
                    Tip=LanguageUtil.GetValue(LanguageKey.ActionParameterEncodingTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                           // The encoding row is built with IsShow=false, so it is present in
                           // Conventional but hidden. Since UpdateUI is empty, nothing in this
                           // class makes it visible again.
                           Id=((int)LanguageKey.UTF8).ToString(),
                           Label=LanguageUtil.GetValue(LanguageKey.UTF8)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.Default).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Default)
                        }
                    },
                    IsShow=false
                }
            };
            // Advanced holds the request method and the return-value switch, kept apart from the
            // main rows of Conventional.
            Advanced = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // The method row offers only GET and POST, and its DefaultVariableType is set
                    // to VariableValueType.Other.
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.Method,
                    Title=LanguageUtil.GetValue(LanguageKey.Method),
                    Tip=LanguageUtil.GetValue(LanguageKey.ActionParameterMethodTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.GET).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.GET)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.POST).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.POST)
                        }
                        
                    },
                    DefaultVariableType=VariableValueType.Other
                },
                  new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.ReturnOrNot,
                    Title=LanguageUtil.GetValue(LanguageKey.ReturnOrNot),
                    Tip=LanguageUtil.GetValue(LanguageKey.QuoteReturnValueTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // No is listed first, before Yes, and this row cannot be bound to a
                            // variable either.
                            Id=((int)LanguageKey.No).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.No)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id=((int)LanguageKey.Yes).ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Yes)
                        }
                    },
                    IsCanUseVariable=false
                }
            };
            // Output has a single free-text row in which the user names the variable that receives
            // the fetched content.
            Output = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // A SingleInput row has no Items list; the user types the value directly.
                    TemplateType=AtomicOperationType.SingleInput,
                    Type=LanguageKey.VariableName,
                    Title=LanguageUtil.GetValue(LanguageKey.VariableName)
                }
            };
        }
    }
}
