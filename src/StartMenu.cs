/*
 * Plays the boot screen. Boot lines appear one at a time with their placeholders filled in, then
 * an animation plays, then a prompt with cycling dots waits for a key. One coroutine drives the
 * text while Update watches the keyboard. The _active flag links the two: Update accepts a key
 * only once the prompt is up, and clearing the flag when the scene load starts ends the prompt
 * loop.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class StartMenu : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _bootTMP;

    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private AudioSource _bootLoopSounds;
    [SerializeField] private Animator _animator;
    [SerializeField] private string[] _bootLines;
    [SerializeField] private float _timeBetweenLines = 0.5f;
    [SerializeField] private float _count100Duration = 1f;
    [SerializeField] private float _threeDotAnimDuration = 0.4f;

    private bool _active = false;
    private void Start()
    {
        StartCoroutine(BootAnimationCoroutine());
    }

    private void Update()
    {
        if (_active && Input.anyKeyDown)
        {
            // Mouse clicks are ignored, so only keyboard keys start the game.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
            {
                return;
            }

            _active = false;
            SceneManager.LoadScene("MainScene");
        }
    }
        
    private IEnumerator BootAnimationCoroutine()
    {
        _audioSource.Play();
        // The looping sound joins after a fixed delay while the first sound plays on.
        _bootLoopSounds.PlayDelayed(10.2f);

        float lineTimer = 0f;
        float count100Timer = 0f;
        int index = 0;
        // One extra slot holds the prompt. Slots not yet reached are null, and string.Join treats
        // them as empty text.
        string[] bootLines = new string[_bootLines.Length + 1];

        while(index < _bootLines.Length)
        {
            lineTimer += Time.deltaTime;

            string finalLine = _bootLines[index];
            if (finalLine.Contains("%DATE%"))
            {
                finalLine = finalLine.Replace("%DATE%", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            }

            if (finalLine.Contains("%MACHINENAME%"))
            {
                finalLine = finalLine.Replace("%MACHINENAME%", Environment.MachineName);
            }

            if (finalLine.Contains("%USERNAME%"))
            {
                finalLine = finalLine.Replace("%USERNAME%", Environment.UserName);
            }

            // Counts from 0 to 100 within the shorter of _count100Duration and the line time, so
            // it reaches 100 before the line advances. With duration 1 and line time 0.5, it shows
            // 50 after 0.25 seconds. Lerp clamps its input, so the count holds at 100 once
            // reached.
            if (_bootLines[index].Contains("%COUNT100%"))
            {
                count100Timer += Time.deltaTime;
                int count100 = (int)Mathf.Lerp(0f, 100f, count100Timer / Mathf.Min(_count100Duration, _timeBetweenLines));

                finalLine = _bootLines[index].Replace("%COUNT100%", count100.ToString() + "%");
            }

            bootLines[index] = finalLine;
            _bootTMP.text = string.Join("\n", bootLines);

            // A line keeps updating until its time is up; then both timers reset for the next
            // line.
            if (lineTimer > _timeBetweenLines)
            {
                count100Timer = 0f;
                lineTimer = 0f;
                index++;
            }

            yield return null;
        }

        _animator.Play("Boot");
        // Keys are accepted only after this wait following the animation.
        yield return new WaitForSeconds(2f);

        _active = true;

        float dotTimer = 0f;
        int dotCount = 0;
        while (_active)
        {
            dotTimer += Time.deltaTime;
            // The prompt is rebuilt every frame, so the dot count can drop back to none.
            bootLines[index] = "\nPlease press any key";
            for (int i = 0; i < dotCount; i++)
            {
                bootLines[index] += ".";
            }

            // The dots cycle through none, one, two and three, and each step lasts
            // _threeDotAnimDuration.
            if (dotTimer > _threeDotAnimDuration)
            {
                dotTimer = 0f;
                dotCount++;
                dotCount %= 4;
            }

            _bootTMP.text = string.Join("\n", bootLines);

            yield return null;
        }
    }
}
