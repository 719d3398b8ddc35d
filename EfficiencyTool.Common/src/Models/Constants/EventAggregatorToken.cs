using System.Collections.Generic;

namespace EfficiencyTool.Common.Models.Constants
{
    /// <summary>
    /// The event aggregator channels the windows listen on; editors that can be open several times
    /// add their own channel to the lists.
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
