/*
 * Logs the help text set on the asset, ignoring any words that follow the command.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "TextAdventure/InputActions/Help")]
public class Help : InputAction
{
    [TextArea]
    [SerializeField] private string _helpText;

    public override void RespondToInput(GameController controller, string[] separatedInputWords)
    {
        controller.LogString(_helpText);
    }
}
