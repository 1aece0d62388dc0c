// The start program's scene builder: the objects of the game's one scene that hold its scripts, under the
// names the game's fields use, with the inspector values the game needs. Everything else the scene
// would give (other objects named by fields, blank art) the engine stand-in fills in at load.
using System.Linq;
using UnityEngine;

namespace Play
{
    public static partial class SceneBuilder
    {
        /// <summary>
        /// Object looks up names across the whole scene, so the first builder to name an object
        /// fixes its parent and active state; later builders reuse it whatever they pass.
        /// </summary>
        public static void Build()
        {
            BuildLaunch();
            BuildFishing();
            BuildReelIn();
            BuildProgress();
            BuildStore();
            BuildAquarium();
            BuildSettings();
        }

        static partial void BuildFishing();
        static partial void BuildReelIn();
        static partial void BuildProgress();
        static partial void BuildStore();
        static partial void BuildAquarium();
        static partial void BuildSettings();

        // The scene's object of that name, created under the parent when there is none yet.
        static GameObject Object(string name, GameObject parent = null, bool active = true)
        {
            // The lookup ignores the parent, so names must be unique in the scene. The parent and
            // active state apply only on creation.
            var go = Engine.Objects.FirstOrDefault(o => o.name == name);
            if (go == null)
            {
                go = new GameObject(name);
                go.transform.parent = parent?.transform;
                go.SetActive(active);
            }
            return go;
        }

        // The script on the scene's object of that name.
        static T Script<T>(string name, GameObject parent = null, bool active = true) where T : Component
        {
            var go = Object(name, parent, active);
            // The first existing T is reused, so calling again with the same name returns the same
            // script.
            return go.GetComponents<T>().FirstOrDefault() ?? go.AddComponent<T>();
        }

        // A button: a script that the player taps, with its collider (GetComponent adds one where there is none).
        static T Button<T>(string name, GameObject parent = null, bool active = true) where T : Component
        {
            var script = Script<T>(name, parent, active);
            script.GetComponent<BoxCollider2D>();
            return script;
        }

        // A round button: its script with a CircleCollider2D (added by GetComponent where there is none).
        static T Circle<T>(string name, GameObject parent = null, bool active = true) where T : Component
        {
            var script = Script<T>(name, parent, active);
            script.GetComponent<CircleCollider2D>();
            return script;
        }

        // Blank art where the game indexes an array of it.
        static T[] Blanks<T>(string name, int count) where T : UnityEngine.Object, new()
        {
            // Names run climate0, climate1 and so on. Each call makes new objects, so no two
            // fields share an array.
            return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
        }
    }
}
