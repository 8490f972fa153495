// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events), not Unity itself:
// components that hold what they display, and a Toggle that calls its listeners and switches the
// other toggles of its group off.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => listeners.ToList().ForEach(call => call(arg0));
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : MonoBehaviour
    {
        ToggleGroup toggleGroup;
        bool on;
        public Graphic targetGraphic;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public ToggleGroup group
        {
            get => toggleGroup;
            set { toggleGroup?.toggles.Remove(this); toggleGroup = value; value?.toggles.Add(this); }
        }

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value && group != null)
                    foreach (Toggle other in group.toggles.Where(t => t != this && t)) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>
    /// Holds no value here; Unity's Scrollbar has value, size and onValueChanged.
    /// </summary>
    public class Scrollbar : MonoBehaviour { }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize;
    }
}
