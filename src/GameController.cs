using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Holds the game together: the log, the actions, the room text, restarts, screen transitions and endings.
/// </summary>
public class GameController : Singleton<GameController>
{
    [SerializeField] private RoomNavigation _roomNavigation;
    public RoomNavigation RoomNavigation { get { return _roomNavigation; } }

    [SerializeField] private PlayerController _playerController;
    public PlayerController PlayerController { get { return _playerController; } }

    [SerializeField] private BeastController _beastController;
    public BeastController BeastController { get { return _beastController; } }

    [SerializeField] private AudioController _audioController;
    public AudioController AudioController { get { return _audioController; } }

    [SerializeField] private Camera _camera;
    public Camera Camera { get { return _camera; } }

    [SerializeField] private TextInput _textInput;
    [SerializeField] private BattleTransitions _battleTransitions;
    [SerializeField] private TextMeshProUGUI _logText;
    [SerializeField] private InputAction[] _inputActions;
    [SerializeField] private float _endingTransitionDuration = 2f;

    private List<string> _actionLog = new List<string>();

    /// <summary>
    /// Static, so handlers subscribed during an earlier game, such as the assets', are reached by the
    /// next game's controller after the scene reloads.
    /// </summary>
    private static Action _onGameRestart;
    public event Action OnGameRestart
    {
        add
        {
            _onGameRestart -= value;
            _onGameRestart += value;
        }
        remove { _onGameRestart -= value; }
    }

    private void Start()
    {
        Clear();
    }

    public void Clear()
    {
        _actionLog.Clear();
        _playerController.Clear();
        if (_onGameRestart != null)
            _onGameRestart();
        // RoomNavigation's room-changed event places the camera in the starting room.
        _roomNavigation.Clear();
        DisplayRoomText();
        DisplayLoggedText();
    }

    public void LogString(string stringToAdd)
    {
        _actionLog.Add(stringToAdd);
    }

    public void DisplayLoggedText()
    {
        _logText.text = string.Join("\n", _actionLog);
    }

    public void DisplayRoomText()
    {
        Room room = _roomNavigation.CurrentRoom;
        LogString(room.Description);
        for (int i = 0; i < room.InteractableObjects.Count; i++)
        {
            // An active trap has no description, so it is left out.
            string description = room.InteractableObjects[i].RuntimeDescription;
            if (!string.IsNullOrEmpty(description))
            {
                LogString(description);
            }
        }
        for (int i = 0; i < room.Exits.Length; i++)
        {
            LogString(room.Exits[i].Description);
        }
    }

    public InputAction GetActionByVerb(string verb)
    {
        for (int i = 0; i < _inputActions.Length; i++)
        {
            if (string.Equals(_inputActions[i].ActionType.ToString().ToLower(), verb))
            {
                return _inputActions[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The current room's object first, else the bag's.
    /// </summary>
    public InteractableObject GetInteractableObject(string[] separatedNouns)
    {
        InteractableObject obj = _roomNavigation.CurrentRoom.GetInteractableObject(separatedNouns);
        if (obj == null)
        {
            obj = _playerController.GetObjectInInventory(separatedNouns);
        }
        return obj;
    }

    public void StartScreenTransition(float duration, Action onCovered)
    {
        StartCoroutine(ScreenTransition(duration, onCovered, true));
    }

    public void FinishGame(VictoryManager.VictoryType type, float delay)
    {
        StartCoroutine(FinishGameCoroutine(type, delay));
    }

    private IEnumerator FinishGameCoroutine(VictoryManager.VictoryType type, float delay)
    {
        yield return new WaitForSeconds(delay);
        // Typed input stays off after this transition: the ending's answer field takes over.
        StartCoroutine(ScreenTransition(_endingTransitionDuration, () => Singleton<VictoryManager>.Instance.SetVictory(type), false));
    }

    /// <summary>
    /// Covers the screen over half the duration, runs onCovered, then uncovers it; typed input is off meanwhile.
    /// </summary>
    private IEnumerator ScreenTransition(float duration, Action onCovered, bool inputAfter)
    {
        _textInput.SetActive(false);
        Material material = _battleTransitions.TransitionMaterialInstance;
        float halfDuration = duration / 2f;
        for (float timer = 0f; timer < halfDuration; timer += Time.deltaTime)
        {
            material.SetFloat("_Cutoff", timer / halfDuration);
            yield return null;
        }
        material.SetFloat("_Cutoff", 1f);
        onCovered();
        for (float timer = halfDuration; timer > 0f; timer -= Time.deltaTime)
        {
            material.SetFloat("_Cutoff", timer / halfDuration);
            yield return null;
        }
        material.SetFloat("_Cutoff", 0f);
        _textInput.SetActive(inputAfter);
    }
}
