// Plain stand-in for Unity's scene management, written here: the host lists the scenes in build
// order, each with the code that creates its objects; loads and unloads take effect at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public enum UnloadSceneOptions { None }

    public class Scene
    {
        public readonly string name;
        public readonly int buildIndex;
        internal readonly Action build;
        public Scene(string name, int buildIndex, Action build) { this.name = name; this.buildIndex = buildIndex; this.build = build; }
    }

    public static class SceneManager
    {
        public static Scene[] scenesInBuild;
        static readonly List<Scene> loaded = new List<Scene>();
        static Scene active;
        internal static Scene building;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// An unknown name gives index -1 and throws here; Unity logs an error instead.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            LoadScene(Array.FindIndex(scenesInBuild, s => s.name == sceneName), mode);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var scene = scenesInBuild[sceneBuildIndex];
            if (mode == LoadSceneMode.Single)
            {
                foreach (var s in loaded.ToList()) UnloadSceneAsync(s.name);
                active = scene;
            }
            loaded.Add(scene);
            building = scene;
            scene.build();
            building = null;
        }

        public static void UnloadSceneAsync(string sceneName, UnloadSceneOptions options = UnloadSceneOptions.None)
        {
            var scene = loaded.Find(s => s.name == sceneName);
            if (scene == null) return;
            loaded.Remove(scene);
            foreach (var o in Engine.objects.Where(o => o.scene == scene).ToList()) Object.Destroy(o);
            if (active == scene) active = loaded.FirstOrDefault();
        }
    }
}
