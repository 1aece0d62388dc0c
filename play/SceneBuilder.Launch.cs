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
            // Under the splash that it closes (transform.parent.parent) once it has faded to the main menu.
            Script<FishBuild>("fishBuild", Object("splashFishes", Object("splash")));
            var camera = Script<Camera>("Main Camera");
            Script<AudioSource>("music", camera.gameObject).clip = new AudioClip { name = "music" };
            for (int i = 0; i < 5; i++)
            {
                camera.gameObject.AddComponent<AudioSource>();
            }
            var mainMenu = Object("mainMenu", null, false);
            Script<Quantity>("quantity", mainMenu);
            for (int slot = 1; slot <= 3; slot++)
            {
                var catSlot = Object("catSlot" + slot, mainMenu);
                Sounds("catButton" + slot, catSlot);
                var cat = Button<CatsButton>("catButton" + slot, catSlot);
                cat.catNumber = slot;
                cat.catSlot = catSlot;
                cat.idleSignals = new[] { Script<Animator>("idleSignal" + slot + "a"), Script<Animator>("idleSignal" + slot + "b") };
            }
            // Its sounds first: their Awake finds the camera's audio sources that GameLogic.Awake plays.
            Sounds("gameLogic");
            var gameLogic = Script<GameLogic>("gameLogic");
            gameLogic.fishes = Enumerable.Range(0, 105).Select(Fish).ToList();
            gameLogic.weatherSprite = Blanks<Sprite>("weather", 6);
            gameLogic.balloons = Enumerable.Range(0, 3).Select(i => Object("balloon" + i)).ToArray();
            // The tutorial: GameLogic shows it on a first launch.
            Sounds("tutorialButton", null, false);
            Script<TutorialButton>("tutorialButton");
            Engine.Aliases["TutorialButton.catButton"] = "catButton1";
            Script<ModifyPlayerPrefs>("modifyPlayerPrefs");
            Script<IAPManager>("iapManager");
            // The weather: its button in the main menu, its banner (close, change by ad, ..., the five daily fish at 7).
            Sounds("weatherButton", mainMenu);
            Button<WeatherButton>("weatherButton", mainMenu);
            var weatherBanner = Script<Execute>("weatherBanner", Object("weatherBannerParent")).gameObject;
            Sounds("cancelWeather", weatherBanner);
            Button<CancelWeather>("cancelWeather", weatherBanner).GetComponent<CircleCollider2D>();
            Button<ChangeClimate>("changeClimate", weatherBanner);
            var climate = Script<ClimateLogic>("climateLogic");
            foreach (var f in typeof(ClimateLogic).GetFields().Where(f => f.FieldType == typeof(Sprite[])))
            {
                f.SetValue(climate, Blanks<Sprite>(f.Name, 6));
            }
            foreach (var field in new[] { "shadowCatsBefore", "shadowCatsAfter", "shadowFishBefore", "shadowFishAfter", "ShadowFishPuppet" })
            {
                Engine.Aliases["ClimateLogic." + field] = string.Join(",", Enumerable.Range(0, 3).Select(i => field + i));
            }
            Engine.Aliases["ClimateLogic.catsButton"] = "catButton1,catButton2,catButton3";
            Engine.Aliases["gamelogic"] = "gameLogic";
            Object("homeButton", null, false); // the aquarium's: the back key in the main menu is not for it
            Sounds("climateLogic");
            Script<MusicSFX>("musicSFX");
            Script<LevelButton>("levelButton");

            // What the other parts' scripts need so that the launch logs nothing.
            var pp = new[] { "DaysLogged", "Level", "FishPorcentage", "TotalCapture", "CatCollection", "GearUnlock", "RepairGear", "TotalBait" };
            var names = new[] { "daysLoggedIn", "fishermanLevel", "fishesCollection", "fishesCaught", "catsUnlocked", "gearUnlocked", "repairGear", "baitsAquired" };
            for (int i = 0; i < names.Length; i++)
            {
                var achievement = Script<AchievementButton>(names[i]);
                achievement.achievementNumber = i + 1;
                achievement.PPAchievement = pp[i];
                achievement.numberAchievement = new[] { 1, 5, 10, 25, 50, 100 };
                achievement.priceAchievement = new[] { 10, 20, 30, 40, 50, 60 };
            }
            Engine.Aliases["dayLogged"] = "daysLoggedIn";
            Engine.Aliases["catUnlocked"] = "catsUnlocked";
            Script<MiniGame1>("miniGame1", null, false);
            foreach (var field in new[] { "miniGame1Logic", "minigame1", "CatConstructor.miniGame" })
            {
                Engine.Aliases[field] = "miniGame1";
            }
        }

        // The sounds of a script that plays them (AudioFromAnim), added before the script so that they are there at its Awake.
        static void Sounds(string name, GameObject parent = null, bool active = true)
        {
            Script<AudioFromAnim>(name, parent, active).sound = Blanks<AudioClip>("sound", 8);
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
