namespace EfficiencyTool.Common.Enums
{
    public enum ClipboardType
    {
        /// <summary>
        /// The kinds of clipboard content. Values follow declaration order, starting at zero.
        /// </summary>
        Text,
        Img,
        File,
        Audio
    }
}
