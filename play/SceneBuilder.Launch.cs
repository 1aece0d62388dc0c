using System.Linq;
using UnityEngine;

namespace Play
{
    // Launch, tutorial and weather.
    public static partial class SceneBuilder
    {
        static void BuildLaunch()
        {
            // The splash first: its Awake writes the caught-fish record that the others read. It closes the
            // splash (transform.parent.parent) once it has faded to the main menu.
            // Its child k is the slot of the k-th caught fish that it shows: the fish (0), its body (0) and the body's parts.
            var fishBuild = Script<FishBuild>("fishBuild", Object("splashFishes", Object("splash")));
            for (int k = 0; k < 5; k++)
            {
                Object("splashFish" + k, fishBuild.gameObject, false).transform.GetChild(0).GetChild(0).GetChild(3);
            }
            var camera = Script<Camera>("Main Camera");
            Script<AudioSource>("music", camera.gameObject).clip = new AudioClip { name = "music" };
            // The sounds: AudioFromAnim plays its clips on the camera's six audio sources; MiniGame1 plays clip 8 as the legendary fish's music.
            for (int i = 0; i < 6; i++)
            {
                camera.gameObject.AddComponent<AudioSource>();
            }
            Engine.Aliases["AudioFromAnim.sound"] = "sfx0,sfx1,sfx2,sfx3,sfx4,sfx5,sfx6,sfx7,sfx8";
            // The main menu, its background and the game's logic wait for the splash's end (FishBuild.FadeMainMenu).
            var mainMenu = Object("mainMenu", null, false);
            Engine.Aliases["FishBuild.backGround"] = "BGMainMenu";
            for (int slot = 1; slot <= 3; slot++)
            {
                var catSlot = Object("catSlot" + slot, mainMenu);
                var cat = Button<CatsButton>("catButton" + slot, catSlot);
                cat.catNumber = slot;
                Object("catShadow" + slot, catSlot);
                cat.idleSignals = new[] { Script<Animator>("idleSignal" + slot + "a"), Script<Animator>("idleSignal" + slot + "b") };
            }
            Script<Quantity>("quantity", mainMenu);
            var gameLogic = Script<GameLogic>("gameLogic", null, false);
            gameLogic.fishes = Enumerable.Range(0, 105).Select(Fish).ToList();
            gameLogic.weatherSprite = Blanks<Sprite>("weather", 6);
            gameLogic.balloons = Enumerable.Range(0, 3).Select(i => Object("balloon" + i)).ToArray();
            // The tutorial: GameLogic shows it on a first launch.
            Script<TutorialButton>("tutorialButton", null, false);
            Engine.Aliases["TutorialButton.catButton"] = "catButton1";
            // The main menu's buttons that the tutorial hides: the locked cat slots (0, 1), the level bar (2) and the aquarium (3),
            // shown again after the first catch, the others, and last the one shown then too but hidden on an iPhone X (child 13).
            Engine.Aliases["deactivateObjects"] = "catSlot2,catSlot3,levelButton,fishCollectorButton,weatherButton,taskButton,dailyRewardsButton,storeButton,baitShopButton,promoButton,settingsButton,giveCoins";
            Engine.Aliases["basicRodButton"] = "rodButton1";
            Engine.Aliases["basicLineButton"] = "lineButton1";
            Engine.Aliases["basicBaitButton"] = "baitButton0";
            BuildGear();
            Script<ModifyPlayerPrefs>("modifyPlayerPrefs");
            Script<IAPManager>("iapManager");
            // The weather: its button in the main menu, its banner (close, change by ad, ..., the five daily fish at 7).
            Button<WeatherButton>("weatherButton", mainMenu);
            var weatherBanner = Script<Execute>("weatherBanner", Object("weatherBannerParent", null, false)).gameObject;
            Button<CancelWeather>("cancelWeather", weatherBanner).GetComponent<CircleCollider2D>();
            Button<ChangeClimate>("changeClimate", weatherBanner);
            var climate = Script<ClimateLogic>("climateLogic");
            Art(climate, 6);
            // The day/night scenery: the main background's children in the order CatsButton moves them for the mini game and
            // OkSellButton puts them back: the sky (0), the sun or moon's holder (1), the stars (2), the clouds (3: the clear ones,
            // each moving a lane of its own, and the rainy ones), the mountains (4), the sea (5), the water's shines (6), the docks
            // (7), the waves (8) and the mini game's mountains (14). ClimateLogic shows the stars, clouds and shines, and its arrays
            // pair each piece before a change of climate with the one after, which cross-fade.
            var bg = Object("BGMainMenu", null, false);
            var sky = Object("sky", bg);
            Object("gradientBefore", sky);
            Object("gradientAfter", sky);
            Object("sunMoon", Object("astro", bg));
            Script<ShineStars>("stars", bg, false).transform.GetChild(4);
            var clouds = Object("clouds", bg);
            for (int i = 0; i < 8; i++)
            {
                Script<CloudController>((i < 4 ? "cloudsBefore" : "cloudsAfter") + i % 4, Object("cloudLane" + i, Object("clearClouds", clouds, false))).cloudNumber = i % 4;
            }
            for (int i = 0; i < 2; i++)
            {
                var storm = Script<CloudController>("cloudsRainy" + i, Object("rainyClouds", clouds, false));
                (storm.storm, storm.cloudNumber) = (true, i);
            }
            Pieces(clouds, 4, "cloudsBefore", "cloudsAfter");
            Pieces(clouds, 2, "cloudsRainy");
            Pieces(Object("mountains", bg), 2, "mountainsBefore", "mountainsAfter");
            var sea = Object("sea", bg);
            Object("oceanBefore", sea);
            Object("oceanAfter", sea);
            for (int i = 0; i < 2; i++)
            {
                var shine = Script<ShineOceanController>("oceanShine" + i, sea);
                (shine.shineOrder, shine.shineLayer) = (i, i + 1);
                shine.transform.GetChild(2);
            }
            Script<ShineWaterController>("shinesWater", bg, false).transform.GetChild(4);
            var docks = Object("docks", bg);
            Pieces(docks, 2, "docksBefore", "docksAfter");
            Pieces(docks, 3, "signalCatsBefore", "signalCatsAfter");
            for (int i = 0; i < 4; i++)
            {
                Script<DockWavesComtroller>("dockWave" + i, docks).wavesNumber = i;
            }
            var waves = Object("waves", bg);
            foreach (var field in new[] { "beforeDarkWaves", "afterDarkWaves", "beforeClearWaves", "afterClearWaves" })
            {
                for (int i = 0; i < 2; i++)
                {
                    Script<WaveController>(field + i, waves).waveNumber = i;
                }
                Pieces(waves, 2, field);
            }
            bg.transform.GetChild(13);
            Pieces(Object("miniGameMountains", bg, false), 2, "mountainsMiniGame");
            foreach (var field in new[] { "shadowCatsBefore", "shadowCatsAfter", "shadowFishBefore", "shadowFishAfter", "ShadowFishPuppet" })
            {
                Engine.Aliases["ClimateLogic." + field] = string.Join(",", Enumerable.Range(0, 3).Select(i => field + i));
            }
            Engine.Aliases["ClimateLogic.catsButton"] = "catButton1,catButton2,catButton3";
            Engine.Aliases["gamelogic"] = "gameLogic";
            Script<MusicSFX>("musicSFX");
            Script<LevelButton>("levelButton");
        }

        // The cat's gear banner as far as the tutorial goes through it: its four tabs, six rods, six lines, seven baits.
        // Its parent (CatsButton activates it, CancelGear leaves it inactive) holds the banner (0) and the item description (1).
        static void BuildGear()
        {
            var parent = Object("gearBannerParent", null, false);
            var gearBanner = Object("gearBanner", parent, false);
            // The banner's children as CatsButton, GearOption and CancelStore index them: 1 the cat tab, 2-4 holders of the
            // rod, line and bait tabs, 8-11 the cat, rod, line and bait panels.
            Object("gearTabsBack", gearBanner);
            var tabNames = new[] { "catTab", "rodButton", "fishingLineButton", "baitButton" };
            for (int type = 1; type <= 4; type++)
            {
                var tab = Button<GearOption>(tabNames[type - 1], type == 1 ? gearBanner : Object(tabNames[type - 1] + "Holder", gearBanner));
                (tab.gearType, tab.lineColors) = (type, new Gradient[6]);
                Art(tab, 7);
            }
            foreach (var name in new[] { "gearBanner5", "gearBanner6", "gearBanner7", "catComponents", "rodComponents", "linesComponents", "baitsComponets" })
            {
                Object(name, gearBanner);
            }
            Engine.Aliases["gearButtons"] = string.Join(",", tabNames);
            Engine.Aliases["RodButton.gearButton"] = "rodButton";
            Engine.Aliases["LineButton.gearButton"] = "fishingLineButton";
            Engine.Aliases["BaitButton.gearButton"] = "baitButton";
            var levels = new[] { 1, 5, 10, 20, 30, 40, 50 };
            var prices = new[] { 0, 500, 1000, 2000, 4000, 8000, 16000 };
            var repairs = new[] { 200, 300, 400, 500, 600, 700 };
            for (int type = 1; type <= 6; type++)
            {
                var rod = Button<RodButton>("rodButton" + type, Object("rodComponents", gearBanner));
                (rod.rodType, rod.unlockables, rod.priceBuy, rod.priceRepair) = (type, levels, prices, repairs);
                Art(rod, 6);
                var line = Button<LineButton>("lineButton" + type, Object("linesComponents", gearBanner));
                (line.lineType, line.unlockables, line.priceBuy, line.priceRepair) = (type, levels, prices, repairs);
                line.maxLifeLine = new[] { 3, 4, 5, 6, 7, 9 }[type - 1];
                line.lineColors = new Gradient[6];
                Art(line, 6);
            }
            for (int type = 0; type < 7; type++)
            {
                var bait = Button<BaitButton>("baitButton" + type, Object("baitsComponets", gearBanner));
                (bait.baitType, bait.unlockables, bait.priceBuy) = (type, levels, prices);
                Art(bait, 7);
            }
            var description = Script<Execute>("descriptionGearBanner", parent, false).gameObject;
            Button<CancelDescription>("cancelDescription", description).GetComponent<CircleCollider2D>();
            Engine.Aliases["CancelDescription.catCharacterButton"] = "catTab";
            Button<ConfirmButton>("confirmButton", description);
            Button<ReadyButton>("readyButton", gearBanner);
            Engine.Aliases["ReadyButton.catButtons"] = "catButton1,catButton2,catButton3";
            Button<CancelGear>("cancelGear", gearBanner).GetComponent<CircleCollider2D>();
            Engine.Aliases["catSlots"] = "catSlot1,catSlot2,catSlot3";
            Engine.Aliases["gearDescription"] = "descriptionGearBanner";
            Engine.Aliases["linesButtons"] = string.Join(",", Enumerable.Range(1, 6).Select(i => "lineButton" + i));
            Engine.Aliases["rodSelectedButton"] = string.Join(",", Enumerable.Range(1, 6).Select(i => "rodButton" + i));
            Engine.Aliases["lineSelectedButton"] = string.Join(",", Enumerable.Range(1, 6).Select(i => "lineButton" + i));
            Engine.Aliases["baitSelectedButton"] = string.Join(",", Enumerable.Range(0, 7).Select(i => "baitButton" + i));
            Engine.Aliases["BaitButton.baitsTag"] = string.Join(",", Enumerable.Range(0, 7).Select(i => "baitTag" + i));
        }

        // The scenery pieces of ClimateLogic's arrays, named after them, under their group.
        static void Pieces(GameObject group, int count, params string[] fields)
        {
            foreach (var field in fields)
            {
                Engine.Aliases["ClimateLogic." + field] = string.Join(",", Enumerable.Range(0, count).Select(i => Object(field + i, group).name));
            }
        }

        // Blank art in every array of sprites of the script.
        static void Art(Component script, int count)
        {
            foreach (var f in script.GetType().GetFields().Where(f => f.FieldType == typeof(Sprite[])))
            {
                f.SetValue(script, Blanks<Sprite>(f.Name, count));
            }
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
