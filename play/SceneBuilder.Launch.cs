using System.Linq;
using UnityEngine;

namespace Play
{
    // Launch, tutorial and weather.
    public static partial class SceneBuilder
    {
        static void BuildLaunch()
        {
            // The splash first: its Awake writes the caught-fish record that the others read.
            Script<FishBuild>("fishBuild");
            var camera = Script<Camera>("Main Camera");
            Script<AudioSource>("music", camera.gameObject).clip = new AudioClip { name = "music" };
            var mainMenu = Object("mainMenu");
            for (int slot = 1; slot <= 3; slot++)
            {
                Button<CatsButton>("catButton" + slot, Object("catSlot" + slot, mainMenu)).catNumber = slot;
            }
            var gameLogic = Script<GameLogic>("gameLogic");
            gameLogic.fishes = Enumerable.Range(0, 105).Select(Fish).ToList();
            gameLogic.weatherSprite = Blanks<Sprite>("weather", 6);
            gameLogic.balloons = Enumerable.Range(0, 3).Select(i => Object("balloon" + i)).ToArray();
            Script<ModifyPlayerPrefs>("modifyPlayerPrefs");
            Script<IAPManager>("iapManager");
            Script<ClimateLogic>("climateLogic");
            Script<MusicSFX>("musicSFX");
            Script<LevelButton>("levelButton");
        }

        // The catalogue of common fish: ids equal to their index, climates 1 to 6, every seventh rare.
        static Fishes Fish(int id)
        {
            return new Fishes
            {
                fishID = id,
                climateNumber = 1 + id % 6,
                rareness = id % 7 == 6 ? 1 : 0,
                partName = new[] { "Body", "FinRight", "FinLeft", "Tail" },
                sprites = Blanks<Sprite>("fish" + id, 4),
                assetsPositions = new Vector3[4],
                sortLayer = new[] { 0, 1, 1, 0 },
            };
        }
    }
}
