// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement). No scene files
// exist: a load destroys the old scene's objects and raises sceneLoaded, and whoever holds the
// scene's contents (the example) builds them; their Awake runs once the handlers are done.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName)
        {
            Engine.Unload();
            active = new Scene { name = sceneName };
            Time.timeSinceLevelLoad = 0;
            Debug.Log("scene: " + sceneName);
            Engine.Load(() => sceneLoaded?.Invoke(active, LoadSceneMode.Single));
        }

        /// <summary>The progress rises over a few frames; then the scene changes.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation(sceneName);
            loads.Add(operation);
            return operation;
        }

        internal static void Progress()
        {
            foreach (AsyncOperation operation in loads.ToArray())
            {
                if (operation.progress < 0.9f) { operation.progress += 0.3f; continue; }
                loads.Remove(operation);
                operation.progress = 1f;
                operation.isDone = true;
                LoadScene(operation.sceneName);
            }
        }

        internal static void Reset()
        {
            loads.Clear();
            active = new Scene { name = "" };
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly string sceneName;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        internal AsyncOperation(string sceneName) { this.sceneName = sceneName; }
    }
}
