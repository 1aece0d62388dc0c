using System.Linq;
using UnityEngine;

namespace Play
{
    // Fishing, on the launch part's gear banner and the reel-in part's puppets: the cat tab, buying, the cats'
    // timers and payment tags, the tips after a cast, and what shortens the wait (food on the water, catnip).
    public static partial class SceneBuilder
    {
        static partial void BuildFishing()
        {
            var gear = Object("gearBanner");
            var cats = Enumerable.Range(1, 3).Select(n => Object("catButton" + n).GetComponent<CatsButton>()).ToArray();
            Engine.Aliases["CancelDescription.baitComponents"] = "baitsComponets";
            foreach (var owner in new[] { "RodButton", "LineButton", "BaitButton", "CatCharacterButton" })
            {
                Engine.Aliases[owner + ".catComponents"] = "descriptionCatComponents";
            }

            // Each cat's timer balloon: its countdown (child 0) and its payment tag, tappable once the balloon has grown.
            // The puppets are the reel-in part's.
            foreach (var cat in cats)
            {
                int n = cat.catNumber;
                string own = n == 1 ? "" : n.ToString();
                cat.timerBallon = Object("timerBallon" + own);
                Object("countdown" + own, cat.timerBallon);
                var pay = Button<PayCountDown>("paymentTag" + own, cat.timerBallon);
                (pay.catButton, pay.catSlot, cat.paymentTag) = (cat, n, pay.gameObject);
                pay.GetComponent<BoxCollider2D>().enabled = false;
                cat.arrowPuppet = Object("arrowPuppet" + n, null, false);
                cat.lessCostTime = new[] { 0, 5, 10, 15, 20, 30 };
            }
            Engine.Aliases["ConfirmButton.puppets"] = Engine.Aliases["CatCharacterButton.puppets"] = "catPuppet,catPuppet2,catPuppet3";

            // The cat tab: three cats around the selected one (the tab's child 0), arrows, the selected one's description (2/0).
            var catTab = Object("catComponents", gear);
            var holder = Object("catCharacters", catTab);
            var characters = new CatCharacterButton[3];
            for (int i = 1; i <= 3; i++)
            {
                var c = characters[i - 1] = Button<CatCharacterButton>("catCharacter" + i, Object("catCharacterSlot" + i, holder));
                (c.slotCat, c.catImages) = (i, Blanks<Sprite>("catImage", 9));
                c.unlockables = new[] { 1, 1, 5, 10, 15, 20, 30, 40, 99 };
                c.priceCharacters = new[] { 0, 50, 60, 80, 100, 120, 150, 200, 250 };
                c.nameCats = Enumerable.Range(1, 9).Select(k => "Cat " + k).ToArray();
            }
            var arrows = Object("catArrows", catTab);
            foreach (var right in new[] { false, true })
            {
                var arrow = Button<ArrowCats>(right ? "arrowCatRight" : "arrowCatLeft", arrows);
                (arrow.leftRight, arrow.catButtons) = (right, holder);
            }
            Object("catDescription", Object("catInfo", catTab));
            foreach (var cat in cats)
            {
                cat.catSelectButtons = characters;
            }

            // Buying: what the confirm button refreshes after a purchase.
            var confirm = Object("confirmButton").GetComponent<ConfirmButton>();
            var baits = Enumerable.Range(0, 7).Select(i => Object("baitButton" + i).GetComponent<BaitButton>()).ToArray();
            var baitCount = Script<BaitCount>("baitCount", Object("baitsComponets"));
            baitCount.baitNumbers = Enumerable.Range(0, 7).Select(i => Script<EasyFontTextMesh>("baitNumber" + i, baitCount.gameObject)).ToArray();
            confirm.baitCount = baitCount.gameObject;
            confirm.catButtons = characters.Select(c => c.gameObject).ToArray();
            confirm.rodsButtons = Enumerable.Range(1, 6).Select(i => Object("rodButton" + i)).ToArray();
            (confirm.baitsButtons, confirm.poings) = (baits, baits.Select(b => b.GetComponent<Animator>()).ToArray());

            // The tips after the 3rd, 5th and 6th cast, each closed by its first child.
            Tip<CancelFoodFish>("foodFishBanner", "cancelFoodFish").GetComponent<CircleCollider2D>();
            Tip<CancelRemember>("rememberBanner", "cancelRemember").GetComponent<CircleCollider2D>();
            Tip<ClaimCatchButton>("instantCatchBanner", "claimCatch").paymentTags = cats.Select(c => c.paymentTag).ToArray();

            // Shortening the wait: food on the water, and catnip (spawned by the idle pickups).
            var food = Script<FishFoodParticles>("fishFood");
            food.cats = cats;
            food.gameObject.AddComponent<FoodParticlesToWater>();
            Button<CatnipButton>("catnipButton", Object("catnipParent", null, false)).catButtons = cats;
            Script<CatnipEffect>("catnipEffect").catButtons = cats;
        }

        static T Tip<T>(string banner, string close) where T : Component
        {
            var parent = Object(banner, Object(banner + "Parent", null, false));
            return close == "claimCatch" ? Button<T>(close, parent) : Script<T>(close, parent);
        }
    }
}
