namespace EfficiencyTool.Common.Models.DBs
{
    /// <summary>
    /// Keys of the Config table, stored by name.
    /// </summary>
    public enum ConfigKey
    {
        UserName,
        FirstStartTime,
        FirstUseTime,
        EveryDayStartTime,
        _DailyStart,
        AppVersion,
        AutoStart,
        AutoUpdate,
        UpdateReminder,
        ShowStartSuccess,
        FirstLayout,
        SaveFilePath,
        GlobalConfig,
        AdvanceConfig,
        AdvanceTimeSpen,
        HotKey,
        MainWindowHotkey,
        ShowHotkey,
        QuickLaunch,
        MiddleDown,
        MiddleLongDown,
        RightLongDown,
        MousePositionState,
        IsShowRun,
        IsWindowsInputMode,
        IsDebuggerMouseMove,
        Narrator,
        OpenWebsite,
        Finder,
        LockPixelColor,
        SelectedColor,
        LoopTime,
        Times,
        LimitValue,
        TimeLimitMinute,
        QuickWayInputPassword,
        QuickWayNotice,
        X,
        X1Down,
        X1LongDown,
        X2Down,
        X2LongDown,
        OCRDownloadUrl
    }
}
