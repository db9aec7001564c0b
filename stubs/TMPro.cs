// Stand-in for TextMesh Pro's text and input field: text is kept, not drawn. Only the members that
// the game's scripts and the console host call. Not TextMesh Pro's code.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        private string _text = "";

        public string text { get => _text; set => _text = value ?? ""; }
        public int maxVisibleCharacters { get; set; } = 99999;

        /// <summary>
        /// Counts the characters shown: those outside rich-text tags such as &lt;color=#cb5655&gt;.
        /// </summary>
        public TMP_TextInfo textInfo => new TMP_TextInfo { characterCount = Regex.Replace(_text, "<[^>]*>", "").Length };
    }

    public class TMP_TextInfo
    {
        public int characterCount;
    }

    public class TMP_InputField : MonoBehaviour
    {
        /// <summary>
        /// Not TextMesh Pro's API: the activated field, the one that typed lines go to.
        /// </summary>
        public static TMP_InputField Focused { get; private set; }

        public SubmitEvent onEndEdit { get; } = new SubmitEvent();
        public string text { get; set; } = "";
        public Graphic placeholder { get; set; }

        public void ActivateInputField() => Focused = this;

        public void DeactivateInputField(bool clearSelection = false)
        {
            if (Focused == this)
                Focused = null;
        }

        public class SubmitEvent
        {
            private Action<string> _listeners;

            public void AddListener(Action<string> listener) => _listeners += listener;
            public void Invoke(string value) => _listeners?.Invoke(value);
        }
    }
}
