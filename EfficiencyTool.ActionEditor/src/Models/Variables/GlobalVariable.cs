using EfficiencyTool.ActionEditor.Models.Windows;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace EfficiencyTool.ActionEditor.Models.Variables
{
    /// <summary>
    /// 全局变量(所有状态共享)
    /// </summary>
    public class GlobalVariable
    {
        /// <summary>
        /// 变量池 -- 关联流程Key Val
        /// 记录当前流程内的变量
        /// </summary>
        public static ConcurrentDictionary<string, List<VariablePoolInfo>> VariablePools { get; set; }
            = new ConcurrentDictionary<string, List<VariablePoolInfo>>();
    }
}
