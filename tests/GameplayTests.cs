using System.Collections.Generic;
using AdamantAntsXBOX;
using Microsoft.Xna.Framework;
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
            }
        }
    }
}
