// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement). Scenes hold no
// data here: whoever listens to sceneLoaded builds the named scene's objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly List<(string name, LoadSceneMode mode)> requests = new List<(string, LoadSceneMode)>();

        /// <summary>The scenes now loaded, in the order they loaded.</summary>
        public static readonly List<string> loaded = new List<string>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            requests.Add((sceneName, mode));
        }

        public static void UnloadSceneAsync(string sceneName)
        {
            Unload(sceneName);
        }

        static void Unload(string sceneName)
        {
            foreach (var go in Player.objects.Where(o => o.scene == sceneName).ToList()) Player.Remove(go);
            loaded.Remove(sceneName);
        }

        internal static void Apply()
        {
            var now = requests.ToList();
            requests.Clear();
            foreach (var (name, mode) in now)
            {
                string active = Player.scene;
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var s in loaded.ToList()) Unload(s);
                    active = name;
                }
                loaded.Add(name);
                Player.scene = name;
                sceneLoaded?.Invoke(new Scene { name = name }, mode);
                Player.scene = active;
            }
        }
    }
}
