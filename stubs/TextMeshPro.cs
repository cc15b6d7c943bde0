// Stand-in for TextMeshPro (TMPro): a UI text that the headless player shows on standard output
// when it is set while enabled, or enabled with a text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        string _text = "";
        public string text
        {
            get => _text;
            set { _text = value; if (enabled) Shown(); }
        }
        public override bool enabled
        {
            get => base.enabled;
            set { bool show = value && !base.enabled; base.enabled = value; if (show && _text != "") Shown(); }
        }
        public RectTransform rectTransform => transform as RectTransform;
        void Shown() { if (gameObject.activeInHierarchy && !Engine.loading) Engine.Print($"text {gameObject.name}: {_text}"); }
        internal override string Show() => $"Text \"{_text}\"{(enabled ? "" : " hidden")}";
    }
}
