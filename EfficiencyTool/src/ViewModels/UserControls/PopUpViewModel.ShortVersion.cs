using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utilities;
using EfficiencyTool.Helpers;
using EfficiencyTool.Models.UserControls;
using WindowsInput.Events;
using WindowsInput.Events.Sources;

namespace EfficiencyTool.ViewModels.UserControls;

public class PopUpViewModel : ViewModelBase
{
    public PopUpViewModel()
    {
    }

    public PopUpModel PopUp { get; set; }

    public void LostFocusCmd()
    {
        LogHelper.Info("Lost Focus!");
    }

    public void MouseCheckCmd(string key)
    {
        // Both the true and false checks run, so conflicts are re-evaluated both ways after a
        // mouse option changes; key is not read.
        HotKeyHelper.Instance.HotKeyModelConflictCheck(true);
        HotKeyHelper.Instance.HotKeyModelConflictCheck(false);
    }

    public void HotKeyChangedCmd()
    {
        // Same pair of checks as MouseCheckCmd, repeated on every hotkey edit.
        HotKeyHelper.Instance.HotKeyModelConflictCheck(true);
        HotKeyHelper.Instance.HotKeyModelConflictCheck(false);
    }

    public void MouseLeftButtonDownCmd()
    {
    }

    private void Keyboard_KeyDown(object sender, EventSourceEventArgs<KeyDown> args)
    {
    }

    /// <summary>
    /// Always returns true, so any key string, including null or empty, is accepted.
    /// </summary>
    public bool VerifyHotKey(string key)
    {
        return true;
    }
}
