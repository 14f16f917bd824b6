// Stands in for the Unity engine: scenes are made by builders that the start registers under their names.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Dictionary<string, System.Action> builders = new Dictionary<string, System.Action>();
        private static string active;
        private static string pending;

        public static void Register(string name, System.Action builder)
        {
            builders[name] = builder;
        }

        // Takes effect at the end of the frame.
        public static void LoadScene(string name)
        {
            pending = name;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        internal static void Apply()
        {
            if (pending == null)
            {
                return;
            }

            active = pending;
            pending = null;
            Engine.Unload();
            builders[active]();
            Engine.Send("Awake");
            Engine.Send("Start");
        }
    }
}
