using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for a console: starts at the boot screen, hands each typed line to the
/// activated input field, or presses a key where none is, steps frames of simulated time and prints
/// what changed on the screen.
/// </summary>
public class Player
{
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// Game time stepped after each line: it covers the longest camera move, transition or ending text.
    /// </summary>
    public const float SecondsPerLine = 30f;

    private readonly TextWriter _output;
    private string[] _log = new string[0];
    private string _roomName = "";
    private string _rifle = "";
    private bool _bootShown;
    private readonly HashSet<TextMeshProUGUI> _endingsShown = new HashSet<TextMeshProUGUI>();
    private readonly Dictionary<AudioSource, int> _heard = new Dictionary<AudioSource, int>();

    public Player(TextWriter output)
    {
        _output = output;
    }

    public void Boot(float seconds = SecondsPerLine)
    {
        Application.QuitRequested = false;
        Scenes.Register();
        SceneManager.LoadScene("StartMenu");
        Run(seconds);
    }

    public void Type(string line, float seconds = SecondsPerLine)
    {
        TMP_InputField field = TMP_InputField.Focused;
        if (field != null && field.gameObject.activeInHierarchy)
        {
            field.text = line;
            try
            {
                field.onEndEdit.Invoke(line);
            }
            catch (Exception e)
            {
                // As Unity does, a script's exception is logged and the game goes on.
                Console.Error.WriteLine(e);
            }
        }
        else
        {
            Input.Press();
        }
        Run(seconds);
    }

    public void Run(float seconds)
    {
        for (float time = 0f; time < seconds && !Application.QuitRequested; time += FrameTime)
        {
            Engine.Step(FrameTime);
        }
        if (!Application.QuitRequested)
        {
            Print();
        }
    }

    private void Print()
    {
        if (Scenes.BootText != null && !_bootShown && Scenes.BootText.text.Contains("Please press any key"))
        {
            _bootShown = true;
            Write(Scenes.BootText.text);
        }
        if (Scenes.RoomName != null && Scenes.RoomName.text != _roomName)
        {
            _roomName = Scenes.RoomName.text;
            Write("== " + _roomName + " ==");
        }
        if (Scenes.LogText != null)
        {
            // A log that does not go on from the printed one is a new game's, printed whole.
            string[] log = Scenes.LogText.text.Split('\n');
            bool goesOn = log.Length >= _log.Length && log.Take(_log.Length).SequenceEqual(_log);
            foreach (string line in log.Skip(goesOn ? _log.Length : 0))
            {
                Write(line);
            }
            _log = log;
        }
        List<string> sounds = new List<string>();
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            _heard.TryGetValue(source, out int heard);
            sounds.AddRange(source.Played.Skip(heard).Select(clip => clip.name));
            _heard[source] = source.Played.Count;
        }
        foreach (IGrouping<string, string> sound in sounds.GroupBy(name => name))
        {
            Write("(sound: " + sound.Key + (sound.Count() > 1 ? " x" + sound.Count() : "") + ")");
        }
        if (Scenes.RifleName != null && RifleDisplay() != _rifle)
        {
            _rifle = RifleDisplay();
            Write(_rifle == "" ? "[no rifle]" : "[" + _rifle + "]");
        }
        foreach (TextMeshProUGUI ending in Scenes.Endings ?? new TextMeshProUGUI[0])
        {
            if (ending != null && ending.gameObject.activeInHierarchy && ending.text != ""
                && ending.maxVisibleCharacters >= ending.textInfo.characterCount && _endingsShown.Add(ending))
            {
                Write(ending.text);
            }
        }
        if (Scenes.Answer != null && TMP_InputField.Focused == Scenes.Answer)
        {
            Write("? " + Scenes.Answer.placeholder.GetComponent<TextMeshProUGUI>().text);
        }
    }

    /// <summary>
    /// The rifle's name, a full or empty mark a magazine slot, and the spare count, as far as each is shown.
    /// </summary>
    public static string RifleDisplay()
    {
        string display = Scenes.RifleName.gameObject.activeInHierarchy ? Scenes.RifleName.text + " " : "";
        if (Scenes.Rounds.gameObject.activeInHierarchy)
        {
            foreach (Transform round in Scenes.Rounds)
            {
                display += round.GetComponent<Image>().sprite.name == "full" ? "●" : "○";
            }
        }
        if (Scenes.Spare.activeInHierarchy)
        {
            display += " " + Scenes.SpareCount.text;
        }
        return display.Trim();
    }

    private void Write(string text)
    {
        _output.WriteLine(Regex.Replace(text, "<[^>]*>", ""));
    }
}
