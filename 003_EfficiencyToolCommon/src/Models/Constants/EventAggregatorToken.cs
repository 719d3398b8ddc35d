using System.Collections.Generic;

namespace EfficiencyTool.Common.Models.Constants
{
    /// <summary>
    /// The event aggregator channels, one for each view model that handles messages.
    /// </summary>
    public static class EventAggregatorToken
    {
        public const string LoginViewModelToken = "LoginViewModelToken";

        public const string MainWindowViewModelToken = "MainWindowViewModelToken";

        public const string ActionLibraryViewModelToken = "ActionLibraryViewModelToken";

        public const string SetViewModelToken = "SetViewModelToken";

        /// <summary>
        /// The channels of the open step editors, one each.
        /// </summary>
        public static List<string> CombinationActionEditorViewModelTokens { get; } = new List<string>();
    }
}
