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
                run.ToTitle();
                run.PointAt("CLICK HERE TO START");
                run.Press(Buttons.Start);
                run.Until(() => run.Menu.currentMenu == 1);
                Assert.Equal(PlayerIndex.One, run.Get<PlayerIndex>("controllingPlayer"));
            }
        }
    }
}
