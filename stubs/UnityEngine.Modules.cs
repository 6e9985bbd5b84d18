// Stand-in for Unity's UI, scene management and event system modules, not Unity itself: only the
// members that the game's scripts call. Scene loading itself is in Engine.cs.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        // The call that the scene wires the button to, as the scene holds it: "Script.Method"
        // and the number that it passes, if any.
        public string onClick;
    }

    public class Image : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is built at the end of this frame.
        public static void LoadScene(string sceneName)
        {
            Engine.nextScene = sceneName;
        }

        // Progress rises to 0.9 over the next frames, then waits there until allowSceneActivation.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.loading = new AsyncOperation { scene = sceneName };
            return Engine.loading;
        }
    }
}

namespace UnityEngine.EventSystems
{
    // The scripts only name this namespace in a using directive.
    public class EventSystem : MonoBehaviour
    {
    }
}
