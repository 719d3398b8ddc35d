namespace EfficiencyTool.Control.Helpers
{
    /// <summary>
    /// Shared boxed booleans, so dependency properties do not box a new object on every set.
    /// </summary>
    public static class ValueBoxes
    {
        public static readonly object TrueBox = true;

        public static readonly object FalseBox = false;

        public static object BooleanBox(bool value)
        {
            return value ? TrueBox : FalseBox;
        }
    }
}
