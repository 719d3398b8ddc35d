using System;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Action.Actions;
using EfficiencyTool.Action.Converters;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Tests.Action
{
    /// <summary>
    /// Stores steps as an action row, as the app does, and runs it from the database.
    /// </summary>
    public static class ActionRunner
    {
        /// <summary>
        /// Root is read first so TestEnvironment's setup runs before any database helper is used.
        /// The table then exists before the first Run inserts into it.
        /// </summary>
        static ActionRunner()
        {
            _ = TestEnvironment.Root;
            new ActionInfoSqliteHelper().CreateTable();
        }

        /// <summary>
        /// Outputs are told apart from inputs by OutputMark, and Remark is then set to null on the
        /// passed object itself. An Out(...) value therefore counts as an output only in the first
        /// Step it is given to; a second Step reads it as an input.
        /// </summary>
        public static ActionList Step(ActionType type, params VariableInfo[] variables)
        {
            return new ActionList
            {
                ActionType = type,
                InputVariables = variables.Where(x => !IsOutput(x)).ToList(),
                OutputVariables = variables.Where(IsOutput).Select(x => { x.Remark = null; return x; }).ToList()
            };
        }

        /// <summary>
        /// The children are copied into AtionSteps in the order given. The step's own variables are
        /// split the same way as in Step.
        /// </summary>
        public static ActionList Group(ActionType type, IEnumerable<ActionList> children, params VariableInfo[] variables)
        {
            var step = Step(type, variables);
            step.AtionSteps = children.ToList();
            return step;
        }

        /// <summary>
        /// Sets VariableType to the given key and returns the same step, so it chains after Step or
        /// Group.
        /// </summary>
        public static ActionList Branch(this ActionList step, LanguageKey branch)
        {
            step.VariableType = branch;
            return step;
        }

        /// <summary>
        /// An input with a literal value, or with a reference to a run variable by name.
        /// </summary>
        public static VariableInfo In(LanguageKey type, object value, VariableValueType valueType = VariableValueType.String, string name = null)
        {
            return new VariableInfo { Type = type, Value = value, ValueType = valueType, Name = name };
        }

        public static VariableInfo Out(LanguageKey type, string name = null, VariableValueType valueType = VariableValueType.String)
        {
            return new VariableInfo { Type = type, Name = name, ValueType = valueType, Remark = OutputMark };
        }

        public static VariableInfoBase Var(string name, object value, VariableValueType valueType = VariableValueType.String)
        {
            return new VariableInfoBase { Name = name, Value = value, ValueType = valueType };
        }

        /// <summary>
        /// Writes the row, loads it through GetMainProgramAction and runs it.
        /// </summary>
        public static MainProgramAction Run(IEnumerable<ActionList> steps, IEnumerable<VariableInfoBase> variables = null, string cmd = null)
        {
            // A fresh GUID per run keeps rows from colliding in the shared table. The same value
            // serves as the title.
            var id = Guid.NewGuid().ToString();
            new ActionInfoSqliteHelper().Insert(new ActionInfo
            {
                Id = id,
                Title = id,
                Json = JsonUtil.ObjectToJson(steps.ToList()),
                Variables = variables == null ? null : JsonUtil.ObjectToJson(variables.ToList())
            });
            // The row just written is read back by id, so the test covers the stored JSON and not
            // the in-memory lists.
            var main = ActionInfoToIAction.GetMainProgramAction(id, cmd);
            main.Excute();
            return main;
        }

        public static MainProgramAction Run(params ActionList[] steps)
        {
            return Run(steps, null);
        }

        /// <summary>
        /// The value of the first output of that type, searched through the whole step tree.
        /// </summary>
        public static object Output(this MainProgramAction main, LanguageKey type)
        {
            var variables = new List<VariableInfo>();
            foreach (var step in main.AtionSteps)
            {
                variables.AddRange(Outputs(step));
            }
            // First throws when no step has an output of that type. The search goes depth-first, a
            // parent before its children, so the earliest matching step in the tree wins.
            return variables.First(x => x.Type == type).Value;
        }

        /// <summary>
        /// The value of a named run variable after the run.
        /// </summary>
        public static object Variable(this MainProgramAction main, string name)
        {
            var variables = new List<VariableInfo>();
            main.GetVariables(ref variables);
            // Last throws when the name is absent. When GetVariables yields the name more than
            // once, the last entry wins.
            return variables.Last(x => x.Name == name).Value;
        }

        /// <summary>
        /// The leading control character keeps the marker from matching an ordinary remark.
        /// </summary>
        private const string OutputMark = "\u0001out";

        private static bool IsOutput(VariableInfo variable) => variable.Remark == OutputMark;

        private static IEnumerable<VariableInfo> Outputs(EfficiencyTool.Action.Interfaces.IAction step)
        {
            var result = step.OutputVariables.ToList();
            if (step is EfficiencyTool.Action.Interfaces.IAtionStep group)
            {
                foreach (var child in group.AtionSteps)
                {
                    result.AddRange(Outputs(child));
                }
            }
            return result;
        }
    }
}
