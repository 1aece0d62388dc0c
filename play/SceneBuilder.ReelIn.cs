using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Play
{
    // Reel-in: the mini game, keep or sell, the extra cat slot and the idle pickups.
    public static partial class SceneBuilder
    {
        static partial void BuildReelIn()
        {
            // The background: child 15 holds the cats on the dock (slots 0-2) and their fish (3-5).
            var bg = Object("BGMainMenu");
            bg.transform.GetChild(14);
            var miniGame = Script<MiniGame1>("miniGame1", bg);
            miniGame.enabled = false;
            miniGame.arrowPositions = Enumerable.Range(0, 4).Select(side => new Vector3(side, 0, 0)).ToArray();
            miniGame.arrowRotations = new Vector3[4];
            miniGame.climateImages = Blanks<Sprite>("climate", 6);
            bg.transform.GetChild(18);
            string[] slots = { "catSlot", "dockSlot2", "dockSlot3" }, fishes = { "fish", "fish2", "fish3" };
            string[] puppets = { "catPuppet", "catPuppet2", "catPuppet3" }, cats = { "cat", "cat2", "cat3" };
            // The slots first (0-2), their fish after them (3-5).
            for (int i = 0; i < 3; i++)
            {
                Object(slots[i], miniGame.gameObject, i == 0);
            }
            for (int i = 0; i < 3; i++)
            {
                var slot = Object(slots[i]);
                slot.transform.GetChild(1);
                var puppet = Script<CatConstructor>(puppets[i], slot);
                puppet.catBuild = i + 1;
                puppet.rodSprites = Blanks<Sprite>("rod", 6);
                puppet.reelSprites = Blanks<Sprite>("reel", 6);
                puppet.lineColors = new Gradient[6];
                puppet.cats = Enumerable.Range(0, 9).Select(c => new Cats(Blanks<Sprite>("cat" + c, 33))).ToList();
                var cat = Script<MissedTapCat>(cats[i], puppet.gameObject);
                cat.catSlot = i + 1;
                // The puppet's last child is the catnip effect, which the mini game switches off.
                puppet.transform.GetChild(6);
                cat.eyeLids = Blanks<Sprite>("eyelid", 36);
                cat.spritesMouth = Blanks<Sprite>("mouth", 10);
                var rod = cat.transform.GetChild(0).GetChild(0);
                rod.GetChild(0);
                Script<LineBehaviour>(i == 0 ? "line" : "line" + (i + 1), rod.gameObject);
                puppet.actualCatBody = Enumerable.Repeat(cat.GetComponent<SpriteRenderer>(), 33).ToArray();
                var catsButton = Script<CatsButton>("catButton" + (i + 1));
                // The slot on the menu: the button, the lock (1, 2), the new-cat mark (4), the bite warning last.
                catsButton.transform.parent.GetChild(4);
                catsButton.catSlot = slot;
                catsButton.catPuppet = puppet.gameObject;
                catsButton.fish = Script<FishEvents>(fishes[i], miniGame.gameObject, false).gameObject;
                catsButton.garbageImage = Blanks<Sprite>("garbage", 3);
                catsButton.buoySprites = Blanks<Sprite>("buoy", 6);
            }
            // The legendary fish's buoy, shown at each of its levels; its clip sends CatArrow, CatJump, CatCrash, BuoyEnd.
            Script<BuoyMiniGame>("buoy", miniGame.gameObject, false);
            Engine.Aliases["miniGame1Logic"] = Engine.Aliases["minigame1"] = Engine.Aliases["CatConstructor.miniGame"] = "miniGame1";
            Engine.Aliases["bgMainMenu"] = Engine.Aliases["bGMainMenu"] = "BGMainMenu";
            Engine.Aliases["SellGarbageButton.cats"] = "miniGame1";
            Engine.Aliases["OkSellButton.cats"] = Engine.Aliases["YesQuit.cats"] = string.Join(",", slots);
            Engine.Aliases["CancelGear.catSlots"] = string.Join(",", slots);
            Engine.Aliases["OkSellButton.fishes"] = Engine.Aliases["YesQuit.fishes"] = string.Join(",", fishes);

            // The mini game's interface: pause (0), hearts (1), the pause banner (2), the catch banners.
            var ui = Object("miniGameInterface", null, false);
            var pause = Script<PauseButton>("pauseButton", ui);
            pause.GetComponent<CircleCollider2D>().enabled = false;
            Object("heartsMiniGame", ui).transform.GetChild(8);
            var pauseBanner = Object("pauseBanner", ui, false);
            Object("fadePause", pauseBanner);
            Button<ResumeButton>("resumeButton", pauseBanner);
            Button<ReleaseButton>("releaseButton", pauseBanner);
            Button<NoQuitButton>("noQuitButton", pauseBanner);
            Button<YesQuit>("yesQuitMiniGame", pauseBanner);
            Engine.Aliases["yesQuitButton"] = "yesQuitMiniGame";
            var captureBanner = Object("fishCaptureBanner", ui, false);
            Button<OkSellButton>("okSellMiniGame", captureBanner);
            Engine.Aliases["okSellButton"] = "okSellMiniGame";
            var share = Button<ShareButton>("shareButton", Object("screenShotBanner", ui));
            share.textureBytes = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            Object("sprite", share.gameObject);

            // The garbage banner: sell (0).
            var garbage = Object("garbageBanner", Object("garbageBanners", null, false));
            Button<SellGarbageButton>("sellGarbageButton", garbage);

            // The extra slot's banner: cancel (0), buy (1).
            var spot = Object("spotBanner", Object("spotBanners", null, false));
            Script<Execute>("spotBanner");
            Script<CancelSpot>("cancelSpot", spot);
            Script<CancelSpot>("cancelSpot").GetComponent<CircleCollider2D>().enabled = false;
            Button<BuySpotButton>("buySpotButton", spot);

            // The idle pickups, each under the parent that ClimateLogic shows.
            Button<BottleButton>("bottleButton", Object("bottleParent", null, false));
            Button<EnvelopeButton>("envelopeButton", Object("envelopeParent", null, false));

            foreach (var name in new[] { "resumeButton", "releaseButton", "noQuitButton", "yesQuitMiniGame", "okSellMiniGame", "shareButton", "sellGarbageButton", "buySpotButton", "bottleButton", "envelopeButton" })
            {
                Object(name).GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
}
