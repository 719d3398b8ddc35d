/*
 * Runs a list of child steps in order as one block, with all children sharing the block's run id.
 * Before each child it copies named globals of the run into the child's inputs; after the child
 * runs it may pause, then writes the child's named outputs back, so later steps see earlier
 * results. The stop, continue and break flags in GlobalVariable are checked around each child to
 * end the block early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Action.Bases
{
    /// <summary>
    /// 操作步骤基类
    /// </summary>
    public class AtionStepBase:ActionBase, EfficiencyTool.Action.Interfaces.IAtionStep
    {
        /// <summary>
        /// 原子操作集合
        /// </summary>
        public List<EfficiencyTool.Action.Interfaces.IAction> AtionSteps { get; set; } = new List<EfficiencyTool.Action.Interfaces.IAction>();



        /// <summary>
        /// Runs this block's own children; the overload lets callers pass another list under the
        /// same id and flags.
        /// </summary>
        public override void Excute()
        {
            Excute(this.AtionSteps);
          
        }

        public virtual void Excute(List<EfficiencyTool.Action.Interfaces.IAction> ationSteps)
        {
            
            // Because children share the run id, a continue or break flag set by any step keeps
            // nested blocks of the same run from starting.
            if (ationSteps == null|| GlobalVariable.ContinueActions.Contains(this.Id) || GlobalVariable.BreakActions.Contains(this.Id))
            {
                return;
            }

          
            foreach (var item in ationSteps)
            {
                //解决任务挂起卡死主线程的问题
                if (GlobalVariable.IsClickF8)
                {
                    // Checked before each child, so once the stop flag is set no further step of
                    // this block starts.
                    return;
                }

                if (GlobalVariable.ContinueActions.Contains(this.Id))
                {
                    // The continue flag ends every block up to the enclosing loop, which removes
                    // it.
                    return;
                }


                if (item.InputVariables != null)
                {
                    foreach (var variable in item.InputVariables)
                    {
                        if (!string.IsNullOrEmpty(variable.Name?.Trim()))
                        {
                            // The run must already be registered under this id, as
                            // GetMainProgramAction does, or the dictionary indexer throws; a name
                            // with no matching global keeps the step's current value.
                            var val = GlobalVariable.ActionGlobalVariables[this.Id].Variables.FirstOrDefault(x => x.Name == variable.Name);
                            if (val != null)
                            {
                                variable.Value = val.Value;
                            }
                        }
                   
                    }
                }
               
                item.Excute();
                //执行完后是否设置异步
                var isAsy = item.InputVariables.FirstOrDefault(x=>LanguageKey.OperationIsMul.Equals(x.Type));
                // When OperationIsMul is true, the thread sleeps for OperationMulInterval read as
                // an int in milliseconds, e.g. 500 waits half a second; the cast needs a bool
                // value.
                if (isAsy!=null&& (bool)isAsy.Value)
                {
                    var intervalVar = item.InputVariables.FirstOrDefault(x => LanguageKey.OperationMulInterval.Equals(x.Type));
                    if (intervalVar!=null)
                    {
                        System.Threading.Thread.Sleep(intervalVar.Value.TryInt());
                    }
                }
               
                if (item.OutputVariables != null)
                {
                    foreach (var variable in item.OutputVariables)
                    {
                        if (!string.IsNullOrEmpty(variable.Name?.Trim()))
                        {
                            // Every global with the output's name receives the value, so duplicate
                            // names all update; unnamed outputs stay local to the step.
                            GlobalVariable.ActionGlobalVariables[this.Id].Variables.Where(x => x.Name == variable.Name)
                                .ToList()
                                .ForEach(x => x.Value = variable.Value);
                        }
                   
                    }
                }

                if (GlobalVariable.BreakActions.Contains(Id))
                {
                    // The break flag ends every block up to the enclosing loop, which removes it.
                    return;
                }
          
            }
            
        }

        public override void SetId(string id)
        {
            base.SetId(id);
            if (this.AtionSteps != null)
            {
                // Pushes the id down the whole tree, so nested blocks and their steps use and flag
                // the same run entry.
                foreach (var item in this.AtionSteps)
                {
                    item.SetId(id);
                }
            }
        }

        public override void GetVariables(ref List<VariableInfo> variables)
        {
            // Collects this block's own variables first, then each child's recursively,
            // depth-first.
            base.GetVariables(ref variables);
            if (this.AtionSteps != null)
            {
                foreach (var item in AtionSteps)
                {
                    item.GetVariables(ref variables);
                }
            }
        }
    }
}
