/*
 * Checks that a new game starts in state 99 with a 1280x720 back buffer, and that Start pressed on
 * the title opens the main menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void VideosPlayThenTitleOpensMainMenuForThePad()
        {
            using (GameRun run = new GameRun())
            {
                Assert.Equal(99, run.Player.gameState);
                // The 1280x720 back buffer is applied at start.
                Assert.Equal(new Point(1280, 720), new Point(run.Game.GraphicsDevice.PresentationParameters.BackBufferWidth, run.Game.GraphicsDevice.PresentationParameters.BackBufferHeight));
                run.ToTitle();
                run.PointAt("CLICK HERE TO START");
                run.Press(Buttons.Start);
                run.Until(() => run.Menu.currentMenu == 1);
                // The pad that pressed Start, pad one, becomes the controlling player.
                Assert.Equal(PlayerIndex.One, run.Get<PlayerIndex>("controllingPlayer"));
            }
        }
    }
}
