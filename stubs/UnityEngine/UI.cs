// Stand-in for the Unity engine: UI components, events and scene management.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events invoke a snapshot of their listeners; Button and Slider copies get fresh events, and
    /// SceneManager only records the scene for Host.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 _arg0);
    public delegate void UnityAction<T0, T1>(T0 _arg0, T1 _arg1);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction _call) => listeners.Add(_call);
        public void Invoke() => new List<UnityAction>(listeners).ForEach(l => l());
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> _call) => listeners.Add(_call);
        public void Invoke(T0 _arg0) => new List<UnityAction<T0>>(listeners).ForEach(l => l(_arg0));
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override void Cloned()
        {
            base.Cloned();
            onClick = new ButtonClickedEvent();
        }
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float current;

        public float maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => current;
            set
            {
                // The lower bound is fixed at 0: this stub has no minValue, unlike Unity's Slider.
                float clamped = System.Math.Clamp(value, 0f, maxValue);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(current);
                }
            }
        }

        internal override void Cloned()
        {
            base.Cloned();
            onValueChanged = new SliderEvent();
        }
    }

    public class InputField : MonoBehaviour
    {
        private string current = "";

        public int characterLimit;

        public string text
        {
            get => current;
            set => current = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Takes effect at the end of the frame.
        public static void LoadScene(string _sceneName) => Host.pendingScene = _sceneName;

        public static Scene GetActiveScene() => Host.activeScene;

        internal static void Loaded(Scene _scene) => sceneLoaded?.Invoke(_scene, LoadSceneMode.Single);
    }
}
