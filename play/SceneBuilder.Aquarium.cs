/*
 * Builds the aquarium's part of the scene: the collector button on the main menu, the tank and its
 * fish, the collection book, a fish's description, the mini games' banner and the piranha game,
 * and last it records field-to-object aliases in Engine.Aliases. Objects are made in the order of
 * the comments' child indices, so reordering calls shifts those indices. Objects made earlier are
 * fetched again by name alone, for example the tank's fish holder and the legends' button holder.
 * BookButton makes one book button with its frame and page puppets and returns it so the caller
 * can attach its fish.
 */
using System.Linq;
using UnityEngine;

namespace Play
{
    // The aquarium: its tank, the fish collection book and the piranha mini game.
    public static partial class SceneBuilder
    {
        static partial void BuildAquarium()
        {
            Button<FishCollectorButton>("fishCollectorButton", Object("mainMenu"));
            Object("newFishIcon", Object("fishCollectorButton"));

            // The tank: the fish swim in bGAquarium's child 4; 8 and 9 are the floor the mini game lifts.
            var aquarium = Object("aquarium", null, false);
            Script<AquariumScroll>("aquariumScroll", aquarium);
            Circle<HomeAquariumButton>("homeButton", aquarium);
            Circle<FishInventory>("fishInventory", aquarium);
            Circle<MiniGames>("miniGames", aquarium);
            var bg = Object("bGAquarium", null, false);
            Script<BubbleAquarium>("bubbleAquarium", bg);
            // The count starts at 1 because bubbleAquarium was added first and holds index 0, so i
            // = 4 lands the fish holder at child 4 and bGAquarium8 and 9 at children 8 and 9.
            for (int i = 1; i < 10; i++)
            {
                Object(i == 4 ? "aquariumFishesParent" : "bGAquarium" + i, bg);
            }
            Script<ParticlesAquarium>("touchParticles", bg);
            var tank = Object("aquariumFishesParent");
            // 111 fish: indices 0 to 104 are common and get FishBehaviour, and 105 to 110 are the
            // six legends, named LegendaryFish105 to LegendaryFish110, with LegendaryBehaviour.
            for (int i = 0; i < 111; i++)
            {
                var fish = Object((i < 105 ? "Fish" : "LegendaryFish") + i, tank, false);
                fish.GetComponent<CircleCollider2D>();
                fish.GetComponent<ParticleSystem>();
                fish.AddComponent(i < 105 ? typeof(FishBehaviour) : typeof(LegendaryBehaviour));
            }

            // The collection book: 15 fish buttons a page, each with the puppets of the 7 pages; the legends' page.
            var book = Object("fishCollectionBanner", Object("fishCollectionFrame", null, false));
            Button<CancelFishCollection>("cancelFishCollection", book);
            var arrows = Object("arrowsFishCollection", book);
            Button<ArrowsFishCollection>("arrowFishLeft", arrows);
            Button<ArrowsFishCollection>("arrowFishRight", arrows).leftRight = true;
            var buttons = Object("commonFishesButtons", book);
            // 15 buttons times 7 pages covers the 105 common fish once each.
            for (int i = 0; i < 15; i++)
            {
                var button = BookButton("fishButton" + i, buttons, 7);
                // Button i on page p shows fish i + 15p, so button 2 on page 3 shows fish 47.
                // ToList runs the query now, while i still holds this pass's value.
                button.fishes = Enumerable.Range(0, 7).Select(page => Fish(i + 15 * page)).ToList();
            }
            // One button for each of the six legendary fish, each with a single page of puppets.
            for (int i = 0; i < 6; i++)
            {
                BookButton("LegButton" + i, Object("legendaryFishesButtons", book), 1);
            }
            Script<EasyFontTextMesh>("counterText", book);
            Object("circlePages", book);
            // Eight page circles: the seven common pages plus the legends' page.
            for (int i = 0; i < 8; i++)
            {
                Script<SpriteRenderer>("circlePage" + i, Object("circlePages"));
            }

            // A fish's description: its stars are the banner's child 4.
            var description = Object("fishDescriptionBanner", Object("fishDescriptionFrame", null, false));
            var cancel = Button<CancelFishDescription>("cancelFishDescription", description);
            var descriptionArrows = Object("arrowsFishDescription", description);
            // Each arrow gets its own array of six climate sprites, one for each climate number
            // from 1 to 6.
            Button<ArrowsFishDescription>("arrowDescriptionLeft", descriptionArrows).climateSprites = Blanks<Sprite>("climate", 6);
            var right = Button<ArrowsFishDescription>("arrowDescriptionRight", descriptionArrows);
            right.leftRight = true;
            right.climateSprites = Blanks<Sprite>("climate", 6);
            cancel.puppetFishParent = Object("puppetFishParent", description);
            Script<EasyFontTextMesh>("nameFish", description);
            for (int i = 0; i < 3; i++)
            {
                Script<SpriteRenderer>("descriptionStar" + i, Object("descriptionStars", description));
            }
            Script<EasyFontTextMesh>("descriptionFish", description);
            Script<SpriteRenderer>("typeFishImage", description);
            cancel.fishCollectionBanner = book;
            cancel.commonFishesButtons = buttons;
            cancel.legendaryFishesButtons = Object("legendaryFishesButtons");
            cancel.arrowsFishCollection = arrows;
            cancel.fadeFishDescription = Script<Animator>("fadeFishDescription");

            // The mini games' banner: close (0), Play (1), the best score.
            var banner = Object("miniGamesBanner", Object("miniGamesFrame", null, false));
            Circle<CancelMiniGames>("cancelMiniGames", banner);
            Button<PlayMiniGames>("playMiniGames", banner);
            Script<EasyFontTextMesh>("bestScore", banner);

            // The piranha game: piranhas (0), the worm (1), home (2), score (4, 5), the end screen (6).
            var game = Script<AquariumGameLogic>("miniGameAquarium", null, false);
            // Reflection fills the six named public Sprite[] fields with four blanks each; a name
            // with no matching public field makes GetField return null and SetValue throw.
            foreach (var art in new[] { "tails", "flippers", "bodies", "eyesOpen", "eyesClose", "jaws" })
            {
                typeof(AquariumGameLogic).GetField(art).SetValue(game, Blanks<Sprite>(art, 4));
            }
            // The chained assignment gives all four fields the same array, so a write through one
            // field shows in the other three.
            game.tailsPos = game.flipRigPos = game.flipLefPos = game.jawsPos = new Vector3[4];
            for (int i = 0; i < 10; i++)
            {
                // Ten piranhas share one holder, each with speeds of 1.5, low 1, fast 2 and away
                // 8.
                var piranha = Script<FishGameAquarium>("Piranha" + i, Object("piranhasGameParent", game.gameObject), false);
                piranha.GetComponent<CircleCollider2D>();
                piranha.GetComponent<ParticleSystem>();
                (piranha.speed, piranha.lowSpeed, piranha.fastSpeed, piranha.awaySpeed) = (1.5f, 1f, 2f, 8f);
            }
            Object("Worm", game.gameObject).GetComponent<CircleCollider2D>();
            Circle<HomeMiniGameAquarium>("homeMiniGame", game.gameObject).GetComponent<CircleCollider2D>().enabled = false;
            Object("miniGameTop", game.gameObject);
            Script<Animator>("scoreTextAquarium", game.gameObject);
            Script<EasyFontTextMesh>("scoreNumber", game.gameObject);
            var end = Object("endComponents", game.gameObject, false);
            Circle<RetryMiniGames>("retryMiniGames", end);
            Circle<HomeMiniGameAquarium>("homeEndMiniGame", end);
            Circle<ShareMiniGames>("shareMiniGames", end);
            Object("newRecord", end);
            Object("endScoreText", end);
            Script<EasyFontTextMesh>("endScore", end);

            // Keys are field names, some prefixed with their class, and values are object names as
            // they stand. The indexer overwrites any earlier entry with the same key.
            foreach (var (field, name) in new[]
            {
                ("fishCollectorBanner", "fishCollectionBanner"), ("comunFishesButtons", "commonFishesButtons"),
                ("legendaryfishesButtons", "legendaryFishesButtons"), ("fadeFishColllection", "fadeFishCollection"),
                ("FishInventory.aquiariumFishesParent", "aquariumFishesParent"), ("ArrowsFishDescription.stars", "descriptionStars"),
                ("bgAquarium", "bGAquarium"), ("MiniGames.scoreText", "bestScore"), ("MiniGames.touchAnimation", "touchParticles"),
                ("PlayMiniGames.touchAnimation", "touchParticles"), ("CancelMiniGames.touchAnimation", "touchParticles"),
                ("AquariumGameLogic.worm", "Worm"), ("AquariumGameLogic.pauseButton", "homeMiniGame"),
                ("AquariumGameLogic.homeButton", "homeMiniGame"), ("AquariumGameLogic.scoreText", "scoreTextAquarium"),
                ("AquariumGameLogic.scoreNumberText", "scoreNumber"), ("FishGameAquarium.gameLogic", "miniGameAquarium"),
                ("HomeMiniGameAquarium.gameLogic", "miniGameAquarium"),
            })
            {
                Engine.Aliases[field] = name;
            }
        }

        // A button of the collection book: frame (0), the puppet fish of each page (1), stars (2-4).
        static FishButton BookButton(string name, GameObject parent, int pages)
        {
            // The button's six climate sprites come from a fresh array rather than one shared with
            // other buttons.
            var button = Button<FishButton>(name, parent);
            button.climateSprites = Blanks<Sprite>("climate", 6);
            Object(name + "Frame", button.gameObject);
            // Puppet k is page k's fish. Common buttons pass 7 pages and the legends' buttons pass
            // 1, and all puppets sit under the one Puppets holder.
            for (int page = 0; page < pages; page++)
            {
                Script<SpriteRenderer>(name + "Puppet" + page, Object(name + "Puppets", button.gameObject));
            }
            return button;
        }
    }
}
