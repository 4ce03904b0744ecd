// Stand-in for the UI, scene and event parts of the Unity engine and for TextMeshPro, which can't run here.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;

        public RectTransform rectTransform => GetComponent<RectTransform>();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The stand-in's own: the start sets what builds each scene.</summary>
        public static Action[] sceneBuilders;

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (var obj in GameObject.scene.ToArray())
                obj.Kill();
            sceneBuilders[sceneBuildIndex]();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData;

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
