// Stand-in for Unity's UI components (not a rebuild of Unity.UI): only the state that src/ and the
// start read and write; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition;
    }

    // Moving the slider calls its onValueChanged listeners, which the scene wires as the
    // inspector would.
    public class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            set
            {
                float clamped = value < minValue ? minValue : value > maxValue ? maxValue : value;
                if (clamped == current)
                    return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        event UnityAction<T0> listeners;

        public void AddListener(UnityAction<T0> call) => listeners += call;

        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}
