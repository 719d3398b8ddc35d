using System;

using Stylet;

using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
	/// <summary>
	/// Editor model for the screen coloring step. All four input groups are built in the
	/// constructor and only replaced as whole collections through the property setters.
	/// </summary>
	public class ScreenColoringAtomicOperation : AtomicOperationBase
	{
		private BindableCollection<AtomicOperationInfo> _conventional;
		private BindableCollection<AtomicOperationInfo> _advanced;
		private BindableCollection<AtomicOperationInfo> _output;
		private BindableCollection<AtomicOperationInfo> _other;
		private string _delay;
		private bool _isDelay;
		private bool _isShowDelay;
		private bool _delayIsError;

		public override ActionType ActionType => ActionType.ScreenColoring;
		public override string Name => LanguageKey.ScreenColoringAction.GetValue();
		public override string Tip => LanguageKey.ScreenColoring_Tip.GetValue();
		public override string TutorialUrl => "https://docs.example/guide/how-to-use-windows-shortcuts.html";

		public override BindableCollection<AtomicOperationInfo> Conventional
		{
			get => _conventional;
			set
			{
				// Replacing a collection with the same instance raises no change notification, so
				// a view bound to that collection keeps its current bindings.
				if (Equals(_conventional, value))
				{
					return;
				}
				_conventional = value;
				OnPropertyChanged(nameof(Conventional));
			}
		}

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
				OnPropertyChanged(nameof(Advanced));
			}
		}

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
				OnPropertyChanged(nameof(Output));
			}
		}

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
				OnPropertyChanged(nameof(Other));
			}
		}

		public override string Delay
		{
			get => _delay;
			set
			{
				// Ordinal comparison treats two delay texts as equal only when every character
				// matches, so a change in letter case still counts as a change and is reported.
				if (string.Equals(_delay, value, StringComparison.Ordinal))
				{
					return;
				}
				_delay = value;
				OnPropertyChanged(nameof(Delay));
			}
		}

		public override bool IsDelay
		{
			get => _isDelay;
			set
			{
				// Change notifications fire only on a real transition, so assigning the same flag
				// again does not re-trigger bindings that react to this property.
				if (_isDelay == value)
				{
					return;
				}
				_isDelay = value;
				OnPropertyChanged(nameof(IsDelay));
			}
		}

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
				OnPropertyChanged(nameof(IsShowDelay));
			}
		}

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
				OnPropertyChanged(nameof(DelayIsError));
			}
		}


		/// <summary>
		/// This step reacts to no input, button or refresh event other than a change to a
		/// single-select entry, so these handlers are left empty.
		/// </summary>
		public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		public override void SingleSelectChangedCmd(AtomicOperationInfo item)
		{
			// Only a change to the operation-type selector adjusts visibility; changes to the
			// position, size, ratio or return inputs leave every IsShow as it is.
			if (Equals(item.Type, LanguageKey.WindowsManageOperationArtType))
			{
				foreach (var model in Conventional)
				{
					// The operation-type entry and the ratio and return inputs fall through the
					// switch, so their visibility is never changed here.
					switch (model.Type)
					{
						case LanguageKey.Position:
							// Position stays visible only for the TopLeft and Center operation
							// types; RestoreOriginalSize and Full hide it. This compares against
							// the Id strings set in the constructor, so renaming those ids breaks
							// the match.
							model.IsShow = item.Item.Id == nameof(LanguageKey.TopLeft) || item.Item.Id == nameof(LanguageKey.Center);
							break;
						case LanguageKey.Size:
							// Size is shown only for the Full operation type, so it is never
							// visible together with Position.
							model.IsShow = item.Item.Id == nameof(LanguageKey.Full);
							break;
					}
				}
			}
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
		/// <summary>
		/// The initial IsShow values of the position and size inputs come from AtomicOperationInfo,
		/// not from the visibility rule, until the user changes the operation type.
		/// </summary>
		public ScreenColoringAtomicOperation()
		{
			_conventional = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo
				{
					// The operation-type selector must stay of type SingleSelect with Type
					// WindowsManageOperationArtType, because SingleSelectChangedCmd matches on
					// that key to decide what to show.
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.WindowsManageOperationArtType,
					Title = LanguageKey.WindowsManageOperationArtType.GetValue(),
					Tip = LanguageKey.WindowsManageOperationArtType_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Ids are taken with nameof from LanguageKey members, so they are
							// stable identifiers that do not depend on the current language,
							// unlike the labels.
							Id = nameof(LanguageKey.TopLeft),
							Label = LanguageKey.TopLeft.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.RestoreOriginalSize),
							Label = LanguageKey.RestoreOriginalSize.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Full),
							Label = LanguageKey.Full.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Center),
							Label = LanguageKey.Center.GetValue()
						}
					},
					IsCanUseVariable = false
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.Position,
					Title = LanguageKey.Position.GetValue(),
					Tip = LanguageKey.Position_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Position, Size and Ratio each offer a custom value or a variable;
							// Ratio also lists original size, orientation, zoom and a set of fixed
							// aspect ratios.
							Id = nameof(LanguageKey.Custom),
							Label = LanguageKey.Custom.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					}
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.Size,
					Title = LanguageKey.Size.GetValue(),
					Tip = LanguageKey.Size_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Custom),
							Label = LanguageKey.Custom.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					}
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.Ratio,
					Title = LanguageKey.Ratio.GetValue(),
					Tip = LanguageKey.Ratio_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Custom),
							Label = LanguageKey.Custom.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.OriginalSize),
							Label = LanguageKey.OriginalSize.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Horizontal),
							Label = LanguageKey.Horizontal.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Vertical),
							Label = LanguageKey.Vertical.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Zoom),
							Label = LanguageKey.Zoom.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio4_3),
							Label = LanguageKey.Ratio4_3.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio16_9),
							Label = LanguageKey.Ratio16_9.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio16_10),
							Label = LanguageKey.Ratio16_10.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio1_1),
							Label = LanguageKey.Ratio1_1.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio3_2),
							Label = LanguageKey.Ratio3_2.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio2_3),
							Label = LanguageKey.Ratio2_3.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio3_4),
							Label = LanguageKey.Ratio3_4.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio9_16),
							Label = LanguageKey.Ratio9_16.GetValue()
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio21_9),
							Label = LanguageKey.Ratio21_9.GetValue()
						}
					}
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CheckBox,
					Type = LanguageKey.Return,
					Title = LanguageKey.Return.GetValue(),
					Tip = LanguageKey.Return_Tip.GetValue(),
					IsChecked = true
				}
			};

			// Every output entry offers the same two choices, a constant or a variable, so each
			// result value can either be shown as is or be stored into a named variable.
			_output = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo()
				{
					// The window handle is the only output whose default variable type is Number;
					// the position, size, ratio, state, name, coordinate and dimension results
					// default to Text.
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.WindowHandle,
					Title = LanguageKey.WindowHandle.GetValue(),
					Tip = LanguageKey.WindowHandle_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageKey.AtomicOperationBaseOutputConstant.GetValue()
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					},
					DefaultVariableType = VariableValueType.Number
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultPosition,
					Title = LanguageKey.ResultPosition.GetValue(),
					Tip = LanguageKey.ResultPosition_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageKey.AtomicOperationBaseOutputConstant.GetValue()
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultSize,
					Title = LanguageKey.ResultSize.GetValue(),
					Tip = LanguageKey.ResultSize_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageKey.AtomicOperationBaseOutputConstant.GetValue()
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultRatio,
					Title = LanguageKey.ResultRatio.GetValue(),
					Tip = LanguageKey.ResultRatio_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageKey.AtomicOperationBaseOutputConstant.GetValue()
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultState,
					Title = LanguageKey.ResultState.GetValue(),
					Tip = LanguageKey.ResultState_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageKey.AtomicOperationBaseOutputConstant.GetValue()
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultName,
					Title = LanguageKey.ResultName.GetValue(),
					Tip = LanguageKey.ResultName_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageKey.AtomicOperationBaseOutputConstant.GetValue()
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultX,
					Title = LanguageKey.ResultX.GetValue(),
					Tip = LanguageKey.ResultX_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageKey.AtomicOperationBaseOutputConstant.GetValue()
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultY,
					Title = LanguageKey.ResultY.GetValue(),
					Tip = LanguageKey.ResultY_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageKey.AtomicOperationBaseOutputConstant.GetValue()
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultWidth,
					Title = LanguageKey.ResultWidth.GetValue(),
					Tip = LanguageKey.ResultWidth_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageKey.AtomicOperationBaseOutputConstant.GetValue()
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultHeight,
					Title = LanguageKey.ResultHeight.GetValue(),
					Tip = LanguageKey.ResultHeight_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageKey.AtomicOperationBaseOutputConstant.GetValue()
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultColor,
					Title = LanguageKey.ResultColor.GetValue(),
					Tip = LanguageKey.ResultColor_Tip.GetValue(),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							// The color result sets no DefaultVariableType, so it keeps whatever
							// default AtomicOperationInfo gives it.
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageKey.AtomicOperationBaseOutputConstant.GetValue()
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageKey.AtomicOperationBaseOutputVariable.GetValue()
						}
					}
				}
			};

			_other = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo()
				{
					// A single text field that holds the name of the variable this step works
					// with.
					TemplateType = AtomicOperationType.SingleInput,
					Type = LanguageKey.Variable,
					Title = LanguageKey.Variable.GetValue(),
				}
			};
			// The delay option is shown for this step, but IsDelay stays false and Delay stays
			// null until the user sets them.
			_isShowDelay = true;
		}
	}
}
