namespace EfficiencyTool.ActionEditor.Models.Windows { public class CombinationActionEditorModel { public System.Collections.Generic.List<Op> AllAtomicOperations => null; } public class Op { public EfficiencyTool.Common.Enums.ActionType ActionType; } }
namespace EfficiencyTool.ActionEditor.ViewModels.Windows { public class CombinationActionEditorViewModel { public CombinationActionEditorViewModel(string id) {} } }
namespace EfficiencyTool.ActionEditor { class Dummy {} }
namespace ScreenshotOCRCommon.Controls.ScreenShot { public class ScreenshotView { public static bool IsScreenshot; } }
