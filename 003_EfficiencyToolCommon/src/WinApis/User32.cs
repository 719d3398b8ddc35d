namespace EfficiencyTool.Common.WinApis { public static class User32 {} }
