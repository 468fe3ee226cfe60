/*
 * Drives the game through the end of a level, its score screen and its pause menu, and checks the
 * scores, unlocked level and save file that result. Tests point saves at a fresh temporary folder
 * with UseNewDevice and reach fields and methods of the game by name through run.Get, run.Set and
 * run.Call. ToScoreScreen forges a finished level in state 5 so score-screen choices can be tested
 * without playing it. ChooseResult picks an item of menu 12 by hovering and then pressing A.
 * EndTally sets the tally fields so that its last step runs on chosen values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AdamantAntsXBOX;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    public class LevelEndTests
    {
        [Fact]
        public void WonLevelClosesCurtainCountsScoreAndContinueSavesTheNextLevel()
        {
            // The returned folder is kept so the save file written on CONTINUE can be read back at
            // the end.
            string device = UseNewDevice();
            using (GameRun run = new GameRun())
            {
                run.ToTitle();
                run.PointAt("CLICK HERE TO START");
                run.Press(Buttons.Start);
                run.Until(() => run.Menu.currentMenu == 1);
                run.Choose("NEW GAME");
                // Choosing CONTINUE after NEW GAME is what closes the menu, as the next wait
                // checks.
                run.Choose("CONTINUE");
                run.Until(() => !run.Menu.menuOpen);
                run.Frames(60);

                // The ants take both flags.
                foreach (Flag flag in run.Get<List<Flag>>("myFlagList"))
                    flag.type = 1;
                // Setting every flag's type to 1 must raise levelComplete within 10 frames.
                run.Until(() => run.Player.levelComplete, 10);
                // Right after the win the state is still 10 while the curtain closes; it takes up
                // to 600 frames to reach 5, the score-screen state that ToScoreScreen also sets.
                Assert.Equal(10, run.Player.gameState);
                run.Until(() => run.Player.gameState == 5, 600);
                // The score screen only comes once levelFailTimer has run past 200, so the curtain
                // delay is not skipped.
                Assert.True(run.Player.levelFailTimer > 200);
                // B does not leave before the tally has kept the result.
                run.Press(Buttons.B);
                Assert.Equal(5, run.Player.gameState);

                // The tally may take up to 2000 frames, and the bests for level 1 are only in
                // saveData once calculationsComplete is set.
                run.Until(() => run.Player.calculationsComplete, 2000);
                SaveData saveData = run.Get<SaveData>("saveData");
                // Index 1 of each best array is level 1; a full win here keeps a success rate of
                // 200.
                Assert.Equal(200, saveData.bestSuccess[1]);
                Assert.Equal(run.Player.calculatedScore, saveData.bestScore[1]);
                // The best time is checked as total seconds, minutes times 60 plus seconds, which
                // must be above zero after the frames played.
                Assert.True(saveData.bestMinutes[1] * 60 + saveData.bestSeconds[1] > 0);
                // Winning level 1 unlocks level 2 in saveData before any score-screen choice is
                // made.
                Assert.Equal(2, saveData.level);

                ChooseResult(run, "CONTINUE");
                Assert.Equal(10, run.Player.gameState);
                Assert.Equal(2, run.Player.currentLevel);
                Assert.False(run.Player.levelComplete);
                // The save file on disk holds the new level as XML; new Player() is used only to
                // read the container and file names.
                Assert.Contains("<level>2</level>", File.ReadAllText(Path.Combine(device, new Player().containerName, new Player().filename)));
            }
        }

        [Fact]
        public void ScoreScreenRetryMainMenuAndContinueAfterTheLastLevel()
        {
            UseNewDevice();
            using (GameRun run = new GameRun())
            {
                run.ToTitle();

                // A failed level offers no CONTINUE; RETRY LEVEL builds it again.
                ToScoreScreen(run, 3, false);
                // With a failed level, CONTINUE leaves the state at 5.
                ChooseResult(run, "CONTINUE");
                Assert.Equal(5, run.Player.gameState);
                ChooseResult(run, "RETRY LEVEL");
                Assert.Equal(10, run.Player.gameState);
                Assert.Equal(3, run.Player.currentLevel);
                Assert.False(run.Player.levelFailed);
                Assert.NotEmpty(run.Get<List<Flag>>("myFlagList"));

                ToScoreScreen(run, 12, true);
                ChooseResult(run, "MAIN MENU");
                // MAIN MENU leaves to state 3 with menu 1 open.
                Assert.Equal(3, run.Player.gameState);
                Assert.Equal(1, run.Menu.currentMenu);

                // B alone leaves the same way.
                ToScoreScreen(run, 12, true);
                run.Press(Buttons.B);
                Assert.Equal(3, run.Player.gameState);
                Assert.Equal(1, run.Menu.currentMenu);

                // Level 12 is the last level, so a won CONTINUE goes to state 6 instead of
                // building a next level.
                ToScoreScreen(run, 12, true);
                ChooseResult(run, "CONTINUE");
                Assert.Equal(6, run.Player.gameState);
                // From state 6 the game comes back by itself to state 3 and the main menu within
                // 5000 frames.
                run.Until(() => run.Player.gameState == 3, 5000);
                Assert.Equal(1, run.Menu.currentMenu);
            }
        }

        [Fact]
        public void StartPausesTheLevelAndThePauseMenuRetriesContinuesAndLeaves()
        {
            UseNewDevice();
            using (GameRun run = new GameRun())
            {
                run.ToTitle();
                // A failed score screen followed by RETRY LEVEL is a quick way to have level 2
                // built and running; the 120 frames let it start.
                ToScoreScreen(run, 2, false);
                ChooseResult(run, "RETRY LEVEL");
                run.Frames(120);

                // An ant's jackhammer loop does not outlive the retry.
                List<Ant> ants = run.Get<List<Ant>>("myAntList");
                run.Until(() => ants.Count > 0, 1200);
                SoundEffectInstance jackHammer = ants[0].FXjackHammerInstance;
                // Playing the first ant's jackhammer instance through
                // createPositionalSoundInstance gives the retry a running loop to stop.
                run.Call("createPositionalSoundInstance", jackHammer, run.Player.cameraPosition, ants[0].position);

                run.Press(Buttons.Start);
                Assert.True(run.Menu.menuOpen);
                // Start opens menu 10 over the running level.
                Assert.Equal(10, run.Menu.currentMenu);
                int seconds = run.Player.elapsedSeconds;
                Assert.True(seconds > 0);
                run.Choose("RETRY LEVEL");
                run.Until(() => !run.Menu.menuOpen);
                Assert.Equal(10, run.Player.gameState);
                // The retry restarts the level clock, so elapsedSeconds falls below the value read
                // before it.
                Assert.True(run.Player.elapsedSeconds < seconds);
                Assert.Equal(SoundState.Stopped, jackHammer.State);

                run.Press(Buttons.Start);
                run.Choose("CONTINUE");
                run.Until(() => !run.Menu.menuOpen);
                Assert.Equal(10, run.Player.gameState);
                // After CONTINUE the menu position is back at 2, the value ToScoreScreen also sets
                // for play.
                Assert.Equal(2, run.Menu.menuPosition);

                run.Press(Buttons.Start);
                run.Choose("MAIN MENU");
                Assert.Equal(3, run.Player.gameState);
                Assert.Equal(1, run.Menu.currentMenu);
            }
        }

        [Fact]
        public void UpdateLevelScoresSurvivalAndOnlyTheLastLevelWonFiresFireworks()
        {
            UseNewDevice();
            using (GameRun run = new GameRun())
            {
                run.ToTitle();
                ToScoreScreen(run, 5, false);
                ChooseResult(run, "RETRY LEVEL");

                // Failed: 9 of 10 ants left against 7 to survive is 128 percent, in whole units.
                run.Player.antsKilled = 1;
                run.Player.levelFailed = true;
                run.Player.levelFailTimer = 200;
                // With levelFailTimer at 200 and the curtain alpha at 254, one updateLevel call is
                // enough to reach state 5.
                run.Player.curtainColor.A = 254;
                run.Call("updateLevel");
                Assert.Equal(5, run.Player.gameState);
                Assert.Equal(128f, run.Player.antsSurvivalPercentage);
                // That is 128 + 10 × (7 − 10) = 98.
                Assert.Equal(128 + 10 * (7 - 10), run.Player.score);
                Assert.Empty(run.Get<List<Firework>>("myFireworkList"));

                // Won on level 12: fireworks rise and burst.
                run.Call("resetVariables");
                run.Player.currentLevel = 12;
                run.Player.levelComplete = true;
                List<Explosion> explosions = run.Get<List<Explosion>>("myExplosionList");
                explosions.Clear();
                // Up to 3000 updateLevel calls, stopping at the first explosion, so a missing
                // burst fails the assertion instead of looping forever.
                for (int i = 0; i < 3000 && explosions.Count == 0; i++)
                    run.Call("updateLevel");
                Assert.NotEmpty(explosions);

                // A survival with a fraction still ends the tally with the bests written.
                run.Call("resetVariables");
                run.Player.currentLevel = 5;
                run.Player.antSpawnTarget = 1;
                run.Player.antsToSurvive = 3;
                run.Player.levelComplete = true;
                run.Player.levelFailTimer = 200;
                run.Player.curtainColor.A = 254;
                run.Call("updateLevel");
                run.Until(() => run.Player.calculationsComplete, 600);
                SaveData saveData = run.Get<SaveData>("saveData");
                // One ant spawned against three to survive is 1 / 3 = 33.3 percent, kept as 33,
                // and winning level 5 unlocks level 6.
                Assert.Equal(33, saveData.bestSuccess[5]);
                Assert.Equal(6, saveData.level);
            }
        }

        [Fact]
        public void TallyKeepsOnlyBetterBests()
        {
            UseNewDevice();
            using (GameRun run = new GameRun())
            {
                run.ToTitle();
                SaveData saveData = run.Get<SaveData>("saveData");
                // Level 9 is already unlocked, so winning level 4 must not lower it.
                saveData.level = 9;
                saveData.bestScore[4] = 5000;
                saveData.bestSuccess[4] = 90;
                saveData.bestMinutes[4] = 2;
                saveData.bestSeconds[4] = 10;

                // Lower score and rate, the same minutes and fewer seconds: nothing changes.
                EndTally(run, 4, 4000, 80, 2, 5);
                // 2:05 against a best of 2:10 keeps the old time, as the assertions show the
                // longer time is the one kept.
                Assert.Equal(9, saveData.level);
                Assert.Equal(new[] { 5000, 90, 2, 10 }, new[] { saveData.bestScore[4], saveData.bestSuccess[4], saveData.bestMinutes[4], saveData.bestSeconds[4] });

                // Higher score and rate, the same minutes and more seconds: all are kept.
                EndTally(run, 4, 6000, 95, 2, 30);
                Assert.Equal(new[] { 6000, 95, 2, 30 }, new[] { saveData.bestScore[4], saveData.bestSuccess[4], saveData.bestMinutes[4], saveData.bestSeconds[4] });

                // More minutes with fewer seconds replaces the time.
                EndTally(run, 4, 6000, 95, 3, 1);
                // 3:01 is longer than 2:30, so both parts of the time are replaced together.
                Assert.Equal(new[] { 3, 1 }, new[] { saveData.bestMinutes[4], saveData.bestSeconds[4] });

                // A failed mission unlocks nothing and keeps no bests.
                EndTally(run, 9, 9000, 99, 5, 0, false);
                Assert.Equal(9, saveData.level);
                Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { saveData.bestScore[9], saveData.bestSuccess[9], saveData.bestMinutes[9], saveData.bestSeconds[9] });
            }
        }

        [Fact]
        public void SaveThenLoadRoundTripsAndAMissingSaveKeepsTheDefaults()
        {
            using (GameRun run = new GameRun())
            {
                // The folder is switched after the GameRun has started, and InitiateSave still
                // writes into it, as the load below shows.
                UseNewDevice();
                SaveData saved = run.Get<SaveData>("saveData");
                saved.level = 7;
                saved.bestScore[6] = 12300;
                saved.bestSuccess[6] = 150;
                saved.bestMinutes[6] = 4;
                saved.bestSeconds[6] = 42;
                run.Call("InitiateSave");
                // Saving finishes inside the call: saving is false again once InitiateSave
                // returns.
                Assert.False(run.Player.saving);

                run.Set("saveData", new SaveData());
                run.Call("InitiateLoad");
                SaveData loaded = run.Get<SaveData>("saveData");
                // Loading replaces the saveData object instead of filling the empty one set just
                // before.
                Assert.NotSame(saved, loaded);
                Assert.Equal(7, loaded.level);
                Assert.Equal(new[] { 12300, 150, 4, 42 }, new[] { loaded.bestScore[6], loaded.bestSuccess[6], loaded.bestMinutes[6], loaded.bestSeconds[6] });
                Assert.False(run.Player.loading);

                UseNewDevice();
                SaveData defaults = new SaveData();
                run.Set("saveData", defaults);
                run.Call("InitiateLoad");
                // With no save in the new folder, the load keeps the very same defaults object, at
                // level 1.
                Assert.Same(defaults, run.Get<SaveData>("saveData"));
                Assert.Equal(1, defaults.level);
                Assert.False(run.Player.loading);
            }
        }

        /// <summary>
        /// Points the storage device at a new empty folder.
        /// </summary>
        private static string UseNewDevice()
        {
            // A GUID in N format, 32 hex digits, makes each call's folder name unique, so tests
            // never read each other's saves.
            string device = Path.Combine(Path.GetTempPath(), "level-end-" + Guid.NewGuid().ToString("N"));
            // The path goes through the STORAGE_DEVICE_PATH environment variable, which stays set
            // for the rest of the process.
            Environment.SetEnvironmentVariable("STORAGE_DEVICE_PATH", device);
            return device;
        }

        /// <summary>
        /// Builds the level and puts the game on its finished score screen, won or failed.
        /// </summary>
        private static void ToScoreScreen(GameRun run, int level, bool won)
        {
            // clearLists and resetVariables run before createLevel so the level is built on fresh
            // lists and variables.
            run.Call("clearLists");
            run.Call("resetVariables");
            run.Player.currentLevel = level;
            run.Call("createLevel", level);
            run.Menu.menuOpen = false;
            run.Menu.menuPosition = 2;
            run.Player.levelComplete = won;
            run.Player.levelFailed = !won;
            // calculationsComplete is set at once, because score-screen choices only act once the
            // tally has finished.
            run.Player.calculationsComplete = true;
            run.Player.gameState = 5;
            // The score screen runs for 30 frames before any choice is made.
            run.Frames(30);
        }

        /// <summary>
        /// Puts the cursor on the score screen's item and presses A on it.
        /// </summary>
        private static void ChooseResult(GameRun run, string name)
        {
            // Menu index 12 holds the score-screen items; if none has that name, Find returns null
            // and the next line throws.
            MenuItem item = run.MenuItems.Find(i => i.menuIndex == 12 && i.name == name);
            // The hover test takes the cursor at menuHeight plus the item's Y, less 50.
            run.Player.mousePosition = new Vector2(item.position.X, run.Menu.menuHeight + item.position.Y - 50);
            // A is pressed only once the item shows as selected, which must happen within 10
            // frames.
            run.Until(() => item.isSelected, 10);
            run.Press(Buttons.A);
        }

        /// <summary>
        /// Runs the score screen's last tally step with the given result; the score is the
        /// displayed one, which that step's +100 completes.
        /// </summary>
        private static void EndTally(GameRun run, int level, int score, int percentage, int minutes, int seconds, bool won = true)
        {
            run.Call("resetVariables");
            run.Player.levelComplete = won;
            run.Player.levelFailed = !won;
            run.Player.currentLevel = level;
            run.Player.antsToSurvive = 0;
            run.Player.antsSurvivalPercentage = 0;
            run.Player.calculatedPercentage = percentage;
            run.Player.calculatedMinutes = minutes;
            run.Player.calculatedSeconds = seconds;
            run.Player.calculatedScore = score - 100;
            // scoreCalculated 1 puts the tally at its last step. For example, a score of 6000 is
            // set as 5900, and the step's +100 brings it back to the 6000 the bests compare.
            run.Player.scoreCalculated = 1;
            run.Player.gameState = 5;
            run.Until(() => run.Player.calculationsComplete, 5);
        }
    }
}
