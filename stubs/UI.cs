// Stand-in for Unity's UI, event system and scene manager (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement), not Unity's code: no drawing, and no other scene is loaded.
using System;
using System.Collections;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        float fill = 1;

        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }

        /// <summary>Moves the renderer's alpha linearly to alpha over duration seconds of game time.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) =>
            StartCoroutine(Fade(canvasRenderer.GetAlpha(), alpha, duration));

        IEnumerator Fade(float from, float to, float duration)
        {
            float start = Time.time, done = 0;
            while (done < 1)
            {
                done = Math.Min((Time.time - start) / duration, 1);
                canvasRenderer.SetAlpha(from + (to - from) * done);
                yield return null;
            }
        }
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene last asked for; no scene is loaded.</summary>
        public static int? loadedScene { get; internal set; }

        public static void LoadScene(int sceneBuildIndex)
        {
            loadedScene = sceneBuildIndex;
            Console.WriteLine("SceneManager.LoadScene(" + sceneBuildIndex + ")");
        }
    }
}
