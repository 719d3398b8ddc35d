/*
 * Base for executable steps: it holds a step's run id and its input and output variable lists, and
 * supplies defaults for setting the id, gathering variables into a caller's list and reading a
 * boolean input. Subclasses override Excute and ActionType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Action.Interfaces;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Action.Bases
{
    /// <summary>
    /// 操作基类
    /// </summary>
    public abstract class ActionBase:IAction
    {

        #region 属性

        /// <summary>
        /// Action的唯一Id
        /// </summary>
        public string Id { get; set; }
        /// <inheritdoc />
        public virtual ActionType ActionType { get; }
        /// <inheritdoc />
        public List<VariableInfo> InputVariables { get; set; } = new List<VariableInfo>();

        /// <inheritdoc />
        public List<VariableInfo> OutputVariables { get; set; } = new List<VariableInfo>();
        /// <inheritdoc />
        public LanguageKey VariableType { get; set; }

  
        public string SubroutineId { get; set; }

        #endregion

        #region 方法
        /// <inheritdoc />
        public virtual void Excute()
        {
         
        
        
        }

        /// <inheritdoc />
        public virtual void SetId(string id)
        {
            // Null, empty and whitespace-only ids throw; a kept id is trimmed, so " a1 " is stored
            // as "a1".
            if (string.IsNullOrEmpty(id?.Trim()))
            {
                throw new Exception("当前线程执行的唯一ID不能为空");
            }
          
            Id = id.Trim();
        }
        /// <inheritdoc />
        public virtual void GetVariables(ref List<VariableInfo> variables)
        {
            // Appends inputs then outputs with no check for duplicate names, extending the
            // caller's list in place so variables from many steps collect in one list.
            if (variables == null)
            {
                throw new Exception("全局变量集合不能为空");
            }

            foreach (var item in this.InputVariables)
            {
                variables.Add(item);
            }
            foreach (var item in this.OutputVariables)
            {
                variables.Add(item);
            }
           
            
        }
        /// <inheritdoc />
        public virtual bool GetBool(LanguageKey key)
        {
            var need = this.InputVariables.FirstOrDefault(x => x.Type == key);
            // A missing key yields false; a present one must hold a boxed bool, since unboxing a
            // null or a non-bool value throws.
            return need != null && (bool)need.Value;
        }
        #endregion
    }
}
