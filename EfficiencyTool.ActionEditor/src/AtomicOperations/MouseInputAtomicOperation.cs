/*
 * Models a mouse-input step for the action editor as bindable groups of parameters, and shows or
 * hides each parameter according to the chosen mouse event. The constructor builds the
 * conventional, output and other collections once. Each entry is tagged by a LanguageKey Type and
 * offers options whose Id is an enum name produced by ToString. When a single-select change is
 * reported, SingleSelectChangedCmd walks the conventional and output entries and sets IsShow on
 * each one by comparing the selected option Id against fixed sets of event names. Property setters
 * skip equal values and raise change notifications by name, so bound views refresh only on real
 * changes.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;
using System.Linq;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
	/// <summary>
	/// Every parameter is an AtomicOperationInfo whose Type key drives both its localized title and
	/// the visibility rules below; the view chooses how to render each entry from its TemplateType.
	/// </summary>
	public class MouseInputAtomicOperation : AtomicOperationBase
	{
		#region 字段

		/// <summary>
		/// 常规参数
		/// </summary>
		private BindableCollection<AtomicOperationInfo> _conventional;

		/// <summary>
		/// 高级参数
		/// </summary>
		private BindableCollection<AtomicOperationInfo> _advanced;

		/// <summary>
		/// 输出参数
		/// </summary>
		private BindableCollection<AtomicOperationInfo> _output;

		/// <summary>
		/// 其他
		/// </summary>
		private BindableCollection<AtomicOperationInfo> _other;

		/// <summary>
		/// 延迟
		/// </summary>
		private string _delay;

		/// <summary>
		/// 是否延迟
		/// </summary>
		private bool _isDelay;

		/// <summary>
		/// 是否是显示延迟
		/// </summary>
		private bool _isShowDelay;

		/// <summary>
		/// 延迟是否错误
		/// </summary>
		private bool _delayIsError;

		#endregion 字段

		#region 属性

		/// <summary>
		/// 动作类型
		/// </summary>
		public override ActionType ActionType
		{
			// Fixed for the class, so every instance reports MouseInput whatever its parameter
			// values are.
			get { return ActionType.MouseInput; }
		}

		/// <summary>
		/// 名称
		/// </summary>
		public override string Name
		{
			// Looked up through LanguageUtil on every read, so the text follows the language that
			// is current when it is read, not when the object was built.
			get { return LanguageUtil.GetValue(LanguageKey.MouseSimulationOptionName); }
		}

		/// <summary>
		/// 操作说明
		/// </summary>
		public override string Tip
		{
			get
			{
				// Uses the same per-read lookup as Name, so a language switch is picked up on the
				// next access.
				return LanguageUtil.GetValue(LanguageKey.MouseSimulationOptionTip);
			}
		}

		/// <summary>
		/// 教程地址
		/// </summary>
		public override string TutorialUrl
		{
			// Returns a constant string that does not go through LanguageUtil, so it is the same
			// in every language.
			get { return "https://www.toolsite.example/guide/how-to-use-windows-shortcuts.html"; }
		}

		/// <summary>
		/// 常规参数
		/// </summary>
		public override BindableCollection<AtomicOperationInfo> Conventional
		{
			// Returns the collection filled by the constructor. SingleSelectChangedCmd iterates
			// this property, so a replacement collection must hold the entries its rules look up.
			get => _conventional;
			set
			{
				// Compares the two collections with Equals, so assigning the instance already held
				// returns here and raises no notification.
				if (Equals(_conventional, value))
				{
					return;
				}
				_conventional = value;
				// The string must match the property name exactly, or bound controls will not
				// refresh after a replacement.
				OnPropertyChanged("Conventional");
			}
		}

		/// <summary>
		/// 高级参数
		/// </summary>
		public override BindableCollection<AtomicOperationInfo> Advanced
		{
			// The constructor assigns no value to _advanced, so this returns null until a caller
			// sets it.
			get => _advanced;
			set
			{
				// Same guard as Conventional: assigning the current collection again is ignored.
				if (Equals(_advanced, value))
				{
					return;
				}
				_advanced = value;
				OnPropertyChanged("Advanced");
			}
		}

		/// <summary>
		/// 输出
		/// </summary>
		public override BindableCollection<AtomicOperationInfo> Output
		{
			// Returns the output group built in the constructor. The second loop of
			// SingleSelectChangedCmd iterates it.
			get { return _output; }
			set
			{
				if (Equals(_output, value))
				{
					return;
				}
				// Replacing the collection notifies bindings, but IsShow on the new entries is not
				// recomputed until the next mouse-event change.
				_output = value;
				OnPropertyChanged("Output");
			}
		}

		/// <summary>
		/// 其他
		/// </summary>
		public override BindableCollection<AtomicOperationInfo> Other
		{
			// Holds only the note entry built in the constructor. No visibility rule touches it.
			get { return _other; }
			set
			{
				if (Equals(_other, value))
				{
					return;
				}
				_other = value;
				OnPropertyChanged("Other");
			}
		}

		/// <summary>
		/// 延迟
		/// </summary>
		public override string Delay
		{
			get { return _delay; }
			set
			{
				// Static ordinal string.Equals treats two nulls as equal and compares case, so
				// "1s" and "1S" count as different and would notify.
				if (string.Equals(_delay, value, StringComparison.Ordinal))
				{
					return;
				}
				// Stored as text exactly as given. Nothing in this class parses or validates it.
				_delay = value;
				OnPropertyChanged("Delay");
			}
		}

		/// <summary>
		/// 是否延迟
		/// </summary>
		public override bool IsDelay
		{
			// Starts false because the constructor never sets _isDelay.
			get { return _isDelay; }
			set
			{
				// A plain value comparison, so setting the same flag twice raises only one
				// notification.
				if (_isDelay == value)
				{
					return;
				}
				_isDelay = value;
				OnPropertyChanged("IsDelay");
			}
		}

		/// <summary>
		/// 是显示延迟
		/// </summary>
		public override bool IsShowDelay
		{
			// Starts true because the constructor sets _isShowDelay, unlike the other two flags.
			get { return _isShowDelay; }
			set
			{
				if (_isShowDelay == value)
				{
					return;
				}
				_isShowDelay = value;
				OnPropertyChanged("IsShowDelay");
			}
		}

		/// <summary>
		/// 延迟是否错误
		/// </summary>
		public override bool DelayIsError
		{
			// Starts false, and like the other flags it only notifies when the value actually
			// flips.
			get { return _delayIsError; }
			set
			{
				if (_delayIsError == value)
				{
					return;
				}
				_delayIsError = value;
				OnPropertyChanged("DelayIsError");
			}
		}
		#endregion 属性

		#region 事件

		/// <summary>
		/// 多选框选择改变时触发
		/// </summary>
		/// <param name="item"></param>
		public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		/// <summary>
		/// 当单选输入下拉框发生变化时触发
		/// </summary>
		/// <param name="item"></param>
		public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		/// <summary>
		/// 当单选下拉框发生变化时触发
		/// </summary>
		/// <param name="item"></param>
		public override void SingleSelectChangedCmd(AtomicOperationInfo item)
		{
			// Only two kinds of change have an effect. A new mouse event recomputes the visibility
			// of most fields, and a new search area toggles only the coordinates field; any other
			// Type is ignored. item.Item is dereferenced without a null check, so the caller must
			// pass an entry that has a selected option.
			if (Equals(LanguageKey.MouseEvent, item.Type))
			{
				// Entries whose Type has no case below, such as the MouseEvent selector itself,
				// keep their current IsShow.
				foreach (var info in Conventional)
				{
					// Each case compares option Id strings with ==, which is an ordinal comparison
					// of enum names. An Id that is not an enum name therefore never matches and
					// hides the field.
					switch (info.Type)
					{
						case LanguageKey.OffsetX:
							{
								// Offsets apply to the ten click events listed; choosing
								// MouseMove, MouseScroll or LeftClickDown, for example, hides
								// OffsetX.
								info.IsShow = (item.Item.Id == LanguageKey.LeftClick.ToString()
										|| item.Item.Id == LanguageKey.LeftDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.RightClick.ToString()
										|| item.Item.Id == LanguageKey.RightDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.MiddleClick.ToString()
										|| item.Item.Id == LanguageKey.MiddleDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.ForwardClick.ToString()
										|| item.Item.Id == LanguageKey.BackClick.ToString()
										|| item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString());
								break;
							}
						case LanguageKey.OffsetY:
							{
								// Uses the same event set as OffsetX, so the two offsets always
								// show and hide together.
								info.IsShow = (item.Item.Id == LanguageKey.LeftClick.ToString()
										|| item.Item.Id == LanguageKey.LeftDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.RightClick.ToString()
										|| item.Item.Id == LanguageKey.RightDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.MiddleClick.ToString()
										|| item.Item.Id == LanguageKey.MiddleDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.ForwardClick.ToString()
										|| item.Item.Id == LanguageKey.BackClick.ToString()
										|| item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString());
								break;
							}
						case LanguageKey.MoveDuration:
							{
								info.IsShow = (item.Item.Id == LanguageKey.LeftClick.ToString()
										|| item.Item.Id == LanguageKey.LeftDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.MouseScroll.ToString()
										|| item.Item.Id == LanguageKey.RightDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.MiddleClick.ToString()
										|| item.Item.Id == LanguageKey.MiddleDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.ForwardClick.ToString()
										|| item.Item.Id == LanguageKey.BackClick.ToString()
										|| item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString());
								break;
							}
						case LanguageKey.MouseScrollStep:
							{
								// Only MouseScroll uses a step value, and every other event hides
								// it.
								info.IsShow = item.Item.Id == LanguageKey.MouseScroll.ToString();
								break;
							}
						case LanguageKey.HoldKey:
							{
								// The hold key is offered only for the four left and right down/up
								// events. MiddleDown, MiddleUp, ForwardDown and ForwardUp hide it.
								info.IsShow = (item.Item.Id == LanguageKey.LeftClickDown.ToString()
										|| item.Item.Id == LanguageKey.LeftClickUp.ToString()
										|| item.Item.Id == LanguageKey.RightClickDown.ToString()
										|| item.Item.Id == LanguageKey.RightClickUp.ToString());
								break;
							}
						case LanguageKey.ModifierKey:
							{
								// Shows the modifier for MouseMove, MouseScroll and the click
								// events listed. All down/up events, RightClick, GetMousePosition
								// and GetPixelColor hide it.
								info.IsShow = (item.Item.Id == LanguageKey.MouseMove.ToString()
										|| item.Item.Id == LanguageKey.LeftClick.ToString()
										|| item.Item.Id == LanguageKey.LeftDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.MouseScroll.ToString()
										|| item.Item.Id == LanguageKey.RightDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.MiddleClick.ToString()
										|| item.Item.Id == LanguageKey.MiddleDoubleClick.ToString()
										|| item.Item.Id == LanguageKey.ForwardClick.ToString()
										|| item.Item.Id == LanguageKey.BackClick.ToString()
										|| item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString());
								break;
							}
						case LanguageKey.ImagePath:
							{
								// Shown only for FindImageClick. FindTextClick shows the FindText
								// field instead, so the two inputs never appear together.
								info.IsShow = item.Item.Id == LanguageKey.FindImageClick.ToString();
								break;
							}
						case LanguageKey.FindText:
							{
								// Mirror of the image-path rule: shown only for FindTextClick.
								info.IsShow = item.Item.Id == LanguageKey.FindTextClick.ToString();
								break;
							}
						case LanguageKey.SearchArea:
							{
								// Both find-and-click events need a search area. Every other event
								// hides it.
								info.IsShow = (item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString());
								break;
							}
						case LanguageKey.AreaCoordinates:
							{
								// Needs two conditions: a find event and a search area set to
								// CustomArea. First throws if Conventional has no SearchArea
								// entry; the constructor adds one. The ?. makes an unselected
								// search area (null Item) compare unequal, so the coordinates stay
								// hidden. Because the rule reads the search area's selected Item
								// rather than its IsShow, the order of entries in this loop does
								// not change the result.
								info.IsShow = (item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString())
									&& Conventional.First(x => Equals(LanguageKey.SearchArea, x.Type)).Item?.Id == LanguageKey.CustomArea.ToString();
								break;
							}
						case LanguageKey.ClickPosition:
							{
								// The anchor for the click inside a found match is shown only for
								// the two find events.
								info.IsShow = (item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString());
								break;
							}
						case LanguageKey.RetryCount:
							{
								// Retry settings apply only to the two find events; for example,
								// LeftClick hides both the count and the interval.
								info.IsShow = (item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString());
								break;
							}
						case LanguageKey.RetryInterval:
							{
								info.IsShow = (item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString());
								break;
							}
						case LanguageKey.ClickCount:
							{
								// Click count is shown for find events only. Plain click events
								// use separate double-click options instead.
								info.IsShow = (item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString());
								break;
							}
						case LanguageKey.RestoreMousePosition:
							{
								// Shown for the find events only, as a checkbox whose initial
								// value is true.
								info.IsShow = (item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString());
								break;
							}
					}
				}
				// The second pass applies the same selected event to the output entries. As a
				// trace, FindImageClick shows only FindResult, while GetPixelColor shows
				// OutputPosition, OutputX, OutputY and OutputColor and hides FindResult.
				foreach (var info in Output)
				{
					switch (info.Type)
					{
						case LanguageKey.FindResult:
							{
								// Find events report their result here. For all other events it is
								// hidden.
								info.IsShow = (item.Item.Id == LanguageKey.FindImageClick.ToString()
										|| item.Item.Id == LanguageKey.FindTextClick.ToString());
								break;
							}
						case LanguageKey.OutputPosition:
							{
								// The position outputs are shared by GetMousePosition and
								// GetPixelColor, so both events expose where the reading was
								// taken.
								info.IsShow = (item.Item.Id == LanguageKey.GetMousePosition.ToString() || item.Item.Id == LanguageKey.GetPixelColor.ToString());
								break;
							}
						case LanguageKey.OutputX:
							{
								info.IsShow = (item.Item.Id == LanguageKey.GetMousePosition.ToString() || item.Item.Id == LanguageKey.GetPixelColor.ToString());
								break;
							}
						case LanguageKey.OutputY:
							{
								info.IsShow = (item.Item.Id == LanguageKey.GetMousePosition.ToString() || item.Item.Id == LanguageKey.GetPixelColor.ToString());
								break;
							}
						case LanguageKey.OutputColor:
							{
								// Colour output is shown only for GetPixelColor. GetMousePosition
								// shows the position and coordinates but no colour.
								info.IsShow = (item.Item.Id == LanguageKey.GetPixelColor.ToString());
								break;
							}
					}
				}
			}
			else if (Equals(LanguageKey.SearchArea, item.Type))
			{
				// This branch checks only the search area choice. The combined check with the
				// mouse event happens in the AreaCoordinates case of the branch above.
				foreach (var conventional in Conventional)
				{
					if (conventional.Type == LanguageKey.AreaCoordinates)
					{
						// For example, choosing FullScreen, ActiveWindow or AroundMouse hides the
						// coordinates, and choosing CustomArea shows them.
						conventional.IsShow = item.Item.Id == LanguageKey.CustomArea.ToString();
					}
				}
			}
		}

		/// <summary>
		/// 当多选框发生变化时触发
		/// </summary>
		/// <param name="item"></param>
		public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		/// <summary>
		/// 当图片类型单选框被点击时触发
		/// </summary>
		/// <param name="item"></param>
		public override void ButtonCmd(AtomicOperationItemInfo item)
		{
		}

		/// <summary>
		/// 更新UI
		/// </summary>
		public override void UpdateUI()
		{
		}

		#endregion 事件

		#region 方法

		/// <summary>
		/// Builds the conventional, output and other groups up front, so bindings have collections
		/// from the start. Advanced and Delay are left unset.
		/// </summary>
		public MouseInputAtomicOperation()
		{
			// Holds the mouse event selector followed by every field that SingleSelectChangedCmd
			// can show or hide. The order here is the order those rules visit the entries.
			_conventional = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo
				{
					// The selector offers 22 events, and IsCanUseVariable false keeps it from
					// being driven by a variable. Its option Ids are the same enum names matched
					// as strings in SingleSelectChangedCmd, so both sides stay consistent if an
					// enum member is renamed.
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.MouseEvent,
					Title = LanguageUtil.GetValue(LanguageKey.MouseEvent),
					Tip = LanguageUtil.GetValue(LanguageKey.MousePositionTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// No option is marked selected in this initializer. Visibility is
							// applied when SingleSelectChangedCmd receives a MouseEvent change.
							Id = LanguageKey.MouseMove.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.MouseMove)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.LeftClick.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.LeftClick)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.LeftDoubleClick.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.LeftDoubleClick)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.MouseScroll.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.MouseScroll)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.LeftClickDown.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.LeftClickDown)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.LeftClickUp.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.LeftClickUp)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.RightClickDown.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.RightClickDown)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.RightClickUp.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.RightClickUp)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.RightClick.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.RightClick)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.MiddleDown.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.MiddleDown)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.MiddleUp.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.MiddleUp)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.ForwardDown.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.ForwardDown)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.ForwardUp.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.ForwardUp)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.RightDoubleClick.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.RightDoubleClick)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.MiddleClick.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.MiddleClick)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.MiddleDoubleClick.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.MiddleDoubleClick)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.ForwardClick.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.ForwardClick)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.BackClick.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.BackClick)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.FindImageClick.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.FindImageClick)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.FindTextClick.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.FindTextClick)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.GetMousePosition.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.GetMousePosition)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.GetPixelColor.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.GetPixelColor)
						}
					},
					IsCanUseVariable = false
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.ImagePath,
					Title = LanguageUtil.GetValue(LanguageKey.ImagePath),
					Tip = LanguageUtil.GetValue(LanguageKey.ImagePathTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Like the other CanSingleInputSelect fields, the image path can come
							// from a typed value (Customize) or from a variable.
							Id = LanguageKey.Customize.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Customize)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					}
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.FindText,
					Title = LanguageUtil.GetValue(LanguageKey.FindText),
					Tip = LanguageUtil.GetValue(LanguageKey.FindTextTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
						{
							new AtomicOperationItemInfo
							{
								// FindText expects a String variable, while the retry, click-count
								// and offset fields below expect Number.
								Id = LanguageKey.Customize.ToString(),
								Label = LanguageUtil.GetValue(LanguageKey.Customize)
							},
							new AtomicOperationItemInfo
							{
								Id = LanguageKey.Variable.ToString(),
								Label = LanguageUtil.GetValue(LanguageKey.Variable)
							}
						},
					DefaultVariableType = VariableValueType.String
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.SearchArea,
					Title = LanguageUtil.GetValue(LanguageKey.SearchArea),
					Tip = LanguageUtil.GetValue(LanguageKey.SearchAreaTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Among these four areas, only CustomArea reveals the AreaCoordinates
							// field.
							Id = LanguageKey.FullScreen.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.FullScreen)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.ActiveWindow.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.ActiveWindow)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.CustomArea.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.CustomArea)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.AroundMouse.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.AroundMouse)
						}
					},
					IsCanUseVariable = false
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.AreaCoordinates,
					Title = LanguageUtil.GetValue(LanguageKey.AreaCoordinates),
					Tip = LanguageUtil.GetValue(LanguageKey.AreaCoordinatesTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Coordinates get neither InputValue nor DefaultVariableType in this
							// initializer.
							Id = LanguageKey.Customize.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Customize)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					}
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ClickPosition,
					Title = LanguageUtil.GetValue(LanguageKey.ClickPosition),
					Tip = LanguageUtil.GetValue(LanguageKey.ClickPositionTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Five anchors for the click point. Because IsCanUseVariable is false,
							// the choice cannot come from a variable.
							Id = LanguageKey.Center.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Center)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.TopLeft.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.TopLeft)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.TopRight.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.TopRight)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.BottomLeft.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.BottomLeft)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.BottomRight.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.BottomRight)
						}
					},
					IsCanUseVariable = false
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.RetryCount,
					Title = LanguageUtil.GetValue(LanguageKey.RetryCount),
					Tip = LanguageUtil.GetValue(LanguageKey.RetryCountTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// The default is kept as the string "1", like every InputValue here,
							// rather than as a number.
							Id = LanguageKey.Customize.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Customize)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					},
					InputValue = "1",
					DefaultVariableType = VariableValueType.Number
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.RetryInterval,
					Title = LanguageUtil.GetValue(LanguageKey.RetryInterval),
					Tip = LanguageUtil.GetValue(LanguageKey.RetryIntervalTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// The retry interval also starts at "1". Its unit is not stated in
							// this class.
							Id = LanguageKey.Customize.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Customize)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					},
					InputValue = "1",
					DefaultVariableType = VariableValueType.Number
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.ClickCount,
					Title = LanguageUtil.GetValue(LanguageKey.ClickCount),
					Tip = LanguageUtil.GetValue(LanguageKey.ClickCountTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Defaults to one click, stored as the string "1" with a Number
							// variable type.
							Id = LanguageKey.Customize.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Customize)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					},
					InputValue = "1",
					DefaultVariableType = VariableValueType.Number
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.OffsetX,
					Title = LanguageUtil.GetValue(LanguageKey.OffsetX),
					Tip = LanguageUtil.GetValue(LanguageKey.OffsetXTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Both offsets start at "0" and accept a Number variable in place of a
							// typed value.
							Id = LanguageKey.Customize.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Customize)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					},
					InputValue = "0",
					DefaultVariableType = VariableValueType.Number
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.OffsetY,
					Title = LanguageUtil.GetValue(LanguageKey.OffsetY),
					Tip = LanguageUtil.GetValue(LanguageKey.OffsetYTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Customize.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Customize)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					},
					InputValue = "0",
					DefaultVariableType = VariableValueType.Number
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.MouseScrollStep,
					Title = LanguageUtil.GetValue(LanguageKey.MouseScrollStep),
					Tip = LanguageUtil.GetValue(LanguageKey.MouseScrollStepTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Unlike the other numeric fields, the scroll step has no InputValue
							// or DefaultVariableType set.
							Id = LanguageKey.Customize.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Customize)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					}
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.HoldKey,
					Title = LanguageUtil.GetValue(LanguageKey.HoldKey),
					Tip = LanguageUtil.GetValue(LanguageKey.ModifierKeyTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// HoldKey uses the Ids NoKey, HoldCtrl, HoldAlt, HoldShift and
							// HoldWin, which differ from ModifierKey's None, Ctrl, Alt, Shift and
							// Win. Code that reads either field must match its own set.
							Id = LanguageKey.NoKey.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.NoKey)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.HoldCtrl.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.HoldCtrl)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.HoldAlt.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.HoldAlt)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.HoldShift.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.HoldShift)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.HoldWin.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.HoldWin)
						}
					},
					IsCanUseVariable = false
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ModifierKey,
					Title = LanguageUtil.GetValue(LanguageKey.ModifierKey),
					Tip = LanguageUtil.GetValue(LanguageKey.ModifierKeyTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// The modifier list for move, scroll and click events. It is a fixed
							// choice, because IsCanUseVariable is false.
							Id = LanguageKey.None.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.None)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Ctrl.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Ctrl)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Alt.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Alt)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Shift.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Shift)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Win.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Win)
						}
					},
					IsCanUseVariable = false
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CheckBox,
					Type = LanguageKey.RestoreMousePosition,
					Title = LanguageUtil.GetValue(LanguageKey.RestoreMousePosition),
					Tip = LanguageUtil.GetValue(LanguageKey.RestoreMousePositionTip),
					IsChecked = true
				}
			};
			// Each output chooses between NotSave and saving into a variable. DefaultVariableType
			// gives the expected type: Boolean for the find result, Number for X and Y, and none
			// set for the position and the colour.
			_output = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo
				{
					// The find result is a SingleSelect between not saving and storing into a
					// Boolean variable.
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.FindResult,
					Title = LanguageUtil.GetValue(LanguageKey.FindResult),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.NotSave.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.NotSave)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					},
					DefaultVariableType = VariableValueType.Boolean
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.OutputPosition,
					Title = LanguageUtil.GetValue(LanguageKey.OutputPosition),
					Tip = LanguageUtil.GetValue(LanguageKey.OutputPositionTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Combined position output, offered alongside the separate X and Y
							// outputs below.
							Id = LanguageKey.NotSave.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.NotSave)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					}
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.OutputX,
					Title = LanguageUtil.GetValue(LanguageKey.OutputX),
					Tip = LanguageUtil.GetValue(LanguageKey.OutputXTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.NotSave.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.NotSave)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					},
					DefaultVariableType = VariableValueType.Number
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.OutputY,
					Title = LanguageUtil.GetValue(LanguageKey.OutputY),
					Tip = LanguageUtil.GetValue(LanguageKey.OutputYTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.NotSave.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.NotSave)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					},
					DefaultVariableType = VariableValueType.Number
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.OutputColor,
					Title = LanguageUtil.GetValue(LanguageKey.OutputColor),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.NotSave.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.NotSave)
						},
						new AtomicOperationItemInfo
						{
							Id = LanguageKey.Variable.ToString(),
							Label = LanguageUtil.GetValue(LanguageKey.Variable)
						}
					}
				}
			};
			// The Other group contains only a free-text note and is not touched by any visibility
			// rule.
			_other = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo
				{
					// A plain SingleInput with no options, tip or default value.
					TemplateType = AtomicOperationType.SingleInput,
					Type = LanguageKey.AtomicOperationNote,
					Title = LanguageUtil.GetValue(LanguageKey.AtomicOperationNote)
				}
			};
			// Delay display is enabled for new instances, while IsDelay, Delay and DelayIsError
			// keep their field defaults of false, null and false.
			_isShowDelay = true;
		}

		#endregion 方法
	}
}
