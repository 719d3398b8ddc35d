namespace EfficiencyTool.Control.Controls
{
    /// <summary>
    /// What an open action opens.
    /// </summary>
    public enum OpenFileType
    {
        File,
        Folder,
    }
}
