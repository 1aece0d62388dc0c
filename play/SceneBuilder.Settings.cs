using System;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // Settings: the banner and its buttons, tips and secret codes, about, Google Play, restore, rate, exit, next update.
    public static partial class SceneBuilder
    {
        // The inspector of the scene's ModifyPlayerPrefs: its switches are off in the scene; a developer ticks them here.
        public static Action<ModifyPlayerPrefs> ModifyPlayerPrefsInspector;

        static partial void BuildSettings()
        {
            var modify = Script<ModifyPlayerPrefs>("modifyPlayerPrefs");
            (modify.coins, modify.jewels, modify.levelNumber, modify.buscedaNumber, modify.rodLaunchesNumber, modify.fishCatch) = (1000, 50, 5, 20, 4, 3);
            ModifyPlayerPrefsInspector?.Invoke(modify);

            // The exit banner, opened by the back key on the main menu (SettingsButton); built first, so that
            // NoExit's Update runs before the opener's and the key that opens the banner does not close it.
            var exitBanner = Object("exitBanner", null, false);
            var noExit = Button<NoExit>("noExit", exitBanner);
            Button<YesExit>("yesExit", exitBanner);
            noExit.fadeObjects = new[] { Script<Animator>("fadeExit"), exitBanner.GetComponent<Animator>(), Script<Animator>("yesExit") };

            var mainMenu = Object("mainMenu");
            Button<SettingsButton>("settingsButton", mainMenu).noExit = noExit;
            Button<GiveCoins>("giveCoins", mainMenu);

            var banner = Script<Execute>("settingsBanner", Object("settings", null, false)).gameObject;
            Button<CancelSettings>("cancelSettings", banner);
            for (int i = 1; i <= 4; i++)
            {
                Button<MusicSFX>(new[] { "musicOn", "musicOff", "sfxOn", "sfxOff" }[i - 1], Object(i <= 2 ? "musicTexts" : "sfxTexts", banner)).musicSfx = i;
            }
            Button<AboutUs>("aboutUs", banner);
            Button<TipsSecret>("tipsSecret", banner);
            Button<SocialMedia>("facebookSettings", banner).socialButton = 1;
            Button<SocialMedia>("twitterSettings", banner).socialButton = 2;
            Button<RestoreButton>("restoreButton", banner);
            var restoreText = Script<Language>("restoreButton");
            restoreText.id = "Restore";
            var language = Button<ChangeLanguage>("languageButton", banner);
            language.changeLocalization = new[] { restoreText };
            // The task button's label, its child 1, which TaskButton writes too.
            language.taskText = Object("taskButton").transform.GetChild(1).GetComponent<EasyFontTextMesh>();
            var google = Object("googlePlay", banner);
            Button<GoogleConnect>("googleConnect", google);
            Button<GoogleAchievementButton>("googleAchievements", google);
            Button<GoogleLeaderboardButton>("googleLeaderboard", google);

            var about = Script<Execute>("aboutUsBanner", Object("aboutUs parent", null, false)).gameObject;
            Button<CancelAboutUs>("cancelAboutUs", about);

            var tips = Script<Execute>("tipsBanner", Object("tips", null, false)).gameObject;
            Button<CancelTips>("cancelTips", tips);
            Button<ArrowsTips>("tipsLeft", tips);
            Button<ArrowsTips>("tipsRight", tips).leftRight = true;
            Script<EasyFontTextMesh>("tipsText", tips);
            Script<EasyFontTextMesh>("actualTips", tips);
            var codes = Script<SecretCodes>("secretCodes", tips);
            codes.codesWinner = new[] { "CATFISH0", "CATFISH1", "CATFISH2", "CATFISH3", "CATFISH4", "CATFISH5", "CATFISH6", "CATFISH7" };
            Script<Text>("placeholder", Script<InputField>("codeText", codes.gameObject).gameObject);
            Engine.Aliases["CancelSettings.tipSecretsBanner"] = "tipsBanner";
            Engine.Aliases["CancelSettings.aboutusBanner"] = "aboutUsBanner";
            Engine.Aliases["TipsSecret.secretCode"] = "codeText";
            Engine.Aliases["CancelTips.secretCodes"] = "codeText";

            // The rate prompt (opened after a sale, OkSellButton): Never, Later, Rate, then five stars.
            var rate = Object("rateBanner", Object("rate", null, false));
            for (int i = 1; i <= 3; i++)
            {
                Button<RateButtons>(new[] { "rateNever", "rateLater", "rateNow" }[i - 1], rate).buttonNumber = i;
            }
            for (int i = 0; i < 5; i++)
            {
                Script<Animator>("rateStar" + i, rate);
            }

            var nextUpdate = Object("nextUpdateBanner", Object("nextUpdate", null, false));
            Circle<CancelNextUpdate>("cancelNextUpdate", nextUpdate);
            Button<SocialMedia>("facebookButton", nextUpdate).socialButton = 1;
        }
    }
}
