using EfficiencyTool.ActionEditor.Factorys;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Utils;
using GongSolutions.Wpf.DragDrop;
using Stylet;
using System;
using System.Collections.Generic;
using System.Linq;
using EditorGlobalVariable = EfficiencyTool.ActionEditor.Models.Variables.GlobalVariable;

namespace EfficiencyTool.ActionEditor.ViewModels.Windows
{
    /// <summary>
    /// 组合动作编辑器: edits the step tree and the variable pool of one stored action, and writes
    /// them back to its ActionInfo row as JSON.
    /// </summary>
    public class CombinationActionEditorViewModel : ViewModelBase, IHandle<Dictionary<string, object>>
    {
        /// <summary>
        /// Opens the action stored under id; a row without steps starts an empty tree.
        /// </summary>
        public CombinationActionEditorViewModel(string id)
        {
            CombinationActionEditor = new CombinationActionEditorModel
            {
                Id = id,
                EventAggregatorToken = Guid.NewGuid().ToString(),
                Actions = new BindableCollection<CombinationActionAtomicOperationInfo>(),
                Variables = new BindableCollection<VariablePoolInfo>(),
                VariableList = new List<VariablePoolInfo>()
            };
            Load();
            EditorGlobalVariable.VariablePools[CombinationActionEditor.EventAggregatorToken] = CombinationActionEditor.VariableList;
            EventAggregator.Subscribe(this, CombinationActionEditor.EventAggregatorToken);
            EventAggregatorToken.CombinationActionEditorViewModelTokens.Add(CombinationActionEditor.EventAggregatorToken);
            DisplayName = CombinationActionEditor.Name;
        }

        /// <summary>
        /// 编辑器数据
        /// </summary>
        public CombinationActionEditorModel CombinationActionEditor { get; }

        /// <summary>
        /// Reads the row: title, icon, tip, the steps (Json) and the variable pool (Variables).
        /// </summary>
        private void Load()
        {
            var info = new ActionInfoSqliteHelper().GetActionById(CombinationActionEditor.Id);
            if (info == null)
            {
                return;
            }
            CombinationActionEditor.Name = info.Title;
            CombinationActionEditor.Icon = info.Icon;
            CombinationActionEditor.Tip = info.Tip;
            if (!string.IsNullOrEmpty(info.Variables))
            {
                foreach (var variable in JsonUtil.JsonToObject<List<VariableInfoBase>>(info.Variables))
                {
                    AddVariable(new VariablePoolInfo
                    {
                        ValueType = variable.ValueType,
                        Name = variable.Name,
                        Value = variable.Value,
                        Remark = variable.Remark,
                        IsUsedAsState = variable.IsUsedAsState
                    });
                }
            }
            if (!string.IsNullOrEmpty(info.Json))
            {
                foreach (var action in JsonUtil.JsonToObject<List<ActionList>>(info.Json))
                {
                    CombinationActionEditor.Actions.Add(ToItem(action, null));
                }
            }
        }

        private CombinationActionAtomicOperationInfo ToItem(ActionList data, CombinationActionAtomicOperationInfo parent)
        {
            var item = NewItem(data.ActionType ?? default(ActionType), parent);
            item.Data = data;
            foreach (var child in data.AtionSteps ?? new List<ActionList>())
            {
                item.Actions.Add(ToItem(child, item));
            }
            data.AtionSteps = new List<ActionList>();
            return item;
        }

        private CombinationActionAtomicOperationInfo NewItem(ActionType actionType, CombinationActionAtomicOperationInfo parent)
        {
            var item = new CombinationActionAtomicOperationInfo
            {
                ActionType = actionType,
                EventAggregatorToken = CombinationActionEditor.EventAggregatorToken,
                IsStep = true
            };
            if (Enum.TryParse(actionType.ToString(), out LanguageKey title))
            {
                item.Title = title;
            }
            if (parent != null)
            {
                item.ParentIds.AddRange(parent.ParentIds);
                item.ParentIds.Add(parent.Id);
            }
            return item;
        }

        /// <summary>
        /// 添加步骤: opens the step dialog for a new step of the given type. On save the step is
        /// appended to parent's children (or to the top level); variableType names the branch of
        /// an If/IfElse parent it runs in (conditionOk for the branch taken when the condition
        /// holds).
        /// </summary>
        public void AddCmd(ActionType actionType, CombinationActionAtomicOperationInfo parent = null, LanguageKey variableType = LanguageKey.NUMBER022_RuntimeInput)
        {
            ShowWindow(CreateAtomicOperationViewModel(actionType, parent, variableType));
        }

        /// <summary>
        /// 编辑步骤: opens the step dialog filled from the step's saved data.
        /// </summary>
        public void EditCmd(CombinationActionAtomicOperationInfo item)
        {
            ShowWindow(EditAtomicOperationViewModel(item));
        }

        /// <summary>
        /// The dialog for a new step; its CallBack puts the saved step into the tree.
        /// </summary>
        public AtomicOperationViewModel CreateAtomicOperationViewModel(ActionType actionType, CombinationActionAtomicOperationInfo parent = null, LanguageKey variableType = LanguageKey.NUMBER022_RuntimeInput)
        {
            var viewModel = new AtomicOperationViewModel(actionType, CombinationActionEditor.VariableList, CombinationActionEditor.EventAggregatorToken)
            {
                VariableType = variableType
            };
            viewModel.CallBack = () =>
            {
                var item = NewItem(actionType, parent);
                item.Data = viewModel.Data;
                (parent?.Actions ?? CombinationActionEditor.Actions).Add(item);
            };
            return viewModel;
        }

        /// <summary>
        /// The dialog for an existing step; its CallBack replaces the step's data, keeping its
        /// branch and children.
        /// </summary>
        public AtomicOperationViewModel EditAtomicOperationViewModel(CombinationActionAtomicOperationInfo item)
        {
            var viewModel = new AtomicOperationViewModel(item.ActionType, CombinationActionEditor.VariableList, CombinationActionEditor.EventAggregatorToken, item.Data)
            {
                VariableType = item.Data?.VariableType ?? LanguageKey.NUMBER022_RuntimeInput
            };
            viewModel.CallBack = () => item.Data = viewModel.Data;
            return viewModel;
        }

        /// <summary>
        /// 删除步骤 and its children.
        /// </summary>
        public void DeleteCmd(CombinationActionAtomicOperationInfo item)
        {
            var list = FindParentList(CombinationActionEditor.Actions, item);
            list?.Remove(item);
        }

        private BindableCollection<CombinationActionAtomicOperationInfo> FindParentList(BindableCollection<CombinationActionAtomicOperationInfo> list, CombinationActionAtomicOperationInfo item)
        {
            if (list.Contains(item))
            {
                return list;
            }
            return list.Select(x => FindParentList(x.Actions, item)).FirstOrDefault(x => x != null);
        }

        /// <summary>
        /// A step can be dropped on any other step of the tree but those inside it.
        /// </summary>
        private static bool CanDrop(IDropInfo dropInfo, out CombinationActionAtomicOperationInfo source, out CombinationActionAtomicOperationInfo target)
        {
            source = dropInfo.Data as CombinationActionAtomicOperationInfo;
            target = dropInfo.TargetItem as CombinationActionAtomicOperationInfo;
            return source != null && target != null && source != target && !target.ParentIds.Contains(source.Id);
        }

        /// <summary>
        /// 拖动经过: a step that can be dropped there is shown as moved.
        /// </summary>
        private static void DragOver(IDropInfo dropInfo)
        {
            if (CanDrop(dropInfo, out _, out _))
            {
                dropInfo.DropTargetAdorner = DropTargetAdorners.Highlight;
                dropInfo.Effects = System.Windows.DragDropEffects.Move;
            }
        }

        /// <summary>
        /// 拖放: a step dropped on a step that holds steps goes last among its children (in the
        /// branch taken when the condition of an If or IfElse holds); one dropped on another step
        /// takes that step's place and branch.
        /// </summary>
        private void Drop(IDropInfo dropInfo)
        {
            if (!CanDrop(dropInfo, out var source, out var target))
            {
                return;
            }
            var list = target.IsContainer ? target.Actions : FindParentList(CombinationActionEditor.Actions, target);
            var index = target.IsContainer ? list.Count : list.IndexOf(target);
            FindParentList(CombinationActionEditor.Actions, source).Remove(source);
            source.Data.VariableType = !target.IsContainer ? target.Data.VariableType
                : target.ActionType == ActionType.If || target.ActionType == ActionType.IfElse ? LanguageKey.conditionOk : LanguageKey.NUMBER022_RuntimeInput;
            list.Insert(Math.Min(index, list.Count), source);
            SetParentIds(source, target.IsContainer ? target.ParentIds.Concat(new[] { target.Id }) : target.ParentIds);
        }

        private static void SetParentIds(CombinationActionAtomicOperationInfo item, IEnumerable<string> parentIds)
        {
            item.ParentIds = parentIds.ToList();
            foreach (var child in item.Actions)
            {
                SetParentIds(child, item.ParentIds.Concat(new[] { item.Id }));
            }
        }

        /// <summary>
        /// The tree as the engine reads it: each step's saved data, containers holding their
        /// children in AtionSteps.
        /// </summary>
        public List<ActionList> GetActionLists()
        {
            return GetActionLists(CombinationActionEditor.Actions);
        }

        private static List<ActionList> GetActionLists(IEnumerable<CombinationActionAtomicOperationInfo> items)
        {
            return items.Where(x => x.Data != null).Select(x => new ActionList
            {
                ActionType = x.ActionType,
                VariableType = x.Data.VariableType,
                InputVariables = x.Data.InputVariables,
                OutputVariables = x.Data.OutputVariables,
                AtionSteps = GetActionLists(x.Actions)
            }).ToList();
        }

        /// <summary>
        /// 保存: writes the steps, the variable pool, title, icon and tip into the action's row
        /// (a new row when none is stored under the id) and tells the panel to reload it.
        /// </summary>
        public void SaveCmd()
        {
            var helper = new ActionInfoSqliteHelper();
            var info = helper.GetActionById(CombinationActionEditor.Id);
            var isNew = info == null;
            if (isNew)
            {
                info = new ActionInfo { Id = CombinationActionEditor.Id, Category = ActionCategory.Contextual };
            }
            info.Title = CombinationActionEditor.Name;
            info.Icon = CombinationActionEditor.Icon;
            info.Tip = CombinationActionEditor.Tip;
            info.Json = JsonUtil.ObjectToJson(GetActionLists());
            info.Variables = JsonUtil.ObjectToJson(CombinationActionEditor.VariableList.Select(x => new VariableInfoBase
            {
                ValueType = x.ValueType,
                Name = x.Name,
                Value = x.Value,
                Remark = x.Remark,
                IsUsedAsState = x.IsUsedAsState
            }).ToList());
            if (isNew)
            {
                helper.Insert(info);
            }
            else
            {
                helper.Update(info);
            }
            EventAggregator.Publish(new Dictionary<string, object> { { "UpdateAction", info.Id } }, EventAggregatorToken.MainWindowViewModelToken);
        }

        /// <summary>
        /// 添加变量: the add-variable dialog; the variable it names joins the pool.
        /// </summary>
        public void AddVariableCmd()
        {
            var model = new AddVariableViewModel(CombinationActionEditor.VariableList.Select(x => x.Name).ToList(), null, null, null, VariableValueType.Text);
            if (ShowDialog(model) == true)
            {
                AddVariable(Fill(new VariablePoolInfo(), model));
            }
        }

        /// <summary>
        /// 编辑变量: the add-variable dialog filled from the variable, which takes what is saved there.
        /// </summary>
        public void EditVariableCmd(VariablePoolInfo variable)
        {
            var model = new AddVariableViewModel(CombinationActionEditor.VariableList.Select(x => x.Name).ToList(), variable, null, variable.Name, variable.ValueType);
            if (ShowDialog(model) == true)
            {
                Fill(variable, model);
            }
        }

        /// <summary>
        /// 删除变量
        /// </summary>
        public void DeleteVariableCmd(VariablePoolInfo variable)
        {
            CombinationActionEditor.VariableList.Remove(variable);
            CombinationActionEditor.Variables.Remove(variable);
        }

        private static VariablePoolInfo Fill(VariablePoolInfo variable, AddVariableViewModel model)
        {
            variable.Name = model.Name;
            variable.ValueType = model.AddVariable.ValueType;
            variable.Value = model.AddVariable.Value;
            variable.Remark = model.AddVariable.Remark;
            variable.IsUsedAsState = model.AddVariable.IsUsedAsState;
            return variable;
        }

        private void AddVariable(VariablePoolInfo variable)
        {
            if (!CombinationActionEditor.VariableList.Contains(variable))
            {
                CombinationActionEditor.VariableList.Add(variable);
            }
            if (!CombinationActionEditor.Variables.Contains(variable))
            {
                CombinationActionEditor.Variables.Add(variable);
            }
        }

        /// <summary>
        /// Messages from the step dialogs and the tree's rows on this editor's token.
        /// </summary>
        public void Handle(Dictionary<string, object> message)
        {
            foreach (var item in message)
            {
                switch (item.Key)
                {
                    case "IsShowAtomicOperationView":
                        CombinationActionEditor.IsShowAtomicOperationView = (bool)item.Value;
                        break;
                    case "AddVariable":
                        AddVariable((VariablePoolInfo)item.Value);
                        break;
                    case "DragOver":
                        DragOver((IDropInfo)item.Value);
                        break;
                    case "Drop":
                        Drop((IDropInfo)item.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// 窗口已关闭命令
        /// </summary>
        public override void ClosedCmd()
        {
            base.ClosedCmd();
            EventAggregator.Unsubscribe(this, CombinationActionEditor.EventAggregatorToken);
            EventAggregatorToken.CombinationActionEditorViewModelTokens.Remove(CombinationActionEditor.EventAggregatorToken);
            EditorGlobalVariable.VariablePools.TryRemove(CombinationActionEditor.EventAggregatorToken, out _);
        }
    }
}
