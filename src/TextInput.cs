/*
 * Turns each submitted line into a game command. The line is lowercased, echoed to the game log,
 * split into words, stripped of filler words and handed to the action whose verb is the first
 * word. After each non-empty line the log is shown and the field is cleared and refocused, so
 * typing can continue without clicking. SetActive can suspend all of this.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TextInput : MonoBehaviour
{
    [SerializeField] private TMP_InputField _inputField;

    private GameController _gameController;

    private bool _isActive = true;

    private void Awake()
    {
        // The GameController must sit on the same object.
        _gameController = GetComponent<GameController>();
        _inputField.onEndEdit.AddListener(AcceptStringInput);
    }

    private void Start()
    {
        _inputField.ActivateInputField();
    }

    public void SetActive(bool active)
    {
        _isActive = active;

        if (active)
        {
            _inputField.ActivateInputField();
        }
        else
        {
            _inputField.DeactivateInputField(true);
        }
    }

    private void AcceptStringInput(string userInput)
    {
        // While inactive, submissions are dropped and the field is left as it is.
        if (!_isActive)
        {
            return;
        }

        if (!string.IsNullOrEmpty(userInput))
        {
            userInput = userInput.ToLower();
            _gameController.LogString(userInput);

            string[] separatedInputWords = userInput.Split(' ');
            List<string> separatedInputWordsList = new List<string>(separatedInputWords);

            // Filter some words like "that", "this"
            for (int w = separatedInputWordsList.Count - 1; w >= 0; w--)
            {
                if (string.Equals(separatedInputWordsList[w], "this") || string.Equals(separatedInputWordsList[w], "that") || string.Equals(separatedInputWordsList[w], "the"))
                {
                    separatedInputWordsList.RemoveAt(w);
                }
            }

            // An unknown verb, or a line made only of filler words, runs no action, but the log is
            // still shown.
            InputAction action = separatedInputWordsList.Count > 0 ? _gameController.GetActionByVerb(separatedInputWordsList[0]) : null;
            if (action != null)
            {
                action.RespondToInput(_gameController, separatedInputWordsList.ToArray());
            }

            OnInputComplete();
        }
        else
        {
            // An empty submission only refocuses the field.
            _inputField.ActivateInputField();
        }
    }

    private void OnInputComplete()
    {
        _gameController.DisplayLoggedText();
        _inputField.ActivateInputField();
        _inputField.text = null;
    }
}
