// The start program's scene builder: the objects of the game's one scene that hold its scripts, under the
// names the game's fields use, with the inspector values the jobs need. Everything else the scene
// would give (other objects named by fields, blank art) the engine stand-in fills in at load.
using System.Linq;
using UnityEngine;

namespace Play
{
    public static class SceneBuilder
    {
        public static void Build()
        {
            var camera = Script<Camera>("Main Camera");
            Script<AudioSource>("music", camera.transform).clip = new AudioClip { name = "music" };
            var mainMenu = Object("mainMenu");
            for (int slot = 1; slot <= 3; slot++)
            {
                var cat = Script<CatsButton>("catButton" + slot, Object("catSlot" + slot, mainMenu).transform);
                cat.catNumber = slot;
                cat.gameObject.AddComponent<BoxCollider2D>();
            }
            Script<GameLogic>("gameLogic");
            Script<FishBuild>("fishBuild");
            Script<ModifyPlayerPrefs>("modifyPlayerPrefs");
            Script<IAPManager>("iapManager");
            Script<ClimateLogic>("climateLogic");
            Script<MusicSFX>("musicSFX");
            Script<LevelButton>("levelButton");
        }

        static GameObject Object(string name, GameObject parent = null)
        {
            var go = new GameObject(name);
            go.transform.parent = parent?.transform;
            return go;
        }

        static T Script<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            return go.AddComponent<T>();
        }
    }
}
