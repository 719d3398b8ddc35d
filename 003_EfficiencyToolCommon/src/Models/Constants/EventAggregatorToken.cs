using System.Collections.Generic;

namespace EfficiencyTool.Common.Models.Constants
{
    /// <summary>
    /// The channels view models subscribe to on the event aggregator: one per single window, and
    /// a list of the open ones for windows that can stand more than once.
    /// </summary>
    public static class EventAggregatorToken
    {
        public const string LoginViewModelToken = nameof(LoginViewModelToken);

        public const string MainWindowViewModelToken = nameof(MainWindowViewModelToken);

        public const string SetViewModelToken = nameof(SetViewModelToken);

        public const string ActionLibraryViewModelToken = nameof(ActionLibraryViewModelToken);

        public static List<string> CombinationActionEditorViewModelTokens { get; } = new List<string>();

        public static List<string> SelectKeystrokeViewModelTokens { get; } = new List<string>();
    }
}
