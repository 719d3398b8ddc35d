namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// What a basic action opens: a file or a folder.
    /// </summary>
    public enum OpenFileType
    {
        File,
        Folder
    }
}
