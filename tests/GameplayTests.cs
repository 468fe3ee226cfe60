using System.Collections.Generic;
using AdamantAntsXBOX;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Tests
{
    public class GameplayTests
    {
        /// <summary>
        /// From the start to level 1 through the menus: NEW GAME, then CONTINUE on the
        /// how-to-play menu it opens.
        /// </summary>
        static void NewGame(GameRun run)
        {
            run.ToTitle();
            run.PointAt("CLICK HERE TO START");
            run.Press(Buttons.Start);
            run.Until(() => run.Menu.currentMenu == 1);
            run.Choose("NEW GAME");
        }

        static void Continue(GameRun run)
        {
            run.Choose("CONTINUE");
            run.Until(() => !run.Menu.menuOpen);
        }

        /// <summary>
        /// Puts the camera on the ant and the cursor on its selection point, 50 above its feet.
        /// </summary>
        static void PointAtAnt(GameRun run, Ant ant)
        {
            Player p = run.Player;
            p.cameraPosition = new Vector2(ant.position.X, 280);
            run.Frames(1);
            p.mousePosition = new Vector2(ant.position.X - p.cameraPosition.X + 640, ant.position.Y - 50 - p.cameraPosition.Y + 360);
        }

        static bool Solid(GameRun run, float x, float y)
        {
            return run.Get<Color[]>("COLterrainData")[(int)x + (int)y * run.Get<Texture2D>("TEXcurrentTerrain").Width].A == 255;
        }

        [Fact]
        public void NewGameBuildsLevel1AndTheDroppedAntsRestOnItsGround()
        {
            using (GameRun run = new GameRun())
            {
                NewGame(run);
                Player p = run.Player;
                Assert.Equal(10, p.gameState);
                Assert.Equal(1, p.currentLevel);
                Assert.True(p.tutorialEnabled);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                List<Card> cards = run.Get<List<Card>>("myCardList");
                Assert.Equal(new[] { "Pick-Axe", "JackHammer", "Cancel Action" }, cards.FindAll(c => c.isAvailable).ConvertAll(c => c.name).ToArray());
                Assert.Equal(2, run.Get<List<Flag>>("myFlagList").Count);
                Helicopter helicopter = Assert.Single(run.Get<List<Helicopter>>("myHelicopterList"));
                Assert.True(helicopter.belongsToAnts);
                Assert.False(p.levelHasBirds);

                Continue(run);
                List<Ant> ants = run.Get<List<Ant>>("myAntList");
                run.Until(() => ants.Count == 2 && ants.TrueForAll(a => a.action == 0), 1200);
                run.Frames(30);
                Assert.Equal(2, ants.Count);
                foreach (Ant ant in ants)
                {
                    Assert.Equal(0, ant.action);
                    Assert.InRange(ant.position.Y, 440, 470);
                    Assert.True(Solid(run, ant.position.X, ant.position.Y));
                    Assert.False(Solid(run, ant.position.X, ant.position.Y - 40));
                }
                Assert.Equal(10, p.gameState);

                // DeformTerrain clears the solid terrain inside the circle and nothing outside.
                run.Call("DeformTerrain", new Circle(new Vector2(1000, 600), 40));
                Assert.False(Solid(run, 1000, 600));
                Assert.False(Solid(run, 1039, 600));
                Assert.False(Solid(run, 1000, 561));
                Assert.True(Solid(run, 1041, 600));
                Assert.True(Solid(run, 1000, 641));

                // Each reset restores the level's own terrain, however often it is deformed.
                for (int i = 0; i < 2; i++)
                {
                    run.Call("resetTerrain");
                    Assert.True(Solid(run, 1000, 600));
                    run.Call("DeformTerrain", new Circle(new Vector2(1000, 600), 40));
                }
            }
        }

        /// <summary>
        /// Holds the buttons for the given number of frames, then lets go.
        /// </summary>
        static void Hold(GameRun run, Buttons buttons, int frames)
        {
            VirtualGamePad.Held = buttons;
            run.Frames(frames);
            VirtualGamePad.Held = 0;
        }

        /// <summary>
        /// Drops a sun at the cursor, as updateSun does at random places.
        /// </summary>
        static void DropSun(GameRun run)
        {
            SunCollectible sun = new SunCollectible();
            sun.position = run.Player.cursorAbsolutePosition;
            sun.targetDropDistance = (int)sun.position.Y;
            run.Get<List<SunCollectible>>("mySunCollectibleList").Add(sun);
        }

        [Fact]
        public void CardsFromPadAndConveyorCommandTheAntsAndDeformTheTerrain()
        {
            using (GameRun run = new GameRun())
            {
                NewGame(run);
                Continue(run);
                Player p = run.Player;
                List<Ant> ants = run.Get<List<Ant>>("myAntList");
                List<Card> cards = run.Get<List<Card>>("myCardList");
                Card pickAxe = cards.Find(c => c.type == 2), jackHammer = cards.Find(c => c.type == 3);
                Assert.False(pickAxe.isCharged || jackHammer.isCharged);
                run.Until(() => ants.Count == 2 && ants.TrueForAll(a => a.action == 0 && !a.isFalling), 1200);

                // The left stick moves the cursor, the right stick the camera.
                Vector2 cursor = p.mousePosition, camera = p.cameraPosition;
                Hold(run, Buttons.LeftThumbstickUp | Buttons.RightThumbstickRight, 5);
                Assert.True(p.mousePosition.Y < cursor.Y - 20);
                Assert.True(p.cameraPosition.X > camera.X + 20);

                // The cards charge by themselves.
                run.Until(() => pickAxe.isCharged && jackHammer.isCharged, 600);

                // LB picks the pick-axe on the pad; A on an ant takes it, the stick aims and A digs.
                run.Press(Buttons.LeftShoulder);
                Assert.Equal(2, p.currentCard);
                Ant digger = ants[0];
                PointAtAnt(run, digger);
                run.Press(Buttons.A);
                Assert.True(p.antSelected);
                Hold(run, Buttons.LeftThumbstickDown, 20);
                run.Press(Buttons.A);
                Assert.Equal(2, digger.action);
                Assert.False(pickAxe.isCharged);
                run.Until(() => digger.position.Y > 462, 300);
                Assert.False(Solid(run, digger.position.X, digger.position.Y - 20));

                // On the conveyor, A on the lower half of the jackhammer card, then on the other ant.
                Ant driller = ants[1];
                p.mousePosition = jackHammer.position + new Vector2(25, 50);
                run.Press(Buttons.A);
                Assert.True(p.cardSelected);
                Assert.Equal(3, p.currentCard);
                PointAtAnt(run, driller);
                run.Press(Buttons.A);
                Assert.Equal(3, driller.action);
                Vector2 drill = driller.position + new Vector2(0, 5);
                Assert.True(Solid(run, drill.X, drill.Y));
                run.Until(() => driller.position.Y > drill.Y + 15, 300);
                Assert.False(Solid(run, drill.X, drill.Y));

                // An ant killed while jack hammering takes its jackhammer's sound with it.
                Assert.Equal(SoundState.Playing, driller.FXjackHammerInstance.State);
                driller.health = 0;
                run.Frames(1);
                Assert.DoesNotContain(driller, ants);
                Assert.Equal(SoundState.Stopped, driller.FXjackHammerInstance.State);

                // A on a sun collects it.
                DropSun(run);
                run.Press(Buttons.A);
                run.Until(() => p.collectedSun == 1, 120);
                Assert.Equal(50, p.collectedSunValue);

                // Level 10, built as the mission select does, hands out the other cards. RB steps
                // the pad's card on; A on an idle ant (a second A aims the mortar) applies it.
                run.Call("clearLists");
                run.Call("resetVariables");
                p.currentLevel = 10;
                run.Call("createLevel", 10);
                Assert.Equal(9, p.availableCards);
                p.levelHasBirds = false;
                System.Predicate<Ant> idle = a => a.action == 0 && !a.isFalling && a.position.Y > 400;
                run.Press(Buttons.RightShoulder);
                Assert.Equal(3, p.currentCard);
                int[] types = { 5, 7, 4, 9, 6, 8 }, actions = { 12, 7, 4, 9, 6, 8 };
                Ant bomber = null;
                Vector2 blast = Vector2.Zero;
                for (int i = 0; i < types.Length; i++)
                {
                    run.Press(Buttons.RightShoulder);
                    Assert.Equal(types[i], p.currentCard);
                    cards.Find(c => c.type == types[i]).isCharged = true;
                    run.Until(() => ants.Exists(idle), 1500);
                    Ant ant = ants.Find(idle);
                    PointAtAnt(run, ant);
                    run.Press(Buttons.A);
                    if (types[i] == 8)
                        run.Press(Buttons.A);
                    Assert.Equal(actions[i], ant.action);
                    if (types[i] == 9)
                    {
                        bomber = ant;
                        blast = ant.position + new Vector2(0, 10);
                        Assert.True(Solid(run, blast.X, blast.Y));
                    }
                }

                // Past the last slot RB reaches Cancel Action, which puts a busy ant back to walking.
                Ant traffic = ants.Find(a => a.action == 12);
                run.Press(Buttons.RightShoulder);
                run.Press(Buttons.RightShoulder);
                Assert.Equal(11, p.currentCard);
                PointAtAnt(run, traffic);
                run.Press(Buttons.A);
                Assert.Equal(0, traffic.action);

                // The suicide ant's blast clears the ground where it stood.
                run.Until(() => !ants.Contains(bomber), 600);
                Assert.False(Solid(run, blast.X, blast.Y));

                // A flyer sinks by the load on its rope alone, however many ants walk below.
                Ant flyer = ants.Find(a => a.action == 4);
                run.Until(() => ants.FindAll(a => a.action == 0).Count >= 2, 1500);
                flyer.position = new Vector2(flyer.position.X, 100);
                flyer.hasDeployedRope = true;
                flyer.antsOnRope = 1;
                run.Frames(1);
                float height = flyer.position.Y;
                run.Frames(1);
                Assert.Equal(0.1f, flyer.position.Y - height, 3);
            }
        }

        /// <summary>
        /// Once the hint is fading out, skips the fade and the pause before the next hint, then
        /// the next hint's fade-in.
        /// </summary>
        static void NextHint(GameRun run, int number)
        {
            Player p = run.Player;
            Assert.Equal(2, p.tutorialPosition);
            p.tutorialColor.A = 1;
            p.tutorialTimer = p.tutorialThreshold;
            run.Frames(1);
            Assert.Equal(number, p.tutorialNumber);
            p.tutorialColor.A = 254;
            run.Frames(1);
            Assert.Equal(number < 4 ? 1 : 0, p.tutorialPosition);
        }

        [Fact]
        public void TutorialStepsOnAsThePlayerDoesWhatItAsks()
        {
            using (GameRun run = new GameRun())
            {
                NewGame(run);
                Continue(run);
                Player p = run.Player;
                run.Until(() => p.tutorialPosition == 1, 600);
                Assert.Equal(1, p.tutorialNumber);

                // Step 1 waits for three suns; two, X or a trigger do not step it on.
                DropSun(run);
                DropSun(run);
                run.Press(Buttons.A);
                run.Until(() => p.collectedSun == 2, 120);
                run.Press(Buttons.X);
                run.Press(Buttons.RightTrigger);
                run.Frames(60);
                Assert.Equal(1, p.tutorialPosition);
                DropSun(run);
                run.Press(Buttons.A);
                run.Until(() => p.collectedSun == 3, 120);
                run.Frames(1);
                NextHint(run, 2);

                // Step 2 waits for X, step 3 for a trigger.
                run.Press(Buttons.RightTrigger);
                run.Frames(60);
                Assert.Equal(1, p.tutorialPosition);
                run.Press(Buttons.X);
                NextHint(run, 3);
                run.Press(Buttons.X);
                run.Frames(60);
                Assert.Equal(1, p.tutorialPosition);
                run.Press(Buttons.LeftTrigger);
                NextHint(run, 4);
                Assert.False(p.tutorialEnabled);
                Assert.Equal(10, p.gameState);
            }
        }

        [Fact]
        public void CardsChargeOneStepEveryChargeSpeedPlusOneUpdatesUpTo75()
        {
            using (GameRun run = new GameRun())
            {
                run.ToTitle();
                List<Card> cards = run.Get<List<Card>>("myCardList");
                cards.Clear();
                run.Call("createCard", 1, "Pick-Axe", true, 2, 50, 2);
                run.Call("createCard", 3, "Unavailable", false, 0, 0, 0);
                Card card = cards[0], unavailable = cards[1];
                run.Player.currentCard = 2;
                for (int i = 0; i < 3 * 74 + 2; i++)
                    run.Call("updateCards");
                Assert.Equal(74, card.chargeProgress);
                Assert.False(card.isCharged);
                run.Call("updateCards");
                Assert.Equal(75, card.chargeProgress);
                Assert.True(card.isCharged);
                run.Call("updateCards");
                run.Call("updateCards");
                run.Call("updateCards");
                Assert.Equal(75, card.chargeProgress);
                Assert.Equal(new Color(255, 205, 100, 255), card.color);
                // An unavailable card never gets past no progress, and is never charged.
                Assert.Equal(0, unavailable.chargeProgress);
                Assert.False(unavailable.isCharged);
            }
        }

        [Fact]
        public void CollisionsReportSolidAndPartlyTransparentPixelsInTheOverlapOnly()
        {
            using (GameRun run = new GameRun())
            {
                Color clear = Color.Transparent, solid = Color.White, half = new Color(255, 255, 255, 200), faint = new Color(255, 255, 255, 150);
                // B is 3 by 2 at (10, 20); A's rectangles overlap it in part.
                Color[] b = { clear, clear, solid, clear, half, faint };
                Rectangle bRect = new Rectangle(10, 20, 3, 2);
                System.Func<Rectangle, int> single = a => (int)run.Call("DetectSingleCollision", a, bRect, b);
                Assert.Equal(1, single(new Rectangle(12, 18, 5, 3)));
                Assert.Equal(2, single(new Rectangle(11, 21, 1, 1)));
                Assert.Equal(2, single(new Rectangle(12, 21, 4, 4)));
                Assert.Equal(0, single(new Rectangle(8, 20, 3, 2)));
                Assert.Equal(0, single(new Rectangle(13, 20, 2, 2)));

                // DetectCollision: a transparent pixel of A over an opaque one of B gives 1, an
                // opaque pixel of A over alpha 151 to 254 gives 2, anything else 0.
                System.Func<Rectangle, Color[], int> pair = (a, data) => (int)run.Call("DetectCollision", a, data, bRect, b);
                Assert.Equal(1, pair(new Rectangle(12, 20, 1, 1), new[] { clear }));
                Assert.Equal(0, pair(new Rectangle(12, 20, 1, 1), new[] { solid }));
                Assert.Equal(2, pair(new Rectangle(10, 21, 2, 1), new[] { clear, solid }));
                Assert.Equal(0, pair(new Rectangle(11, 21, 2, 1), new[] { clear, solid }));
                Assert.Equal(0, pair(new Rectangle(20, 20, 2, 1), new[] { clear, clear }));
            }
        }
    }
}
