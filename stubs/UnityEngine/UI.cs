// Stand-in for the Unity engine: UI widgets, TextMeshPro text, and scene loading, which is handed to the host.
namespace UnityEngine.UI
{
    /// <summary>
    /// Setting isOn calls no onValueChanged here, unlike Unity.
    /// </summary>
    public class Toggle : MonoBehaviour { public bool isOn; }
    public class Slider : MonoBehaviour { public float value; }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static event Action<string> loading;
        public static void LoadScene(string sceneName) => loading?.Invoke(sceneName);
    }
}
