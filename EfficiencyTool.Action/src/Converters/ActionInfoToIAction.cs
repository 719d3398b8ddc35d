/*
 * Turns stored step definitions into a runnable tree of step objects and registers the run's
 * variables globally. A static registry maps each ActionType to a factory, built by reflection
 * over the assembly of ActionBase. GetMainProgramAction loads a stored record by id (or takes
 * lists directly), copies them through JSON, builds the tree with GetAtionSteps, gives it a fresh
 * run id, and registers merged variables and per-name aliases under that id before returning the
 * root. That registration must precede Excute, since blocks look up their run's globals by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Action.Actions;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Interfaces;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Action.Converters
{
    public class ActionInfoToIAction
    {
        #region 属性

        /// <summary>
        /// Each stored factory makes a new instance per call, so built steps are separate objects.
        /// </summary>
        private static Dictionary<ActionType, Func<ActionBase>> ActionDic { get; set; } =
            new Dictionary<ActionType, Func<ActionBase>>();

        #endregion

        #region 构造方法

        /// <summary>
        /// Runs once before the class is first used, so the registry is complete before any
        /// GetAction call.
        /// </summary>
        static ActionInfoToIAction()
        {
            Type[] types;
            try
            {
                types = typeof(ActionBase).Assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                // Where WPF is missing (Mono), the views fail to load; the steps still do.
                types = e.Types.Where(x => x != null).ToArray();
            }
            // ActionBase itself is left out because IsParent is false for identical types; classes
            // deriving from it at any depth are kept.
            var actionTypes =
                types.Where(o => o.IsClass && IsParent(o, typeof(ActionBase)))
                    .ToList();
            foreach (var item in actionTypes)
            {
                // Each type is instantiated once only to read its ActionType.
                var i = CreateInstance(item) as IAction;
                // When two classes report the same ActionType, the first one in the type list
                // wins.
                if (!ActionDic.ContainsKey(i.ActionType))
                {
                    ActionDic.Add(i.ActionType, () => CreateInstance(item) as ActionBase);
                }
            }
        }

        /// <summary>
        /// 获取主程序原子操作
        /// </summary>
        /// <param name="actionId">操作ID</param>
        /// <param name="cmd">启动命令</param>
        /// <returns></returns>
        public static MainProgramAction GetMainProgramAction(string actionId,string cmd)
        {
            var actionInfoSqliteHelper = new ActionInfoSqliteHelper();
            var actionInfo = actionInfoSqliteHelper.GetActionById(actionId);
            // The test matches the exact text "action_type": "OCR" with one space after the colon,
            // so it depends on the stored JSON's formatting; on a 32-bit OS such a record throws
            // with a localized message, or an empty one if none is found.
            if (!Environment.Is64BitOperatingSystem && actionInfo.Json.Contains("\"action_type\": \"OCR\""))
            {
                throw new Exception(LanguageUtil.GetValue(LanguageKey.OCREnvironmentIllegal) ?? "");
            }


            if (actionInfo.Json.Contains("\"action_type\": \"OCR\""))
            {
                // An OCR record is not run as stored: its whole step list is replaced by the
                // single download step from GetOCR.
                actionInfo.Json = GetOCR();
            }
            var actions = JsonUtil.JsonToObject<List<ActionList>>(actionInfo.Json);
            var variables = new List<VariableInfoBase>();
            if (!string.IsNullOrEmpty(actionInfo.Variables))
            {
                variables = JsonUtil.JsonToObject<List<VariableInfoBase>>(actionInfo.Variables);
            }

            if (!string.IsNullOrEmpty(cmd))
            {
                // A startup command becomes a string global named actionMenu; with no stored
                // variables the list starts empty so this still works.
                variables.Add(new VariableInfoBase()
                {
                    ValueType = VariableValueType.String,
                    Name = "actionMenu",
                    Value = cmd
                });
            }
            return GetMainProgramAction(actionId,actions,variables);


        }

        /// <summary>
        /// 获取主程序原子操作
        /// </summary>
        /// <param name="actionId">操作ID</param>
        /// <param name="actions">操作步骤</param>
        /// <param name="variables">全局变量</param>
        /// <returns></returns>
        public static MainProgramAction GetMainProgramAction(string actionId, List<ActionList> actions,List<VariableInfoBase>variables)
        {
            // The JSON round trip yields fresh copies, so seeding values below leaves the caller's
            // lists untouched, and it strips U+202A (left-to-right embedding) characters.
            actions =
                JsonUtil.JsonToObject<List<ActionList>>(JsonUtil.ObjectToJson(actions)
                    .Replace("\u202A", ""));
            variables =
                JsonUtil.JsonToObject<List<VariableInfoBase>>(JsonUtil.ObjectToJson(variables)
                    .Replace("\u202A", ""));
            var main = new MainProgramAction
            {
                AtionSteps = GetAtionSteps(actions, variables)
            };
            var actionInfo = new ExcuteActionBaseInfo();
            var vars = new List<VariableInfo>();
            // A new guid per call gives repeated runs of one stored record separate entries.
            var actionGuid = Guid.NewGuid().ToString();
            // The run's global list starts with the steps' own variable objects, so the write-back
            // in blocks updates those objects directly.
            main.GetVariables(ref vars);
            main.SetId(actionGuid);
            // A global is added only when no step variable already has its name.
            foreach (var item in variables)
            {
                //没被动态变量的才能再次加入
                if (vars.FirstOrDefault(x => x.Name == item.Name) == null)
                {
                    vars.Add(new VariableInfo()
                    {
                        ValueType = item.ValueType,
                        Name = item.Name,
                        Value = item.Value,
                        Remark = item.Remark,
                        IsUsedAsState = item.IsUsedAsState
                    });
                }
            }

            actionInfo.Variables = vars;
            GlobalVariable.ActionGlobalVariables.TryAdd(actionGuid, actionInfo);
            GlobalVariable.ActionIds.TryAdd(actionGuid, actionId);
            var names = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();
            // Each name gets an alias with the current millisecond timestamp appended, e.g. count
            // with timestamp 123 becomes count123; a repeated name keeps its first alias and
            // unnamed entries get none.
            var timeStamp = (long)DateTime.Now.ToTimestamp(TimestampEnum.MilliSecond);
            foreach (var item in vars)
            {
                if (!string.IsNullOrEmpty(item.Name))
                {
                    if (!names.ContainsKey(item.Name))
                    {
                        names.TryAdd(item.Name, $"{item.Name}{timeStamp}");
                    }
                }
            }

            GlobalVariable.DynamicExpressoVariables.TryAdd(actionGuid, names);
            return main;
        }

        #endregion

        #region 方法
        /// <summary>
        /// OCR下载
        /// </summary>
        /// <returns></returns>
        public static string GetOCR()
        {
            // One OCRDown step whose SystemPath input is bound to a variable named path,
            // serialized so it can stand in for the stored JSON.
            return JsonUtil.ObjectToJson(new List<ActionList>()
            {
                new ActionList()
                {
                    ActionType = ActionType.OCRDown,
                    InputVariables = new List<VariableInfo>()
                    {
                        new VariableInfo()
                        {
                            Type = LanguageKey.SystemPath,
                            ValueType = VariableValueType.String,
                            Name = "path"
                        }
                    }
                }
            });
        }

        public static void BatchConvert(List<ActionList> actions, List<VariableInfoBase> variables)
        {
        }

        /// <summary>
        /// 获取步骤
        /// </summary>
        public static List<IAction> GetAtionSteps(List<ActionList>actions,List<VariableInfoBase>variables)
        {
            // Builds one step per entry in order, recursing into container steps' child lists, so
            // the result mirrors the stored nesting.
            var actionsRtn = new List<IAction>();
            foreach (var item in actions)
            {
                var i = GetAction(item.ActionType);
                if (i is IAtionStep step)
                {
                    step.AtionSteps = ActionInfoToIAction.GetAtionSteps(item.AtionSteps,variables);
                    var action = (IAction)step;
                    action.VariableType = item.VariableType;
               
                    // Each input and output whose name matches a global starts with that global's
                    // value (the first match if names repeat); unmatched ones keep their stored
                    // value.
                    foreach (var variable in item.InputVariables)
                    {
                        var need = variables.FirstOrDefault(x => x.Name == variable.Name);
                        if (need != null)
                        {
                            variable.Value = need.Value;
                        }
                    }
                    foreach (var variable in item.OutputVariables)
                    {
                        var need = variables.FirstOrDefault(x => x.Name == variable.Name);
                        if (need != null)
                        {
                            variable.Value = need.Value;
                        }
                    }
                    // The seeded lists are attached as they are, so the step works on those same
                    // variable objects.
                    action.InputVariables = item.InputVariables;
                    action.OutputVariables = item.OutputVariables;
                    actionsRtn.Add(action);
                }
                else
                {

                    // Same seeding as for container steps, without the child recursion.
                    foreach (var variable in item.InputVariables)
                    {
                        var need = variables.FirstOrDefault(x => x.Name == variable.Name);
                        if (need != null)
                        {
                            variable.Value = need.Value;
                        }
                    }
                    foreach (var variable in item.OutputVariables)
                    {
                        var need = variables.FirstOrDefault(x => x.Name == variable.Name);
                        if (need != null)
                        {
                            variable.Value = need.Value;
                        }
                    }
                    i.VariableType = item.VariableType;
                    i.InputVariables = item.InputVariables;
                    i.OutputVariables = item.OutputVariables;
            
                    actionsRtn.Add(i);
                }
            }
            return actionsRtn;
        }

        /// <summary>
        /// 获取操作类
        /// </summary>
        /// <param name="actionType"></param>
        /// <returns></returns>
        private static IAction GetAction(ActionType? actionType)
        {
            // A null type throws before the registry is consulted.
            if (!actionType.HasValue)
            {
                throw new Exception("系统内部异常，原子操作类型不能为空");
            }
            if (!ActionDic.ContainsKey(actionType.Value))
            {
                Console.WriteLine();
            }
            return ActionDic[actionType.Value]();
        }



        public static object CreateInstance(Type type)
        {
            // Uses the public parameterless constructor; Activator throws for a type without one.
            return Activator.CreateInstance(type);
        }


        /// <summary>
        /// True when sub derives from parent at any depth, or, for an interface parent, implements
        /// it (GetInterfaces includes inherited interfaces). A type is not its own parent, e.g.
        /// IsParent(ActionBase, ActionBase) is false, and any exception gives false.
        /// </summary>
        protected static bool IsParent(Type sub, Type parent)
        {
            try
            {
                // 不考虑null，同样类型，子类为null的情况   
                if (sub == null || parent == null || sub == parent || sub.BaseType == null)
                {
                    return false;
                }
                if (parent.IsInterface)
                {
                    // 接口    
                    foreach (var ifc in sub.GetInterfaces())
                        if (ifc == parent)
                            return true;
                }
                else
                {
                    // 父类  
                    do
                    {
                        // Walks up the base chain; for AssignmentAction the first check already
                        // finds ActionBase.
                        if (sub.BaseType == parent)
                            return true;
                        sub = sub.BaseType;
                    } while (sub != null);
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }

}
