using System.Globalization;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class StoreTests
    {
        // The store's scripts (others' exceptions are their parts' to fix).
        const string Scripts = "StoreButton|CancelStore|StorePack|IAPManager|PromoButton|BuyPromo|CancelPromos|GearButton|ArrowBaitsPowerUps|PowerUpButton|CancelPowerUps|CancelBaitBanner|TransactionButton|YesTransaction|NoTransaction";

        /// <summary>
        /// Both balances on one line without carriage returns, so one Equal checks them on either
        /// line ending.
        /// </summary>
        static string Money(GameSession session) =>
            session.Run("prefs coin_currency_ID jewel_currency_ID").Replace("\r", "").Replace("\n", " ").Trim();

        static string Prefs(GameSession session) => session.Run("prefs coin_currency_ID jewel_currency_ID VIPMember");

        [Fact]
        public void StoreOpensAndClosesOverTheMenuAndItsAdPaysOnceAnHour()
        {
            using var session = GameSession.PastTutorial();
            session.Run("tap storeButton", "wait 1");
            Assert.Contains("store: active", session.Run("show store"));
            // While the store is open, the menu under it takes no taps.
            Assert.Contains("BoxCollider2D (disabled)", session.Run("show catButton1"));
            session.Run("tap adButton", "wait 1");
            Assert.Contains("coin_currency_ID = 100", Prefs(session));
            Assert.Contains("CircleCollider2D (disabled)", session.Run("show adButton"));
            // The countdown starts just under an hour after the ad pays.
            Assert.Contains("59: 5", session.Run("show adButton/3"));
            session.Run("tap cancelStore", "wait 1");
            Assert.Contains("store: inactive", session.Run("show store"));
            Assert.DoesNotContain("(disabled)", session.Run("show catButton1"));
            session.NoErrorsFrom(Scripts);
        }

        [Fact]
        public void TheAdStaysOffAfterARestartAndTheStoreGivesABannerItsButtonsBack()
        {
            using var session = GameSession.PastTutorial();
            session.Run("tap storeButton", "wait 1", "tap adButton", "wait 1", "quit");
            session.Restart();
            session.Run("tap baitShopButton", "wait 1", "tap storeButton", "wait 1");
            Assert.Contains("has no enabled collider", session.Run("tap adButton"));
            Assert.Contains("coin_currency_ID = 100", Prefs(session));
            // The store blocks the bait shop's arrow and gives it back on closing. The cat button
            // stays blocked because the bait shop is still open.
            Assert.Contains("(disabled)", session.Run("show arrowRight"));
            session.Run("tap cancelStore", "wait 1");
            Assert.DoesNotContain("(disabled)", session.Run("show arrowRight"));
            Assert.Contains("BoxCollider2D (disabled)", session.Run("show catButton1"));
            session.NoErrorsFrom(Scripts);
        }

        [Fact]
        public void APackIsRefusedUnpaidAndCreditedWhenTheStorePays()
        {
            using var session = GameSession.PastTutorial();
            session.Run("tap storeButton", "wait 1");
            Assert.Contains("Purchase Failed", session.Run("tap pack1"));
            // A refused purchase leaves the coin key unset.
            Assert.Contains("coin_currency_ID is not set", Prefs(session));
            // Pays as the store would, by product id. pack1 gives 500 coins and 10 jewels (see the
            // last test), so pack4 adds the other 4500 and 80.
            StandInStore.Pay("pack1_id");
            StandInStore.Pay("pack4_id");
            var prefs = Prefs(session);
            Assert.Contains("coin_currency_ID = 5000", prefs);
            Assert.Contains("jewel_currency_ID = 90", prefs);
            Assert.Contains("VIPMember = 225", prefs);
            // 225 VIP points with 1775 shown: the two add to 2000.
            Assert.Contains("1775", session.Run("show becomeVipText"));
            session.NoErrorsFrom(Scripts);
        }

        [Fact]
        public void ThePromoBannerShowsThePromoAndItsTimeAndItsBuyIsRefused()
        {
            using var session = GameSession.PastTutorial();
            // One second into a 72-hour promo.
            Assert.Contains("71h: 59m", session.Run("wait 1", "show promoButton/1"));
            session.Run("tap promoButton", "wait 1");
            Assert.Contains("promo1 [", session.Run("ls promosBanner"));
            Assert.Contains("promo2 (inactive)", session.Run("ls promosBanner"));
            Assert.Contains("BoxCollider2D (disabled)", session.Run("show catButton1"));
            Assert.Contains("Purchase Failed", session.Run("tap buyPromo1"));
            Assert.Contains("coin_currency_ID is not set", Prefs(session));
            session.Run("tap cancelPromo", "wait 1");
            Assert.Contains("promos: inactive", session.Run("show promos"));
            Assert.DoesNotContain("(disabled)", session.Run("show catButton1"));
            session.NoErrorsFrom(Scripts);

            // A phone that writes the day first counts down the same.
            var culture = CultureInfo.CurrentCulture;
            // The culture is restored in finally so later tests keep the default.
            CultureInfo.CurrentCulture = new CultureInfo("en-GB");
            try
            {
                using var dayFirst = GameSession.PastTutorial();
                Assert.Contains("71h: 59m", dayFirst.Run("wait 1", "show promoButton/1"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void APaidPromoCreditsClosesTheBannerAndTurnsToAnotherPromoForADay()
        {
            using var session = GameSession.PastTutorial();
            session.Run("tap promoButton", "wait 1");
            StandInStore.Pay("promo2_id");
            session.Run("wait 1");
            var prefs = Prefs(session);
            Assert.Contains("coin_currency_ID = 1000", prefs);
            Assert.Contains("jewel_currency_ID = 20", prefs);
            Assert.Contains("VIPMember = 50", prefs);
            Assert.Contains("promos: inactive", session.Run("show promos"));
            // Any promo other than the first.
            Assert.Matches("PromoNumber = [234]", session.Run("prefs PromoNumber"));
            // The next promo runs for 24 hours.
            Assert.Contains("23h: 59m", session.Run("show promoButton/1"));
            session.NoErrorsFrom(Scripts);
        }

        [Fact]
        public void TheBaitShopTurnsToPowerUpsWhosePurchaseIsRefusedAndCloses()
        {
            using var session = GameSession.PastTutorial();
            session.Run("tap baitShopButton", "wait 1");
            Assert.Contains("baitsPowerups: active", session.Run("show baitsPowerups"));
            Assert.Contains("BoxCollider2D (disabled)", session.Run("show catButton1"));
            session.Run("tap arrowRight", "wait 1");
            Assert.Contains("powerupsComponents: active", session.Run("show powerupsComponents"));
            Assert.Contains("baitComponents: inactive", session.Run("show baitComponents"));
            Assert.Contains("Purchase Failed", session.Run("tap powerUp2"));
            Assert.Contains("PowerUp2 = 0", session.Run("prefs PowerUp2"));
            session.Run("tap arrowLeft", "wait 1");
            Assert.Contains("baitComponents: active", session.Run("show baitComponents"));
            session.Run("tap cancelBaitBanner", "wait 1");
            Assert.Contains("baitsPowerups: inactive", session.Run("show baitsPowerups"));
            Assert.DoesNotContain("(disabled)", session.Run("show catButton1"));
            session.NoErrorsFrom(Scripts);
        }

        [Fact]
        public void TheBaitShopSellsBaitsForCoinsAndTheirDescriptionClosesBackToTheShop()
        {
            // Level 5 and exactly 500 coins, the price of one bait1 purchase, so the second one is
            // refused.
            using var session = GameSession.PastTutorial(() => { EncryptedPlayerPrefs.SetInt("Level", 5); EncryptedPlayerPrefs.SetInt("coin_currency_ID", 500); });
            string prefs = "prefs coin_currency_ID BaitQuantity1 TotalBait";
            session.Run("tap baitShopButton", "wait 1", "tap shopBait1", "wait 1", "tap confirmButton", "wait 1");
            Assert.Equal("coin_currency_ID = 0\nBaitQuantity1 = 10\nTotalBait = 20", session.Run(prefs).Trim());
            // Refused for lack of coins: the store opens over the description, and nothing changes.
            session.Run("tap shopBait1", "wait 1", "tap confirmButton", "wait 1", "tap cancelStore", "wait 1", "tap cancelDescription", "wait 1");
            Assert.Equal("coin_currency_ID = 0\nBaitQuantity1 = 10\nTotalBait = 20", session.Run(prefs).Trim());
            Assert.Contains("descriptionGearBanner: active", session.Run("tap shopBait2", "wait 1", "show descriptionGearBanner"));
            session.NoErrorsFrom(Scripts);
        }

        [Fact]
        public void APaidPowerUpIsSoldOutAndPowerUp1ClosesTheBanner()
        {
            using var session = GameSession.PastTutorial();
            session.Run("tap baitShopButton", "wait 1", "tap arrowRight", "wait 1");
            StandInStore.Pay("powerup2_id");
            Assert.Contains("PowerUp2 = 1", session.Run("prefs PowerUp2"));
            // A paid power-up can't be bought again.
            Assert.Contains("has no enabled collider", session.Run("tap powerUp2"));
            Assert.Contains("powerUp2/1/1: active", session.Run("show powerUp2/1/1"));
            StandInStore.Pay("powerup1_id");
            session.Run("wait 1");
            Assert.Contains("baitsPowerups: inactive", session.Run("show baitsPowerups"));
            Assert.Contains("VIPMember = 125", Prefs(session));
            session.NoErrorsFrom(Scripts);
        }

        [Fact]
        public void CoinsAndGemsAreExchangedOnYesAndNotOnNo()
        {
            using var session = GameSession.PastTutorial();
            StandInStore.Pay("pack2_id");
            session.Run("tap storeButton", "wait 1", "tap needGems", "wait 1");
            // The transaction banner blocks the store's packs until it closes.
            Assert.Contains("BoxCollider2D (disabled)", session.Run("show pack1"));
            session.Run("tap yesTransaction", "wait 1");
            Assert.Equal("coin_currency_ID = 0 jewel_currency_ID = 23", Money(session));
            session.Run("tap needCoins", "wait 1", "tap noTransaction", "wait 1");
            Assert.Equal("coin_currency_ID = 0 jewel_currency_ID = 23", Money(session));
            Assert.DoesNotContain("(disabled)", session.Run("show pack1"));
            session.Run("tap needCoins", "wait 1", "tap yesTransaction", "wait 1");
            // Two gems for 500 coins: 23 to 21 jewels, 0 to 500 coins.
            Assert.Equal("coin_currency_ID = 500 jewel_currency_ID = 21", Money(session));
            session.NoErrorsFrom(Scripts);
        }

        [Fact]
        public void WithTooLittleMoneyNothingIsExchanged()
        {
            using var session = GameSession.PastTutorial();
            session.Run("tap storeButton", "wait 1", "tap needCoins", "wait 1", "tap yesTransaction", "wait 1");
            // With nothing to spend, both keys stay unset.
            Assert.Equal("coin_currency_ID is not set jewel_currency_ID is not set", Money(session));
            StandInStore.Pay("pack1_id");
            session.Run("tap needGems", "wait 1", "tap yesTransaction", "wait 1");
            // 500 coins is not enough to buy gems, so pack1's payout is left as it was.
            Assert.Equal("coin_currency_ID = 500 jewel_currency_ID = 10", Money(session));
            session.NoErrorsFrom(Scripts);
        }
    }
}
