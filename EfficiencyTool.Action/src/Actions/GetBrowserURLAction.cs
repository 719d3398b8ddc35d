using System;
using System.Windows;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 获取浏览器URL地址功能
    /// </summary>
    public class GetBrowserURLAction : ActionBase
    {
        /// <summary>
        /// 功能类型标识
        /// </summary>
        public override ActionType ActionType => ActionType.GetBrowserURL;
    }
}
