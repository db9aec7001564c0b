/*
 * Types out a text one character at a time, with a click sound at jittered intervals, and raises
 * OnTelexEffectEnded when done. The whole text is set at once and revealed by raising
 * TextMeshPro's visible-character limit. FastForward asks for one character per frame instead of
 * the fixed delay, but the request is honoured only after the effect has run for
 * _delayBeforeAllowFastForward seconds. Both flags reset when the text is complete.
 */
using System;
using System.Collections;
using UnityEngine;
using TMPro;

public class TextTelexEffect : MonoBehaviour
{
    [SerializeField] private AudioClip _typeSound;
    [SerializeField] private float _delayBetweenSound = 0.2f;
    [SerializeField] bool _autoStart = true;
    [SerializeField] float _delayInSeconds = 0.2f;
    [SerializeField] float _delayBeforeAllowFastForward = 3f;
    [TextArea]
    [SerializeField] string _text;
    [SerializeField] TextMeshProUGUI _textMeshPro;
    bool _ongoingTelex;
    bool _ongoingFastForward;

    private Action _onTelexEffectEnded;
    public event Action OnTelexEffectEnded
    {
        add
        {
            // Removing first means a handler added twice is still called only once.
            _onTelexEffectEnded -= value;
            _onTelexEffectEnded += value;
        }
        remove
        {
            _onTelexEffectEnded -= value;
        }
    }

    private void Start()
    {
        if (_autoStart)
        {
            DisplayText();
        }
    }

    public void DisplayText()
    {
        StartCoroutine(TelexEffect(_text));
    }

    public void FastForward()
    {
        // The call is ignored when no effect is running, so a stray key cannot pre-arm the next
        // effect.
        if (_ongoingTelex)
        {
            _ongoingFastForward = true;
        }
    }

    private IEnumerator TelexEffect(string text)
    {
        _ongoingTelex = true;
        float fastForwardTimer = 0f;
        float typeSoundTimer = 0f;
        float delayBetweenSound = _delayBetweenSound;

        _textMeshPro.text = text;
        _textMeshPro.maxVisibleCharacters = 0;
        // Waiting one frame lets TextMeshPro process the new text before its character count is
        // read.
        yield return null;

        int totalCharacters = _textMeshPro.textInfo.characterCount;
        int displayCounter = 0;
        float lastTime = Time.time;
        while (displayCounter < totalCharacters)
        {
            // Both timers count the time since the previous character, the wait included.
            fastForwardTimer += Time.time - lastTime;
            typeSoundTimer += Time.time - lastTime;
            lastTime = Time.time;
            _textMeshPro.maxVisibleCharacters = ++displayCounter;

            if (typeSoundTimer > delayBetweenSound)
            {
                typeSoundTimer = 0f;
                // The next sound gap varies by up to 0.02 seconds either way, so with 0.2 it lies
                // between 0.18 and 0.22.
                delayBetweenSound = _delayBetweenSound + UnityEngine.Random.Range(-0.02f, 0.02f);

                if (_typeSound != null)
                {
                    Singleton<GameController>.Instance.AudioController.PlaySound(_typeSound, 1f);
                }
            }

            // fastForwardTimer is never reset. With a 0.2 delay and 3 seconds, a fast-forward
            // request takes effect after about fifteen characters.
            if (_ongoingFastForward && fastForwardTimer > _delayBeforeAllowFastForward)
            {
                yield return null;
            }
            else
            {
                yield return new WaitForSeconds(_delayInSeconds);   
            }
        }

        _onTelexEffectEnded?.Invoke();

        _ongoingTelex = false;
        _ongoingFastForward = false;
    }
}
