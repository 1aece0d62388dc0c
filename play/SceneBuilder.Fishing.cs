using System.Linq;
using UnityEngine;

namespace Play
{
    // Fishing: a cat's gear banner, buying gear and cats, casting and shortening the wait.
    public static partial class SceneBuilder
    {
        static partial void BuildFishing()
        {
            // The game's sound players: the scripts index the camera's six audio sources.
            var camera = Object("Main Camera");
            while (camera.GetComponents<AudioSource>().Length < 6)
            {
                camera.AddComponent<AudioSource>();
            }
            // The tutorial's and the reel-in's scripts wait switched off until the game starts them.
            Object("tutorialButton", null, false);
            // The reel-in mini game waits switched off until a cat's catch starts it.
            Script<MiniGame1>("miniGame1Logic").enabled = false;
            foreach (var field in new[] { "CatConstructor.miniGame", "BuoyMiniGame.minigame1", "ResumeButton.miniGame1" })
            {
                Engine.Aliases[field] = "miniGame1Logic";
            }
            Engine.Aliases["gamelogic"] = "gameLogic";
            Engine.Aliases["gearDescription"] = "descriptionGearBanner";
            Engine.Aliases["baitComponents"] = "baitsComponets";
            foreach (var owner in new[] { "RodButton", "LineButton", "BaitButton", "CatCharacterButton" })
            {
                Engine.Aliases[owner + ".catComponents"] = "descriptionCatComponents";
            }

            // The gear banner: its close, the four tabs, the puppet's place, Ready, and the tabs' contents at 8 to 11.
            var gear = Object("gearBanner", Object("gearEquipment", null, false));
            Script<CancelGear>("cancelGear", gear).GetComponent<CircleCollider2D>();
            var tabs = new[] { Button<GearOption>("catCharacterButton", gear), Button<GearOption>("rodButton", Object("rodTab", gear)),
                Button<GearOption>("fishingLineButton", Object("lineTab", gear)), Button<GearOption>("baitButton", Object("baitTab", gear)) };
            var puppetParent = Object("puppetParent", gear);
            var ready = Button<ReadyButton>("readyButton", gear);
            Object("gearTip", gear);
            var catContents = Object("catComponents", gear);
            var rodContents = Object("rodComponents", gear);
            var lineContents = Object("linesComponents", gear);
            var baitContents = Object("baitsComponets", gear);

            // The description of an item, with its confirm and cancel.
            var description = Object("descriptionGearBanner", Object("gearDescriptionRoot"), false);
            description.AddComponent<Execute>();
            Script<CancelDescription>("cancelDescription", description).GetComponent<CircleCollider2D>();
            var confirm = Button<ConfirmButton>("confirmButton", description);
            Button<StoreButton>("storeButton");

            // The three cats: each one's puppet in its slot (the background's 16th child), fish, timer and payment tag.
            var slots = Object("catSlots", Object("BGMainMenu"));
            var catButtons = Enumerable.Range(1, 3).Select(n => Object("catButton" + n).GetComponent<CatsButton>()).ToArray();
            var puppets = new CatConstructor[3];
            foreach (var cat in catButtons)
            {
                int n = cat.catNumber;
                cat.catSlot = Object("puppetSlot" + n, slots);
                Object("puppetShadow" + n, cat.catSlot);
                Object("puppetLight" + n, cat.catSlot);
                cat.catPuppet = Object("catPuppet" + n, cat.catSlot);
                var body = Script<SpriteRenderer>("catBody" + n, cat.catPuppet);
                var face = body.gameObject.AddComponent<MissedTapCat>();
                face.catSlot = n;
                face.spritesMouth = Blanks<Sprite>("mouth", 6);
                face.eyeLids = Blanks<Sprite>("eyeLid", 36);
                for (int i = 1; i < 6; i++)
                {
                    Object("catPuppet" + n + "part" + i, cat.catPuppet);
                }
                Object("catnipSparks" + n, cat.catPuppet, false);
                puppets[n - 1] = Script<CatConstructor>("catPuppet" + n);
                puppets[n - 1].catBuild = n;
                puppets[n - 1].actualCatBody = new[] { body }.Concat(Enumerable.Range(1, 32).Select(i => Script<SpriteRenderer>("cat" + n + "Part" + i, Object("catParts" + n)))).ToArray();
                puppets[n - 1].cats = Enumerable.Range(1, 9).Select(c => new Cats(Blanks<Sprite>("cat" + c + "part", 33))).ToList();
                puppets[n - 1].rodSprites = puppets[n - 1].reelSprites = Blanks<Sprite>("rod", 6);
                puppets[n - 1].lineColors = Enumerable.Range(0, 6).Select(i => new Gradient()).ToArray();
                cat.fish = Object("fish" + n, null, false);
                cat.timerBallon = Object("timerBallon" + n);
                var pay = Button<PayCountDown>("paymentTag" + n, cat.timerBallon);
                pay.catButton = cat;
                pay.catSlot = n;
                cat.paymentTag = pay.gameObject;
                cat.arrowPuppet = Object("arrowPuppet" + n, null, false);
                cat.buoySprites = Blanks<Sprite>("buoy", 6);
                cat.lessCostTime = new[] { 0, 5, 10, 15, 20, 30 };
                cat.gearButtons = tabs;
                cat.idleSignals = new[] { Script<Animator>("idleSignal" + n + "a"), Script<Animator>("idleSignal" + n + "b") };
            }

            // The cat tab: three cats around the selected one, with arrows, and the selected one's description.
            var catHolder = Object("catCharacters", catContents);
            var characters = Enumerable.Range(1, 3).Select(i => Button<CatCharacterButton>("catCharacter" + i, Object("catCharacterSlot" + i, catHolder))).ToArray();
            Object("catArrows", catContents);
            Object("catDescription", Object("catInfo", catContents));
            foreach (var c in characters)
            {
                c.slotCat = c.name[^1] - '0';
                c.puppets = puppets;
                c.unlockables = new[] { 1, 1, 5, 8, 12, 16, 20, 25, 99 };
                c.priceCharacters = new[] { 0, 50, 60, 80, 100, 120, 150, 200, 250 };
                c.nameCats = Enumerable.Range(1, 9).Select(i => "Cat " + i).ToArray();
                c.catImages = Blanks<Sprite>("catImage", 9);
            }
            foreach (var right in new[] { false, true })
            {
                var arrow = Button<ArrowCats>(right ? "arrowRight" : "arrowLeft", Object("catArrows"));
                arrow.leftRight = right;
                arrow.catButtons = catHolder;
            }

            // Six rods, six lines and seven baits: unlock levels and prices in coins.
            var rods = Enumerable.Range(1, 6).Select(i => Button<RodButton>("rod" + i, rodContents)).ToArray();
            var lines = Enumerable.Range(1, 6).Select(i => Button<LineButton>("line" + i, lineContents)).ToArray();
            var baits = Enumerable.Range(0, 7).Select(i => Button<BaitButton>("bait" + i, baitContents)).ToArray();
            foreach (var rod in rods)
            {
                rod.rodType = rod.name[^1] - '0';
                rod.unlockables = new[] { 1, 1, 5, 10, 15, 20 };
                rod.priceBuy = new[] { 0, 300, 1500, 4000, 9000, 20000 };
                rod.priceRepair = new int[6];
                rod.rodSprites = rod.reelSprites = rod.fixedRod = Blanks<Sprite>("rod", 6);
                rod.gearButton = tabs[1];
            }
            foreach (var line in lines)
            {
                line.lineType = line.name[^1] - '0';
                line.maxLifeLine = new[] { 3, 4, 5, 6, 7, 9 }[line.lineType - 1];
                line.unlockables = new[] { 1, 1, 6, 11, 16, 22 };
                line.priceBuy = new[] { 0, 250, 1200, 3500, 8000, 18000 };
                line.priceRepair = new[] { 20, 50, 120, 300, 600, 1200 };
                line.fixedLine = line.brokenLine = Blanks<Sprite>("line", 6);
                line.lineColors = puppets[0].lineColors;
                line.gearButton = tabs[2];
            }
            var baitTags = Enumerable.Range(0, 7).Select(i => Script<SpriteRenderer>("baitTag" + i, Object("baitTags"))).ToArray();
            foreach (var bait in baits)
            {
                bait.baitType = bait.name[^1] - '0';
                bait.unlockables = new[] { 1, 1, 2, 4, 6, 8, 10 };
                bait.priceBuy = new[] { 50, 100, 100, 100, 100, 100, 100 };
                bait.wormImages = bait.wormBait = bait.climateSymbols = Blanks<Sprite>("bait", 7);
                bait.baitsTag = baitTags;
                bait.gearButton = tabs[3];
            }
            var baitCount = Script<BaitCount>("baitsComponets");
            baitCount.baitNumbers = Enumerable.Range(0, 7).Select(i => Script<EasyFontTextMesh>("baitNumber" + i, Object("baitNumbers"))).ToArray();
            foreach (var tab in tabs)
            {
                tab.gearType = System.Array.IndexOf(tabs, tab) + 1;
                tab.rodSprites = tab.reelSprites = Blanks<Sprite>("rod", 6);
                tab.buoySprites = Blanks<Sprite>("buoy", 6);
                tab.wormBait = Blanks<Sprite>("bait", 7);
                tab.lineColors = puppets[0].lineColors;
            }
            foreach (var cat in catButtons)
            {
                cat.catSelectButtons = characters;
                cat.rodSelectedButton = rods;
                cat.lineSelectedButton = lines;
                cat.baitSelectedButton = baits;
            }

            confirm.puppets = puppets;
            confirm.catButtons = characters.Select(c => c.gameObject).ToArray();
            confirm.rodsButtons = rods.Select(r => r.gameObject).ToArray();
            confirm.linesButtons = lines.Select(l => l.gameObject).ToArray();
            confirm.baitsButtons = baits;
            confirm.baitCount = baitCount.gameObject;
            confirm.poings = baits.Select(b => b.GetComponent<Animator>()).ToArray();
            foreach (var (name, key, steps) in new[] { ("catUnlocked", "CatCollection", 9), ("gearUnlocked", "GearUnlock", 30), ("repairGear", "RepairGear", 10), ("totalBait", "TotalBait", 100), ("fishesCollection", "FishPorcentage", 25) })
            {
                var achievement = Script<AchievementButton>(name);
                achievement.PPAchievement ??= key;
                achievement.numberAchievement ??= new[] { steps, steps * 2, steps * 3 };
                achievement.priceAchievement ??= new[] { 5, 10, 20 };
            }

            // Ready: casts with the cat's gear; closing the banner puts the puppet back and may show a tip.
            ready.catButtons = catButtons.Select(c => c.gameObject).ToArray();
            ready.puppetParent = puppetParent.transform;
            var cancelGear = Object("cancelGear").GetComponent<CancelGear>();
            cancelGear.catSlots = catButtons.Select(c => c.catSlot).ToArray();
            Script<CancelFoodFish>("cancelFoodFish", Object("foodFishBanner", Object("foodFishRoot", null, false))).GetComponent<CircleCollider2D>();
            Script<CancelRemember>("cancelRemember", Object("rememberBanner", Object("rememberRoot", null, false))).GetComponent<CircleCollider2D>();
            Button<ClaimCatchButton>("claimCatch", Object("instantCatchBanner", Object("instantCatchRoot", null, false)))
                .paymentTags = catButtons.Select(c => c.paymentTag).ToArray();

            // Shortening the wait: food on the water, and catnip (spawned by the idle pickups).
            var food = Script<FishFoodParticles>("fishFood");
            food.cats = catButtons;
            food.gameObject.AddComponent<FoodParticlesToWater>();
            var catnip = Button<CatnipButton>("catnipButton", Object("catnipParent", null, false));
            catnip.catButtons = catButtons;
            Script<ClimateLogic>("climateLogic").catsButton = catButtons;
            Script<CatnipEffect>("catnipEffect").catButtons = catButtons;

            // The sounds the scripts play by index, on every scripted object so far.
            foreach (var go in Engine.Objects.Where(o => o.GetComponents<MonoBehaviour>().Any() && o.GetComponents<AudioFromAnim>().Length == 0).ToList())
            {
                go.AddComponent<AudioFromAnim>().sound = Blanks<AudioClip>("sound", 4);
            }
        }
    }
}
