// Stand-in for Unity's UI, events and scene manager: UnityEngine.UI (InputField, Text),
// UnityEngine.Events (UnityEvent<T0>) and UnityEngine.SceneManagement (SceneManager.LoadScene).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class InputField : MonoBehaviour
    {
        string value = "";

        public class OnChangeEvent : Events.UnityEvent<string>
        {
        }

        public bool interactable { get; set; } = true;
        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();

        public string text
        {
            get { return value; }
            set
            {
                this.value = value ?? "";
                onValueChanged.Invoke(this.value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scene 0 is the game's one scene: it is rebuilt at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestScene();
        }
    }
}
