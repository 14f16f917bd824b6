// Stands in for the Unity engine: animators, sprites, resources and UI texts, shown by the text renderer.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Component
    {
        private Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            flags[name] = value;
        }

        internal override string State => string.Concat(flags.Select(f => " " + f.Key + "=" + f.Value));
    }

    public class Sprite
    {
        public string name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;

        internal override string State => (sprite == null ? "" : " sprite=" + sprite.name) + (flipX ? " flipX" : "");
    }

    public static class Resources
    {
        // Sprites are PNG files under Resources/ beside the built program.
        public static T Load<T>(string path) where T : class
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png");
            return File.Exists(file) ? new Sprite { name = Path.GetFileName(path) } as T : null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";

        internal override string State => " \"" + text + "\"";
    }
}
