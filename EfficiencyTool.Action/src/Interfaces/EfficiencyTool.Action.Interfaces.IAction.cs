/*
 * Sets out what an action exposes: an Id, a fixed ActionType, input and output VariableInfo lists,
 * and Excute to run it. Implementations such as WriteToClipboardAction read their settings from
 * InputVariables during Excute and write results back into OutputVariables.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;
using System;
using System.Collections.Generic;

namespace EfficiencyTool.Action.Interfaces
{
    /// <summary>
    /// 行为接口
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// 唯一ID
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// 行为类型
        /// </summary>
        ActionType ActionType { get; }
        LanguageKey VariableType { get; set; }
        string SubroutineId { get; set; }

        List<VariableInfo> InputVariables { get; set; }
        List<VariableInfo> OutputVariables { get; set; }

        /// <summary>
        /// 执行
        /// </summary>
        void Excute();

        /// <summary>
        /// 设置行为Id
        /// </summary>
        /// <param name="id"></param>
        void SetId(string id);

        void GetVariables(ref List<VariableInfo> variables);
    }
}
