namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// One chosen entry of a multi-select field: a fixed option by Id, or a variable by Name.
    /// </summary>
    public class MultipleSelectInfo
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
