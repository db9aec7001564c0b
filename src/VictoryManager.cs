/*
 * Runs the ending screen. SetVictory shows the true or fake ending text, and a key press or click
 * fast-forwards its typing. Once the typing ends, an input field appears asking whether to play
 * again. Both texts and the field start hidden. Submissions to the field restart the main scene,
 * quit the application or repeat the question.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VictoryManager : Singleton<VictoryManager>
{
    public enum VictoryType
    {
        True,
        Fake
    }

    [SerializeField] TextTelexEffect _trueVictoryContainer;
    [SerializeField] TextTelexEffect _fakeVictoryContainer;
    [SerializeField] TMP_InputField _inputField;

    private void Awake()
    {
        _inputField.onEndEdit.AddListener(OnEndInputFieldEdit);

        _trueVictoryContainer.gameObject.SetActive(false);
        _fakeVictoryContainer.gameObject.SetActive(false);
        _inputField.gameObject.SetActive(false);

        // Whichever ending finishes calls the same handler, which shows and focuses the field.
        _trueVictoryContainer.OnTelexEffectEnded += OnTelexEffectEnded;
        _fakeVictoryContainer.OnTelexEffectEnded += OnTelexEffectEnded;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) || Input.anyKeyDown)
        {
            // Both containers are told to fast-forward, and one with no effect running ignores it.
            _trueVictoryContainer.FastForward();
            _fakeVictoryContainer.FastForward();
        }
    }

    private void OnEndInputFieldEdit(string input)
    {
        // Lowercasing makes the answers case-insensitive, so Restart and RESTART both reload.
        input = input.ToLower();

        switch (input)
        {
            case "come back":
            case "restart":
                SceneManager.LoadScene("MainScene");
                break;
            case "quit":
            case "forget":
                Application.Quit();
                break;
            default:
                // Any other answer turns the placeholder into the question, then clears and
                // refocuses the field for another try.
                _inputField.placeholder.GetComponent<TextMeshProUGUI>().text = "Do you want to " + 
                                                                               "<color=#cb5655>come back</color> or " +
                                                                               "<color=#cb5655>forget</color>?";
                _inputField.ActivateInputField();
                _inputField.text = null;
                break;
        }
    }

    private void OnTelexEffectEnded()
    {
        _inputField.gameObject.SetActive(true);
        _inputField.ActivateInputField();
    }

    public void SetVictory(VictoryType type)
    {
        // Shows only the chosen ending; the other container stays hidden.
        switch (type)
        {
            case VictoryType.True:
                _trueVictoryContainer.gameObject.SetActive(true);
                break;
            case VictoryType.Fake:
                _fakeVictoryContainer.gameObject.SetActive(true);
                break;
        }
    }
}
