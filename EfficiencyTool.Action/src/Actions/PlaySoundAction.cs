/*
 * Plays an audio file through WPF's MediaPlayer and writes whether playback started to the Boolean
 * output variables. The path is evaluated from the ValueHName input. An empty path counts as a
 * failure. An exception from building the Uri, opening or playing is rethrown when PromptError is
 * set and is otherwise recorded as false.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using System;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    public class PlaySoundAction : ActionBase
    {
        public override ActionType ActionType => ActionType.PlaySound;

        public override void Excute()
        {
            var promptError = "True".Equals(InputVariables.FirstOrDefault(x => LanguageKey.PromptError.Equals(x.Type))?.Value?.ToString());
            var isOpen = "True".Equals(InputVariables.FirstOrDefault(x => LanguageKey.IsOpen.Equals(x.Type))?.Value?.ToString());

            var filePath = ExpressionUtil.GetValue(InputVariables, LanguageKey.ValueHName, Id, VariableValueType.String, promptError)?.ToString();

            var isSuccess = true;
            if (!string.IsNullOrEmpty(filePath))
            {
                try
                {
                    System.Windows.Media.MediaPlayer mediaPlayer = new System.Windows.Media.MediaPlayer();
                    // new Uri throws on a relative path string, so such a path ends up in the
                    // catch below.
                    mediaPlayer.Open(new Uri(filePath));
                    // Play starts playback without waiting for the sound to finish, so the step
                    // can end while audio is still playing. Here success means only that no
                    // exception was raised.
                    mediaPlayer.Play();
                }
                catch (System.Exception)
                {
                    if (promptError)
                    {
                        throw;
                    }
                    isSuccess = false;
                }
            }
            else
            {
                isSuccess = false;
            }

            var outputVariableInfo = OutputVariables;
            foreach (var outVarInfo in outputVariableInfo)
            {
                switch (outVarInfo.Type)
                {
                    case LanguageKey.BooleanType:
                        outVarInfo.Value = isSuccess;
                        break;
                }
            }
        }
    }
}
