using System;
using System.Linq;
using UnityEngine;

namespace Play
{
    // Level, status and achievements; the daily task; the daily reward chest.
    public static partial class SceneBuilder
    {
        static partial void BuildProgress()
        {
            var mainMenu = Object("mainMenu");
            Engine.Aliases["GameLogic.dayLogged"] = "daysLoggedIn";
            Engine.Aliases["catUnlocked"] = "catsUnlocked";
            Engine.Aliases["ConfirmButton.totalBait"] = "baitsAquired";
            Engine.Aliases["OkSellButton.level"] = "levelButton";
            Engine.Aliases["PromoButton.dailyRewards"] = "dailyRewardsButton";
            Engine.Aliases["TreasureButton.dailyRewardButton"] = "dailyRewardsButton";
            Engine.Aliases["TreasureButton.fadeDailyReward"] = "fadeDailyRewards";
            // One field can map to several objects, listed by name and separated by commas.
            Engine.Aliases["DailyRewardsButton.idleChests"] = "treasure1,treasure2,treasure3";

            // The level bar on the main menu: fish needed for each level (one for the first, as the tutorial needs).
            var levelButton = Circle<LevelButton>("levelButton");
            // The parent passed to Object applies only when the object is created, so levelButton
            // is moved under mainMenu even if it already existed.
            levelButton.transform.parent = mainMenu.transform;
            // Levels 0 to 98 need max(1, 2 × level − 1) fish: 1, 1, 3, 5, and 195 at level 98.
            levelButton.quantities = Enumerable.Range(0, 99).Select(level => Math.Max(1, 2 * level - 1)).ToArray();

            // The status window: the banner with its close button, and beside it the scroll with the texts and,
            // at children 6 to 13, the eight achievements (targets after the achievement names, rewards: 1-3 gems, 4-8 coins).
            var statusWindow = Object("statusWindow", null, false);
            var statusBanner = Object("statusBanner", statusWindow);
            Script<CancelStatus>("cancelStatus", statusBanner).GetComponent<CircleCollider2D>().enabled = false;
            var scroll = Script<AchievementScroll>("scrollStatus", statusWindow);
            scroll.enabled = false;
            foreach (var text in new[] { "youAreLevelText", "getMoreFishesText", "fishCollectionText", "fishNumber" })
            {
                Object(text, scroll.gameObject);
            }
            scroll.transform.GetChild(5);
            // Targets and rewards pair by index: 7 days logged gives the second reward, 3.
            Achievement(scroll, "daysLoggedIn", 1, "DaysLogged", new[] { 3, 7, 20, 50, 100 }, new[] { 2, 3, 5, 10, 20 });
            Achievement(scroll, "fishermanLevel", 2, "Level", new[] { 5, 10, 25, 50, 99 }, new[] { 2, 3, 5, 10, 20 });
            Achievement(scroll, "fishesCollection", 3, "FishPorcentage", new[] { 10, 25, 50, 75, 100 }, new[] { 3, 5, 10, 15, 30 });
            Achievement(scroll, "fishesCaught", 4, "TotalCapture", new[] { 50, 100, 300, 600, 900 }, new[] { 100, 200, 500, 1000, 2000 });
            Achievement(scroll, "catsUnlocked", 5, "CatCollection", new[] { 2, 3, 5, 7, 9 }, new[] { 100, 200, 400, 800, 1500 });
            Achievement(scroll, "gearUnlocked", 6, "GearUnlock", new[] { 2, 6, 12, 20, 30 }, new[] { 50, 100, 200, 400, 800 });
            Achievement(scroll, "repairGear", 7, "RepairGear", new[] { 1, 5, 10, 25, 50 }, new[] { 50, 100, 200, 400, 800 });
            Achievement(scroll, "baitsAquired", 8, "TotalBait", new[] { 50, 100, 250, 500, 1000 }, new[] { 50, 100, 200, 400, 800 });

            // The daily task: the button on the menu; the banner with close (0), Collect/ad (1), texts (2-5) and prize (10).
            Button<TaskButton>("taskButton", mainMenu);
            var taskBanner = Object("taskBanner", Object("taskWindow", null, false));
            Circle<CancelTask>("cancelTask", taskBanner);
            var collect = Button<CollectWatchTask>("collectTask", taskBanner);
            collect.taskValue = new[] { 50, 100, 30, 50, 40, 60, 100, 50, 80, 100 };
            collect.GetComponent<SpriteRenderer>();
            taskBanner.transform.GetChild(10);

            // The daily chest: the button on the menu; the banner with the plain, the ad and the VIP chests.
            Circle<DailyRewardsButton>("dailyRewardsButton", mainMenu).GetComponent<SpriteRenderer>();
            var dailyBanner = Object("dailyRewardsBanner", Object("dailyRewardsWindow", null, false));
            // treasureNumber 1 to 3 matches the names treasure1 to treasure3 used by the alias
            // above. Each maximum is 10 above the minimum at the same index. Colliders start
            // disabled.
            for (int chest = 1; chest <= 3; chest++)
            {
                var treasure = Script<TreasureButton>("treasure" + chest, dailyBanner);
                treasure.treasureNumber = chest;
                treasure.treasureMinGive = new[] { 20, 30, 40, 50 };
                treasure.treasureMaxGive = new[] { 30, 40, 50, 60 };
                treasure.GetComponent<CircleCollider2D>().enabled = false;
            }
        }

        /// <summary>
        /// Buttons are added under the scroll in call order, so the order of Achievement calls
        /// fixes their child indices. Each collider starts disabled.
        /// </summary>
        static void Achievement(Component scroll, string name, int number, string key, int[] targets, int[] prices)
        {
            var achievement = Button<AchievementButton>(name, scroll.gameObject);
            achievement.achievementNumber = number;
            achievement.PPAchievement = key;
            achievement.numberAchievement = targets;
            achievement.priceAchievement = prices;
            achievement.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
