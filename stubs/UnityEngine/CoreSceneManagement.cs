// Stand-in for Unity's UnityEngine.SceneManagement: named scenes without scene files, LoadScene, activeSceneChanged.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal readonly int handle;

        internal Scene(int handle)
        {
            this.handle = handle;
        }

        public string name
        {
            get { return SceneManager.NameOf(handle); }
        }
    }

    /// <summary>
    /// One scene is active; objects kept by DontDestroyOnLoad live in their own scene. The first
    /// scene (where the boot object is made) is named "Boot". LoadScene completes at the start of the
    /// next frame, as in the engine.
    /// </summary>
    public static class SceneManager
    {
        internal const int DontDestroyOnLoadHandle = -1;

        static readonly Dictionary<int, string> names = new Dictionary<int, string> { { DontDestroyOnLoadHandle, "DontDestroyOnLoad" }, { 1, "Boot" } };
        static readonly Queue<string> pendingLoads = new Queue<string>();
        static int lastHandle = 1;

        internal static int ActiveHandle = 1;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static string NameOf(int handle)
        {
            string name;
            return names.TryGetValue(handle, out name) ? name : null;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(ActiveHandle);
        }

        /// <summary>
        /// At the start of the next frame: the roots of the active scene that are not kept are destroyed,
        /// a new scene of that name becomes active and activeSceneChanged(old, new) is raised.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pendingLoads.Enqueue(sceneName);
        }

        internal static void ProcessPendingLoads()
        {
            while (pendingLoads.Count > 0)
            {
                string sceneName = pendingLoads.Dequeue();
                var old = GetActiveScene();
                foreach (var root in EnginePlayer.RootsOfScene(ActiveHandle)) EnginePlayer.DestroyNow(root);
                lastHandle++;
                names[lastHandle] = sceneName;
                ActiveHandle = lastHandle;
                var handlers = activeSceneChanged;
                if (handlers == null) continue;
                foreach (UnityAction<Scene, Scene> handler in handlers.GetInvocationList())
                {
                    try
                    {
                        handler(old, new Scene(ActiveHandle));
                    }
                    catch (Exception e)
                    {
                        CoreReflection.ReportException("SceneManager.activeSceneChanged (" + handler.Method.DeclaringType + "." + handler.Method.Name + ")", e);
                    }
                }
            }
        }
    }
}
