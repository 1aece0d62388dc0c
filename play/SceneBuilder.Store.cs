using UnityEngine;

namespace Play
{
    // Store: packs and the free-coins ad, promos, the bait shop with power-ups, the coins/gems exchange.
    public static partial class SceneBuilder
    {
        static partial void BuildStore()
        {
            var mainMenu = Object("mainMenu");
            Button<StoreButton>("storeButton", mainMenu);
            Button<GearButton>("baitShopButton", mainMenu);
            Circle<PromoButton>("promoButton", mainMenu);

            // The underwater store: its banner's child i is the close (0), the ad (1) or the pack of packSelected i.
            var store = Object("store", null, false);
            var storeBanner = Object("storeBanner", store);
            // Closed over the gear, it gives the colliders back to the gear banner (child 0) or its description (1).
            Button<CancelStore>("cancelStore", storeBanner).gearComponents = Object("gearBannerParent");
            Circle<StorePack>("adButton", storeBanner).packSelected = 1;
            for (int pack = 1; pack <= 7; pack++)
            {
                Button<StorePack>("pack" + pack, storeBanner).packSelected = pack + 1;
            }
            var fade = new[] { Script<Animator>("fadeTransaction") };
            var yes = Button<YesTransaction>("yesTransaction", store);
            var no = Button<NoTransaction>("noTransaction", store);
            yes.noButton = no.gameObject;
            no.yesButton = yes.GetComponent<BoxCollider2D>();
            no.yesButton.enabled = no.GetComponent<BoxCollider2D>().enabled = false;
            no.fadeObjects = fade;
            string[] exchanges = { "needGems", "needCoins" };
            for (int i = 0; i < 2; i++)
            {
                var exchange = Button<TransactionButton>(exchanges[i], store);
                exchange.transactionNumber = i + 1;
                exchange.yesButton = yes.gameObject;
                exchange.noButton = no.gameObject;
                exchange.fadeObjects = fade;
            }

            // The promo banner: its child i is promo i's flag, with its buy button.
            var promosBanner = Object("promosBanner", Object("promos", null, false));
            Script<Execute>("promosBanner");
            Button<CancelPromos>("cancelPromo", promosBanner);
            for (int promo = 1; promo <= 4; promo++)
            {
                Button<BuyPromo>("buyPromo" + promo, Object("promo" + promo, promosBanner)).promoNumber = promo;
            }

            // The bait shop: close, arrows, baits page, power-ups page, title; CancelPowerUps closes it after power-up 1.
            var banner = Object("baitsPowerupsBanner", Object("baitsPowerups", null, false));
            Script<Execute>("baitsPowerupsBanner");
            Circle<CancelBaitBanner>("cancelBaitBanner", banner);
            var arrows = Object("arrows", banner);
            // The baits page: the gear's seven baits for sale (baitBanner), each opening the gear's description.
            var baits = Object("baitComponents", banner);
            for (int i = 0; i < 7; i++)
            {
                var gear = Object("baitButton" + i).GetComponent<BaitButton>();
                var bait = Button<BaitButton>("shopBait" + i, baits);
                (bait.baitType, bait.baitBanner, bait.unlockables, bait.priceBuy) = (i, true, gear.unlockables, gear.priceBuy);
                Art(bait, 7);
            }
            var powerUps = Object("powerupsComponents", banner);
            var title = Script<EasyFontTextMesh>("baitsTitle", banner);
            Script<CancelPowerUps>("cancelPowerUps", banner);
            for (int i = 1; i <= 3; i++)
            {
                Button<PowerUpButton>("powerUp" + i, powerUps).powerupNumber = i;
            }
            foreach (var side in new[] { "arrowLeft", "arrowRight" })
            {
                var arrow = Button<ArrowBaitsPowerUps>(side, arrows);
                arrow.leftRight = side == "arrowRight";
                arrow.titleText = title;
            }

            Engine.Aliases["IAPManager.powerUpsBanner"] = "baitsPowerupsBanner";
            Engine.Aliases["CancelPowerUps.fadePowerUps"] = "fadeBaitsBanner";
            Engine.Aliases["CancelBaitBanner.gearDescriptionBanner"] = "descriptionGearBanner";
            Engine.Aliases["CancelDescription.baitsBanner"] = "baitsPowerupsBanner";
            Engine.Aliases["plusSprite1"] = Engine.Aliases["storePlusSprite"] = "plusStore";
        }
    }
}
