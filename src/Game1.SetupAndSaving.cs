/*
 * Sets up and resets a level, animates the menu sky, drives controller rumble, and saves or loads
 * progress through the storage selector. createLevel builds a level: it loads the terrain pixels
 * into a working array and a backup, fills the 11 card slots, and places flags, helicopters, worms
 * and bird settings. clearLists and resetVariables empty the lists and counters left by a previous
 * attempt, and resetTerrain copies the backup pixels back into the terrain. Nearly all state lives
 * in the shared player object and the Game1 lists. Saving and loading each start with a selector
 * call whose callback opens the container, writes or reads saveData as XML, and then clears
 * player.saving or player.loading.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Empties every gameplay list together with its matching delete list, and clears the
        /// player's quick-select, card and ant selection. This keeps objects and pending deletions
        /// from one attempt out of the next. Fireworks and cards are cleared in resetVariables, not
        /// here. The ants' jackhammer loops are stopped before the ants go.
        /// </summary>
        public void clearLists()
        {
            // Each ant holds its own looping sound instance, so any that is playing is stopped
            // here; this loop is the last point where myAntList still holds the ants.
            foreach (Ant ant in myAntList)
            {
                if (ant.FXjackHammerInstance.State == SoundState.Playing)
                    ant.FXjackHammerInstance.Stop();
            }
            // Leaving a selection flag set would carry a half-made choice into the next attempt,
            // and the ants it could refer to are cleared below.
            player.quickSelect = false;
            player.cardSelected = false;
            player.antSelected = false;

            myAABulletDeleteList.Clear();
            myAABulletList.Clear();
            myAfterEffectDeleteList.Clear();
            myAfterEffectList.Clear();
            myAirstrikeBombDeleteList.Clear();
            myAirstrikeBombList.Clear();
            myAirstrikeDeleteList.Clear();
            myAirstrikeList.Clear();
            myAntDeleteList.Clear();
            myAntList.Clear();
            // Birds also have an add list, which is cleared so birds queued for adding don't
            // appear in the next attempt.
            myBirdAddList.Clear();
            myBirdDeleteList.Clear();
            myBirdList.Clear();
            myBodyPartsDeleteList.Clear();
            myBodyPartsList.Clear();
            myCloudDeleteList.Clear();
            myCloudList.Clear();
            myDustDeleteList.Clear();
            myDustList.Clear();
            myExplosionDeleteList.Clear();
            myExplosionList.Clear();
            myFeatherDeleteList.Clear();
            myFeatherList.Clear();
            myFlagDeleteList.Clear();
            myFlagList.Clear();
            myGhostDeleteList.Clear();
            myGhostList.Clear();
            myHelicopterDeleteList.Clear();
            myHelicopterList.Clear();
            myLightningDeleteList.Clear();
            myLightningList.Clear();
            // Menu clouds are emptied as well, so the menu sky stays empty until updateMenuClouds
            // spawns a cloud or prePopulateClouds runs again.
            myMenuCloudDeleteList.Clear();
            myMenuCloudList.Clear();
            myMessageDeleteList.Clear();
            myMessageList.Clear();
            myMorphDeleteList.Clear();
            myMorphList.Clear();
            myMortarDeleteList.Clear();
            myMortarList.Clear();
            myRainDeleteList.Clear();
            myRainList.Clear();
            mySmokeTrailDeleteList.Clear();
            mySmokeTrailList.Clear();
            mySunCollectibleDeleteList.Clear();
            mySunCollectibleList.Clear();
            myTargetDeleteList.Clear();
            myTargetList.Clear();
            myWormBulletDeleteList.Clear();
            myWormBulletList.Clear();
            myWormDeleteList.Clear();
            myWormList.Clear();
        }

        /// <summary>
        /// Builds the layout for one level: terrain arrays, card slots, flags, helicopters, worms
        /// and bird settings. The branches match on the currentLevel argument, and only levels 1 to
        /// 12 have one. Any other value still loads the terrain and resets the timers, but it adds
        /// no cards, flags or helicopters and leaves mapWidth unchanged. Cards, flags and
        /// helicopters are added to the existing lists, so clearLists and resetVariables (which
        /// empties myCardList) should run first. Calling resetVariables afterwards would wipe the
        /// cards just made.
        /// </summary>
        public void createLevel(int currentLevel)
        {
            // Both timers restart at zero, so failure checks and worm spawns count from the start
            // of this level.
            player.beginFailureCheckTimer = 0;
            player.wormSpawnTimer = 0;
            // updateWeather only brings storms while a game is in progress.
            menu.gameInProgress = true;

            // collectedSunValue is set to 0 here, while resetVariables sets it to 10000, so
            // whichever of the two runs last decides its starting value.
            player.collectedSun = 0;
            player.collectedSunValue = 0;
            // Camera and cursor return to X = 0, so each level opens at the left edge of the map.
            player.cameraPosition.X = 0;
            player.cursorAbsolutePosition.X = 0;
            // The texture path comes from player.currentLevel, not from the argument; for level 3
            // it is Textures\Levels\Level3. COLbackupColor keeps the pixels as loaded, and
            // resetTerrain later copies them back. COLterrainData is a second array of the same
            // size, read from the same texture.
            TEXcurrentTerrain = Content.Load<Texture2D>("Textures\\Levels\\Level" + player.currentLevel);
            COLbackupColor = new Color[TEXcurrentTerrain.Width * TEXcurrentTerrain.Height];
            TEXcurrentTerrain.GetData(COLbackupColor);
            COLterrainData = new Color[TEXcurrentTerrain.Width * TEXcurrentTerrain.Height];
            TEXcurrentTerrain.GetData(COLterrainData);

            // The collision ant texture is read into COLantData as a flat row-major pixel array,
            // width × height long, like the terrain arrays.
            TEXcollisionAnt = Content.Load<Texture2D>("Textures\\Ants\\CollisionAnt");
            COLantData = new Color[TEXcollisionAnt.Width * TEXcollisionAnt.Height];
            TEXcollisionAnt.GetData(COLantData);

            // Level 1 enables slots 1 and 2 plus Cancel Action in slot 11. In every level each of
            // the 11 slots is created once, and disabled slots get the name Unavailable, false and
            // three zeros. availableCards always equals the number of enabled slots from 1 to 10,
            // which is 2 here.
            if (currentLevel == 1)
            {
                player.availableCards = 2;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                createCard(3, "Unavailable", false, 0, 0, 0);
                createCard(4, "Unavailable", false, 0, 0, 0);
                createCard(5, "Unavailable", false, 0, 0, 0);
                createCard(6, "Unavailable", false, 0, 0, 0);
                createCard(7, "Unavailable", false, 0, 0, 0);
                createCard(8, "Unavailable", false, 0, 0, 0);
                createCard(9, "Unavailable", false, 0, 0, 0);
                createCard(10, "Unavailable", false, 0, 0, 0);

                player.mapWidth = 2000;
                createFlag(new Vector2(1300, 100));
                createFlag(new Vector2(1500, 300));

                // The main helicopter gets antSpawnTarget as its last argument in every level. Its
                // path always starts at (-400, -600) and, except in level 11, ends at (600, -300);
                // only the middle point changes.
                player.antSpawnTarget = 2;
                player.antsToSurvive = 1;
                createHelicopter(new Vector2(-400, -600), new Vector2(200, 0), new Vector2(600, -300), true, player.antSpawnTarget);

                // Level 1 is the only level without birds: levelHasBirds is false, though the
                // three bird values are still set.
                player.levelHasBirds = false;
                player.birdFrequency = 2000;
                player.birdDiversity = 1;
                player.birdQuantity = 1;
            }

            // Level 2 adds Traffic in slot 3 and widens the map to 3000; from here on
            // levelHasBirds is true in every level.
            if (currentLevel == 2)
            {
                player.availableCards = 3;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(3, "Traffic", true, 10, 40, 5);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                createCard(4, "Unavailable", false, 0, 0, 0);
                createCard(5, "Unavailable", false, 0, 0, 0);
                createCard(6, "Unavailable", false, 0, 0, 0);
                createCard(7, "Unavailable", false, 0, 0, 0);
                createCard(8, "Unavailable", false, 0, 0, 0);
                createCard(9, "Unavailable", false, 0, 0, 0);
                createCard(10, "Unavailable", false, 0, 0, 0);

                player.mapWidth = 3000;
                createFlag(new Vector2(1150, 400));
                createFlag(new Vector2(2300, 250));

                // Level 2's main helicopter differs from level 1's only in its middle point, (300,
                // 0).
                player.antSpawnTarget = 10;
                player.antsToSurvive = 5;
                createHelicopter(new Vector2(-400, -600), new Vector2(300, 0), new Vector2(600, -300), true, player.antSpawnTarget);

                player.levelHasBirds = true;
                player.birdFrequency = 2500;
                player.birdDiversity = 1;
                player.birdQuantity = 1;
            }

            // Level 3 adds Force-Field in slot 4 and raises birdDiversity to 2.
            if (currentLevel == 3)
            {
                player.availableCards = 4;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(3, "Traffic", true, 10, 40, 5);
                createCard(4, "Force-Field", true, 10, 100, 7);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                createCard(5, "Unavailable", false, 0, 0, 0);
                createCard(6, "Unavailable", false, 0, 0, 0);
                createCard(7, "Unavailable", false, 0, 0, 0);
                createCard(8, "Unavailable", false, 0, 0, 0);
                createCard(9, "Unavailable", false, 0, 0, 0);
                createCard(10, "Unavailable", false, 0, 0, 0);

                player.mapWidth = 3000;
                createFlag(new Vector2(1770, 250));
                createFlag(new Vector2(2860, -50));

                player.antSpawnTarget = 8;
                player.antsToSurvive = 4;
                createHelicopter(new Vector2(-400, -600), new Vector2(300, 50), new Vector2(600, -300), true, player.antSpawnTarget);

                player.levelHasBirds = true;
                player.birdFrequency = 1500;
                player.birdDiversity = 2;
                player.birdQuantity = 1;
            }

            // Level 4 adds Ladder in slot 5 and is the first 4000-wide map; birdQuantity becomes
            // 2.
            if (currentLevel == 4)
            {
                player.availableCards = 5;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(3, "Traffic", true, 10, 40, 5);
                createCard(4, "Force-Field", true, 10, 100, 7);
                createCard(5, "Ladder", true, 5, 150, 4);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                createCard(6, "Unavailable", false, 0, 0, 0);
                createCard(7, "Unavailable", false, 0, 0, 0);
                createCard(8, "Unavailable", false, 0, 0, 0);
                createCard(9, "Unavailable", false, 0, 0, 0);
                createCard(10, "Unavailable", false, 0, 0, 0);

                player.mapWidth = 4000;
                createFlag(new Vector2(1650, 0));
                createFlag(new Vector2(2820, 200));

                player.antSpawnTarget = 10;
                player.antsToSurvive = 4;
                createHelicopter(new Vector2(-400, -600), new Vector2(270, 300), new Vector2(600, -300), true, player.antSpawnTarget);

                player.levelHasBirds = true;
                player.birdFrequency = 3000;
                player.birdDiversity = 2;
                player.birdQuantity = 2;
            }

            // Level 5 keeps level 4's cards but is the first level to place a worm, at (600, -50),
            // created after the main helicopter.
            if (currentLevel == 5)
            {
                player.availableCards = 5;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(3, "Traffic", true, 10, 40, 5);
                createCard(4, "Force-Field", true, 10, 100, 7);
                createCard(5, "Ladder", true, 5, 150, 4);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                createCard(6, "Unavailable", false, 0, 0, 0);
                createCard(7, "Unavailable", false, 0, 0, 0);
                createCard(8, "Unavailable", false, 0, 0, 0);
                createCard(9, "Unavailable", false, 0, 0, 0);
                createCard(10, "Unavailable", false, 0, 0, 0);

                player.mapWidth = 3000;
                createFlag(new Vector2(1350, 100));
                createFlag(new Vector2(2870, 400));

                player.antSpawnTarget = 10;
                player.antsToSurvive = 7;
                createHelicopter(new Vector2(-400, -600), new Vector2(150, -100), new Vector2(600, -300), true, player.antSpawnTarget);
                createWorm(new Vector2(600, -50));

                player.levelHasBirds = true;
                player.birdFrequency = 1500;
                player.birdDiversity = 2;
                player.birdQuantity = 1;
            }

            // Level 6 adds Suicide Ant in slot 6 and is the first level with three flags; two of
            // them share X = 2820 at different heights.
            if (currentLevel == 6)
            {
                player.availableCards = 6;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(3, "Traffic", true, 10, 40, 5);
                createCard(4, "Force-Field", true, 10, 100, 7);
                createCard(5, "Ladder", true, 5, 150, 4);
                createCard(6, "Suicide Ant", true, 10, 25, 9);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                createCard(7, "Unavailable", false, 0, 0, 0);
                createCard(8, "Unavailable", false, 0, 0, 0);
                createCard(9, "Unavailable", false, 0, 0, 0);
                createCard(10, "Unavailable", false, 0, 0, 0);

                player.mapWidth = 4000;
                createFlag(new Vector2(1350, -50));
                createFlag(new Vector2(2820, 300));
                createFlag(new Vector2(2820, 0));

                player.antSpawnTarget = 15;
                player.antsToSurvive = 5;
                createHelicopter(new Vector2(-400, -600), new Vector2(250, 50), new Vector2(600, -300), true, player.antSpawnTarget);

                player.levelHasBirds = true;
                player.birdFrequency = 2000;
                player.birdDiversity = 2;
                player.birdQuantity = 2;
            }

            // Level 7 adds Gunner Ant in slot 7 and places one worm at (600, 300).
            if (currentLevel == 7)
            {
                player.availableCards = 7;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(3, "Traffic", true, 10, 40, 5);
                createCard(4, "Force-Field", true, 10, 100, 7);
                createCard(5, "Ladder", true, 5, 150, 4);
                createCard(6, "Suicide Ant", true, 10, 25, 9);
                createCard(7, "Gunner Ant", true, 5, 200, 6);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                createCard(8, "Unavailable", false, 0, 0, 0);
                createCard(9, "Unavailable", false, 0, 0, 0);
                createCard(10, "Unavailable", false, 0, 0, 0);

                player.mapWidth = 3000;
                createFlag(new Vector2(1350, 400));
                createFlag(new Vector2(2820, 0));

                player.antSpawnTarget = 15;
                player.antsToSurvive = 4;
                createHelicopter(new Vector2(-400, -600), new Vector2(150, 50), new Vector2(600, -300), true, player.antSpawnTarget);
                createWorm(new Vector2(600, 300));

                player.levelHasBirds = true;
                player.birdFrequency = 1500;
                player.birdDiversity = 2;
                player.birdQuantity = 1;
            }

            // Level 8 adds Mortar Ant in slot 8, places three worms close together, and is the
            // first level that gives flags their own helicopters.
            if (currentLevel == 8)
            {
                player.availableCards = 8;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(3, "Traffic", true, 10, 40, 5);
                createCard(4, "Force-Field", true, 10, 100, 7);
                createCard(5, "Ladder", true, 5, 150, 4);
                createCard(6, "Suicide Ant", true, 10, 25, 9);
                createCard(7, "Gunner Ant", true, 5, 200, 6);
                createCard(8, "Mortar Ant", true, 1, 10, 8);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                createCard(9, "Unavailable", false, 0, 0, 0);
                createCard(10, "Unavailable", false, 0, 0, 0);

                player.mapWidth = 3000;
                createWorm(new Vector2(750, 300));
                createWorm(new Vector2(700, 300));
                createWorm(new Vector2(600, 300));

                createFlag(new Vector2(1250, 400));
                createFlag(new Vector2(2550, -100));

                // Each flag of type FLAG_AVAILABLE gets a helicopter with false and 1 as its last
                // arguments. Its path runs from 500 right of the flag at Y = -700, through a point
                // near the flag, to 500 left of it at Y = -700. For the flag at (1250, 400) the
                // points are (1750, -700), (1200, 200) and (750, -700). The loop must follow the
                // createFlag calls, and it relies on myFlagList holding only this level's flags;
                // otherwise earlier flags would get helicopters too.
                foreach (Flag f in myFlagList)
                {
                    if (f.type == (int)GameConstants.FLAG_PROPERTIES.FLAG_AVAILABLE)
                    {
                        createHelicopter(new Vector2(f.position.X + 500, -700), new Vector2(f.position.X - 50, f.position.Y - 200), new Vector2(f.position.X - 500, -700), false, 1);
                    }
                }

                // Level 8 has the highest antsToSurvive of any level, 8 out of 12 spawned.
                player.antSpawnTarget = 12;
                player.antsToSurvive = 8;
                createHelicopter(new Vector2(-400, -600), new Vector2(250, 50), new Vector2(600, -300), true, player.antSpawnTarget);

                player.levelHasBirds = true;
                player.birdFrequency = 3500;
                player.birdDiversity = 3;
                player.birdQuantity = 1;
            }

            // Level 9 keeps level 8's cards but has no worms and three flags.
            if (currentLevel == 9)
            {
                player.availableCards = 8;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(3, "Traffic", true, 10, 40, 5);
                createCard(4, "Force-Field", true, 10, 100, 7);
                createCard(5, "Ladder", true, 5, 150, 4);
                createCard(6, "Suicide Ant", true, 10, 25, 9);
                createCard(7, "Gunner Ant", true, 5, 200, 6);
                createCard(8, "Mortar Ant", true, 1, 10, 8);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                createCard(9, "Unavailable", false, 0, 0, 0);
                createCard(10, "Unavailable", false, 0, 0, 0);

                player.mapWidth = 4000;
                createFlag(new Vector2(1450, 400));
                createFlag(new Vector2(2350, 300));
                createFlag(new Vector2(3550, -400));

                // Same flag-helicopter pattern, but the middle point is 50 right of the flag and
                // 150 lower in Y, and the last argument is 2. For (1450, 400) that gives (1950,
                // -700), (1500, 250) and (950, -700).
                foreach (Flag f in myFlagList)
                {
                    if (f.type == (int)GameConstants.FLAG_PROPERTIES.FLAG_AVAILABLE)
                    {
                        createHelicopter(new Vector2(f.position.X + 500, -700), new Vector2(f.position.X + 50, f.position.Y - 150), new Vector2(f.position.X - 500, -700), false, 2);
                    }
                }

                player.antSpawnTarget = 12;
                player.antsToSurvive = 6;
                createHelicopter(new Vector2(-400, -600), new Vector2(250, 120), new Vector2(600, -300), true, player.antSpawnTarget);

                player.levelHasBirds = true;
                player.birdFrequency = 3500;
                player.birdDiversity = 3;
                player.birdQuantity = 1;
            }

            // Level 10 adds Atomic Bomb in slot 9, leaving slot 10 as the only disabled slot;
            // birdQuantity reaches 3, the highest of any level.
            if (currentLevel == 10)
            {
                player.availableCards = 9;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(3, "Traffic", true, 10, 40, 5);
                createCard(4, "Force-Field", true, 10, 100, 7);
                createCard(5, "Ladder", true, 5, 150, 4);
                createCard(6, "Suicide Ant", true, 10, 25, 9);
                createCard(7, "Gunner Ant", true, 5, 200, 6);
                createCard(8, "Mortar Ant", true, 1, 10, 8);
                createCard(9, "Atomic Bomb", true, 20, 30, 15);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                createCard(10, "Unavailable", false, 0, 0, 0);

                player.mapWidth = 4000;
                createFlag(new Vector2(870, 240));
                createFlag(new Vector2(2350, 160));
                createFlag(new Vector2(3700, 400));

                // Flag helicopters here pass 10 right of each flag and 80 lower in Y; for (870,
                // 240) the middle point is (880, 160).
                foreach (Flag f in myFlagList)
                {
                    if (f.type == (int)GameConstants.FLAG_PROPERTIES.FLAG_AVAILABLE)
                    {
                        createHelicopter(new Vector2(f.position.X + 500, -700), new Vector2(f.position.X + 10, f.position.Y - 80), new Vector2(f.position.X - 500, -700), false, 2);
                    }
                }

                player.antSpawnTarget = 15;
                player.antsToSurvive = 5;
                createHelicopter(new Vector2(-400, -600), new Vector2(250, 200), new Vector2(600, -300), true, player.antSpawnTarget);

                player.levelHasBirds = true;
                player.birdFrequency = 1500;
                player.birdDiversity = 3;
                player.birdQuantity = 3;
            }

            // Level 11 enables all ten card slots, so no Unavailable cards are created;
            // birdFrequency drops to 1000 with birdDiversity 4.
            if (currentLevel == 11)
            {
                player.availableCards = 10;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(3, "Traffic", true, 10, 40, 5);
                createCard(4, "Force-Field", true, 10, 100, 7);
                createCard(5, "Ladder", true, 5, 150, 4);
                createCard(6, "Suicide Ant", true, 10, 25, 9);
                createCard(7, "Gunner Ant", true, 5, 200, 6);
                createCard(8, "Mortar Ant", true, 1, 10, 8);
                createCard(9, "Atomic Bomb", true, 20, 30, 15);
                createCard(10, "Airstrike", true, 10, 20, 14);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                player.mapWidth = 4000;
                // The flags are not listed left to right here: the first sits at X = 3700 and the
                // second at X = 300.
                createFlag(new Vector2(3700, 200));
                createFlag(new Vector2(300, 320));
                createFlag(new Vector2(3750, 470));

                foreach (Flag f in myFlagList)
                {
                    if (f.type == (int)GameConstants.FLAG_PROPERTIES.FLAG_AVAILABLE)
                    {
                        createHelicopter(new Vector2(f.position.X + 500, -700), new Vector2(f.position.X + 10, f.position.Y - 80), new Vector2(f.position.X - 500, -700), false, 2);
                    }
                }

                player.antSpawnTarget = 15;
                player.antsToSurvive = 5;
                // Unlike in every other level, the main helicopter's middle point lies far along
                // the map at (1200, -200), and it ends at (600, -500).
                createHelicopter(new Vector2(-400, -600), new Vector2(1200, -200), new Vector2(600, -500), true, player.antSpawnTarget);

                player.levelHasBirds = true;
                player.birdFrequency = 1000;
                player.birdDiversity = 4;
                player.birdQuantity = 2;
            }

            // Level 12 repeats level 11's cards and bird settings with new flag positions.
            if (currentLevel == 12)
            {
                player.availableCards = 10;
                createCard(1, "Pick-Axe", true, 5, 50, 2);
                createCard(2, "JackHammer", true, 5, 25, 3);
                createCard(3, "Traffic", true, 10, 40, 5);
                createCard(4, "Force-Field", true, 10, 100, 7);
                createCard(5, "Ladder", true, 5, 150, 4);
                createCard(6, "Suicide Ant", true, 10, 25, 9);
                createCard(7, "Gunner Ant", true, 5, 200, 6);
                createCard(8, "Mortar Ant", true, 1, 10, 8);
                createCard(9, "Atomic Bomb", true, 20, 30, 15);
                createCard(10, "Airstrike", true, 10, 20, 14);
                createCard(11, "Cancel Action", true, 0, 0, 11);

                player.mapWidth = 4000;
                createFlag(new Vector2(1270, 160));
                createFlag(new Vector2(2450, 160));
                createFlag(new Vector2(3930, -200));

                // The middle point is 10 right of each flag and 150 lower in Y; for (3930, -200)
                // it is (3940, -350).
                foreach (Flag f in myFlagList)
                {
                    if (f.type == (int)GameConstants.FLAG_PROPERTIES.FLAG_AVAILABLE)
                    {
                        createHelicopter(new Vector2(f.position.X + 500, -700), new Vector2(f.position.X + 10, f.position.Y - 150), new Vector2(f.position.X - 500, -700), false, 2);
                    }
                }

                player.antSpawnTarget = 15;
                player.antsToSurvive = 5;
                createHelicopter(new Vector2(-400, -600), new Vector2(300, -100), new Vector2(600, -300), true, player.antSpawnTarget);

                player.levelHasBirds = true;
                player.birdFrequency = 1000;
                player.birdDiversity = 4;
                player.birdQuantity = 2;
            }
        }

        /// <summary>
        /// Restores the terrain to how createLevel first read it, by copying COLbackupColor into a
        /// fresh COLterrainData and writing that back to the texture. ContentManager returns the
        /// already loaded instance for a repeated asset name, so pixels written to that texture
        /// stay until SetData overwrites them. createLevel must have run for the same level first:
        /// the backup has to exist and be no larger than the new array, or CopyTo throws.
        /// </summary>
        public void resetTerrain()
        {
            player.beginFailureCheckTimer = 0;
            TEXcurrentTerrain = Content.Load<Texture2D>("Textures\\Levels\\Level" + player.currentLevel);
            COLterrainData = new Color[TEXcurrentTerrain.Width * TEXcurrentTerrain.Height];
            COLbackupColor.CopyTo(COLterrainData, 0);
            TEXcurrentTerrain.SetData(COLterrainData);
        }

        /// <summary>
        /// Returns scores, counters, timers and end-of-level flags to their starting values for a
        /// new attempt, and empties the firework and card lists. Because it clears myCardList, it
        /// has to run before createLevel, not after.
        /// </summary>
        public void resetVariables()
        {
            player.beginFailureCheckTimer = 0;
            player.calculationsComplete = false;
            player.scoreCalculated = 0;
            player.calculatedScore = 0;
            player.scoreBirds = 0;
            player.scoreWorms = 0;
            player.scoreSurvivalPercentage = 0;
            player.calculatedAntsFinished = 0;
            player.antsFinished = 0;
            player.wormSpawnTimer = 0;
            player.calculatedMinutes = 0;
            player.calculatedSeconds = 0;
            player.calculatedBirds = 0;
            player.calculatedWorms = 0;
            player.calculatedSun = 0;
            player.calculatedAnts = 0;
            player.calculatedScore = 0;
            player.calculatedSurvival = 0;
            player.calculatedPercentage = 0;
            player.score = 0;
            player.calculationTimer = 0;
            // These two thresholds are put back to 5 and 50 rather than zero.
            player.calculationThreshold = 5;
            player.calculationPauseTimer = 0;
            player.calculationPauseThreshold = 50;
            // Fireworks are cleared here, each list with its delete list, since clearLists leaves
            // them alone.
            myFireworkList.Clear();
            myFireworkDeleteList.Clear();
            player.levelComplete = false;
            player.levelFailed = false;
            player.lastAntDropped = false;
            player.elapsedSplits = 0;
            player.elapsedSeconds = 0;
            player.elapsedMinutes = 0;
            player.antsKilled = 0;
            player.wormsKilled = 0;
            player.birdsKilled = 0;
            player.collectedSun = 0;
            player.collectedSunValue = 10000;
            player.flagsCollected = 0;
            // Emptying the cards here is why createLevel, which refills all 11 slots, must follow
            // this method.
            myCardList.Clear();
            player.levelFailTimer = 0;
            player.levelComplete = false;
            player.levelFailed = false;
            // Text alpha and the curtain's alpha go to 255, fully opaque on the 0–255 byte scale.
            player.textAlpha = 255;
            player.curtainColor.A = 255;
            player.antsSpawned = 0;
        }

        /// <summary>
        /// Adds one menu entry centred horizontally at screenWidth / 2, with the position argument
        /// used as its Y coordinate. Each call makes a new MenuItem before storing it in the shared
        /// menuItem field, so later calls don't change entries already in myMenuItemList.
        /// </summary>
        public void createMenuItem(string name, int menuIndex, int item, int type, int position)
        {
            menuItem = new MenuItem();
            menuItem.name = name;
            menuItem.menuIndex = menuIndex;
            menuItem.menuItem = item;
            menuItem.type = type;
            menuItem.position.X = screenWidth / 2;
            menuItem.position.Y = position;
            myMenuItemList.Add(menuItem);
        }

        /// <summary>
        /// Seeds the menu sky with five clouds at random places, so it isn't empty before
        /// updateMenuClouds spawns any. Random.Next excludes its upper bound, so X falls in 0 to
        /// screenWidth − 1, Y in the top half of the screen, speed in 1 to 4 and type in 1 to 4.
        /// Scale is Next(20, 50) / 40, ranging from 0.5 for 20 to 1.225 for 49.
        /// </summary>
        public void prePopulateClouds()
        {
            for (int i = 0; i < 5; i++)
            {
                menuCloud = new MenuCloud();
                menuCloud.position.Y = randomizer.Next(0, screenHeight / 2);
                menuCloud.position.X = randomizer.Next(0, screenWidth);
                menuCloud.speed = randomizer.Next(1, 5);
                menuCloud.scale = ((float)randomizer.Next(20, 50)) / 40;
                menuCloud.type = randomizer.Next(1, 5);
                myMenuCloudList.Add(menuCloud);
            }
        }

        /// <summary>
        /// Each call may spawn one cloud off the right edge, then moves every cloud left by its
        /// speed and removes those past X = -400.
        /// </summary>
        public void updateMenuClouds()
        {
            // Next(1, 100) yields 1 to 99, so a cloud spawns on about 1 call in 99.
            int spawnMenuCloud = randomizer.Next(1, 100);

            if (spawnMenuCloud == 10)
            {
                menuCloud = new MenuCloud();
                menuCloud.position.Y = randomizer.Next(0, screenHeight / 2);
                // New clouds start 100 past the right edge and drift in, unlike those from
                // prePopulateClouds, which start on screen.
                menuCloud.position.X = screenWidth + 100;
                menuCloud.speed = randomizer.Next(1, 5);
                menuCloud.scale = ((float)randomizer.Next(20, 50)) / 40;
                menuCloud.type = randomizer.Next(1, 5);
                myMenuCloudList.Add(menuCloud);
            }

            // With speed 2 and a screenWidth of 1280, a cloud starting at 1380 passes -400 after
            // 891 calls, since 1380 − 2 × 891 = −402.
            foreach (MenuCloud myMenuCloud in myMenuCloudList)
            {
                myMenuCloud.position.X -= myMenuCloud.speed;

                if (myMenuCloud.position.X < -400)
                {
                    myMenuCloudDeleteList.Add(myMenuCloud);
                }
            }

            // Clouds are collected in the delete list first, because removing from myMenuCloudList
            // inside its own foreach would throw. The delete list is cleared afterwards so the
            // same clouds aren't removed again.
            if (myMenuCloudDeleteList.Count > 0)
            {
                foreach (MenuCloud myMenuCloudDelete in myMenuCloudDeleteList)
                {
                    myMenuCloudList.Remove(myMenuCloudDelete);
                }

                myMenuCloudDeleteList.Clear();
            }
        }

        /// <summary>
        /// Sets how many updateVibration calls the rumble lasts and each motor's strength. A new
        /// call replaces any running rumble rather than adding to it.
        /// </summary>
        public void createVibration(int duration, float leftMotor, float rightMotor)
        {
            player.vibeDuration = duration;
            player.vibeLeft = leftMotor;
            player.vibeRight = rightMotor;
        }

        /// <summary>
        /// Called once per update. While vibeDuration is above zero, it counts down and reapplies
        /// the stored motor strengths to controllingPlayer's pad; otherwise it sets both motors to
        /// 0. With a duration of 3, the pad rumbles for three calls and stops on the fourth.
        /// Because the else branch runs on every idle call, it also switches off any vibration set
        /// elsewhere on this pad.
        /// </summary>
        public void updateVibration()
        {
            if (player.vibeDuration > 0)
            {
                player.vibeDuration--;
                GamePad.SetVibration(controllingPlayer, player.vibeLeft, player.vibeRight);
            }
            else
            {
                GamePad.SetVibration(controllingPlayer, 0, 0);
            }
        }

        /// <summary>
        /// BeginShowSelector cannot be used while the Guide is visible, so the save only starts
        /// when it is hidden. player.saving stays true until SaveToDevice finishes, or until the
        /// selector fails to show.
        /// </summary>
        private void InitiateSave()
        {
            if (Guide.IsVisible == false)
            {
                try
                {
                    player.saving = true;
                    // device is reset before the selector opens, so it holds only what this
                    // selection returns.
                    device = null;
                    // The selector returns at once; SaveToDevice runs as its callback after the
                    // player chooses or cancels.
                    StorageDevice.BeginShowSelector(SaveToDevice, null);
                }
                catch
                {
                    // If the selector could not be shown, no callback will come, so the saving
                    // flag is cleared here instead.
                    player.saving = false;
                }
            }
        }

        // save to device
        private void SaveToDevice(IAsyncResult result)
        {
            // EndShowSelector hands back the chosen device. When it is null, nothing is written,
            // but player.saving is still cleared at the end.
            device = StorageDevice.EndShowSelector(result);

            if (device != null)
            {
                try
                {
                    IAsyncResult r = device.BeginOpenContainer(player.containerName, null, null);

                    // Blocks this callback until the container is open, so EndOpenContainer below
                    // gets a finished result.
                    r.AsyncWaitHandle.WaitOne();

                    StorageContainer container = device.EndOpenContainer(r);

                    // Any older save with the same name is deleted first, so the container holds
                    // only the file written below.
                    if (container.FileExists(player.filename))
                        container.DeleteFile(player.filename);

                    Stream stream = container.CreateFile(player.filename);

                    System.Xml.Serialization.XmlSerializer serializer =
                        new System.Xml.Serialization.XmlSerializer(typeof(SaveData));

                    // Writes the current saveData object as XML; the public fields and read/write
                    // properties of SaveData decide what is stored.
                    serializer.Serialize(stream, saveData);

                    stream.Close();

                    // Disposing the container commits the written file to the device.
                    container.Dispose();

                    r.AsyncWaitHandle.Close();
                }
                catch
                {
                }
            }

            // This sits outside both the device check and the try, so the flag is cleared on
            // success, on cancel and after any exception.
            player.saving = false;
        }

        // load from device
        private void LoadFromDevice(IAsyncResult result)
        {
            // Mirrors SaveToDevice but reads instead: a null device leaves saveData unchanged and
            // only clears player.loading.
            device = StorageDevice.EndShowSelector(result);

            if (device != null)
            {
                try
                {
                    IAsyncResult r = device.BeginOpenContainer(player.containerName, null, null);

                    r.AsyncWaitHandle.WaitOne();

                    StorageContainer container = device.EndOpenContainer(r);

                    // With no save yet, saveData keeps its defaults.
                    if (container.FileExists(player.filename))
                    {
                        Stream stream = container.OpenFile(player.filename, FileMode.Open);

                        System.Xml.Serialization.XmlSerializer serializer =
                            new System.Xml.Serialization.XmlSerializer(typeof(SaveData));

                        // Deserializing replaces the saveData reference with a new object built
                        // from the file rather than merging into the old one.
                        saveData = (SaveData)serializer.Deserialize(stream);

                        stream.Close();
                    }

                    container.Dispose();

                    r.AsyncWaitHandle.Close();
                }
                catch
                {
                }
            }

            // As with saving, the flag is cleared whatever happened above, so a failed read keeps
            // the old saveData and still ends loading.
            player.loading = false;
        }

        /// <summary>
        /// Only a profile signed in to Live and allowed to buy content can open the marketplace.
        /// </summary>
        private bool CanPlayerBuyGame(PlayerIndex playerIndex)
        {
            // The profile is looked up by the pad's index cast to int; a null entry means no
            // profile, and the method returns false at once.
            SignedInGamer gamer = Gamer.SignedInGamers[(int)playerIndex];

            if (gamer == null || gamer.IsSignedInToLive == false)
                return false;

            // A profile signed in to Live still returns false when its privileges forbid buying
            // content.
            return gamer.Privileges.AllowPurchaseContent;
        }

        /// <summary>
        /// Starts a load the same way InitiateSave starts a save. Nothing happens while the Guide
        /// is visible, so callers that need the load must call again once it is hidden.
        /// player.loading stays true until LoadFromDevice finishes, and it is cleared here if the
        /// selector throws.
        /// </summary>
        private void InitiateLoad()
        {
            if (Guide.IsVisible == false)
            {
                try
                {
                    player.loading = true;
                    device = null;
                    StorageDevice.BeginShowSelector(LoadFromDevice, null);
                }
                catch
                {
                    player.loading = false;
                }
            }
        }
    }
}
