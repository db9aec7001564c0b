/*
 * Pairs a command asset with its text and with a list of response assets that run together.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Interaction
{
    [SerializeField] private InputAction _inputAction;
    public InputAction InputAction { get { return _inputAction; } }

    [TextArea]
    [SerializeField] private string _textResponse;
    public string TextResponse { get { return _textResponse; } }


    [SerializeField] private ActionResponse[] _responses;

    /// <summary>
    /// Runs every response in array order without stopping on a false result. It returns each
    /// response with its result, so callers such as Use can tell whether any of them did something;
    /// an empty array gives an empty list.
    /// </summary>
    public List<KeyValuePair<ActionResponse, bool>> DoInteractionResponses(GameController controller)
    {
        List<KeyValuePair<ActionResponse,bool>> res = new List<KeyValuePair<ActionResponse,bool>>();
        for (int i = 0; i < _responses.Length; i++)
        {
            res.Add(new KeyValuePair<ActionResponse, bool>(_responses[i], _responses[i].DoResponse(controller)));
        }
        return res;
    }
}
