// Stand-in for Unity's rendering, UI, event and scene types (part of the engine stand-in): components
// that only hold state, the UI raycast and click interfaces, and SceneManager over Engine's loads.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour { }
    public class AudioListener : Behaviour { }

    public class Material
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        [NonSerialized] Material own;
        public Material material => own ??= new Material();
    }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Slider : Behaviour
    {
        public float value;
        public float maxValue = 1;
    }

    public class Image : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Fires once a loaded scene has woken, before its first frame.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);

        internal static void Loaded(int index)
        {
            foreach (var handler in sceneLoaded?.GetInvocationList() ?? new Delegate[0])
                try { ((Action<Scene, LoadSceneMode>)handler)(new Scene { buildIndex = index }, LoadSceneMode.Single); }
                catch (Exception e) { Engine.Print(e); }
        }
    }
}
