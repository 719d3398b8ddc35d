using System;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    /// <summary>
    /// 动作记录信息
    /// </summary>
    public class ActionBackInfo
    {
        /// <summary>
        /// 操作的具体内容
        /// </summary>
        public System.Action Operation;

        /// <summary>
        /// 回退方法
        /// </summary>
        public System.Action Back;
    }
}
