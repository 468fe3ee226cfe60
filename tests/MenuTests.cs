/*
 * Drives the main menu through GameRun and checks that its choices take effect: trial-mode limits,
 * the saved-mission list, video and audio settings, and quitting. ToMainMenu brings each test from
 * the title to menu 1. Shown captures what the game writes to standard output, so message boxes
 * and marketplace calls can be asserted by their printed tags. The load test writes an XML save
 * into a temporary folder before GameRun starts and turns trial mode off. Its finally block then
 * restores trial mode and the storage path and deletes the folder.
 */
using System;
using System.IO;
using AdamantAntsXBOX;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void TrialBlocksLoadingAndBuyingWithoutALiveProfile()
        {
            using (GameRun run = new GameRun())
            {
                string shown = Shown(() =>
                {
                    ToMainMenu(run);
                    run.Choose("LOAD GAME");
                    run.Frames(30);
                    // In trial mode LOAD GAME leaves menu 1 open and starts no load.
                    Assert.Equal(1, run.Menu.currentMenu);
                    Assert.False(run.Player.loading);
                    run.Choose("BUY");
                });
                Assert.Contains("[Message box] Trial Limitation", shown);
                Assert.Contains("[Message box] Live Profile Required", shown);
                Assert.DoesNotContain("[Marketplace]", shown);
                // Trial mode is on here; the load test sets it back to true when it is done.
                Assert.True(Guide.IsTrialMode);
            }
        }

        [Fact]
        public void LoadGameListsSavedMissionsAndStartsAnUnlockedOne()
        {
            string device = Path.Combine(Path.GetTempPath(), "menutests-" + Guid.NewGuid().ToString("N"));
            string previous = Environment.GetEnvironmentVariable("STORAGE_DEVICE_PATH");
            // The container folder is made by hand so the serialized save sits at device,
            // container name, file name, the same path the save test reads.
            Directory.CreateDirectory(Path.Combine(device, new Player().containerName));
            SaveData save = new SaveData();
            save.level = 3;
            save.bestScore[2] = 1234;
            using (FileStream stream = File.Create(Path.Combine(device, new Player().containerName, new Player().filename)))
                new System.Xml.Serialization.XmlSerializer(typeof(SaveData)).Serialize(stream, save);
            // The storage path is set before GameRun is built, and the previous value is kept for
            // the finally block.
            Environment.SetEnvironmentVariable("STORAGE_DEVICE_PATH", device);
            // With trial mode off, LOAD GAME opens the mission list, menu 30.
            Guide.SimulateTrialMode = false;
            try
            {
                using (GameRun run = new GameRun())
                {
                    ToMainMenu(run);
                    run.Choose("LOAD GAME");
                    run.Until(() => run.Menu.currentMenu == 30 && run.Menu.menuPosition == 1);
                    run.Frames(60);
                    SaveData loaded = run.Get<SaveData>("saveData");
                    Assert.Equal(3, loaded.level);
                    Assert.Equal(1234, loaded.bestScore[2]);

                    // Hover mission 2, scroll down to locked mission 5: choosing it starts nothing.
                    run.Player.mousePosition = new Vector2(640, RowY(run, 2));
                    run.Frames(2);
                    Assert.Equal(2, run.Player.levelToLoad);
                    // A cursor near the bottom, at Y 700, scrolls the list down for 40 frames
                    // before the cursor moves onto mission 5.
                    run.Player.mousePosition = new Vector2(640, 700);
                    run.Frames(40);
                    run.Player.mousePosition = new Vector2(640, RowY(run, 5));
                    run.Frames(2);
                    run.Press(Buttons.A);
                    // Mission 5 is beyond saved level 3, so A leaves the state at 3 and the list
                    // open.
                    Assert.Equal(3, run.Player.gameState);
                    Assert.Equal(30, run.Menu.currentMenu);

                    // The list scrolls to its end and stops, then back to its start; mission 2 starts.
                    run.Player.mousePosition = new Vector2(640, 700);
                    // Scrolling down ends with loadTopReached, and loadItemHeight then stays at
                    // -1510, the list's full offset.
                    run.Until(() => run.Menu.loadTopReached);
                    run.Frames(10);
                    Assert.Equal(-1510, run.Player.loadItemHeight);
                    // A cursor near the top, at Y 10, scrolls back until loadBottomReached.
                    run.Player.mousePosition = new Vector2(640, 10);
                    run.Until(() => run.Menu.loadBottomReached);
                    run.Player.mousePosition = new Vector2(640, RowY(run, 2));
                    run.Frames(2);
                    run.Press(Buttons.A);
                    // Mission 2 is unlocked, so A starts it: state 10 with currentLevel 2.
                    Assert.Equal(10, run.Player.gameState);
                    Assert.Equal(2, run.Player.currentLevel);
                }
            }
            finally
            {
                Guide.SimulateTrialMode = true;
                Environment.SetEnvironmentVariable("STORAGE_DEVICE_PATH", previous);
                // The delete is recursive because the container folder and the save file are
                // inside.
                Directory.Delete(device, true);
            }
        }

        [Fact]
        public void VideoSettingsTakeEffect()
        {
            using (GameRun run = new GameRun())
            {
                GameSettings settings = run.Get<GameSettings>("gameSettings");
                BloomComponent bloom = run.Get<BloomComponent>("bloom");
                string shown = Shown(() =>
                {
                    ToMainMenu(run);
                    run.Choose("VIDEO");
                    // Each choice steps or toggles one setting: resolution goes from 1280 to 1920
                    // with a Resolution Change message box, anti-aliasing goes to level 1, and
                    // bloom, weather and smoke go off.
                    run.Choose("RESOLUTION");
                    run.Choose("ANTI-ALIASING");
                    run.Choose("BLOOM");
                    run.Choose("WEATHER");
                    run.Choose("SMOKE");
                    run.Choose("MAIN MENU");
                    run.Until(() => run.Menu.currentMenu == 1 && run.Menu.menuPosition == 1);
                    run.Frames(30);
                });
                Assert.Contains("[Message box] Resolution Change", shown);
                Assert.Equal(1920, settings.resolution);
                Assert.Equal(1, settings.multiSamplingLevel);
                Assert.False(settings.bloomEnabled);
                Assert.False(settings.weatherEffectsEnabled);
                Assert.False(settings.smokeTrailsEnabled);
                // The new resolution reaches the screen width, the back buffer and the render
                // target, and bloom is rebuilt as a new component.
                Assert.Equal(1920, run.Get<int>("screenWidth"));
                Assert.Equal(1080, run.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.Equal(1920, run.Get<Microsoft.Xna.Framework.Graphics.RenderTarget2D>("renderTarget").Width);
                Assert.NotSame(bloom, run.Get<BloomComponent>("bloom"));
                Assert.True(run.Game.GraphicsDevice.PresentationParameters.MultiSampleCount > 0);

                // Back to 1280, with bloom on again for the next level.
                run.Choose("VIDEO");
                run.Choose("RESOLUTION");
                run.Choose("BLOOM");
                run.Choose("MAIN MENU");
                run.Until(() => run.Menu.currentMenu == 1 && run.Menu.menuPosition == 1);
                Assert.Equal(720, run.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.Equal(1280, run.Get<Microsoft.Xna.Framework.Graphics.RenderTarget2D>("renderTarget").Width);
                run.Choose("NEW GAME");
                run.Frames(60);
                Assert.Equal(10, run.Player.gameState);
                // Bloom, turned back on, is visible once a level runs.
                Assert.True(run.Get<BloomComponent>("bloom").Visible);
            }
        }

        [Fact]
        public void AudioSettingsTurnSoundAndMusicOffAndOn()
        {
            using (GameRun run = new GameRun())
            {
                GameSettings settings = run.Get<GameSettings>("gameSettings");
                ToMainMenu(run);
                run.Choose("AUDIO");
                run.Choose("SOUND FX");
                run.Choose("MUSIC");
                Assert.False(settings.soundOn);
                // Sound off sets the master volume to 0, and sound on sets it back to 1.
                Assert.Equal(0, Microsoft.Xna.Framework.Audio.SoundEffect.MasterVolume);
                Assert.False(settings.musicOn);
                Assert.NotEqual(Microsoft.Xna.Framework.Media.MediaState.Playing, Microsoft.Xna.Framework.Media.MediaPlayer.State);
                run.Choose("SOUND FX");
                run.Choose("MUSIC");
                Assert.True(settings.soundOn);
                Assert.Equal(1, Microsoft.Xna.Framework.Audio.SoundEffect.MasterVolume);
                Assert.True(settings.musicOn);
                run.Choose("MAIN MENU");
                run.Until(() => run.Menu.currentMenu == 1 && run.Menu.menuPosition == 1);
            }
        }

        [Fact]
        public void QuitAsksThenMainMenuGoesBackAndQuitYesExits()
        {
            using (GameRun run = new GameRun())
            {
                bool exiting = false;
                // The handler records the exit and cancels it, so the test process keeps running.
                run.Game.Exiting += (sender, args) => { exiting = true; args.Cancel = true; };
                ToMainMenu(run);
                run.Choose("QUIT");
                run.Until(() => run.Menu.currentMenu == 2);
                run.Choose("MAIN MENU");
                run.Until(() => run.Menu.currentMenu == 1 && run.Menu.menuPosition == 1);
                // MAIN MENU on the quit menu, 2, goes back without exiting; only QUIT YES starts
                // the exit.
                Assert.False(exiting);
                run.Choose("QUIT");
                run.Choose("QUIT YES");
                Assert.True(exiting);
            }
        }

        /// <summary>
        /// From the start to the main menu, as the start test does.
        /// </summary>
        private static void ToMainMenu(GameRun run)
        {
            run.ToTitle();
            run.Choose("CLICK HERE TO START");
            run.Until(() => run.Menu.currentMenu == 1 && run.Menu.menuPosition == 1);
        }

        /// <summary>
        /// The screen Y the mission select hit-tests a mission's row around.
        /// </summary>
        private static float RowY(GameRun run, int level)
        {
            LevelItem item = run.Get<System.Collections.Generic.List<LevelItem>>("myLevelItemList")[level - 1];
            // loadItemHeight is the list's scroll offset, so a row's Y moves as the list scrolls;
            // at the list's end it is -1510.
            return run.Menu.menuHeight + run.Player.loadItemHeight + item.position.Y;
        }

        /// <summary>
        /// Runs the action and returns what the game wrote to standard output meanwhile.
        /// </summary>
        private static string Shown(Action action)
        {
            // The old writer is put back in finally, even when the action's assertions throw, so
            // later output goes where it did before.
            TextWriter previous = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(previous);
            }
            return output.ToString();
        }
    }
}
