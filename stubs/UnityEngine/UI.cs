// A plain stand-in for the Unity engine, not the engine: events, buttons, images and texts, and
// the TextMeshPro text, input field and dropdown that the game's scripts use.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ToList().ForEach(call => call());
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) => calls.ToList().ForEach(call => call(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }

    public class TMP_InputField : MonoBehaviour
    {
        public enum ContentType { Standard, IntegerNumber }

        public bool readOnly;
        public ContentType contentType;
        string content = "";

        /// <summary>With IntegerNumber, only what makes an integer is kept, as the real field validates.</summary>
        public string text
        {
            get => content;
            set => content = contentType != ContentType.IntegerNumber ? value
                : new string(value.Where((c, i) => char.IsDigit(c) || (c == '-' && i == 0)).ToArray());
        }
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        public TextMeshProUGUI captionText;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        int current;

        /// <summary>Shows that option in the caption and calls the listeners on a change; -1 means nothing picked yet.</summary>
        public int value
        {
            get => current;
            set
            {
                bool changed = value != current;
                current = value;
                if (captionText != null && value >= 0 && value < options.Count) captionText.text = options[value].text;
                if (changed) onValueChanged.Invoke(value);
            }
        }
    }
}
