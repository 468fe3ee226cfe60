/*
 * Runs once per frame as a state machine keyed on player.gameState: it reads the controlling pad,
 * mouse and keyboard, moves the virtual cursor, then runs the block for each matching state (intro
 * and profile videos, the opening menus, gameplay with its pause overlay, the end-of-level screen,
 * and the outro video). Edge-triggered presses compare this frame's input with lastKeyState,
 * lastMouseState and lastPadState, which are only stored at the very end, so every check in
 * between sees the previous frame. The state blocks are separate ifs rather than an else chain, so
 * a state set in one block can run its own block later in the same frame. Gameplay also turns
 * player.gameplaySpeed into TargetElapsedTime, changing how often this method is called.
 */
using System;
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
	public partial class Game1 : Game
	{
        protected override void Update(GameTime gameTime)
        {
            // Only controllingPlayer's pad drives the cursor, camera and gameplay; the video-skip
            // loops and the menu item of type 56 poll all four pads on their own.
            GamePadState currentPadState = GamePad.GetState(controllingPlayer);
            // The mouse supplies only buttons and the scroll wheel here; its position is never
            // read, and the on-screen cursor is player.mousePosition, moved by the stick and
            // D-pad.
            MouseState currentMouseState = Mouse.GetState();
            KeyboardState currentKeyboardState = Keyboard.GetState();

            // While an ant is selected the left stick is left free for aiming, which later in this
            // method uses Left.Y to turn the angle and Left.X to flip the ant's facing.
            if (player.antSelected == false)
            {
                // Left Stick
                player.mousePosition.X += currentPadState.ThumbSticks.Left.X * 10;
                // Screen Y grows downward while stick Y is positive when pushed up, hence the
                // subtraction; a full push up gives Left.Y = 1 and moves the cursor 10 pixels up.
                // The right stick below moves the camera horizontally in the same scale, even
                // while an ant is selected.
                player.mousePosition.Y -= currentPadState.ThumbSticks.Left.Y * 10;

                // Dpad
				if(currentPadState.IsButtonDown(Buttons.DPadLeft))
                    player.mousePosition.X -= 5;
                if (currentPadState.IsButtonDown(Buttons.DPadRight))
                    player.mousePosition.X += 5;
                if (currentPadState.IsButtonDown(Buttons.DPadUp))
                    player.mousePosition.Y -= 5;
                if (currentPadState.IsButtonDown(Buttons.DPadDown))
                    player.mousePosition.Y += 5;
            }

            // Right Stick

            player.cameraPosition.X += currentPadState.ThumbSticks.Right.X * 10;

            // Keep Mouse In Screen

            if(player.gameState != GameState.Gameplay && player.gameState != GameState.Opening)
            {
				// In menu states the cursor is kept so its whole texture, sized by TEXcursor[1],
				// stays on screen; with a 32-pixel-wide texture on a 1280-wide screen X stops at
				// 1248. In Gameplay and Opening the cursor may reach the screen edge itself, which
				// the edge scrolling further down needs.
				if (player.mousePosition.X > screenWidth - TEXcursor[1].Width)
					player.mousePosition.X = screenWidth - TEXcursor[1].Width;
				if (player.mousePosition.X < 0)
					player.mousePosition.X = 0;
				if (player.mousePosition.Y > screenHeight - TEXcursor[1].Height)
					player.mousePosition.Y = screenHeight - TEXcursor[1].Height;
				if (player.mousePosition.Y < 0)
					player.mousePosition.Y = 0;
			}
            else
            {
				// The cursor may sit exactly on screenWidth or screenHeight here, so the scroll
				// bands, which test against screenWidth - scrollThreshold, are fully reachable.
				if (player.mousePosition.X > screenWidth)
					player.mousePosition.X = screenWidth;
				if (player.mousePosition.X < 0)
					player.mousePosition.X = 0;
				if (player.mousePosition.Y > screenHeight)
					player.mousePosition.Y = screenHeight;
				if (player.mousePosition.Y < 0)
					player.mousePosition.Y = 0;
			}

			// ProfileLoad sets loadingContent when its video stops, and the load runs here on the
			// next frame, so one draw with loadingText set happens before loadContent blocks.
			// Clearing the flag straight after makes the load run once.
			if (menu.loadingContent == true)
			{
				loadContent();
				menu.loadingContent = false;
			}

			if (player.gameState == GameState.Intro)
			{
				// TargetElapsedTime is only recomputed inside the gameplay block, so this reset
				// only fixes the value that gameplay will start from.
				player.gameplaySpeed = 60;

				// endKeyTimer counts frames in this state; skip input and the state change are
				// both ignored until it passes 60, about one second at 60 updates per second, so a
				// press carried over from startup cannot skip the video at once.
				player.endKeyTimer++;

				if(player.endKeyTimer > 60)
				{

					// if video is playing and mouse is clicked

					if (videoPlayer.State == MediaState.Playing)
					{
						// The button level is tested, not an edge, so a button already held when
						// the guard expires stops the video on that frame.
						if (currentMouseState.LeftButton == ButtonState.Pressed)
						{
							videoPlayer.Stop();
						}

						// Every pad from One to Four may skip, and each pad's state is fetched
						// twice per test; only Escape is edge-triggered.
						for (PlayerIndex playerIndex = PlayerIndex.One; playerIndex <= PlayerIndex.Four; playerIndex++)
						{
							if (GamePad.GetState(playerIndex).Buttons.Start == ButtonState.Pressed || GamePad.GetState(playerIndex).Buttons.A == ButtonState.Pressed)
							{
								videoPlayer.Stop();
							}
						}

						if (currentKeyboardState.IsKeyDown(Keys.Escape) && lastKeyState.IsKeyUp(Keys.Escape))
						{
							videoPlayer.Stop();
						}
					}

					// transition to new state
  
					if (videoPlayer.State == MediaState.Stopped)
					{
						// The same video player then plays `VIDintro` for the ProfileLoad state.
						// endKeyTimer is reset so the one-second skip guard applies to that video
						// too.
						player.gameState = GameState.ProfileLoad;

						// VIDintro is started on the same player, so the ProfileLoad block sees
						// MediaState.Playing on its first frame and waits for that video too.
						videoPlayer.Play(VIDintro);
						player.endKeyTimer = 0;
					}
				}
			}

			if (player.gameState == GameState.ProfileLoad)
			{
				// The same one-second guard as the intro; this block has no Escape skip, only the
				// mouse and the A or Start buttons of any pad.
				player.endKeyTimer++;

				if (player.endKeyTimer > 60)
				{
					// if video is playing and mouse is clicked

					if (videoPlayer.State == MediaState.Playing)
					{
						if (currentMouseState.LeftButton == ButtonState.Pressed)
						{
							videoPlayer.Stop();
						}

						for (PlayerIndex playerIndex = PlayerIndex.One; playerIndex <= PlayerIndex.Four; playerIndex++)
						{
							if (GamePad.GetState(playerIndex).Buttons.Start == ButtonState.Pressed || GamePad.GetState(playerIndex).Buttons.A == ButtonState.Pressed)
							{
								videoPlayer.Stop();
							}
						}
					}

					// transition to new state

					if (videoPlayer.State == MediaState.Stopped)
					{
						// Leaving the profile video selects menu 13 at rest (menuPosition 1),
						// starts the title song songList[0] and the looping bird ambience, and
						// asks the top of Update to load content on the next frame.
						player.endKeyTimer = 0;
						menu.currentMenu = 13;
						menu.menuPosition = 1;

						player.gameState = GameState.MenuOptionsMenu;
						MediaPlayer.Play(songList[0]);
						FXbirdAmbienceInstance.Play();

						menu.loadingContent = true;
						menu.loadingText = true;
					}
				}

				// Clouds move every frame of this state, including during the one-second guard and
				// after the state has just been changed above.
				updateClouds();
			}

			if (player.gameState == GameState.Opening)
			{
				// menu.size is chosen per menu each frame; menu 30, the level list that Load Game
				// slides to, takes the full screen height so its long list can scroll.
				player.gameplaySpeed = 60;
				if (menu.currentMenu == 1)
					menu.size = 425;
				if (menu.currentMenu == 2)
					menu.size = 250;
				if (menu.currentMenu == 3)
					menu.size = 550;
				if (menu.currentMenu == 4)
					menu.size = 350;

                if (menu.currentMenu == 30)
                    menu.size = screenHeight;

                // Reset Button

                if (menu.currentMenu == 30)
                {
                    // The back button is a 50 by 50 box 75 to 25 pixels left of the point at one
                    // tenth of the screen width, and between Y 75 and 125; at 1280 wide that is X
                    // 53 to 103. The same box is tested again when a click arrives.
                    if (player.mousePosition.X > screenWidth * 0.1f - 75 && player.mousePosition.X < screenWidth * 0.1f - 25 && player.mousePosition.Y > 75 && player.mousePosition.Y < 125)
                    {
                        player.menuButtonColor = Color.White;
                    }
                    else
                        player.menuButtonColor = Color.Gray;
                }

                // Menu List Items

                if (menu.currentMenu == 30)
                {
                    // SCROLLING

                    if (player.mousePosition.Y > screenHeight - 100)
                    {
                        // Holding the cursor in the bottom 100 pixels lowers loadItemHeight by 10
                        // per frame, moving the rows up, until loadTopReached is set; moving the
                        // other way clears the opposite flag so scrolling back is possible again.
                        if (menu.loadTopReached == false)
                            player.loadItemHeight -= 10;
                        menu.loadBottomReached = false;
                    }

                    // The top 50 pixels raise loadItemHeight by 10 per frame until
                    // loadBottomReached is set.
                    if (player.mousePosition.Y < 50)
                    {
                        if (menu.loadBottomReached == false)
                            player.loadItemHeight += 10;
                        menu.loadTopReached = false;
                    }

                    // The limit flags are only tested while visiting level 1's row, once per
                    // frame. loadItemHeight is thus held near -1510 to 10: from -1500 one more
                    // step gives -1510, the flag is set, and further downward steps stop.
                    foreach (LevelItem levelItem in myLevelItemList)
                    {
                        // detecting reaching top
                        if (levelItem.levelNumber == 1)
                        {
                            if (player.loadItemHeight < -1500)
                            {
                                menu.loadTopReached = true;
                            }

                            if (player.loadItemHeight > 0)
                            {
                                menu.loadBottomReached = true;
                            }
                        }

                        // Each row's hit band is 148 pixels tall around menuHeight +
                        // loadItemHeight + position.Y and spans the whole screen width; with
                        // menuHeight 250, loadItemHeight -200 and a row at Y 500 the band is 476
                        // to 624.
                        if (player.mousePosition.X > 0 && player.mousePosition.X < screenWidth &&
                        player.mousePosition.Y > menu.menuHeight + player.loadItemHeight + levelItem.position.Y - 74 && player.mousePosition.Y < menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 74)
                        {
                            // A row counts as unlocked when its levelNumber is at most
                            // saveData.level. The click sound and levelToLoad change only on the
                            // first frame the row lights up.
                            if (levelItem.levelNumber <= saveData.level)
                            {
                                if (levelItem.levelIsHighlighted == false)
                                {
                                    FXclick.Play();
                                    levelItem.levelIsHighlighted = true;
                                    player.levelToLoad = levelItem.levelNumber;
                                }
                            }
                            else
                            {
                                // A locked row clears the choice, so choosing it loads nothing.
                                levelItem.levelIsHighlighted = false;
                                player.levelToLoad = 0;
                            }
                        }
                        else
                            levelItem.levelIsHighlighted = false;
                    }

                    // select level to load

                    if (((currentMouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released)) || ((currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))))
                    {
                        // The back box is checked first, so a click on it never loads a level even
                        // when levelToLoad is set.
                        if (player.mousePosition.X > screenWidth * 0.1f - 75 && player.mousePosition.X < screenWidth * 0.1f - 25 && player.mousePosition.Y > 75 && player.mousePosition.Y < 125)
                        {
                            FXclick.Play();

                            menu.menuPosition = 2;
                            menu.targetMenu = 1;
                        }
                        else
                        {
                            // A level is loaded only if it is unlocked and above 0. levelToLoad
                            // stays at its old value after the cursor leaves a row, so a click in
                            // empty space loads the level that was last highlighted, but not after
                            // the cursor passed over a locked row.
                            if (player.levelToLoad <= saveData.level && player.levelToLoad > 0)
                            {
                                FXsunCollected.Play();

                                player.levelComplete = false;
                                player.levelFailed = false;
                                clearLists();
                                resetVariables();

                                menu.menuOpen = false;
                                menu.menuPosition = 2;

                                player.gameState = GameState.Gameplay;
                                // currentLevel is assigned before createLevel so the level builder
                                // reads the chosen number; clearLists and resetVariables run first
                                // so the new level is built on emptied state.
                                player.currentLevel = player.levelToLoad;
                                createLevel(player.currentLevel);

                                if (gameSettings.bloomEnabled == true)
                                {
                                    bloom.Visible = true;
                                    bloom.Settings = BloomSettings.PresetSettings[5];
                                }
                                else
                                    bloom.Visible = false;

                                if (gameSettings.musicOn == true)
                                {
                                    // Random.Next(1, 5) returns 1 to 4, its upper bound excluded,
                                    // and each value maps to one song index below.
                                    int track = randomizer.Next(1, 5);

                                    if (track == 1)
                                        MediaPlayer.Play(songList[1]);

                                    if (track == 2)
                                        MediaPlayer.Play(songList[1]);

                                    if (track == 3)
                                        MediaPlayer.Play(songList[4]);

                                    if (track == 4)
                                        MediaPlayer.Play(songList[5]);
                                }
                            }
                        }
                    }
                }


				// && binds tighter than ||, so either an Escape edge or a B edge triggers. On the
				// main menu, menu 1, there is nowhere to go back to, so nothing happens.
				if (currentKeyboardState.IsKeyDown(Keys.Escape) && lastKeyState.IsKeyUp(Keys.Escape) || currentPadState.IsButtonDown(Buttons.B) && lastPadState.IsButtonUp(Buttons.B))
				{
					if (menu.currentMenu != 1)
					{
						menu.menuPosition = 2;
						menu.targetMenu = 1;
					}
				}

				// menuPosition drives the panel: 1 eases it to its resting height, 2 slides it up
				// and off and then swaps in targetMenu, 3 slides it down and off and then swaps.
				// SmoothStep with amount 0.15 moves about 6 percent of the remaining distance per
				// frame (0.15 squared times 2.7 is 0.06075).
				if (menu.menuPosition == 1)
				{
					// Sub-menus rest at 250; the main menu rests lower, at 400 or 500 depending on
					// gameSettings.resolution. Any other resolution value leaves the main menu
					// wherever it is.
					if (menu.currentMenu != 1)
						menu.menuHeight = MathHelper.SmoothStep(menu.menuHeight, 250, 0.15f);
					else if (gameSettings.resolution == 1280)
						menu.menuHeight = MathHelper.SmoothStep(menu.menuHeight, 400, 0.15f);
					else if (gameSettings.resolution == 1920)
						menu.menuHeight = MathHelper.SmoothStep(menu.menuHeight, 500, 0.15f);
				}

				if (menu.menuPosition == 2)
				{
					// The swap fires at -350, short of the -400 target, since the easing only
					// approaches it; from a panel resting at 250 the 650-pixel gap shrinks to 50
					// after about 41 frames.
					menu.menuHeight = MathHelper.SmoothStep(menu.menuHeight, -400, 0.15f);

					if (menu.menuHeight <= -350)
					{
						FXhudBar.Play();
						// The new menu appears at once; if it is the main menu it is moved below
						// the screen so it rises into place, otherwise it starts near -350 and
						// falls to its rest height of 250.
						menu.currentMenu = menu.targetMenu;

						if (menu.currentMenu == 1)
						{
							menu.menuHeight = screenHeight + 100;
						}

						menu.menuPosition = 1;
					}
				}

				if (menu.menuPosition == 3)
				{
					menu.menuHeight = MathHelper.SmoothStep(menu.menuHeight, 1400, 0.15f);

					// The downward slide swaps at 1300, before reaching its 1400 target, and
					// places the next menu at -350 above the screen to fall in.
					if (menu.menuHeight >= 1300)
					{
						FXhudBar.Play();
						menu.menuHeight = -350;
						menu.currentMenu = menu.targetMenu;
						menu.menuPosition = 1;
					}
				}

				// Each item's click is tested before its hover test further down, so a click acts
				// on the isSelected value left by the previous frame's hover.
				foreach (MenuItem menuItem in myMenuItemList)
				{
					// While this item is hovered, Start or A on any pad is taken at its level, not
					// its edge, and the pad is made controllingPlayer; if several pads press, the
					// highest-numbered one wins because the loop runs One to Four.
					if(menuItem.isSelected == true && menuItem.type == 56)
					{
						for (PlayerIndex playerIndex = PlayerIndex.One; playerIndex <= PlayerIndex.Four; playerIndex++)
						{
							if(GamePad.GetState(playerIndex).Buttons.Start == ButtonState.Pressed)
                            {
								menu.menuPosition = 2;
								menu.targetMenu = 1;
                                controllingPlayer = playerIndex;
							}
							if (GamePad.GetState(playerIndex).Buttons.A == ButtonState.Pressed)
							{
								menu.menuPosition = 2;
								menu.targetMenu = 1;
								controllingPlayer = playerIndex;
							}
						}
					}

					// Only the item under the cursor reacts; the type numbers decide what the
					// click does and more than one type test may run, though each item has a
					// single type.
					if ((currentMouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released) || ((currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))))
					{
						if (menuItem.isSelected)
						{
							// NEW GAME

							if (menuItem.type == 1)
							{
                                // TUTORIAL MODE
                                player.tutorialEnabled = true;
                                // New game always starts level 1 with the tutorial on. menuOpen is
                                // set with menuPosition 1, so the in-game menu rests on screen and
                                // the gameplay block, which needs menuPosition 2, does not run
                                // until the player closes it.
                                player.tutorialNumber = 1;

                                player.levelComplete = false;
                                player.levelFailed = false;
                                clearLists();
                                resetVariables();

                                menu.menuOpen = true;
                                menu.menuPosition = 1;

                                player.gameState = GameState.Gameplay;

                                if(Guide.IsTrialMode == false)
                                    player.currentLevel = 1;
                                else
                                {
                                    if (Guide.IsTrialMode == true)
                                        player.currentLevel = 1;
                                }

                                createLevel(player.currentLevel);

                                if (gameSettings.bloomEnabled == true)
                                {
                                    bloom.Visible = true;
                                    bloom.Settings = BloomSettings.PresetSettings[5];
                                }
                                else
                                    bloom.Visible = false;

                                if (gameSettings.musicOn == true)
                                {
                                    int track = randomizer.Next(1, 5);

                                    if(track == 1)
                                        MediaPlayer.Play(songList[1]);

                                    if (track == 2)
                                        MediaPlayer.Play(songList[1]);

                                    if (track == 3)
                                        MediaPlayer.Play(songList[4]);

                                    if (track == 4)
                                        MediaPlayer.Play(songList[5]);
                                }
                            }

							// LOAD GAME

							if(menuItem.type == 2)
							{
                                if (Guide.IsTrialMode == false)
                                {
                                    // InitiateLoad is called before sliding to the level list; the
                                    // scroll flags and offset are reset so the list opens at its
                                    // top.
                                    InitiateLoad();
                                    menu.loadTopReached = false;
                                    menu.loadBottomReached = false;
                                    menu.targetMenu = 30;
                                    menu.menuPosition = 3;
                                    player.loadItemHeight = 0;
                                }
                                else
                                {
                                    // The message box is only requested when the Guide is not
                                    // already showing, so repeated clicks do not stack boxes.
                                    if (!Guide.IsVisible)
                                    {
                                        FXhudBar.Play();
                                        // Set up the options for the message box
                                        List<string> buttonsList = new List<string>();
                                        buttonsList.Add("OK");
                                        // Register the message box with the Guide
                                        Guide.BeginShowMessageBox("Trial Limitation",
                                            "Saving and Loading is disabled in trial mode. Please purchase the full game.",
                                            buttonsList, 0, MessageBoxIcon.Warning, null, null);
                                    }
                                }
							}

							// OPTIONS MENU
							
							if (menuItem.type == 3)
							{
								// Options and Credits slide down (position 3) to menus 3 and 4,
								// while Resume slides to menu 2.
								menu.menuPosition = 3;
								menu.targetMenu = 3;
							}

							// CREDITS MENU
							
							if (menuItem.type == 4)
							{
								menu.menuPosition = 3;
								menu.targetMenu = 4;
							}

							// RESUME
							
							if (menuItem.type == 5)
							{
								menu.menuPosition = 3;
								menu.targetMenu = 2;
							}

                            // UNLOCK GAME

                            if (menuItem.type == 6 && Guide.IsTrialMode == true)
                            {
                                // When CanPlayerBuyGame returns true for the controlling pad the
                                // marketplace opens for that player; otherwise a message box is
                                // shown if the Guide is free. Nothing happens outside trial mode.
                                if (CanPlayerBuyGame(controllingPlayer))
                                {
                                    Guide.ShowMarketplace(controllingPlayer);
                                }
                                else
                                {
                                    if (!Guide.IsVisible)
                                    {
                                        List<string> buttonsList = new List<string>();
                                        buttonsList.Add("OK");
                                        Guide.BeginShowMessageBox("Live Profile Required",
                                            "This Profile Is Not Able To Buy Content From The Marketplace. Please Select 'Unlock' With A Live Enabled Profile.",
                                            buttonsList, 0, MessageBoxIcon.Warning, null, null);
                                    }
                                }
                            }

							// QUIT GAME
							
							if (menuItem.type == 7)
							{
								Exit();
							}

							// BACK MENU
							
							if (menuItem.type == 8)
							{
								menu.menuPosition = 2;
								menu.targetMenu = 1;
							}

							// TOGGLE HIGH

							if (menuItem.type == 9)
							{
								// Any resolution other than 1920 becomes 1920, so the toggle
								// settles on the two values 1280 and 1920.
								if (gameSettings.resolution == 1920)
									gameSettings.resolution = 1280;
								else
									gameSettings.resolution = 1920;
							}

							// SWITCH MULTISAMPLING LEVEL

							if (menuItem.type == 10)
							{
								// The multisampling level cycles 0, 1, 2, 3, 0. These toggles only
								// change gameSettings; type 14 then calls updateVideoSettings and
								// returns to menu 1.
								gameSettings.multiSamplingLevel++;

								if (gameSettings.multiSamplingLevel > 3)
									gameSettings.multiSamplingLevel = 0;
							}

							// TOGGLE BLOOM

							if (menuItem.type == 11)
							{
								if (gameSettings.bloomEnabled == true)
									gameSettings.bloomEnabled = false;
								else
									gameSettings.bloomEnabled = true;
							}

							// TOGGLE WEATHER EFFECTS

							if (menuItem.type == 12)
							{
								if (gameSettings.weatherEffectsEnabled == true)
									gameSettings.weatherEffectsEnabled = false;
								else
									gameSettings.weatherEffectsEnabled = true;
							}

							// TOGGLE SMOKE TRAILS

							if (menuItem.type == 13)
							{
								if (gameSettings.smokeTrailsEnabled == true)
									gameSettings.smokeTrailsEnabled = false;
								else
									gameSettings.smokeTrailsEnabled = true;
							}

							// SAVE GAME VIDEO SETTINGS

							if (menuItem.type == 14)
							{
								updateVideoSettings();
								menu.menuPosition = 2;
								menu.targetMenu = 1;
							}


							// TOGGLE SOUND
							
							if (menuItem.type == 15)
							{
								if (gameSettings.soundOn == false)
								{
									gameSettings.soundOn = true;
									// SoundEffect.MasterVolume scales every sound effect, so sound
									// off mutes all effects and ambience instances without
									// stopping them.
									SoundEffect.MasterVolume = 1;
								}
								else
								{
									gameSettings.soundOn = false;
									SoundEffect.MasterVolume = 0;
								}
							}

							// TOGGLE MUSIC
							
							if (menuItem.type == 16)
							{
								if (gameSettings.musicOn == true)
								{
									gameSettings.musicOn = false;

									if (MediaPlayer.State == MediaState.Playing)
									{
										MediaPlayer.Stop();
									}
								}
								else
								{
									gameSettings.musicOn = true;

									// Turning music on restarts the title song songList[0] from
									// its beginning.
									MediaPlayer.Play(songList[0]);
								}
							}

							// FULLSCREEN
							
							if (menuItem.type == 17)
							{
								menu.menuPosition = 2;
								menu.targetMenu = 1;
							}

                            // The menu sound plays for every click on a selected item, whatever
                            // its type.
                            FXhudBar.Play();
						}
					}

					if (menu.currentMenu == menuItem.menuIndex)
					{
						// The hover box runs from 150 left to 100 right of position.X and covers a
						// 50-pixel band above the item's anchor: with menuHeight 250 and an item
						// at Y 300 it spans Y 475 to 525.
						if (player.mousePosition.X > menuItem.position.X - 150 && player.mousePosition.X < menuItem.position.X + 100 && player.mousePosition.Y > menu.menuHeight + menuItem.position.Y - 75 && player.mousePosition.Y < menu.menuHeight + menuItem.position.Y - 25)
						{
							// Scale eases toward 0.8 while hovered and back toward 0.4 otherwise;
							// the click sound plays only on the frame isSelected turns on.
							if (menuItem.scale < 0.8f)
								menuItem.scale = MathHelper.SmoothStep(menuItem.scale, 0.8f, 0.15f);
							menuItem.color = Color.Yellow;

							if (menuItem.isSelected == false)
							{
								FXclick.Play();
								menuItem.isSelected = true;
							}
						}
						else
						{
							if (menuItem.scale > 0.4f)
								menuItem.scale = MathHelper.SmoothStep(menuItem.scale, 0.4f, 0.15f);
							menuItem.color = Color.White;
							menuItem.isSelected = false;
						}
					}
				}

				// The world behind the title menu keeps animating; weather runs here whatever
				// gameSettings.weatherEffectsEnabled says, unlike in gameplay. starSpinAngle grows
				// 0.02 radians per frame.
				updateMenuClouds();
                updateWeather();
                updateSun(currentMouseState, currentPadState);
				updateDayNightCycle();
				starSpinAngle += 0.02f;
			}

			// The in-game menu block runs in any state while menuOpen is set; it forces menu 10
			// and its size every frame, so the Opening menu logic and this overlay must not both
			// be active.
			if (menu.menuOpen)
			{
				menu.size = 350;

				menu.currentMenu = 10;

				if (menu.menuPosition == 1)
				{
					// At amount 0.2 the panel covers about 10.4 percent of the gap per frame (0.04
					// times 2.6), a quicker drop than the title menus.
					menu.menuHeight = MathHelper.SmoothStep(menu.menuHeight, 250, 0.2f);
				}

				if (menu.menuPosition == 2)
				{
					// Closing eases toward -500 with amount 0.1, about 2.8 percent per frame; from
					// 250 the panel passes -410 after about 75 frames, and only then is menuOpen
					// cleared.
					menu.menuHeight = MathHelper.SmoothStep(menu.menuHeight, -500, 0.1f);

					if (menu.menuHeight <= -410)
					{
						menu.menuOpen = false;
					}
				}

				foreach (MenuItem menuItem in myMenuItemList)
				{
					if (menu.currentMenu == menuItem.menuIndex)
					{
						// This menu's hover box is 200 pixels wide and 50 tall, centred on the
						// item's anchor offset by menuHeight.
						if (player.mousePosition.X > menuItem.position.X - 100 && player.mousePosition.X < menuItem.position.X + 100 && player.mousePosition.Y > menu.menuHeight + menuItem.position.Y - 25 && player.mousePosition.Y < menu.menuHeight + menuItem.position.Y + 25)
						{
							if (menuItem.scale < 0.8f)
								menuItem.scale = MathHelper.SmoothStep(menuItem.scale, 0.8f, 0.15f);
							menuItem.color = Color.Yellow;

							if (menuItem.isSelected == false)
							{
								FXclick.Play();
								menuItem.isSelected = true;
							}
						}
						else
						{
							if (menuItem.scale > 0.4f)
								menuItem.scale = MathHelper.SmoothStep(menuItem.scale, 0.4f, 0.15f);
							menuItem.color = Color.White;
							menuItem.isSelected = false;
						}
					}


                    // Close Menu with Escape Key (Desktop) and B Button (Xbox 360 Pad)

					if (currentKeyboardState.IsKeyDown(Keys.Escape) && lastKeyState.IsKeyUp(Keys.Escape))
					{
						// These close checks sit inside the item loop and so run once per item,
						// but they only set menuPosition 2, which is the same however often it
						// runs. Setting position 2 also lets the gameplay block run again while
						// the panel slides off.
						menu.menuPosition = 2;
					}

					if (((currentMouseState.RightButton == ButtonState.Pressed && lastMouseState.RightButton == ButtonState.Pressed)) || ((currentPadState.IsButtonDown(Buttons.B) && lastPadState.IsButtonUp(Buttons.B))))
					{
						menu.menuPosition = 2;
					}

					if ((currentMouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released) || ((currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))))
					{
						if (menuItem.isSelected)
						{
							// Restart rebuilds the current level in place: lists, variables and
							// terrain are reset before createLevel, and the panel then slides
							// away.
							if (menuItem.type == 50)
							{
								player.cardSelected = false;
								player.antSelected = false;

								FXhudBar.Play();
								clearLists();
								resetVariables();
								resetTerrain();
								createLevel(player.currentLevel);
								menu.menuPosition = 2;
							}

							if (menuItem.type == 51)
							{
								player.cardSelected = false;
								player.antSelected = false;

								FXhudBar.Play();
								menu.menuPosition = 2;

								// Resume restarts the ambience that the pause paths stop: birds,
								// every helicopter's loop, and rain only while weather.isRaining
								// is set.
								if (FXbirdAmbienceInstance.State == SoundState.Stopped)
									FXbirdAmbienceInstance.Play();

								foreach (Helicopter helicopter in myHelicopterList)
								{
									if (helicopter.FXheliInstance.State == SoundState.Stopped)
										helicopter.FXheliInstance.Play();
								}

								if (weather.isRaining == true)
								{
									if (FXrainAmbienceInstance.State == SoundState.Stopped)
										FXrainAmbienceInstance.Play();
								}
							}

							if (menuItem.type == 52)
							{
								FXhudBar.Play();

								// Quitting to the title stops the same ambience, clears the world
								// and pre-fills clouds for the menu background; menuOpen is
								// cleared so this overlay stops on the next frame.
								if (FXbirdAmbienceInstance.State == SoundState.Playing)
									FXbirdAmbienceInstance.Stop();

								foreach (Helicopter helicopter in myHelicopterList)
								{
									if (helicopter.FXheliInstance.State == SoundState.Playing)
										helicopter.FXheliInstance.Stop();
								}

								if (FXrainAmbienceInstance.State == SoundState.Playing)
									FXrainAmbienceInstance.Stop();

								clearLists();
								resetTerrain();
								prePopulateClouds();

								player.gameState = GameState.Opening;
								menu.gameInProgress = false;
								menu.menuOpen = false;
								menu.targetMenu = 1;
								menu.currentMenu = 1;
								// The main menu starts at 1200, below the screen, and with
								// position 1 eases up to its resting height.
								menu.menuHeight = 1200;
								menu.menuPosition = 1;

								if (gameSettings.musicOn == true)
									MediaPlayer.Play(songList[0]);
							}
						}
					}
				}
			}

			// Gameplay runs only while menuPosition is 2. Pausing sets it to 1, so the world
			// freezes from the next frame, and closing the menu sets 2 again, so play resumes
			// while the panel is still sliding off.
			if (player.gameState == GameState.Gameplay && menu.menuPosition == 2)
			{
				if (player.IsXBOX)
				{
					// The triggers turn every idle ant (action 0) at once; direction 2 faces
					// toward smaller X and 1 toward larger X, the same convention the right-click
					// code below uses.
					if (currentPadState.IsButtonDown(Buttons.LeftTrigger) && lastPadState.IsButtonUp(Buttons.LeftTrigger))
					{
						foreach (Ant ant in myAntList)
						{
							if (ant.action == 0)
							{
								ant.direction = 2;
							}
						}
					}

					if (currentPadState.IsButtonDown(Buttons.RightTrigger) && lastPadState.IsButtonUp(Buttons.RightTrigger))
					{
						foreach (Ant ant in myAntList)
						{
							if (ant.action == 0)
							{
								ant.direction = 1;
							}
						}
					}

					if (currentPadState.IsButtonDown(Buttons.Y) && lastPadState.IsButtonUp(Buttons.Y))
					{
						FXclick.Play();

						// Switching auto-hide off also shows the bar, so it cannot stay hidden
						// with no way to bring it back.
						if (player.HUDautoHide == true)
						{
							player.HUDautoHide = false;
							player.HUDbarActive = true;
						}
						else
							player.HUDautoHide = true;
					}

                    if (currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))
                    {
                        // A with nothing selected opens quick select, unless the cursor is within
                        // 35 world pixels of a sun collectible or in the lower half of the HUD
                        // bar's height; those presses are left to the sun and HUD code.
                        bool HUDclicked = false;

                        if(player.cardSelected == false && player.antSelected == false)
                        {
                            foreach (SunCollectible sunCollectible in mySunCollectibleList)
                            {
                                if (Vector2.Distance(player.cursorAbsolutePosition, sunCollectible.position) < 35)
                                {
                                    HUDclicked = true;
                                }
                            }

                            if(player.mousePosition.Y > screenHeight - (TEXhudBar.Height / 2))
                            {
                                HUDclicked = true;
                            }

                            if (HUDclicked == false)
                            {
                                player.cardSelected = false;
                                player.antSelected = false;
                                player.antSelectedIndex = 0;
                                player.antsToApply = 0;
                                // quickSelect is set here and the quick-select test below sees the
                                // same A edge in this frame, so a charged card is armed by the
                                // same press.
                                player.quickSelect = true;
                                player.sequencedCardNumber = player.lastCard;
                                FXclick.Play();
                            }
                        }
                    }

                    // SCROLL BACK

					if (currentPadState.IsButtonDown(Buttons.LeftShoulder) && lastPadState.IsButtonUp(Buttons.LeftShoulder))
					{
						// Scrolling starts from lastCard rather than the current selection and
						// clears any pending ant or card choice.
						player.cardSelected = false;
						player.antSelected = false;
						player.antSelectedIndex = 0;
						player.antsToApply = 0;
						player.sequencedCardNumber = player.lastCard;

                        FXclick.Play();

                        player.sequencedCardNumber -= 1;

                        // Slots above availableCards are skipped, but slot 11 always stays in the
                        // cycle. With availableCards 4 the back order is 4, 3, 2, 1, 11, 4; from
                        // slot 11 the step to 10 is clamped to 4.
                        if (player.sequencedCardNumber > player.availableCards && player.availableCards < 11)
                            player.sequencedCardNumber = player.availableCards;

						if (player.sequencedCardNumber < 1)
							player.sequencedCardNumber = 11;

						// Slot to card type: 1 digit (2), 2 jackhammer (3), 3 horn (5), 4 shield
						// (7), 5 fly (4), 6 suicide (9), 7 boost (6), 8 mortar (8), 9 card 15, 10
						// card 14, 11 break (11). The same table appears twice more below.
						if (player.sequencedCardNumber == 1)
							player.currentCard = 2;
						if (player.sequencedCardNumber == 2)
							player.currentCard = 3;
						if (player.sequencedCardNumber == 3)
							player.currentCard = 5;
						if (player.sequencedCardNumber == 4)
							player.currentCard = 7;
						if (player.sequencedCardNumber == 5)
							player.currentCard = 4;
						if (player.sequencedCardNumber == 6)
							player.currentCard = 9;
						if (player.sequencedCardNumber == 7)
							player.currentCard = 6;
						if (player.sequencedCardNumber == 8)
							player.currentCard = 8;
						if (player.sequencedCardNumber == 9)
							player.currentCard = 15;
						if (player.sequencedCardNumber == 10)
							player.currentCard = 14;
						if (player.sequencedCardNumber == 11)
							player.currentCard = 11;

						player.lastCard = player.sequencedCardNumber;
					}

                    // SCROLL UP

					if (currentPadState.IsButtonDown(Buttons.RightShoulder) && lastPadState.IsButtonUp(Buttons.RightShoulder))
					{
						player.cardSelected = false;
						player.antSelected = false;
						player.antSelectedIndex = 0;
						player.antsToApply = 0;
						player.sequencedCardNumber = player.lastCard;

                        FXclick.Play();

                        player.sequencedCardNumber += 1;

						// Forward wraps 11 to 1, and any slot above availableCards jumps to 11;
						// with availableCards 4 the order is 1, 2, 3, 4, 11, 1.
						if (player.sequencedCardNumber > 11)
							player.sequencedCardNumber = 1;

						if (player.sequencedCardNumber > player.availableCards)
							player.sequencedCardNumber = 11;

						if (player.sequencedCardNumber == 1)
							player.currentCard = 2;
						if (player.sequencedCardNumber == 2)
							player.currentCard = 3;
						if (player.sequencedCardNumber == 3)
							player.currentCard = 5;
						if (player.sequencedCardNumber == 4)
							player.currentCard = 7;
						if (player.sequencedCardNumber == 5)
							player.currentCard = 4;
						if (player.sequencedCardNumber == 6)
							player.currentCard = 9;
						if (player.sequencedCardNumber == 7)
							player.currentCard = 6;
						if (player.sequencedCardNumber == 8)
							player.currentCard = 8;
						if (player.sequencedCardNumber == 9)
							player.currentCard = 15;
						if (player.sequencedCardNumber == 10)
							player.currentCard = 14;
						if (player.sequencedCardNumber == 11)
							player.currentCard = 11;

						player.lastCard = player.sequencedCardNumber;
					}
                    
					foreach (Card card in myCardList)
					{
						if (player.currentCard == card.type)
						{
							// With the HUD bar hidden, the current card's number, charge and color
							// are copied into player fields, then currentCard is set again from
							// sequencedCardNumber through the slot table.
							if (player.HUDbarActive == false)
							{
								player.singleCardNumber = card.referenceNumber;
								player.cardProgress = card.chargeProgress;
								player.cardColor = card.color;
								
								if (player.sequencedCardNumber == 1)
									player.currentCard = 2;
								if (player.sequencedCardNumber == 2)
									player.currentCard = 3;
								if (player.sequencedCardNumber == 3)
									player.currentCard = 5;
								if (player.sequencedCardNumber == 4)
									player.currentCard = 7;
								if (player.sequencedCardNumber == 5)
									player.currentCard = 4;
								if (player.sequencedCardNumber == 6)
									player.currentCard = 9;
								if (player.sequencedCardNumber == 7)
									player.currentCard = 6;
								if (player.sequencedCardNumber == 8)
									player.currentCard = 8;
								if (player.sequencedCardNumber == 9)
									player.currentCard = 15;
								if (player.sequencedCardNumber == 10)
									player.currentCard = 14;
								if (player.sequencedCardNumber == 11)
									player.currentCard = 11;
							}
						}
					}

					// QUICK SELECT 
					
					if(player.quickSelect == true)
					{
						// Quick select shows cursor type 4, and A arms the current card only if it
						// is charged; types 14 and 15 raise the airstrike or atomic flags instead
						// of waiting for an ant.
						player.cursorType = 4;

						if (currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))
						{
                            foreach (Card card in myCardList)
                            {
                                if (player.currentCard == card.type)
                                {
                                    if (card.isCharged == true)
                                    {
                                        player.quickSelect = false;
                                        player.cardSelected = true;
                                        player.antSelected = false;
                                        player.antSelectedIndex = 0;
                                        player.antsToApply = 1;

                                        if (player.currentCard == 14)
                                        {
                                            player.airstrikeSelected = true;
                                        }

                                        if (player.currentCard == 15)
                                        {
                                            player.atomicBombSelected = true;
                                        }
                                    }
                                }
                            }
						}
					}
				}

                // PAUSE QUICK USE

                if (menu.menuOpen == false)
                {
                    // Pause needs no menu open. It stops the ambience that Resume restarts, and
                    // drops menu 10 in from -400 at position 1, which stops the gameplay block
                    // from the next frame.
                    if ((currentKeyboardState.IsKeyDown(Keys.Escape) && lastKeyState.IsKeyUp(Keys.Escape)) || ((currentPadState.IsButtonDown(Buttons.Start) && lastPadState.IsButtonUp(Buttons.Start))))
                    {
                        if (FXbirdAmbienceInstance.State == SoundState.Playing)
                            FXbirdAmbienceInstance.Stop();

                        foreach (Helicopter helicopter in myHelicopterList)
                        {
                            if (helicopter.FXheliInstance.State == SoundState.Playing)
                                helicopter.FXheliInstance.Stop();
                        }

                        if (FXrainAmbienceInstance.State == SoundState.Playing)
                            FXrainAmbienceInstance.Stop();

                        menu.gameInProgress = true;
                        menu.menuOpen = true;
                        menu.menuPosition = 1;
                        menu.menuHeight = -400;
                        menu.currentMenu = 10;
                        menu.targetMenu = 10;
                    }

                    // The level clock counts updates, not real time: 60 updates make a second, so
                    // at gameplaySpeed 100 one real second adds about 1.67 game seconds. It stops
                    // while the in-game menu is open.
                    player.elapsedSplits++;

                    if (player.elapsedSplits > 59)
                    {
                        player.elapsedSplits = 0;
                        player.elapsedSeconds++;
                        if (player.elapsedSeconds > 59)
                        {
                            player.elapsedSeconds = 0;
                            player.elapsedMinutes++;
                        }
                    }
                }

                if (currentKeyboardState.IsKeyDown(Keys.Space) && lastKeyState.IsKeyUp(Keys.Space))
				{
					if (player.debugging == false)
						player.debugging = true;
					else
						player.debugging = false;
				}
                
				// With no card selected, a right click turns every idle, non-climbing ant to face
				// the cursor's world X, 1 if the ant is left of it and 2 otherwise.
				if(player.cardSelected == false)
				{
					if (currentMouseState.RightButton == ButtonState.Pressed && lastMouseState.RightButton == ButtonState.Released)
					{
						foreach (Ant ant in myAntList)
						{
							if (ant.action == 0)
							{
								if(ant.isClimbing == false)
								{
									if(ant.position.X < player.cursorAbsolutePosition.X)
										ant.direction = 1;
									else
										ant.direction = 2;
								}
							}
						}
					}
				}
                
                // speed up/down gameplay

                if (currentPadState.IsButtonDown(Buttons.X))
                {
                    // Holding X runs the game at 100 ticks per second, and letting it go returns
                    // it to 60. The wheel and keys change the speed while X is up.
                    player.gameplaySpeed = 100;

                } else if (lastPadState.IsButtonDown(Buttons.X))
                    player.gameplaySpeed = 60;

                // The HUD bar shows when the cursor goes below screenHeight - TEXhudBar.Height +
                // 30; with 720 rows and a 150-pixel bar that line is 600. At exactly 600 neither
                // test fires.
                if (player.mousePosition.Y > screenHeight - TEXhudBar.Height + 30)
                {
                    if (player.HUDbarActive == false)
                    {
                        player.HUDbarActive = true;
                        FXhudBar.Play();
						player.cursorType = 1;

					}
				}

                if (player.mousePosition.Y < screenHeight - TEXhudBar.Height + 30)
                {
                    if (player.HUDbarActive == true)
                    {
                        // Above the line the bar hides only with auto-hide on; with a card
                        // selected the targeting cursor type 4 is restored.
                        if (player.HUDautoHide == true)
                        {
                            player.HUDbarActive = false;
                            FXhudBar.Play();
                        }
						if (player.cardSelected == true)
							player.cursorType = 4;
					}
				}

                if(player.HUDbarActive == true)
                {
                    // The bar eases about 10.4 percent per frame toward the same line, so its
                    // lowest 30 pixels lie off screen when shown; hidden, it eases down to
                    // screenHeight.
                    player.HUDbarPosition = MathHelper.SmoothStep(player.HUDbarPosition, screenHeight - TEXhudBar.Height + 30, 0.2f);

                    // The auto-hide toggle is a 24 by 24 box around HUDautoHideBarOffset measured
                    // from the bar's current top. Setting tooltip.timer to 0 each hovered frame
                    // keeps the tooltip from timing out.
                    if (player.mousePosition.X > player.HUDautoHideBarOffset.X - 12 && player.mousePosition.X < player.HUDautoHideBarOffset.X + 12 && player.mousePosition.Y > player.HUDbarPosition + player.HUDautoHideBarOffset.Y - 12 && player.mousePosition.Y < player.HUDbarPosition + player.HUDautoHideBarOffset.Y + 12)
                    {
						tooltip.timer = 0;
						tooltip.tooltipText = "Autohide";
						player.cursorType = 1;

						if ((currentMouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released) || ((currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))))
                        {
                            FXclick.Play();

                            if(player.HUDautoHide == true)
                            {
                                player.HUDautoHide = false;
								createMessage("AUTO-HIDE DISABLED", 200);
							}
                            else
                            {
                                player.HUDautoHide = true;
								createMessage("AUTO-HIDE ENABLED", 200);
							}
                        }
                    }
                    
                    // The pause and restart buttons are 50 by 50 boxes whose left edges are set by
                    // the factors of the screen width, 15 to 65 pixels below the bar top; pause
                    // here does the same work as the Escape or Start path above.
                    if (player.mousePosition.X > screenWidth * player.menuButtonFactor && player.mousePosition.X < screenWidth*player.menuButtonFactor + 50 &&
                        player.mousePosition.Y > player.HUDbarPosition + 15 && player.mousePosition.Y < player.HUDbarPosition + 65)
                    {
						tooltip.timer = 0;
						tooltip.tooltipText = "Pause";
						player.menuButtonColor = Color.White;
                        if ((currentMouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released) || ((currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))))
                        {
                            FXclick.Play();

                            if (FXbirdAmbienceInstance.State == SoundState.Playing)
                                FXbirdAmbienceInstance.Stop();

                            foreach (Helicopter helicopter in myHelicopterList)
                            {
                                if (helicopter.FXheliInstance.State == SoundState.Playing)
                                    helicopter.FXheliInstance.Stop();
                            }

                            if (FXrainAmbienceInstance.State == SoundState.Playing)
                                FXrainAmbienceInstance.Stop();

                            menu.gameInProgress = true;
                            menu.menuOpen = true;
                            menu.menuPosition = 1;
                            menu.menuHeight = -400;
                            menu.currentMenu = 10;
                            menu.targetMenu = 10;
                        }
                    }
                    else
                    {
                        player.menuButtonColor = Color.Gray;
                    }

                    // Restart runs the same clear, reset and rebuild order as the in-game menu's
                    // restart.
                    if (player.mousePosition.X > screenWidth * player.restartButtonFactor && player.mousePosition.X < screenWidth * player.restartButtonFactor + 50 &&
                        player.mousePosition.Y > player.HUDbarPosition + 15 && player.mousePosition.Y < player.HUDbarPosition + 65)
                    {
						tooltip.timer = 0;
						tooltip.tooltipText = "Restart";
						player.resetButtonColor = Color.White;

						if ((currentMouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released) || ((currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))))
                        {
                            FXclick.Play();

                            clearLists();
                            resetVariables();
                            resetTerrain();
                            createLevel(player.currentLevel);
                            menu.menuPosition = 2;
                        }
                    }
                    else
                    {
                        player.resetButtonColor = Color.Gray;
                    }
                }
                else
                {
                    player.HUDbarPosition = MathHelper.SmoothStep(player.HUDbarPosition, screenHeight, 0.2f);
                }

                player.mouseWheel = currentMouseState.ScrollWheelValue;

                // TargetElapsedTime is set before this frame's speed changes, so a change takes
                // effect on the next frame: 60 gives about 16.7 ms, 100 gives 10 ms per update.
                TargetElapsedTime = TimeSpan.FromSeconds(1f / player.gameplaySpeed);

                // Any upward wheel movement adds 10 once per frame, however far the wheel turned;
                // Q adds 1 for each frame it is held and W returns to 60.
                if (player.mouseWheel > player.lastMouseWheel)
                    player.gameplaySpeed += 10;

                if (currentKeyboardState.IsKeyDown(Keys.Q))
                    player.gameplaySpeed += 1;

				if (currentKeyboardState.IsKeyDown(Keys.W))
					player.gameplaySpeed = 60;

				if (player.mouseWheel < player.lastMouseWheel)
                {
                    // Scrolling down subtracts 10 only above 10, so the floor depends on the
                    // start: 60 stops at 10, but 15, reached through Q, drops to 5.
                    if (player.gameplaySpeed > 10)
                        player.gameplaySpeed -= 10;
                }

                // The camera is given the negated position, so a larger cameraPosition shifts the
                // view to larger world coordinates.
                camera.Position = -player.cameraPosition;

                if (screenWidth == 1280)
                {
                    // At 1280 wide the cursor's world point is camera plus cursor minus half the
                    // screen, so the screen centre maps onto cameraPosition: camera (1000, 500)
                    // with cursor (640, 360) gives (1000, 500).
                    player.cursorAbsolutePosition.X = (player.cameraPosition.X + player.mousePosition.X) - (screenWidth / 2);
                    player.cursorAbsolutePosition.Y = (player.cameraPosition.Y + player.mousePosition.Y) - (screenHeight / 2);
                }

                if (screenWidth == 1920)
                {
                    // At 1920 wide a third of the screen is subtracted instead: camera (1000, 600)
                    // with cursor (960, 540) gives (1320, 780). For any other width
                    // cursorAbsolutePosition keeps its previous value.
                    player.cursorAbsolutePosition.X = (player.cameraPosition.X + player.mousePosition.X) - (screenWidth / 3f);
                    player.cursorAbsolutePosition.Y = (player.cameraPosition.Y + player.mousePosition.Y) - (screenHeight / 3f);
                }
                
                // scroll left

                if (player.HUDbarActive == false)
                {
				    if (player.mousePosition.X < player.scrollThreshold)
                    {
					    // Scroll speed grows with depth into the edge band: with scrollThreshold
					    // 50 and scrollSensitivity 5, a cursor at X 20 moves the camera (50 - 20)
					    // / 5 = 6 pixels left per frame.
					    player.cursorSpeed.X = ((player.scrollThreshold - player.mousePosition.X)) / player.scrollSensitivity;
                        player.cameraPosition.X -= player.cursorSpeed.X;
                    }
                    else
                    {
                        // scroll right

                        if (player.mousePosition.X > screenWidth - player.scrollThreshold)
                        {
                            // Right uses the distance from the right edge the same way: at
                            // screenWidth - 10 the speed is (50 - 10) / 5 = 8 with the same
                            // settings.
                            player.cursorSpeed.X = ((player.scrollThreshold - (screenWidth - player.mousePosition.X))) / player.scrollSensitivity;
                            player.cameraPosition.X += player.cursorSpeed.X;
                        }
                        else
                        {
                            player.cursorSpeed.X = 0;
                        }
                    }
                }
                else
                {
                    // With the HUD bar shown, horizontal scrolling works only above the bar line;
                    // over the bar the camera does not move and cursorSpeed.X keeps its last
                    // value.
                    if (player.mousePosition.Y < screenHeight - TEXhudBar.Height + 30)
                    {
                        // scroll left

                        if (player.mousePosition.X < player.scrollThreshold)
                        {
                            player.cursorSpeed.X = ((player.scrollThreshold - player.mousePosition.X)) / player.scrollSensitivity;
                            player.cameraPosition.X -= player.cursorSpeed.X;
                        }
                        else
                        {
                            // scroll right

                            if (player.mousePosition.X > screenWidth - player.scrollThreshold)
                            {
                                player.cursorSpeed.X = ((player.scrollThreshold - (screenWidth - player.mousePosition.X))) / player.scrollSensitivity;
                                player.cameraPosition.X += player.cursorSpeed.X;
                            }
                            else
                            {
                                player.cursorSpeed.X = 0;
                            }
                        }
                    }
                }

                // scroll up

				if (player.mousePosition.Y < player.scrollThreshold)
                {
					// Vertical edge scrolling works the same way and is not blocked by the HUD
					// bar; the bounds below undo any overshoot.
					player.cursorSpeed.Y = ((player.scrollThreshold - player.mousePosition.Y)) / player.scrollSensitivity;
                    player.cameraPosition.Y -= player.cursorSpeed.Y;
                }
                else
                {
                    // scroll down

                    if (player.mousePosition.Y > screenHeight - player.scrollThreshold)
                    {
                        player.cursorSpeed.Y = ((player.scrollThreshold - (screenHeight - player.mousePosition.Y))) / player.scrollSensitivity;
                        player.cameraPosition.Y += player.cursorSpeed.Y;
                    }
                    else
                    {
                        player.cursorSpeed.Y = 0;
                    }
                }

                // camera bounds

                if (gameSettings.resolution == 1280)
                {
                    // At 1280 the camera is held between half the screen and mapWidth minus half
                    // the screen minus 50; for mapWidth 3000 X stays in 640 to 2310. If a map is
                    // too small the upper clamp, applied second, wins.
                    if (player.cameraPosition.X < (screenWidth / 2))
                        player.cameraPosition.X = (screenWidth / 2);

                    if (player.cameraPosition.X > player.mapWidth - (screenWidth / 2) - 50)
                        player.cameraPosition.X = player.mapWidth - (screenWidth / 2) - 50;

                    if (player.cameraPosition.Y < (screenHeight / 2))
                        player.cameraPosition.Y = (screenHeight / 2);

                    if (player.cameraPosition.Y > player.mapHeight - (screenHeight / 2) - 50)
                        player.cameraPosition.Y = player.mapHeight - (screenHeight / 2) - 50;
                }
                else
                {
                    if (gameSettings.resolution == 1920)
                    {
                        // At 1920 the X range is shifted 320 to the left, matching the
                        // third-of-screen offset in the cursor conversion; these bounds are keyed
                        // on gameSettings.resolution, while the conversion above uses screenWidth.
                        if (player.cameraPosition.X < (screenWidth / 2) - 320)
                            player.cameraPosition.X = (screenWidth / 2) - 320;

                        if (player.cameraPosition.X > player.mapWidth - (screenWidth / 2) - 320)
                            player.cameraPosition.X = player.mapWidth - (screenWidth / 2) - 320;

                        if (player.cameraPosition.Y < (screenHeight / 2))
                            player.cameraPosition.Y = (screenHeight / 2);

                        if (player.cameraPosition.Y > player.mapHeight - (screenHeight / 2) - 50)
                            player.cameraPosition.Y = player.mapHeight - (screenHeight / 2) - 50;
                    }
                }


                // Parallax and cloud offsets use the camera X cast to int, so they move in
                // whole-pixel steps of the camera before the ratio is applied.
                player.parallaxOffset.X = (int)player.cameraPosition.X * player.parallaxSpeedRatio;
                player.cloudOffset.X = (int)player.cameraPosition.X * player.cloudSpeedRatio;

                if (player.antSelected == true)
                {
                        // Only the ant that is both isSelected and has the index recorded when it
                        // was picked receives the card.
                        foreach (Ant ant in myAntList)
                        {
							if(ant.isSelected && player.antSelectedIndex == ant.index)
							{
								// direction/angle only when certain cards selected

								if (player.anglePowerRequired == true)
								{
									// arrow animation

									if(ant.iconDirection == 1)
									{
										// The aim icon pulses: it eases toward 0.8 until past 0.7,
										// then toward 0.4 until under 0.5, so it swings between
										// about 0.5 and 0.7.
										ant.iconScale = MathHelper.SmoothStep(ant.iconScale, 0.8f, 0.1f);

										if (ant.iconScale > 0.7f)
											ant.iconDirection = 2;
									}
									else
									{
										if (ant.iconDirection == 2)
										{
											ant.iconScale = MathHelper.SmoothStep(ant.iconScale, 0.4f, 0.1f);

											if (ant.iconScale < 0.5f)
												ant.iconDirection = 1;
										}
									}

									// ant direction & angle

									if (player.currentCard == 2) // digit card
									{
                                        if(player.IsXBOX == false)
                                        {
											// ant direction control

											Vector2 diff = new Vector2(ant.position.X, ant.position.Y - 80) - player.cursorAbsolutePosition;
											float angle = (float)Math.Atan2(diff.Y, diff.X);
											// WrapAngle keeps the gap in -π to π so the aim turns
											// the short way, closing 20 percent of the gap per
											// frame; a gap of 1.0 turns 0.2 this frame.
											var shortest_angle = MathHelper.WrapAngle(angle - player.angleRotation) * .2f;
											player.angleRotation += shortest_angle;

											// For digging the cursor's world X is held within 60
											// pixels of the ant; it is recomputed from the camera
											// on the next frame.
											if (player.cursorAbsolutePosition.X > ant.position.X + 60)
												player.cursorAbsolutePosition.X = ant.position.X + 60;
											if (player.cursorAbsolutePosition.X < ant.position.X - 60)
												player.cursorAbsolutePosition.X = ant.position.X - 60;

											if (player.cursorAbsolutePosition.X < ant.position.X)
												ant.direction = 2;
											else
											{
												if (player.cursorAbsolutePosition.X > ant.position.X)
													ant.direction = 1;
											}

                                            player.mousePosition.Y = ant.position.Y;
                                            player.mousePosition.X = ant.position.X;
										}
                                        else
                                        {
                                            // On the pad, stick Y turns the aim by up to 0.05
                                            // radians per frame, with the sign flipped for each
                                            // facing so pushing up aims upward either way; stick X
                                            // beyond 0.2 flips the facing.
                                            if (ant.direction == 2)
                                                player.angleRotation += currentPadState.ThumbSticks.Left.Y * 0.05f;

                                            if (ant.direction == 1)
                                                player.angleRotation -= currentPadState.ThumbSticks.Left.Y * 0.05f;

                                            if (currentPadState.ThumbSticks.Left.X < -0.2)
                                                ant.direction = 2;

                                            if (currentPadState.ThumbSticks.Left.X > 0.2)
                                                ant.direction = 1;
                                        }

										player.anglePower = 50;

										// Facing right the dig aim is held in 2.6 to 3.6 radians
										// around π, and facing left in -0.5 to 0.5 around 0,
										// matching the two sides of the Atan2 result.
										if (ant.direction == 1)
										{
											if (player.angleRotation < 2.6f)
												player.angleRotation = 2.6f;
											if (player.angleRotation > 3.6f)
												player.angleRotation = 3.6f;
										}

										if (ant.direction == 2)
										{
											if (player.angleRotation > 0.5f)
												player.angleRotation = 0.5f;
											if (player.angleRotation < -0.5f)
												player.angleRotation = -0.5f;
										}
									}

									// special cards

									if (player.currentCard == 8) // mortar
									{
                                        if (player.IsXBOX == false)
                                        {
											// ant direction control
											Vector2 diff = new Vector2(ant.position.X, ant.position.Y - 80) - player.cursorAbsolutePosition;
											// The mortar uses the same eased mouse aim but with no
											// angle limits and no cursor clamp, at power 50.
											float angle = (float)Math.Atan2(diff.Y, diff.X);
											var shortest_angle = MathHelper.WrapAngle(angle - player.angleRotation) * .2f;
											player.angleRotation += shortest_angle;

											if (player.cursorAbsolutePosition.X < ant.position.X)
												ant.direction = 2;
											else
											{
												if (player.cursorAbsolutePosition.X > ant.position.X)
													ant.direction = 1;
											}


											player.mousePosition.Y = ant.position.Y;
											player.mousePosition.X = ant.position.X;
										}
										else
										{
                                            if (ant.direction == 2)
                                                player.angleRotation += currentPadState.ThumbSticks.Left.Y * 0.05f;

                                            if (ant.direction == 1)
                                                player.angleRotation -= currentPadState.ThumbSticks.Left.Y * 0.05f;

                                            if (currentPadState.ThumbSticks.Left.X < -0.2)
                                                ant.direction = 2;

                                            if (currentPadState.ThumbSticks.Left.X > 0.2)
                                                ant.direction = 1;
                                        }

										player.anglePower = 50;
									}

									if (player.currentCard == 12) // catapult
									{
										if (player.IsXBOX == false)
										{
											// ant direction control
											Vector2 diff = new Vector2(ant.position.X, ant.position.Y - 80) - player.cursorAbsolutePosition;
											float angle = (float)Math.Atan2(diff.Y, diff.X);
											var shortest_angle = MathHelper.WrapAngle(angle - player.angleRotation) * .2f;
											player.angleRotation += shortest_angle;

											// The catapult sets power 100 in the mouse path and
											// copies the aim into catapultRotation every frame, so
											// the arm follows the cursor before firing.
											player.anglePower = 100;

											ant.catapultRotation = player.angleRotation;

											if (player.cursorAbsolutePosition.X < ant.position.X)
												ant.direction = 2;
											else
											{
												if (player.cursorAbsolutePosition.X > ant.position.X)
													ant.direction = 1;
											}

											player.mousePosition.Y = ant.position.Y;
											player.mousePosition.X = ant.position.X;
										}
										else
										{
                                            if (ant.direction == 2)
                                            {
												player.angleRotation += currentPadState.ThumbSticks.Left.Y * 0.05f;
											}
                                            if (ant.direction == 1)
                                            {
												player.angleRotation -= currentPadState.ThumbSticks.Left.Y * 0.05f;
											}

                                            if (currentPadState.ThumbSticks.Left.X < -0.2)
                                                ant.direction = 2;

                                            if (currentPadState.ThumbSticks.Left.X > 0.2)
                                                ant.direction = 1;
                                        }
									}

									// clicked
									
									if ((currentMouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released) || ((currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))))
									{
										// The aim is copied onto the ant when the click arrives;
										// later cards in this branch read player.angleRotation
										// directly.
										ant.anglePower = player.anglePower;
										ant.angleRotation = player.angleRotation;
										ant.isSelected = false;

										if (player.currentCard == 2) // digit card
										{
											// Random.Next(1, 21) picks clip 1 to 20 from
											// SPEECHafrican.
											SPEECHafrican[randomizer.Next(1, 21)].Play();

											// Facing right, 3 is subtracted: an aim of 3.14 gives
											// digAngle 0.14. Facing left the aim is negated: 0.3
											// gives -0.3.
											if(ant.direction == 1)
												ant.digAngle = ant.angleRotation - 3;
											if (ant.direction == 2)
												ant.digAngle = -ant.angleRotation;

											ant.action = 2;
											ant.frame = 1;

											ant.digTimer = 0;
											ant.digAbortTimer = 0;

											createMorph(ant.position);

											// When DetectSingleCollision returns 1 for a box
											// ant.width + 10 wide and 65 tall sitting on the ant's
											// feet, a circle one radius above the feet is cut out
											// of the terrain at once.
											if (DetectSingleCollision(new Rectangle((int)ant.position.X - ant.width / 2 - 5, (int)(ant.position.Y - 65), ant.width + 10, 65), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 1)
											{
												circle._center = new Vector2(ant.position.X, ant.position.Y - circle._radius);
												DeformTerrain(circle);
											}
										}
										else
										{
											if (player.currentCard == 8) // mortar card
											{
												SPEECHgerman[randomizer.Next(1, 5)].Play();

												ant.action = 8;
												ant.frame = 1;
												ant.mortarFrame = 1;
												ant.mortarFrameTimer = 0;
												ant.mortarFireTimer = 0;
												ant.mortarActionTimer = 0;
												ant.mortarsFired = 0;
												ant.mortarLoaded = false;
												ant.mortarFired = false;

												createMorph(ant.position);

												// The mortar fires 0.1 radians below the aim, always
												// at power 250, whatever anglePower holds.
												ant.mortarFireAngle = player.angleRotation - 0.1f;
												ant.mortarFirePower = 250;
											}
											else
											{
												if(player.currentCard == 12) // catapult
												{
													ant.action = 96;
													ant.frame = 1;
													ant.catapultFired = false;
													ant.catapultFrame = 1;
													ant.catapultFrameTimer = 0;
													ant.catapultWaitTimer = 0;

													createMorph(ant.position);

													if(ant.direction == 1)
													{
														ant.catapultRotation = player.angleRotation;
														ant.catapultTargetRotation = player.angleRotation;
													}

													// Facing left, the catapult's start rotation is
													// mirrored and its target is the aim minus 3.1.
													if (ant.direction == 2)
													{
														ant.catapultRotation = -player.angleRotation;
														ant.catapultTargetRotation = player.angleRotation - 3.1f;
													}
												}
											}
										}

										foreach (Card card in myCardList)
										{
											if (player.currentCard == card.type)
											{
												// Every card of the used type loses its charge, then
												// all selection state is cleared so the next click
												// starts fresh.
												card.isCharged = false;
												card.chargeProgress = 0;
											}
										}
                                        ant.isSelected = false;
										player.cardSelected = false;
										player.angleSelected = false;
										player.antSelected = false;
										player.currentCard = 0;
										player.antSelectedIndex = 0;
                                        player.cursorType = 1;
                                    }
								}
                                else
                                {
									// no aiming required - normal action

									if (player.currentCard == 3) // jackhammer card
									{
										// Cards that need no aim act on the frame after the ant is
										// picked, with no further click, because this branch runs
										// as soon as antSelected is set.
										SPEECHamerican[randomizer.Next(1, 8)].Play();

										ant.isJackHammering = true;
										ant.frame = 1;
										ant.action = 3;
										ant.frameDirection = 1;
										ant.frameTimer = 0;

										ant.jackHammerAbortTimer = 0;
										ant.jackHammerFrameTimer = 0;
										ant.jackHammerTimer = 0;

										// Stopping first means the positional jackhammer sound is
										// always started again from its beginning.
										if (ant.FXjackHammerInstance.State == SoundState.Playing)
											ant.FXjackHammerInstance.Stop();

										if (ant.FXjackHammerInstance.State == SoundState.Stopped)
											createPositionalSoundInstance(ant.FXjackHammerInstance, player.cameraPosition, ant.position);

										createMorph(ant.position);
									}
									else
									{
										if (player.currentCard == 13) // bomb card
										{
											createMorph(ant.position);
											ant.action = 97;
											ant.frame = 1;
											ant.frameTimer = 0;
										}
										else
										{
											if (player.currentCard == 4) // fly card
											{
												ant.landing = false;
												ant.action = 4;
												ant.flyingFrame = 1;
												ant.flyingFrameTimer = 0;
												ant.flyingFrameDirection = 1;
												ant.floatHeight = 0;
												ant.isFlyingRope = true;
												ant.hasDeployedRope = false;
												// Screen Y grows downward, so the target is above
												// the ant: at Y 500 with targetHeightSetting 200 the
												// ant flies toward 300.
												ant.targetHeight = (int)ant.position.Y - ant.targetHeightSetting;
												createMorph(ant.position);
											}
											else
											{
												if (player.currentCard == 6) // boost card
												{
													createPositionalSound(SPEECHgerman[randomizer.Next(1, 5)], player.cameraPosition, ant.position);
													ant.action = 6;
													createMorph(ant.position);
												}
												else
												{
													if (player.currentCard == 7) // shield card
													{
														ant.action = 7;

														createPositionalSound(FXshieldUp, player.cameraPosition, ant.position);

														// The shield starts inactive and fully transparent,
														// with its frame timer reset.
														ant.shieldActive = false;
														ant.shieldColor.A = 0;
														ant.shieldFrameTimer = 0;
													}
													else
													{
														if (player.currentCard == 9) // suicide card
														{
															SPEECHirish[randomizer.Next(1, 7)].Play();

															ant.action = 9;
															ant.suicideTimerSplits = 0;
															ant.suicideTimerSeconds = 0;


															createMorph(ant.position);
														}
														else
														{
															if (player.currentCard == 11) // break card
															{
																// A flying ant (action 4) is told to land; any other
																// ant returns to action 0 with its jackhammer, rope,
																// float, climb and rope-load state cleared.
																if(ant.action == 4)
																{
                                                                    if (ant.isFlyingRope == false)
                                                                    {
                                                                        ant.landing = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        ant.landing = true;
                                                                    }
																}
																else
																{
																	ant.action = 0;
																	ant.frame = 1;
																	ant.frameTimer = 0;
																	ant.isJackHammering = false;

                                                                    if (ant.FXjackHammerInstance.State == SoundState.Playing)
                                                                    {
                                                                        ant.FXjackHammerInstance.Stop();
                                                                    }
                            
                                                                    if (ant.isFlyingRope == true)
																		ant.isFlyingRope = false;

                                                                    if (ant.hasDeployedRope == true)
                                                                        ant.hasDeployedRope = false;

                                                                    if (ant.floatHeight > 0)
																		ant.floatHeight = 0;
                                                                    if (ant.isClimbing == true)
                                                                        ant.isClimbing = false;
																	ant.targetHeight = 0;
                                                                    ant.antsOnRope = 0;
                                                                    ant.flyingWeight = 0;
																}
																createMorph(ant.position);
															}
															else
															{
																// Horn picks speech 1 to 23 and starts the action-12
																// frame cycle from frame 1.
																if (player.currentCard == 5) // horn card
																{
                                                                    SPEECHindian[randomizer.Next(1, 24)].Play();

																	ant.trafficFrameDirection = 1;
																	ant.action = 12;
																	ant.trafficFrameTimer = 0;
																	ant.trafficFrame = 1;
																}
															}
														}
													}
												}
											}
										}
									}

									foreach (Card card in myCardList)
									{
										if (player.currentCard == card.type)
										{
											card.isCharged = false;
											card.chargeProgress = 0;
										}
									}
									ant.isSelected = false;
									player.cardSelected = false;
									player.angleSelected = false;
									player.antSelected = false;
									player.currentCard = 0;
									player.antSelectedIndex = 0;
									player.cursorType = 1;
								}
							}
						}
				}

                // Airstrike/Atomic Bomb

                if (player.cardSelected == true && player.antSelected == false)
                {
                    // Airstrike and atomic cards need no ant: the next click fires at
                    // cursorAbsolutePosition, clears the selection and empties the charge of card
                    // type 14 or 15.
                    if(player.airstrikeSelected == true || player.atomicBombSelected == true)
                    {
                        if (((currentMouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released)) || ((currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))))
                        {
                            if(player.airstrikeSelected == true)
                            {
                                FXclick.Play();
                                // createAirstrike receives the cursor's world point and the count
                                // 5.
                                createAirstrike(player.cursorAbsolutePosition, 5);
                                player.cardSelected = false;
                                player.antSelected = true;
                                player.antsToApply = 0;
                                player.airstrikeSelected = false;
                                player.anglePowerRequired = false;
							    player.cardSelected = false;
							    player.angleSelected = false;
							    player.antSelected = false;
							    player.currentCard = 0;
							    player.antSelectedIndex = 0;
							    player.cursorType = 1;

                                foreach (Card card in myCardList)
                                {
                                    if (card.type == 14)
                                    {
                                        card.isCharged = false;
                                        card.chargeProgress = 0;
                                    }
                                }
                            }

                            if (player.atomicBombSelected == true)
                            {
                                FXclick.Play();
                                createAtomBomb(player.cursorAbsolutePosition);
                                player.cardSelected = false;
                                player.antSelected = true;
                                player.antsToApply = 0;
                                player.atomicBombSelected = false;
                                player.anglePowerRequired = false;
                                player.cardSelected = false;
                                player.angleSelected = false;
                                player.antSelected = false;
                                player.currentCard = 0;
                                player.antSelectedIndex = 0;
                                player.cursorType = 1;

                                foreach (Card card in myCardList)
                                {
                                    if (card.type == 15)
                                    {
                                        card.isCharged = false;
                                        card.chargeProgress = 0;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                            foreach (Ant ant in myAntList)
                            {
                                // Most cards target only idle ants; the break card (11) targets
                                // busy ants instead, and only while their fallSpeed is below 4.
                                if ((ant.action == 0  && player.currentCard != 11) || (ant.action != 0 && player.currentCard == 11 && ant.fallSpeed < 4))
                                {
                                    // check for morph

                                    if (Vector2.Distance(new Vector2(ant.position.X, ant.position.Y - 50), player.cursorAbsolutePosition) < 30)
                                    {
                                        // The cursor pulse starts when the cursor is within 30
                                        // pixels of a spot 50 above an eligible ant; resetting the
                                        // timer keeps it alive while hovering.
                                        player.cursorSelection = true;
                                        player.cursorChangeTimer = 0;

                                        // antsToApply is 1 once a card is armed, and picking an
                                        // ant sets it to 0, so a second ant cannot be picked by
                                        // the same card.
                                        if (player.antsToApply > 0)
                                        {
                                            // select ant under cursor

                                            if ((currentMouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released) || ((currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))))
                                            {
                                                FXclick.Play();
                                                ant.isSelected = true;
                                                player.antSelectedIndex = ant.index;

                                                // Picking an ant deselects all others, so at most
                                                // one ant carries isSelected.
                                                foreach (Ant otherAnt in myAntList)
                                                {
                                                    if (ant != otherAnt)
                                                    {
                                                        otherAnt.isSelected = false;
                                                    }
                                                }

                                                player.cardSelected = false;
                                                player.antSelected = true;
                                                player.antsToApply = 0;

                                                // Digit, mortar and catapult need aiming; every
                                                // other listed card acts on the next frame without
                                                // it. The catapult stores its start position here.
                                                if (player.currentCard == 2) // digit card
                                                    player.anglePowerRequired = true;
                                                if (player.currentCard == 3) // jackhammer card
                                                    player.anglePowerRequired = false;
                                                if (player.currentCard == 1)
                                                    player.anglePowerRequired = false;
                                                if (player.currentCard == 4) // fly card
                                                    player.anglePowerRequired = false;
                                                if (player.currentCard == 5) // horn card
                                                    player.anglePowerRequired = false;
                                                if (player.currentCard == 6) // boost card
                                                    player.anglePowerRequired = false;
                                                if (player.currentCard == 7) // shield card
                                                    player.anglePowerRequired = false;
                                                if (player.currentCard == 8) // mortar card
                                                    player.anglePowerRequired = true;
                                                if (player.currentCard == 9) // suicide card
                                                    player.anglePowerRequired = false;
                                                if (player.currentCard == 10)
                                                    player.anglePowerRequired = false;
                                                if (player.currentCard == 11) // break card
                                                    player.anglePowerRequired = false;
                                                if (player.currentCard == 12) // catapult card
                                                {
                                                    player.anglePowerRequired = true;
                                                    ant.catapultPosition = ant.position;
                                                }
                                                if (player.currentCard == 13) // bomb card
                                                    player.anglePowerRequired = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                else
                    player.cursorScale = 0.5f;

                // HUD cards are tested in screen space against the cursor, using the size of
                // TEXcard[1] for every card.
                foreach (Card card in myCardList)
                {
                    if (player.mousePosition.X > card.position.X && player.mousePosition.X < card.position.X + TEXcard[1].Width &&
                        player.mousePosition.Y > card.position.Y && player.mousePosition.Y < card.position.Y + TEXcard[1].Height)
                    {
						tooltip.tooltipText = card.name;
						tooltip.timer = 0;
                        player.cursorType = 1;
                        player.cursorChangeTimer = 0;

                        // A hovered card is shown at full brightness and the rest greyed; this
                        // runs every frame, so the color follows the cursor.
                        card.color = new Color(255, 255, 255, 255);

                        if (card.isAvailable == true)
                        {
                            // activate card


                            if (card.isCharged == true)
                            {
                                // Arming a card cancels any airstrike or atomic drop in progress
                                // unless that same card is chosen, and resets the pick so one ant
                                // can be chosen.
                                if (((currentMouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released)) || ((currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))))
                                {

                                    if(card.type != 14)
                                    {
                                        if(player.airstrikeSelected == true)
                                        {
                                            player.airstrikeDropTarget = 0;
                                            player.airstrikeDropped = false;
                                            player.airstrikeSelected = false;
                                        }
                                    }
                                    else
                                        player.airstrikeSelected = true;

                                    if (card.type != 15)
                                    {
                                        if (player.atomicBombSelected == true)
                                        {
                                            player.atomicBombDropTarget = 0;
                                            player.atomicBombDropped = false;
                                            player.atomicBombSelected = false;
                                        }
                                    }
                                    else
                                        player.atomicBombSelected = true;

                                    FXclick.Play();
                                    player.currentCard = card.type;
                                    player.cardSelected = true;
                                    player.antSelected = false;
                                    player.antSelectedIndex = 0;
                                    player.antsToApply = 1;
                                }
                            }
                        }
                    }
                    else
                    {
                        card.color = new Color(150, 150, 150, 255);
                    }
                }

                // select ant to cancel card 

                if (((currentMouseState.RightButton == ButtonState.Pressed && lastMouseState.RightButton == ButtonState.Released)) || ((currentPadState.IsButtonDown(Buttons.B) && lastPadState.IsButtonUp(Buttons.B))))
                {
                    // Right click or B cancels everything: quick select, the selected ant, pending
                    // drops, the card and the aim start point.
                    player.quickSelect = false;

                    foreach (Ant ant in myAntList)
                    {
                        if (ant.isSelected == true)
                            ant.isSelected = false;
                    }

                    if (player.airstrikeSelected == true)
                    {
                        player.airstrikeDropTarget = 0;
                        player.airstrikeDropped = false;
                        player.airstrikeSelected = false;
                    }

                    if (player.atomicBombSelected == true)
                    {
                        player.atomicBombDropTarget = 0;
                        player.atomicBombDropped = false;
                        player.atomicBombSelected = false;
                    }

                    FXclick.Play();

                    player.cursorType = 1;
                    player.antSelectedIndex = 0;
                    player.currentCard = 0;
                    player.cardSelected = false;
                    player.antSelected = false;
                    player.angleSelected = false;
                    player.angleStartingPosition = Vector2.Zero;
                }

                // ant selection index
                if (player.cursorSelection == true)
                {
                    // The selection cursor swings between about 0.3 and 0.4, easing toward 0.5 and
                    // 0.2 with amount 0.1.
                    if (player.cursorScaleDirection == 1)
                    {
                        player.cursorScale = MathHelper.SmoothStep(player.cursorScale, 0.5f, 0.1f);

                        if (player.cursorScale > 0.4f)
                            player.cursorScaleDirection = 2;
                    }
                    else
                    {
                        if (player.cursorScaleDirection == 2)
                        {
                            player.cursorScale = MathHelper.SmoothStep(player.cursorScale, 0.2f, 0.1f);

                            if (player.cursorScale < 0.3f)
                                player.cursorScaleDirection = 1;
                        }
                    }


                    player.cursorChangeTimer++;
                    // The pulse ends after cursorChangeThreshold frames without a fresh hover
                    // resetting the timer.
                    if(player.cursorChangeTimer > player.cursorChangeThreshold)
                    {
                        player.cursorSelection = false;
                    }
                }

                // Weather, clouds, rain and lightning stop advancing in gameplay when the setting
                // is off.
                if(gameSettings.weatherEffectsEnabled == true)
                {
                    updateWeather();
                    updateClouds();
                    updateRain();
                    updateLightning();
                }

                if (player.levelHasBirds == true)
                {
                    player.birdFrequencyTimer++;

                    // A flock is spawned every birdFrequency frames, 100 pixels past the right of
                    // the map at a random height 0 to 199; Random.Next excludes its upper bound,
                    // so bird types run 1 to birdDiversity - 1.
                    if (player.birdFrequencyTimer >= player.birdFrequency)
                    {
                        player.birdFrequencyTimer = 0;

                        createBird(new Vector2(player.mapWidth + 100, randomizer.Next(0, 200)), randomizer.Next(1, player.birdDiversity), player.birdQuantity);
                    }
                }

                // tooltips

                tooltip.timer++;

				// The tooltip disappears once threshold frames pass with nothing resetting its
				// timer.
				if (tooltip.timer > tooltip.threshold)
                {
					tooltip.tooltipText = null;
					tooltip.timer = 0;
                }

                // The world systems advance only here, after this frame's input has been handled,
                // and so they freeze while the pause menu rests.
                updateBirds();
                updateBullets();
                updateAfterEffects();
                updateBodyParts();
                updateHelicopter();
                updateFlags();
                updateAnts();
                updateWorms();
                updateCards();
				updateMessages();
				updateMortars();
				updateDayNightCycle();
				updateFeathers();
				updateScreenShakes();
				updateGhosts();
				updateTarget();
				updateWormBullets();
                updateLevel();
				updateVibration();
				updateAtomBomb();
                updateAirstrike();
				updateDust();
				updateSmokeTrails();
				updateExplosions();
                updateSun(currentMouseState, currentPadState);
                updateMorph();
                if(player.tutorialEnabled == true)
                {
                    if(player.currentLevel == 1)
                    {
                        player.tutorialStartTimer++;

                        // The tutorial starts only on level 1, after 400 gameplay frames, about
                        // 6.7 seconds at speed 60.
                        if(player.tutorialStartTimer > 400)
                        {
                            updateTutorial(currentPadState);
                        }
                    }
                }
                

				// water ripples

				if (player.waterDisturbance > 0.1f)
					player.waterDisturbance -= 0.001f;

				// Ripples decay 0.001 per frame down toward 0.1 (from 0.5 that takes 400 frames),
				// and rain holds them at 0.3 or more.
				if (weather.isRaining == true)
				{
					if (player.waterDisturbance < 0.3f)
						player.waterDisturbance = 0.3f;
				}

				// The camera scale is kept so the next frame can compare against it.
				camera.lastScale = camera.Scale;
            }

			if (player.gameState == GameState.Closing)
			{
				player.gameplaySpeed = 60;

				// The curtain's alpha is a byte that fades by 1 per frame, taking 255 frames from
				// fully opaque; the test above 0 keeps it from wrapping.
				if (player.curtainColor.A > 0)
					player.curtainColor.A -= 1;

                // The results panel eases toward height 100 with amount 0.15.
                menu.menuHeight = MathHelper.SmoothStep(menu.menuHeight, 100, 0.15f);

				if (weather.isRaining == true)
				{
					if (FXrainAmbienceInstance.State == SoundState.Playing)
					{
						FXrainAmbienceInstance.Stop();
					}
                }

                foreach (MenuItem menuItem in myMenuItemList)
                {
                    if (menuItem.menuIndex == 12)
                    {
                        if ((currentMouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released) || ((currentPadState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A))))
                        {
                            // Buttons act only once the score tally has run out (scoreCalculated
                            // at or below 0) and calculationsComplete is set.
                            if (menuItem.isSelected == true && player.scoreCalculated <= 0 && player.calculationsComplete == true)
                            {
                                // Try again restores the opaque curtain and rebuilds the same
                                // level.
                                if (menuItem.type == 53) // TRY AGAIN
                                {
                                    clearLists();
                                    resetVariables();
                                    resetTerrain();

                                    menu.menuOpen = false;
                                    menu.menuPosition = 2;
                                    player.curtainColor.A = 255;
                                    createLevel(player.currentLevel);
                                    player.gameState = GameState.Gameplay;

                                    if (gameSettings.bloomEnabled == true)
                                    {
                                        bloom.Visible = true;
                                        bloom.Settings = BloomSettings.PresetSettings[5];
                                    }
                                    else
                                        bloom.Visible = false;

                                    if (gameSettings.musicOn == true)
                                    {
                                        int track = randomizer.Next(1, 5);

                                        if (track == 1)
                                            MediaPlayer.Play(songList[1]);

                                        if (track == 2)
                                            MediaPlayer.Play(songList[1]);

                                        if (track == 3)
                                            MediaPlayer.Play(songList[4]);

                                        if (track == 4)
                                            MediaPlayer.Play(songList[5]);
                                    }
                                }

                                if (menuItem.type == 55) // MAIN MENU AND SAVE
                                {
                                    // If the level was finished, the next level is built before
                                    // the reset, so the save made below records progress past it.
                                    // After the last level, 12, there is no next level to build.
                                    if(player.levelComplete == true && player.currentLevel < 12)
                                    {
                                        player.currentLevel += 1;
                                        createLevel(player.currentLevel);
                                    }

                                    resetVariables();
                                    clearLists();
                                    resetTerrain();
                                    prePopulateClouds();

                                    menu.gameInProgress = false;
                                    menu.menuOpen = false;
                                    menu.targetMenu = 1;
                                    menu.currentMenu = 1;
                                    menu.menuHeight = 1400;
                                    menu.menuPosition = 1;

                                    if (gameSettings.musicOn == true)
                                        MediaPlayer.Play(songList[0]);

                                    player.gameState = GameState.Opening;

                                    InitiateSave();
                                }

                                // Next level is only offered after a completed level. Below 12 it
                                // advances and saves; after level 12 it saves at level 13 and
                                // plays the outro.
                                if (player.levelComplete == true)
                                {
                                    if (menuItem.type == 54) // NEXT LEVEL
                                    {
                                        if (player.currentLevel < 12)
                                        {
                                            clearLists();
                                            resetVariables();
                                            resetTerrain();

                                            player.currentLevel += 1;

                                            createLevel(player.currentLevel);

                                            // The curtain is made opaque again so the fade starts
                                            // over for the new level.
                                            player.curtainColor.A = 255;

                                            player.gameState = GameState.Gameplay;
                                            menu.menuOpen = false;
                                            menu.menuPosition = 2;

                                            if (gameSettings.bloomEnabled == true)
                                            {
                                                bloom.Visible = true;
                                                bloom.Settings = BloomSettings.PresetSettings[5];
                                            }
                                            else
                                                bloom.Visible = false;

                                            if (gameSettings.musicOn == true)
                                            {
                                                int track = randomizer.Next(1, 5);

                                                if (track == 1)
                                                    MediaPlayer.Play(songList[1]);

                                                if (track == 2)
                                                    MediaPlayer.Play(songList[1]);

                                                if (track == 3)
                                                    MediaPlayer.Play(songList[4]);

                                                if (track == 4)
                                                    MediaPlayer.Play(songList[5]);
                                            }


                                            InitiateSave();
                                        } 
                                        else
                                        {
                                            // After the last level the world is cleared and level
                                            // raised to 13 before saving.
                                            clearLists();
                                            resetVariables();
                                            resetTerrain();
                                            player.currentLevel += 1;

                                            InitiateSave();

                                            foreach (Helicopter helicopter in myHelicopterList)
                                            {
                                                if (helicopter.FXheliInstance.State == SoundState.Playing)
                                                {
                                                    helicopter.FXheliInstance.Stop();
                                                }
                                            }

                                            if (FXbirdAmbienceInstance.State == SoundState.Playing)
                                                FXbirdAmbienceInstance.Stop();

                                            if (MediaPlayer.State == MediaState.Playing)
                                                MediaPlayer.Stop();

                                            // The outro is played once, not looped, so it reaches
                                            // Stopped on its own; endKeyTimer restarts the skip
                                            // guard.
                                            videoPlayer.IsLooped = false;
                                            videoPlayer.Play(VIDoutro);
                                            player.gameState = GameState.Outro;
                                            player.endKeyTimer = 0;
                                        }
                                    }
                                }


                                FXhudBar.Play();
                            }
                        }

							if ((currentKeyboardState.IsKeyDown(Keys.Escape) && lastKeyState.IsKeyUp(Keys.Escape)) || ((currentPadState.IsButtonDown(Buttons.B) && lastPadState.IsButtonUp(Buttons.B))))
							{
                                // Escape or B leaves through the same path as Main Menu, with the
                                // same save. Like the button, it waits until the tally has written
                                // the records.
                                if(player.scoreCalculated <= 0 && player.calculationsComplete == true)
                                {
									if (player.levelComplete == true && player.currentLevel < 12)
									{
										player.currentLevel += 1;
										createLevel(player.currentLevel);
									}

									resetVariables();
									clearLists();
									resetTerrain();
									prePopulateClouds();

									menu.gameInProgress = false;
									menu.menuOpen = false;
									menu.targetMenu = 1;
									menu.currentMenu = 1;
									menu.menuHeight = 1400;
									menu.menuPosition = 1;

									if (gameSettings.musicOn == true)
										MediaPlayer.Play(songList[0]);

									player.gameState = GameState.Opening;
									InitiateSave();
								}
							}

                        if (menuItem.menuIndex == 12)
                        {
                            // Results items use a 200-pixel-wide box and the same 50-pixel band
                            // above the anchor as the title menu.
                            if (player.mousePosition.X > menuItem.position.X - 100 && player.mousePosition.X < menuItem.position.X + 100 && player.mousePosition.Y > menu.menuHeight + menuItem.position.Y - 75 && player.mousePosition.Y < menu.menuHeight + menuItem.position.Y - 25)
                            {
                                if (menuItem.scale < 0.8f)
                                    menuItem.scale = MathHelper.SmoothStep(menuItem.scale, 0.8f, 0.15f);
                                menuItem.color = Color.Yellow;

                                if (menuItem.isSelected == false)
                                {
                                    FXclick.Play();
                                    menuItem.isSelected = true;
                                }
                            }
                            else
                            {
                                if (menuItem.scale > 0.4f)
                                    menuItem.scale = MathHelper.SmoothStep(menuItem.scale, 0.4f, 0.15f);
                                menuItem.color = Color.White;
                                menuItem.isSelected = false;
                            }
                        }
                    }
                }
            }

            if (player.gameState == GameState.Outro)
            {
                // The outro uses the same guard; any of Start, A, X, B or Y on the controlling
                // pad, a held left mouse button or an Escape edge stops it.
                player.gameplaySpeed = 60;

                player.endKeyTimer++;

                if (player.endKeyTimer > 60)
                {
                    // if video is playing and mouse is clicked

                    if (videoPlayer.State == MediaState.Playing)
                    {
                        if (currentMouseState.LeftButton == ButtonState.Pressed)
                        {
                            videoPlayer.Stop();
                        }

                        if (currentPadState.IsButtonDown(Buttons.Start))
                        {
                            videoPlayer.Stop();
                        }
                        if (currentPadState.IsButtonDown(Buttons.A))
                        {
                            videoPlayer.Stop();
                        }
                        if (currentPadState.IsButtonDown(Buttons.X))
                        {
                            videoPlayer.Stop();
                        }
                        if (currentPadState.IsButtonDown(Buttons.B))
                        {
                            videoPlayer.Stop();
                        }
                        if (currentPadState.IsButtonDown(Buttons.Y))
                        {
                            videoPlayer.Stop();
                        }

                        if (currentKeyboardState.IsKeyDown(Keys.Escape) && lastKeyState.IsKeyUp(Keys.Escape))
                        {
                            videoPlayer.Stop();
                        }
                    }

                    // transition to new state

                    if (videoPlayer.State == MediaState.Stopped)
                    {
                        // Once the outro stops the main menu is placed 250 below the screen and
                        // eases up at position 1, with title music when enabled and the bird
                        // ambience.
                        menu.currentMenu = 1;
                        menu.menuPosition = screenHeight + 250;
                        menu.menuHeight = screenHeight + 250;

                        menu.menuPosition = 1;

                        player.gameState = GameState.Opening;

                        if (gameSettings.musicOn == true)
                            MediaPlayer.Play(songList[0]);

                        FXbirdAmbienceInstance.Play();
                    }
                }
            }

			// These stores must stay last: every edge check above compares against them, and
			// moving them earlier would make each press look new again or never new.
			player.lastCursorAbsolutePosition = player.cursorAbsolutePosition;
			lastKeyState = currentKeyboardState;
			lastMouseState = currentMouseState;
			lastPadState = currentPadState;
			player.lastMouseWheel = player.mouseWheel;

			// base.Update lets the framework update any registered game components after this
			// frame's logic.
			base.Update(gameTime);
		}
	}
}
