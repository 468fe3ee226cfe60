/*
 * Renders one frame of the game by branching on player.gameState, with independent if blocks
 * rather than else-if, so a later block can draw over or replace an earlier one in the same frame.
 * The video states show the current video frame, the menu states show a layered sky with menu
 * items, Closing steps the end-of-mission tally and writes records into saveData, and Gameplay
 * draws the world into renderTarget before compositing it through a water effect under rain and
 * the HUD. Several draw steps also change shared state that other code reads, such as
 * player.sunDistortion, waterRippleTimer, player.currentCard, card positions, menu item colours,
 * menu.size and the tally counters. The pause overlay and the loading text come after all the
 * state blocks, and base.Draw runs last.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Media;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// Each state block clears the back buffer itself and opens its own SpriteBatch Begin/End
        /// pairs, so every Begin must be matched by an End before the next Begin. Draw therefore
        /// never leaves a batch open for the next block.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            #region VIDEO Screen
            // Both the profile-load and intro states only show video. bloom is hidden, and
            // BeginDraw is still called before the clear, in the same order as the other
            // non-gameplay blocks.
            if (player.gameState == GameState.ProfileLoad || player.gameState == GameState.Intro)
            {
                bloom.Visible = false;
                bloom.BeginDraw();

                GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin();
                // GetTexture returns the video player's current frame, which is stretched to the
                // full screen rectangle whatever the video's own size.
                spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                spriteBatch.End();
            } 
            #endregion

            #region MENU Screen

            // The plain menu backdrop. A default Begin uses Deferred sorting, so sprites appear in
            // call order: sky, fade, clouds, cliffs, then the cursor on top.
            if (player.gameState == GameState.MenuOptionsMenu)
            {
                bloom.Visible = false;
                bloom.BeginDraw();

                GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin();
                spriteBatch.Draw(TEXmenuSky, new Rectangle(0, 0, screenWidth, screenHeight), Color.White); // menu sky
                spriteBatch.Draw(TEXfade, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                foreach (MenuCloud menuCloud in myMenuCloudList)
                {
                    // The cloud texture comes from cloud.type, and each cloud keeps its own
                    // position, colour, origin and scale.
                    spriteBatch.Draw(TEXmenuClouds[menuCloud.type], menuCloud.position, null, menuCloud.color, 0, menuCloud.origin, menuCloud.scale, SpriteEffects.None, 0);
                }
                spriteBatch.Draw(TEXmenuCliffs, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                // The cursor shadow is the same cursor texture drawn 2 px right and 2 px down in
                // black at alpha 150, and the real cursor is drawn over it next.
                spriteBatch.Draw(TEXcursor[1], new Vector2(player.mousePosition.X + 2, player.mousePosition.Y + 2), new Color(0, 0, 0, 150)); // mouse cursor
                spriteBatch.Draw(TEXcursor[1], player.mousePosition, Color.White); // mouse cursor
                spriteBatch.End();
            }

            #endregion

            #region HTP Screen

            // Opening draws the animated sun, moon and star sky behind every front-end menu. It
            // picks preset 1 of the bloom settings while bloom stays hidden.
            if (player.gameState == GameState.Opening)
            {
                bloom.Visible = false;
                bloom.Settings = BloomSettings.PresetSettings[1];
                bloom.BeginDraw();

                GraphicsDevice.Clear(Color.Black);
                // Every draw in these batches passes layer depth 0, so FrontToBack sorting gets
                // the same key for all of them.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);
                spriteBatch.Draw(TEXsky, new Rectangle(0, 0, screenWidth, screenHeight), sun.skyColor); // sky

                if (gameSettings.weatherEffectsEnabled == true)
                {
                    // The stars turn by starSpinAngle / 500 radians. For starSpinAngle 1000, the
                    // first layer sits at 2 rad and the second at 5 rad, because of its +3 offset.
                    // Star alpha comes from sun.starAlpha cast to int, so fractions are dropped.
                    spriteBatch.Draw(TEXstars, new Vector2(640, 640), null, new Color(255, 255, 255, (int)sun.starAlpha), starSpinAngle / 500, new Vector2(750, 750), 1.0f, SpriteEffects.None, 0);
                    spriteBatch.Draw(TEXstars, new Vector2(640, 640), null, new Color(255, 255, 255, (int)sun.starAlpha), (starSpinAngle / 500) + 3, new Vector2(750, 750), 1.5f, SpriteEffects.None, 0);
                }

                // The fade texture is laid full screen at full opacity over the sky and stars.
                spriteBatch.Draw(TEXfade, new Rectangle(0, 0, screenWidth, screenHeight), new Color(255, 255, 255, 255));
                // The sun's glow is tinted orange at alpha 200 and scaled by sun.glowScale about
                // the point (250, 250) of the glow texture.
                spriteBatch.Draw(TEXglow, sun.position, null, new Color(255, 165, 0, 200), 0f, new Vector2(250, 250), sun.glowScale, SpriteEffects.None, 0);
                spriteBatch.End();
                // The sun gets a batch of its own so that VFXunderwater applies to it alone.
                // Outside Immediate mode, sprites go through the effect when End flushes the
                // batch, so setting fTimer after Begin still takes effect.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, VFXunderwater); // XBOX
                VFXunderwater.Parameters["fTimer"].SetValue(player.sunDistortion); 
                // The distortion timer drops by 0.1 on every Opening frame (0, -0.1, -0.2, ...).
                // The Gameplay block decrements the same field, so the value carries on from one
                // state to the other.
                player.sunDistortion -= 0.1f;
                spriteBatch.Draw(TEXsun, sun.position, null, Color.White, sun.rotation, sun.origin, 0.5f, SpriteEffects.None, 0); // sun
                spriteBatch.End();
                // The moon and its white glow go back to a batch with no effect, so the underwater
                // distortion stays on the sun alone.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null);
                spriteBatch.Draw(TEXglow, moon.position, null, new Color(255, 255, 255, 200), 0f, new Vector2(250, 250), moon.glowScale, SpriteEffects.None, 0);
                spriteBatch.Draw(TEXmoon, moon.position, null, Color.White, moon.rotation, moon.origin, moon.scale, SpriteEffects.None, 0); // moon
                spriteBatch.End();
                // A default Begin draws the menu layers over the sky batches above: fade, clouds
                // and then cliffs, in call order.
                spriteBatch.Begin();
                spriteBatch.Draw(TEXfade, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                foreach (MenuCloud menuCloud in myMenuCloudList)
                {
                    spriteBatch.Draw(TEXmenuClouds[menuCloud.type], menuCloud.position, null, menuCloud.color, 0, menuCloud.origin, menuCloud.scale, SpriteEffects.None, 0);
                }
                spriteBatch.Draw(TEXmenuCliffs, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);

                // On menu 13 the title logo is centred on the screen's midline at y =
                // menu.menuHeight, with its origin at the texture's centre and a scale of 0.9.
                if (menu.currentMenu == 13)
                    spriteBatch.Draw(TEXtitleLogo, new Vector2(screenWidth / 2, menu.menuHeight), null, Color.White, 0f, new Vector2(TEXtitleLogo.Width / 2, TEXtitleLogo.Height / 2), 0.9f, SpriteEffects.None, 0); // if howtoplay screen, draw main menu logo

                // Every menu except 1 gets a horizontal fade band that starts 250 px above
                // menuHeight and is menu.size tall. For menuHeight 400 the band starts at y 150.
                // The pause menu also writes menu.size.
                if (menu.currentMenu != 1)
                    spriteBatch.Draw(TEXfadeH, new Rectangle(0, (int)menu.menuHeight - 250, screenWidth, menu.size), Color.White); // !main menu only - top

                // Only items whose menuIndex equals menu.currentMenu are drawn. Their Y is
                // relative to menu.menuHeight, so changing that single value slides the whole
                // menu.
                foreach (MenuItem menuItem in myMenuItemList)
                {
                    // MenuItem must be a class for this assignment inside foreach to compile, so
                    // the new grey colour with alpha 0 stays on the item itself for every later
                    // frame, not just this draw.
                    if (Guide.IsTrialMode == false && menuItem.type == 6)
                        menuItem.color = new Color(100, 100, 100, 0);

                    if (menu.currentMenu == menuItem.menuIndex)
                    {
                        // The shadow copy sits 5 px right and 5 px down in translucent black,
                        // drawn before the item so the item covers it.
                        spriteBatch.Draw(TEXmenuItem[menuItem.type], new Vector2(menuItem.position.X + 5, menu.menuHeight + menuItem.position.Y + 5), null, new Color(0, 0, 0, 150), menuItem.rotation, menuItem.origin, menuItem.scale, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXmenuItem[menuItem.type], new Vector2(menuItem.position.X, menu.menuHeight + menuItem.position.Y), null, menuItem.color, menuItem.rotation, menuItem.origin, menuItem.scale, SpriteEffects.None, 0);
                    }
                }

                // Menu 1 adds the hand sprite, flipped vertically. It is placed 23 px left of
                // centre and 405 px below menuHeight, about its (200, 570) origin at scale 1.2.
                if (menu.currentMenu == 1)
                {
                    spriteBatch.Draw(TEXmenuHand, new Vector2(screenWidth / 2 - 23, menu.menuHeight + 405), null, Color.White, 0f, new Vector2(200, 570), 1.2f, SpriteEffects.FlipVertically, 0);
                }

                // Menu 30 is the mission list. A black curtain at alpha 200 dims the backdrop.
                // Each level row's screen Y is menuHeight + player.loadItemHeight +
                // levelItem.position.Y, so loadItemHeight scrolls every row at once.
                if (menu.currentMenu == 30)
                {
                    spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), new Color(0, 0, 0, 200));
                    foreach (LevelItem levelItem in myLevelItemList)
                    {
                        // Rows are laid out for 1280 and 1920 only. At any other resolution value
                        // no rows are drawn, though the fades, title and arrows below still are.
                        if (gameSettings.resolution == 1280)
                        { 
                            // A level is locked while its number is greater than saveData.level,
                            // so saveData.level holds the highest unlocked mission number. A
                            // locked row gets a dark red band, a blacked-out thumbnail and the
                            // LOCKED label.
                            if (levelItem.levelNumber > saveData.level)
                            {
                                // The row band starts 25 px above the thumbnail and is 150 px
                                // tall. With menuHeight 300, loadItemHeight -200 and position.Y
                                // 400, the thumbnail top is at y 500 and the band spans 475 to
                                // 625.
                                spriteBatch.Draw(TEXloadItem, new Rectangle(0, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y - 25), screenWidth, 150), new Color(50, 0, 0, 255));
                                spriteBatch.Draw(TEXlevelView[levelItem.levelNumber], new Rectangle((int)levelItem.position.X, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y), 500, 100), Color.Black);
                                spriteBatch.DrawString(FONTuniversalFruitcake, "MISSION " + levelItem.levelNumber + " LOCKED", new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y), Color.DarkRed);
                            } 
                            // An unlocked row shows its saved best score, survival percentage and
                            // time, all read from saveData arrays indexed by the level number.
                            // TEXlevelView uses the same index.
                            if (levelItem.levelNumber <= saveData.level)
                            {
                                spriteBatch.Draw(TEXloadItem, new Rectangle(0, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y - 25), screenWidth, 150), new Color(30, 30, 30, 255));
                                spriteBatch.Draw(TEXlevelView[levelItem.levelNumber], new Rectangle((int)levelItem.position.X, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y), 500, 100), Color.Gray);
                                spriteBatch.DrawString(FONTuniversalFruitcake, "MISSION " + levelItem.levelNumber, new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y), Color.DarkGoldenrod);
                                spriteBatch.DrawString(FONTcard, "BEST SCORE: " + saveData.bestScore[levelItem.levelNumber], new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 20), Color.Gray);
                                spriteBatch.DrawString(FONTcard, "BEST SURVIVAL: " + saveData.bestSuccess[levelItem.levelNumber] + "%", new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 40), Color.Gray);
                                spriteBatch.DrawString(FONTcard, "BEST TIME: " + saveData.bestMinutes[levelItem.levelNumber] + "m:" + saveData.bestSeconds[levelItem.levelNumber] + "s", new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 60), Color.Gray);
                            }
                            // A highlighted unlocked row is drawn again after its grey version, so
                            // the bright band, white thumbnail and yellow title cover it.
                            if (levelItem.levelIsHighlighted == true && levelItem.levelNumber <= saveData.level)
                            {
                                spriteBatch.Draw(TEXloadItem, new Rectangle(0, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y - 25), screenWidth, 150), Color.White);
                                spriteBatch.Draw(TEXlevelView[levelItem.levelNumber], new Rectangle((int)levelItem.position.X, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y), 500, 100), Color.White);
                                spriteBatch.DrawString(FONTuniversalFruitcake, "MISSION " + levelItem.levelNumber, new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y), Color.Yellow);
                                // A nonzero saved minute or second marks a recorded time, and then
                                // the stats are tinted pale yellow. With no recorded time they are
                                // drawn in white.
                                if (saveData.bestMinutes[levelItem.levelNumber] > 0 || saveData.bestSeconds[levelItem.levelNumber] > 0)
                                {
                                    spriteBatch.DrawString(FONTcard, "BEST SCORE: " + saveData.bestScore[levelItem.levelNumber], new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 20), new Color(255, 255, 155, 255));
                                    spriteBatch.DrawString(FONTcard, "BEST SURVIVAL: " + saveData.bestSuccess[levelItem.levelNumber] + "%", new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 40), new Color(255, 255, 155, 255));
                                    spriteBatch.DrawString(FONTcard, "BEST TIME: " + saveData.bestMinutes[levelItem.levelNumber] + "m:" + saveData.bestSeconds[levelItem.levelNumber] + "s", new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 60), new Color(255, 255, 155, 255));
                                }
                                else
                                {
                                    spriteBatch.DrawString(FONTcard, "BEST SCORE: " + saveData.bestScore[levelItem.levelNumber], new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 20), Color.White);
                                    spriteBatch.DrawString(FONTcard, "BEST SURVIVAL: " + saveData.bestSuccess[levelItem.levelNumber] + "%", new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 40), Color.White);
                                    spriteBatch.DrawString(FONTcard, "BEST TIME: " + saveData.bestMinutes[levelItem.levelNumber] + "m:" + saveData.bestSeconds[levelItem.levelNumber] + "s", new Vector2(levelItem.position.X + 550, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 60), Color.White);
                                }
                            }
                        }
                            

                        // This 1920 layout matches the 1280 one except that the thumbnail is
                        // shifted 80 px right and widened to 740 px, and the text column starts
                        // 900 px in rather than 550.
                        if (gameSettings.resolution == 1920)
                        {
                            if (levelItem.levelNumber > saveData.level)
                            {
                                spriteBatch.Draw(TEXloadItem, new Rectangle(0, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y - 25), screenWidth, 150), new Color(50, 0, 0, 255));
                                spriteBatch.Draw(TEXlevelView[levelItem.levelNumber], new Rectangle((int)levelItem.position.X + 80, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y), 740, 100), Color.Black);
                                spriteBatch.DrawString(FONTuniversalFruitcake, "MISSION " + levelItem.levelNumber + " LOCKED", new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y), Color.DarkRed);
                            }
                            if (levelItem.levelNumber <= saveData.level)
                            {
                                spriteBatch.Draw(TEXloadItem, new Rectangle(0, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y - 25), screenWidth, 150), new Color(30, 30, 30, 255));
                                spriteBatch.Draw(TEXlevelView[levelItem.levelNumber], new Rectangle((int)levelItem.position.X + 80, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y), 740, 100), Color.Gray);
                                spriteBatch.DrawString(FONTuniversalFruitcake, "MISSION " + levelItem.levelNumber, new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y), Color.DarkGoldenrod);
                                spriteBatch.DrawString(FONTcard, "BEST SCORE: " + saveData.bestScore[levelItem.levelNumber], new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 20), Color.Gray);
                                spriteBatch.DrawString(FONTcard, "BEST SURVIVAL: " + saveData.bestSuccess[levelItem.levelNumber] + "%", new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 40), Color.Gray);
                                spriteBatch.DrawString(FONTcard, "BEST TIME: " + saveData.bestMinutes[levelItem.levelNumber] + "m:" + saveData.bestSeconds[levelItem.levelNumber] + "s", new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 60), Color.Gray);
                            }
                            if (levelItem.levelIsHighlighted == true && levelItem.levelNumber <= saveData.level)
                            {
                                spriteBatch.Draw(TEXloadItem, new Rectangle(0, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y - 25), screenWidth, 150), Color.White);
                                spriteBatch.Draw(TEXlevelView[levelItem.levelNumber], new Rectangle((int)levelItem.position.X + 80, (int)(menu.menuHeight + player.loadItemHeight + levelItem.position.Y), 740, 100), Color.White);
                                spriteBatch.DrawString(FONTuniversalFruitcake, "MISSION " + levelItem.levelNumber, new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y), Color.Yellow);
                                if (saveData.bestMinutes[levelItem.levelNumber] > 0 || saveData.bestSeconds[levelItem.levelNumber] > 0)
                                {
                                    spriteBatch.DrawString(FONTcard, "BEST SCORE: " + saveData.bestScore[levelItem.levelNumber], new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 20), new Color(255, 255, 155, 255));
                                    spriteBatch.DrawString(FONTcard, "BEST SURVIVAL: " + saveData.bestSuccess[levelItem.levelNumber] + "%", new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 40), new Color(255, 255, 155, 255));
                                    spriteBatch.DrawString(FONTcard, "BEST TIME: " + saveData.bestMinutes[levelItem.levelNumber] + "m:" + saveData.bestSeconds[levelItem.levelNumber] + "s", new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 60), new Color(255, 255, 155, 255));
                                }
                                else
                                {
                                    spriteBatch.DrawString(FONTcard, "BEST SCORE: " + saveData.bestScore[levelItem.levelNumber], new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 20), Color.White);
                                    spriteBatch.DrawString(FONTcard, "BEST SURVIVAL: " + saveData.bestSuccess[levelItem.levelNumber] + "%", new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 40), Color.White);
                                    spriteBatch.DrawString(FONTcard, "BEST TIME: " + saveData.bestMinutes[levelItem.levelNumber] + "m:" + saveData.bestSeconds[levelItem.levelNumber] + "s", new Vector2(levelItem.position.X + 900, menu.menuHeight + player.loadItemHeight + levelItem.position.Y + 60), Color.White);
                                }
                            }
                        }
                    }
                    // The top fade covers the first 300 px. The bottom fade is flipped vertically
                    // and 400 px tall from screenHeight - 300, so at 720 it spans 420 to 820 and
                    // runs past the bottom edge.
                    spriteBatch.Draw(TEXfadeV, new Rectangle(0, 0, screenWidth, 300), Color.White); 
                    spriteBatch.Draw(TEXfadeV, new Rectangle(0, screenHeight - 300, screenWidth, 400), null, Color.White, 0, new Vector2(0, 0), SpriteEffects.FlipVertically, 0); 
                    // The heading sits 150 px above menuHeight, so it scrolls with the menu and
                    // not with loadItemHeight.
                    drawStandardCentered("CHOOSE A MISSION", screenWidth, screenHeight, menu.menuHeight - 150, 0, Color.Yellow, FONTgrilledCheese, spriteBatch);
                    // The restart texture is drawn at 10% of the screen width and y 150, tinted by
                    // player.menuButtonColor rather than the reset colour the HUD uses.
                    spriteBatch.Draw(TEXrestartLevel, new Vector2((screenWidth * 0.1f), 150), null, player.menuButtonColor, 0, new Vector2(25, 25), 1, SpriteEffects.None, 0);
                    // While loadTopReached is false, an unflipped arrow shows near the bottom
                    // right. While loadBottomReached is false, a vertically flipped arrow shows
                    // near the top right, 150 px from the edge.
                    if (!menu.loadTopReached)
                        spriteBatch.Draw(TEXarrow, new Vector2((screenWidth * 0.9f), (screenHeight - 150)), null, Color.White, 0, new Vector2(25, 25), 1, SpriteEffects.None, 0);
                    if (!menu.loadBottomReached)
                        spriteBatch.Draw(TEXarrow, new Vector2((screenWidth * 0.9f), 150), null, Color.White, 0, new Vector2(25, 25), 1, SpriteEffects.FlipVertically, 0);
                }

                // Menu 3 prints the current value of each graphics option in rows spaced 75 px
                // apart, each lowered by 10 px: resolution at menuHeight - 140, multisampling at
                // -65, bloom at +10, weather at +85 and smoke trails at +160.
                if (menu.currentMenu == 3)
                {
                    if (gameSettings.resolution == 1920)
                        drawStandardCentered("1920 x 1080", screenWidth, screenHeight, menu.menuHeight - 150 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.resolution == 1280)
                        drawStandardCentered("1280 x 720", screenWidth, screenHeight, menu.menuHeight - 150 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    // Multisampling levels 0 to 3 print OFF, 2x, 4x and 8x. Any other level prints
                    // nothing in that row.
                    if (gameSettings.multiSamplingLevel == 0)
                        drawStandardCentered("OFF", screenWidth, screenHeight, menu.menuHeight - 75 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.multiSamplingLevel == 1)
                        drawStandardCentered("2x", screenWidth, screenHeight, menu.menuHeight - 75 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.multiSamplingLevel == 2)
                        drawStandardCentered("4x", screenWidth, screenHeight, menu.menuHeight - 75 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.multiSamplingLevel == 3)
                        drawStandardCentered("8x", screenWidth, screenHeight, menu.menuHeight - 75 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.bloomEnabled == true)
                        drawStandardCentered("ENABLED", screenWidth, screenHeight, menu.menuHeight + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.bloomEnabled == false)
                        drawStandardCentered("DISABLED", screenWidth, screenHeight, menu.menuHeight + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.weatherEffectsEnabled == true)
                        drawStandardCentered("ENABLED", screenWidth, screenHeight, menu.menuHeight + 75 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.weatherEffectsEnabled == false)
                        drawStandardCentered("DISABLED", screenWidth, screenHeight, menu.menuHeight + 75 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.smokeTrailsEnabled == true)
                        drawStandardCentered("ENABLED", screenWidth, screenHeight, menu.menuHeight + 150 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.smokeTrailsEnabled == false)
                        drawStandardCentered("DISABLED", screenWidth, screenHeight, menu.menuHeight + 150 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                }

                // Menu 4 prints the sound and music states at menuHeight - 115 and menuHeight -
                // 40.
                if (menu.currentMenu == 4)
                {
                    if (gameSettings.soundOn == true)
                        drawStandardCentered("ENABLED", screenWidth, screenHeight, menu.menuHeight - 125 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.soundOn == false)
                        drawStandardCentered("DISABLED", screenWidth, screenHeight, menu.menuHeight - 125 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.musicOn == true)
                        drawStandardCentered("ENABLED", screenWidth, screenHeight, menu.menuHeight - 50 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                    if (gameSettings.musicOn == false)
                        drawStandardCentered("DISABLED", screenWidth, screenHeight, menu.menuHeight - 50 + 10, 0, Color.Yellow, FONTcard, spriteBatch);
                }

                // The cursor is drawn last in this deferred batch, so it stays above every menu
                // layer, list row and value.
                spriteBatch.Draw(TEXcursor[1], new Vector2(player.mousePosition.X + 2, player.mousePosition.Y + 2), new Color(0, 0, 0, 150)); // mouse cursor
                spriteBatch.Draw(TEXcursor[1], player.mousePosition, Color.White); // mouse cursor
                spriteBatch.End();
            }

            #endregion

            #region GAME SCREEN

            // Gameplay first renders the world into renderTarget, then returns to the back buffer,
            // starts bloom and draws that captured image through the water reflection effect. Rain
            // and the HUD are drawn afterwards, directly, so the water effect never distorts them.
            if (player.gameState == GameState.Gameplay)
            {
                #region RENDER TO TEXTURE | BACKGROUND | WEATHER

                // Everything up to the End before the bloom pass lands in renderTarget, not on
                // screen.
                GraphicsDevice.SetRenderTarget(renderTarget);

                GraphicsDevice.Clear(Color.Black);
                // The sky layers use no camera transform, so they stay fixed to the screen while
                // the world batches below scroll.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);
                spriteBatch.Draw(TEXsky, new Rectangle(0, 0, screenWidth, screenHeight), sun.skyColor); // sky
                if (gameSettings.weatherEffectsEnabled == true)
                {
                    // The stars turn with the water ripple timer here. The menu sky uses
                    // starSpinAngle instead. Both layers are centred at 640,640 around their own
                    // 750,750 origin, and the second layer is offset by 3 radians and drawn at 1.5
                    // scale.
                    spriteBatch.Draw(TEXstars, new Vector2(640, 640), null, new Color(255, 255, 255, (int)sun.starAlpha), waterRippleTimer / 500, new Vector2(750, 750), 1.0f, SpriteEffects.None, 0);
                    spriteBatch.Draw(TEXstars, new Vector2(640, 640), null, new Color(255, 255, 255, (int)sun.starAlpha), (waterRippleTimer / 500) + 3, new Vector2(750, 750), 1.5f, SpriteEffects.None, 0);
                }

                // From here to the moon, the sky is built the same way as on the Opening screen,
                // including the shared sunDistortion decrement below.
                spriteBatch.Draw(TEXfade, new Rectangle(0, 0, screenWidth, screenHeight), new Color(255, 255, 255, 255));
                spriteBatch.Draw(TEXglow, sun.position, null, new Color(255, 165, 0, 200), 0f, new Vector2(250, 250), sun.glowScale, SpriteEffects.None, 0);
                spriteBatch.End();
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, VFXunderwater);
                VFXunderwater.Parameters["fTimer"].SetValue(player.sunDistortion);
                // This decrement is the second of two. Opening and Gameplay each lower
                // sunDistortion by 0.1 per frame, and only one of the two states runs in a frame.
                player.sunDistortion -= 0.1f;
                spriteBatch.Draw(TEXsun, sun.position, null, Color.White, sun.rotation, sun.origin, 0.5f, SpriteEffects.None, 0); // sun
                spriteBatch.End();
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null);
                spriteBatch.Draw(TEXglow, moon.position, null, new Color(255, 255, 255, 200), 0f, new Vector2(250, 250), moon.glowScale, SpriteEffects.None, 0);
                spriteBatch.Draw(TEXmoon, moon.position, null, Color.White, moon.rotation, moon.origin, moon.scale, SpriteEffects.None, 0); // moon
                spriteBatch.End();

                #endregion
                #region BACKGROUND 2

                // camera.Transform is applied from this batch on, so clouds, background, units and
                // terrain are placed in world coordinates.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null, camera.Transform);

                if (gameSettings.weatherEffectsEnabled == true)
                {
                    foreach (Cloud cloud in myCloudList)
                    {
                        // Clouds move horizontally by player.cloudOffset.X on top of their own
                        // position, while their Y is used as stored.
                        spriteBatch.Draw(TEXcloud[cloud.type], new Vector2(player.cloudOffset.X + cloud.position.X, cloud.position.Y), null, cloud.color, cloud.rotation, cloud.origin, cloud.scale, SpriteEffects.None, 0);
                    }
                    foreach (Lightning lightning in myLightningList)
                    {
                        spriteBatch.Draw(TEXlightning[lightning.frame], lightning.position, null, lightning.color, lightning.rotation, lightning.origin, lightning.scale, SpriteEffects.None, 0);
                    }
                }

                // The background is tiled across the map by stepping X by the texture's unscaled
                // width. For a 1024 px texture and mapWidth 4000, tiles start at 0, 1024, 2048 and
                // 3072. Each tile is then shifted by parallaxOffset, moved 500 px left and 200 px
                // down, and scaled about parallaxOrigin.
                for (int i = 0; i < player.mapWidth; i += TEXbackground[player.backgroundType].Width)
                {
                    spriteBatch.Draw(TEXbackground[player.backgroundType], new Vector2((float)i + player.parallaxOffset.X - 500, player.parallaxOffset.Y + 200), null, Color.White, 0, player.parallaxOrigin, (float)player.parallaxScale, SpriteEffects.None, 0);
                }
                // Only active helicopters are drawn. The ants' side faces unflipped, and the other
                // side uses TEXhelicopter2 flipped horizontally.
                foreach (Helicopter helicopter in myHelicopterList)
                {
                    if (helicopter.active == true)
                    {
                        if (helicopter.belongsToAnts == true)
                        {
                            spriteBatch.Draw(TEXhelicopter[helicopter.frame], new Vector2(helicopter.position.X + helicopter.hoverOffset.X, helicopter.position.Y + helicopter.hoverOffset.Y), null, helicopter.color, helicopter.rotation, helicopter.origin, helicopter.scale, SpriteEffects.None, 0);
                            // bladeDirection 1 keeps the main blade's flip in line with the body.
                            // Any other value mirrors the blade, which alternates the blade
                            // image's direction.
                            if (helicopter.bladeDirection == 1)
                                spriteBatch.Draw(TEXhelicopterBlades[1], new Vector2(helicopter.position.X + helicopter.hoverOffset.X, helicopter.position.Y + helicopter.hoverOffset.Y), null, helicopter.color, helicopter.rotation, helicopter.origin, helicopter.scale, SpriteEffects.None, 0);
                            else
                                spriteBatch.Draw(TEXhelicopterBlades[1], new Vector2(helicopter.position.X + helicopter.hoverOffset.X, helicopter.position.Y + helicopter.hoverOffset.Y), null, helicopter.color, helicopter.rotation, helicopter.origin, helicopter.scale, SpriteEffects.FlipHorizontally, 0);
                            // The rear blade spins by rearBladeRotation about its (64, 64) origin.
                            // It is placed 90 px behind the body and 10 px up, which is left for
                            // the ants' helicopters and right for the other side's.
                            spriteBatch.Draw(TEXhelicopterBlades[2], new Vector2(helicopter.position.X + helicopter.hoverOffset.X - 90, helicopter.position.Y + helicopter.hoverOffset.Y - 10), null, helicopter.color, helicopter.rearBladeRotation, new Vector2(64, 64), helicopter.scale, SpriteEffects.None, 0);
                        }
                        else
                        {
                            spriteBatch.Draw(TEXhelicopter2[helicopter.frame], new Vector2(helicopter.position.X + helicopter.hoverOffset.X, helicopter.position.Y + helicopter.hoverOffset.Y), null, helicopter.color, helicopter.rotation, helicopter.origin, helicopter.scale, SpriteEffects.FlipHorizontally, 0);
                            if (helicopter.bladeDirection == 1)
                                spriteBatch.Draw(TEXhelicopterBlades[1], new Vector2(helicopter.position.X + helicopter.hoverOffset.X, helicopter.position.Y + helicopter.hoverOffset.Y), null, helicopter.color, helicopter.rotation, helicopter.origin, helicopter.scale, SpriteEffects.FlipHorizontally, 0);
                            else
                                spriteBatch.Draw(TEXhelicopterBlades[1], new Vector2(helicopter.position.X + helicopter.hoverOffset.X, helicopter.position.Y + helicopter.hoverOffset.Y), null, helicopter.color, helicopter.rotation, helicopter.origin, helicopter.scale, SpriteEffects.None, 0);
                            spriteBatch.Draw(TEXhelicopterBlades[2], new Vector2(helicopter.position.X + helicopter.hoverOffset.X + 90, helicopter.position.Y + helicopter.hoverOffset.Y - 10), null, helicopter.color, helicopter.rearBladeRotation, new Vector2(64, 64), helicopter.scale, SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                }
                foreach (Flag flag in myFlagList)
                {
                    // Flags of type NOT_USED get the ant flag texture and FLAG_AVAILABLE flags get
                    // the worm flag. Flags of any other type are not drawn.
                    if (flag.type == (int)GameConstants.FLAG_PROPERTIES.NOT_USED)
                        spriteBatch.Draw(TEXantFlag[flag.frame], flag.position, null, flag.color, flag.rotation, flag.origin, flag.scale, SpriteEffects.None, 0);
                    if (flag.type == (int)GameConstants.FLAG_PROPERTIES.FLAG_AVAILABLE)
                        spriteBatch.Draw(TEXwormFlag[flag.frame], flag.position, null, flag.color, flag.rotation, flag.origin, flag.scale, SpriteEffects.None, 0);
                }
                // Only level 12 draws the queen, at a fixed world point (3940, 40). Her origin is
                // the bottom centre of the texture, so that point is where she stands, at scale
                // 0.3.
                if (player.currentLevel == 12)
                    spriteBatch.Draw(TEXqueen[1], new Vector2(3940, 40), null, Color.White, 0f, new Vector2((TEXqueen[1].Width) / 2, TEXqueen[1].Height), 0.3f, SpriteEffects.None, 0);

                #endregion
                // Each ant is drawn by its action value through a chain of checks: 4 flying, 0
                // walking, 1 falling, 2 pickaxe, 3 jackhammer, 5 hanging, 6 machine gun, 7 shield,
                // 8 mortar, 9 suicide, PARACHUTE, 98 crushed, 12 traffic. An action matching none
                // of them draws nothing.
                foreach (Ant ant in myAntList)
                {
                    #region ANIMATIONS

                    // Flying is tested first and has no direction check, so a flying ant never
                    // flips.
                    if (ant.action == 4) //flying!
                    {
                        spriteBatch.Draw(TEXflying[ant.flyingFrame], new Vector2(ant.position.X, ant.position.Y), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.None, 0);
                    }
                    else
                    {
                        if (ant.action == 0) //walking
                        {
                            #region ANIMATIONS | WALKING
                            if (ant.isClimbing == false) // not climbing
                            {
                                // direction 1 draws the sprite unflipped and direction 2 mirrors
                                // it. An ant with any other direction value is not drawn in these
                                // branches.
                                if (ant.direction == 1) // facing right
                                    spriteBatch.Draw(TEXregularWalk[ant.frame], new Vector2(ant.position.X, ant.position.Y), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.None, 0);
                                if (ant.direction == 2) // facing left
                                    spriteBatch.Draw(TEXregularWalk[ant.frame], new Vector2(ant.position.X, ant.position.Y), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.FlipHorizontally, 0);
                                // An ant that canBuild gets a 30×50 image of TEXcard[10]. It is
                                // centred 15 px either side of the ant's X and placed 140 px above
                                // it.
                                if (ant.canBuild == true)
                                    spriteBatch.Draw(TEXcard[10], new Rectangle((int)ant.position.X - 15, (int)ant.position.Y - 140, 30, 50), Color.White);
                            }
                            // A climbing ant uses climbingFrame, not frame, so the two animations
                            // keep separate counters.
                            if (ant.isClimbing == true)
                            {
                                if (ant.direction == 1) // facing right
                                    spriteBatch.Draw(TEXclimbingAnt[ant.climbingFrame], new Vector2(ant.position.X, ant.position.Y), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.None, 0);
                                if (ant.direction == 2) // facing left
                                    spriteBatch.Draw(TEXclimbingAnt[ant.climbingFrame], new Vector2(ant.position.X, ant.position.Y), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.FlipHorizontally, 0);
                            } 
                            #endregion
                        }
                        else 
                        {
                            if (ant.action == 1) //falling
                            {
                                #region ANIMATIONS | FALLING
                                if (ant.direction == 1) // facing right
                                    spriteBatch.Draw(TEXregularFall[ant.frame], new Vector2(ant.position.X, ant.position.Y), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.None, 0);
                                if (ant.direction == 2) // facing left
                                    spriteBatch.Draw(TEXregularFall[ant.frame], new Vector2(ant.position.X, ant.position.Y), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.FlipHorizontally, 0); 
                                #endregion
                            }
                            else
                            {
                                if (ant.action == 2) // pickaxe action
                                {
                                    #region ANIMATIONS | PICKAXE
                                    // The pickaxe frames are drawn 3 px lower and with 0.05 added
                                    // to the ant's scale.
                                    if (ant.direction == 1) // facing right
                                        spriteBatch.Draw(TEXpickAxeAction[ant.frame], new Vector2(ant.position.X, ant.position.Y + 3), null, ant.color, ant.rotation, ant.origin, ant.scale + 0.05f, SpriteEffects.None, 0);
                                    if (ant.direction == 2) // facing left
                                        spriteBatch.Draw(TEXpickAxeAction[ant.frame], new Vector2(ant.position.X, ant.position.Y + 3), null, ant.color, ant.rotation, ant.origin, ant.scale + 0.05f, SpriteEffects.FlipHorizontally, 0); 
                                    #endregion
                                }
                                else
                                {
                                    if (ant.action == 3) // jackhammer action
                                    {
                                        #region ANIMATIONS | JACKHAMMER
                                        // The jackhammer sprite is drawn 5 px left of the ant and
                                        // never flipped, whatever the ant's direction.
                                        spriteBatch.Draw(TEXjackHammerAction[ant.frame], new Vector2(ant.position.X - 5, ant.position.Y), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.None, 0);
                                        #endregion
                                    }
                                    else
                                    {
                                        if (ant.action == 5) // cliff hanging
                                        {
                                            #region CLIFF HANGING
                                            // A hanging ant draws only the rope here, not an ant
                                            // body. The rope's top is anchored at the walk
                                            // sprite's full width when facing right or half its
                                            // width when facing left, at half its height. It
                                            // swings about (2, 0) by ropeRotation and stretches by
                                            // ropeScale.
                                            if (ant.direction == 1) // facing right
                                                spriteBatch.Draw(TEXrope, new Vector2(ant.position.X + TEXregularWalk[1].Width, ant.position.Y + TEXregularWalk[1].Height / 2), null, Color.White, ant.ropeRotation, new Vector2(2, 0), ant.ropeScale, SpriteEffects.None, 0);
                                            if (ant.direction == 2) // facing left
                                                spriteBatch.Draw(TEXrope, new Vector2(ant.position.X + TEXregularWalk[1].Width / 2, ant.position.Y + TEXregularWalk[1].Height / 2), null, Color.White, ant.ropeRotation, new Vector2(2, 0), ant.ropeScale, SpriteEffects.FlipHorizontally, 0); 
                                            #endregion
                                        }
                                        else
                                        {
                                            if (ant.action == 6) // machinegun
                                            {
                                                // The gun mount is frame 0, drawn 40 px below the
                                                // ant and unrotated. The firing frame goes 20 px
                                                // above the ant, shifted by gunFiringOffset and
                                                // tilted 0.43 rad further than the ant's rotation.
                                                spriteBatch.Draw(TEXmachineGun[0], new Vector2(ant.position.X, ant.position.Y + 40), null, ant.color, 0, ant.origin, ant.scale, SpriteEffects.None, 0);
                                                spriteBatch.Draw(TEXmachineGun[ant.gunFrame], new Vector2(ant.position.X + ant.gunFiringOffset, ant.position.Y - 20), null, ant.color, ant.rotation + 0.43f, ant.origin, ant.scale + 0.05f, SpriteEffects.None, 0);
                                                // The muzzle flash only shows while isFiring. Its
                                                // origin of (-200, 140) at scale 0.5 puts the
                                                // flash's top-left 100 px right of and 70 px above
                                                // the gun point before rotation.
                                                if (ant.isFiring == true)
                                                    spriteBatch.Draw(TEXmuzzleFlash[ant.gunMuzzleFrame], new Vector2(ant.position.X + ant.gunFiringOffset, ant.position.Y - 20), null, Color.White, ant.rotation, new Vector2(-200, 140), 0.5f, SpriteEffects.None, 0);
                                            }
                                            else
                                            {
                                                if (ant.action == 7) // shield
                                                {
                                                    // The shield is centred 50 px above the ant at its
                                                    // (175, 175) origin, using shieldColor and
                                                    // shieldScale, not the ant's colour and scale. The
                                                    // ant is lifted by shieldAntOffset.
                                                    spriteBatch.Draw(TEXshield[ant.shieldFrame], new Vector2(ant.position.X, ant.position.Y - 50), null, ant.shieldColor, 0f, new Vector2(175, 175), ant.shieldScale, SpriteEffects.None, 0);
                                                    if (ant.direction == 1)
                                                        spriteBatch.Draw(TEXshieldAnt, new Vector2(ant.position.X, ant.position.Y - ant.shieldAntOffset), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.None, 0);
                                                    if (ant.direction == 2)
                                                        spriteBatch.Draw(TEXshieldAnt, new Vector2(ant.position.X, ant.position.Y - ant.shieldAntOffset), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.FlipHorizontally, 0);
                                                }
                                                else
                                                {
                                                    if (ant.action == 8) // mortar
                                                    {
                                                        // The mortar is three white sprites: the stand 10 px
                                                        // low, the barrel 40 px up pivoting by mortarAngle
                                                        // about (76, half its height), and the operator
                                                        // frame 20 px behind the stand. That is left when
                                                        // facing right and right when facing left.
                                                        if (ant.direction == 1)
                                                        {
                                                            spriteBatch.Draw(TEXmortarStand, new Vector2(ant.position.X, ant.position.Y + 10), null, Color.White, 0, new Vector2(76, 190), ant.scale, SpriteEffects.None, 0);
                                                            spriteBatch.Draw(TEXmortarBarrel, new Vector2(ant.position.X, ant.position.Y - 40), null, Color.White, ant.mortarAngle, new Vector2(76, TEXmortarBarrel.Height / 2), ant.scale, SpriteEffects.None, 0);
                                                            spriteBatch.Draw(TEXmortar[ant.mortarFrame], new Vector2(ant.position.X - 20, ant.position.Y), null, Color.White, 0, new Vector2(76, 190), ant.scale, SpriteEffects.None, 0);
                                                        }
                                                        if (ant.direction == 2)
                                                        {
                                                            spriteBatch.Draw(TEXmortarStand, new Vector2(ant.position.X, ant.position.Y + 10), null, Color.White, 0, new Vector2(76, 190), ant.scale, SpriteEffects.FlipHorizontally, 0);
                                                            spriteBatch.Draw(TEXmortarBarrel, new Vector2(ant.position.X, ant.position.Y - 40), null, Color.White, ant.mortarAngle, new Vector2(76, TEXmortarBarrel.Height / 2), ant.scale, SpriteEffects.FlipHorizontally, 0);
                                                            spriteBatch.Draw(TEXmortar[ant.mortarFrame], new Vector2(ant.position.X + 20, ant.position.Y), null, Color.White, 0, new Vector2(76, 190), ant.scale, SpriteEffects.FlipHorizontally, 0);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (ant.action == 9) // suicide
                                                        {
                                                            // The suicide frames come from suicideFrame and are
                                                            // drawn 10 px above the ant's position.
                                                            if (ant.direction == 1)
                                                                spriteBatch.Draw(TEXsuicide[ant.suicideFrame], new Vector2(ant.position.X, ant.position.Y - 10), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.None, 0);
                                                            if (ant.direction == 2)
                                                                spriteBatch.Draw(TEXsuicide[ant.suicideFrame], new Vector2(ant.position.X, ant.position.Y - 10), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.FlipHorizontally, 0);
                                                        }
                                                        else
                                                        {
                                                            if (ant.action == (int)GameConstants.ANT_ACTIONS.PARACHUTE)
                                                            {
                                                                // A parachuting ant sways by parachuteSway in place
                                                                // of its rotation and is never flipped.
                                                                spriteBatch.Draw(TEXparachute, ant.position, null, ant.color, ant.parachuteSway, ant.origin, ant.scale, SpriteEffects.None, 0);
                                                            }
                                                            else
                                                            {
                                                                if (ant.action == 98) // ant crush
                                                                {
                                                                    // The crushed ant sprite is lowered by 15 px in
                                                                    // screen terms, which means raised, since Y is
                                                                    // subtracted.
                                                                    if (ant.direction == 1)
                                                                        spriteBatch.Draw(TEXsquashedAnt, new Vector2(ant.position.X, ant.position.Y - 15), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.None, 0);
                                                                    else if (ant.direction == 2)
                                                                        spriteBatch.Draw(TEXsquashedAnt, new Vector2(ant.position.X, ant.position.Y - 15), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.FlipHorizontally, 0); 
                                                                }
                                                                else
                                                                {
                                                                    if (ant.action == 12) // set traffic direction
                                                                    {
                                                                        // Traffic animation frames come from trafficFrame.
                                                                        if (ant.direction == 1)
                                                                            spriteBatch.Draw(TEXtraffic[ant.trafficFrame], new Vector2(ant.position.X, ant.position.Y), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.None, 0);
                                                                        if (ant.direction == 2)
                                                                            spriteBatch.Draw(TEXtraffic[ant.trafficFrame], new Vector2(ant.position.X, ant.position.Y), null, ant.color, ant.rotation, ant.origin, ant.scale, SpriteEffects.FlipHorizontally, 0);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }

                foreach (BodyParts bodyParts in myBodyPartsList)
                {
                    // The body-part texture comes from each part's type, so one list holds every
                    // kind of part.
                    spriteBatch.Draw(TEXbodyParts[bodyParts.type], bodyParts.position, null, bodyParts.color, bodyParts.rotation, bodyParts.origin, bodyParts.scale, SpriteEffects.None, 0);
                }

                #region MORPH

                foreach (Morph morph in myMorphList)
                {
                    spriteBatch.Draw(TEXmorph[morph.frame], morph.position, null, morph.color, morph.rotation, morph.origin, morph.scale, SpriteEffects.None, 0);
                }

                #endregion
                #region MORTARS / AIRSTRIKE / WORMS

                // Type 1 entries draw the mortar bomb with their own origin and scale. Type 2
                // entries draw the airstrike bomb at a fixed (42, 10) origin and scale 0.3,
                // ignoring mortar.scale.
                foreach (Mortar mortar in myMortarList)
                {
                    if (mortar.type == 1)
                        spriteBatch.Draw(TEXmortarBomb, mortar.position, null, mortar.color, mortar.rotation, mortar.origin, mortar.scale, SpriteEffects.None, 0);
                    if (mortar.type == 2)
                        spriteBatch.Draw(TEXairstrikeBomb, mortar.position, null, mortar.color, mortar.rotation, new Vector2(42, 10), 0.3f, SpriteEffects.None, 0);
                }
                foreach (Airstrike airstrike in myAirstrikeList)
                {
                    // Jets are drawn tilted 0.1 rad past their stored rotation.
                    spriteBatch.Draw(TEXjet, airstrike.position, null, airstrike.color, airstrike.rotation + 0.1f, airstrike.origin, airstrike.scale, SpriteEffects.None, 0);
                }
                // The atomic bomb is drawn only while isDropped is true.
                if (atomBomb.isDropped == true)
                    spriteBatch.Draw(TEXatomicBomb, atomBomb.position, null, atomBomb.color, atomBomb.rotation, atomBomb.origin, atomBomb.scale, SpriteEffects.None, 0);

                // Worms are drawn by direction (1 unflipped, 2 mirrored) and action: 0 walking
                // frames, 2 the body without a gun, 3 death frames, 4 parachute. Every action
                // except 2 is raised 10 px, and other action values draw nothing here.
                foreach (Worm worm in myWormList)
                {
                    if (worm.direction == 1)
                    {
                        if (worm.action == 0)
                            spriteBatch.Draw(TEXwormWalk[worm.frame], new Vector2(worm.position.X, worm.position.Y - 10), null, worm.color, worm.rotation, worm.origin, worm.scale, SpriteEffects.None, 0);
                        if (worm.action == 2)
                            spriteBatch.Draw(TEXworm, new Vector2(worm.position.X, worm.position.Y), null, worm.color, worm.rotation, worm.origin, worm.scale, SpriteEffects.None, 0);
                        if (worm.action == 3)
                            spriteBatch.Draw(TEXwormDie[worm.deathFrame], new Vector2(worm.position.X, worm.position.Y - 10), null, worm.color, worm.rotation, worm.origin, worm.scale, SpriteEffects.None, 0);
                        if (worm.action == 4)
                            spriteBatch.Draw(TEXwormParachute, new Vector2(worm.position.X, worm.position.Y - 10), null, worm.color, worm.parachuteSway, worm.origin, worm.scale, SpriteEffects.None, 0);
                    }
                    if (worm.direction == 2)
                    {
                        if (worm.action == 0)
                            spriteBatch.Draw(TEXwormWalk[worm.frame], new Vector2(worm.position.X, worm.position.Y - 10), null, worm.color, worm.rotation, worm.origin, worm.scale, SpriteEffects.FlipHorizontally, 0);
                        if (worm.action == 2)
                            spriteBatch.Draw(TEXworm, new Vector2(worm.position.X, worm.position.Y), null, worm.color, worm.rotation, worm.origin, worm.scale, SpriteEffects.FlipHorizontally, 0);
                        if (worm.action == 3)
                            spriteBatch.Draw(TEXwormDie[worm.deathFrame], new Vector2(worm.position.X, worm.position.Y - 10), null, worm.color, worm.rotation, worm.origin, worm.scale, SpriteEffects.FlipHorizontally, 0);
                        if (worm.action == 4)
                            spriteBatch.Draw(TEXwormParachute, new Vector2(worm.position.X, worm.position.Y - 10), null, worm.color, worm.parachuteSway, worm.origin, worm.scale, SpriteEffects.FlipHorizontally, 0);
                    }
                }
                // The terrain image is drawn at world origin (0, 0), tinted by sun.terrainColor,
                // so it shares the tint source with the sky colour.
                spriteBatch.Draw(TEXcurrentTerrain, new Vector2(0, 0), sun.terrainColor);

                #endregion
                #region WORM | CURTAIN JUNK

                // Armed worms (action 2) get their gun in a second pass after the terrain. It
                // rotates by shootRotation about gunOrigin. Direction 1 flips it on both axes and
                // direction 2 only horizontally.
                foreach (Worm worm in myWormList)
                {
                    if (worm.action == 2)
                    {
                        if (worm.direction == 1)
                            spriteBatch.Draw(TEXwormGun, new Vector2(worm.position.X, worm.position.Y - 20), null, worm.color, worm.shootRotation, worm.gunOrigin, worm.scale, SpriteEffects.FlipHorizontally | SpriteEffects.FlipVertically, 0);
                        if (worm.direction == 2)
                            spriteBatch.Draw(TEXwormGun, new Vector2(worm.position.X, worm.position.Y - 20), null, worm.color, worm.shootRotation, worm.gunOrigin, worm.scale, SpriteEffects.FlipHorizontally, 0);
                    }
                }

                foreach (Ghost ghost in myGhostList)
                {
                    // Ghosts face right for direction 1. Any other direction value mirrors them.
                    if (ghost.direction == 1)
                        spriteBatch.Draw(TEXangel[ghost.frame], ghost.position, null, ghost.color, ghost.rotation, ghost.origin, ghost.scale, SpriteEffects.None, 0);
                    else
                        spriteBatch.Draw(TEXangel[ghost.frame], ghost.position, null, ghost.color, ghost.rotation, ghost.origin, ghost.scale, SpriteEffects.FlipHorizontally, 0);
                }

                // This End flushes the whole world batch into renderTarget.
                spriteBatch.End();

                #endregion
                #region AFTER EFFECTS

                // Additive blending makes after-effects and bullets brighten what lies under them,
                // and black areas of their textures add nothing. After-effects reuse the bullet
                // texture.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.Additive, null, null, null, null, camera.Transform);
                foreach (AfterEffect afterEffect in myAfterEffectList)
                {
                    spriteBatch.Draw(TEXaaBullet, afterEffect.position, null, afterEffect.color, afterEffect.rotation, afterEffect.origin, afterEffect.scale, SpriteEffects.None, 0);
                }
                foreach (AABullet bullet in myAABulletList)
                {
                    // A bullet isn't drawn until its distance exceeds 10. After that it gets a
                    // glow sprite tinted with its own RGB at alpha 30, which the additive state's
                    // source-alpha weighting keeps faint.
                    if (bullet.distance > 10)
                    {
                        spriteBatch.Draw(TEXaaBullet, bullet.position, null, bullet.color, bullet.rotation, bullet.origin, bullet.scale, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXtracerGlow, bullet.position, null, new Color((int)bullet.color.R, (int)bullet.color.G, (int)bullet.color.B, 30), bullet.rotation, new Vector2(100, 100), 1, SpriteEffects.None, 0);
                    }
                }
                foreach (WormBullet wormBullet in myWormBulletList)
                {
                    // Worm bullets follow the same distance rule and draw the fire texture about
                    // (100, 100) at their own scale.
                    if (wormBullet.distance > 10)
                    {
                        spriteBatch.Draw(TEXfire, wormBullet.position, null, wormBullet.color, wormBullet.rotation, new Vector2(100, 100), wormBullet.scale, SpriteEffects.None, 0);
                    }
                }
                spriteBatch.End();

                #endregion
                #region FOREGROUND EFFECTS / HUD

                // Back to non-premultiplied blending with the camera for effects and markers that
                // must cover the terrain and units.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null, camera.Transform);

                foreach (Bird bird in myBirdList)
                {
                    // Bird types 1 to 3 each have their own frame set. Types 2 and 3 overlay a
                    // blink sprite while isBlinking, at (23, 36) and (26, 25) from the bird's
                    // position.
                    if (bird.type == 1)
                        spriteBatch.Draw(TEXbird1[bird.frame], bird.position, null, bird.color, bird.rotation, bird.origin, bird.scale, SpriteEffects.None, 0);
                    if (bird.type == 2)
                    {
                        spriteBatch.Draw(TEXbird2[bird.frame], bird.position, null, bird.color, bird.rotation, bird.origin, bird.scale, SpriteEffects.None, 0);
                        if (bird.isBlinking == true)
                            spriteBatch.Draw(TEXbirdBlinkBlue, new Vector2(bird.position.X + 23, bird.position.Y + 36), null, bird.color, bird.rotation, bird.origin, bird.scale, SpriteEffects.None, 0);
                    }
                    if (bird.type == 3)
                    {
                        spriteBatch.Draw(TEXbird3[bird.frame], bird.position, null, bird.color, bird.rotation, bird.origin, bird.scale, SpriteEffects.None, 0);
                        if (bird.isBlinking == true)
                            spriteBatch.Draw(TEXbirdBlinkGreen, new Vector2(bird.position.X + 26, bird.position.Y + 25), null, bird.color, bird.rotation, bird.origin, bird.scale, SpriteEffects.None, 0);
                    }

                    if (bird.exclamation == true)
                        spriteBatch.Draw(TEXexclamation, new Vector2(bird.position.X, bird.position.Y - 30), null, Color.Orange, 0f, new Vector2(50, 50), bird.iconScale, SpriteEffects.None, 0);
                    // A bird right of cameraPosition.X + screenWidth / 2 gets a marker at that X
                    // minus 100 px, level with the bird. With camera X 1000 and width 1280, a bird
                    // past 1640 gets a marker at 1540.
                    if (bird.position.X > player.cameraPosition.X + screenWidth / 2)
                        spriteBatch.Draw(TEXexclamation, new Vector2((int)player.cameraPosition.X + screenWidth / 2 - 100, bird.position.Y), null, Color.OrangeRed, 0f, new Vector2(0, 50), 0.5f, SpriteEffects.None, 0);
                }

                foreach (Explosion explosion in myExplosionList)
                {
                    spriteBatch.Draw(TEXexplosion[explosion.frame], explosion.position, null, explosion.color, explosion.rotation, explosion.origin, explosion.scale, SpriteEffects.None, 0);
                }
                foreach (Feather feather in myFeatherList)
                {
                    spriteBatch.Draw(TEXfeather[feather.type], feather.position, null, feather.color, feather.rotation, feather.origin, feather.scale, SpriteEffects.None, 0);
                }
                foreach (SmokeTrail smoke in mySmokeTrailList)
                {
                    // Smoke trails and dust both use TEXsmoke and differ only in their stored
                    // colour, rotation and scale.
                    spriteBatch.Draw(TEXsmoke, smoke.position, null, smoke.color, smoke.rotation, smoke.origin, smoke.scale, SpriteEffects.None, 0);
                }
                foreach (Dust dust in myDustList)
                {
                    spriteBatch.Draw(TEXsmoke, dust.position, null, dust.color, dust.rotation, dust.origin, dust.scale, SpriteEffects.None, 0);
                }
                foreach (SunCollectible sunCollectible in mySunCollectibleList)
                {
                    spriteBatch.Draw(TEXsunPickup, sunCollectible.position, null, sunCollectible.color, sunCollectible.rotation, sunCollectible.origin, sunCollectible.scale, SpriteEffects.None, 0);
                }

                foreach (Ant ant in myAntList)
                {
                    // The question mark floats 100 px above each selected ant while a card is
                    // chosen and angle and power are still required.
                    if (ant.isSelected == true && player.currentCard != 0 && player.anglePowerRequired == true)
                        spriteBatch.Draw(TEXquestion, new Vector2(ant.position.X, ant.position.Y - 100), null, Color.Orange, 0f, new Vector2(50, 50), ant.iconScale, SpriteEffects.None, 0);
                    // While aiming, only the ant whose index equals antSelectedIndex gets the
                    // arrow. Its origin X is 50 + anglePower in texture pixels at scale 0.5, so a
                    // power of 40 moves the arrow 20 px along its rotated axis. The ±0.15 rad
                    // depends on facing.
                    if (player.antSelected == true && player.angleSelected == false && player.anglePowerRequired == true)
                    {
                        if (player.antSelectedIndex == ant.index)
                        {
                            if (ant.direction == 1)
                                spriteBatch.Draw(TEXcursor[5], new Vector2(ant.position.X, ant.position.Y - 50), null, Color.White, player.angleRotation + 0.15f, new Vector2(50 + player.anglePower, 25), 0.5f, SpriteEffects.None, 0);
                            else
                                spriteBatch.Draw(TEXcursor[5], new Vector2(ant.position.X, ant.position.Y - 50), null, Color.White, player.angleRotation - 0.15f, new Vector2(50 + player.anglePower, 25), 0.5f, SpriteEffects.None, 0);
                        }
                    }
                }

                spriteBatch.End(); // end of foreground effects

                #endregion
                #region RENDER SCENE BLOOM

                // renderTarget has to be unbound before it can be drawn as a texture, so the back
                // buffer is selected first.
                GraphicsDevice.SetRenderTarget(null);

                bloom.BeginDraw();
                // The back buffer's colour and depth are reset here: colour to black, depth to 1,
                // stencil to 0.
                GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1, 0);

                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, null, null, null, VFXwaterReflect);
                // waterRippleTimer drops by player.waterDisturbance each gameplay frame, and the
                // shader reads it as timeraslow. With disturbance 0.5 the timer goes 0, -0.5,
                // -1.0, and the stars above turn with it.
                waterRippleTimer -= player.waterDisturbance;
                VFXwaterReflect.Parameters["timeraslow"].SetValue(waterRippleTimer);
                // The captured world is drawn shifted by player.screenShake, so shaking moves the
                // whole world image while the rain and HUD drawn later stay put.
                spriteBatch.Draw(renderTarget, new Rectangle((int)player.screenShake.X, (int)player.screenShake.Y, screenWidth, screenHeight), Color.White);
                spriteBatch.End();

                #endregion
                #region RAIN

                // Rain is drawn after the water pass, in world space with additive blending, so it
                // is never reflected or rippled.
                if (gameSettings.weatherEffectsEnabled == true)
                {
                    spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.Additive, null, null, null, null, camera.Transform);
                    foreach (Rain rain in myRainList)
                    {
                        spriteBatch.Draw(TEXrainDrop, rain.position, null, rain.color, rain.rotation, rain.origin, rain.scale, SpriteEffects.None, 0);
                    }
                    spriteBatch.End();
                }

                #endregion
                #region LAST FOREGROUND HUD

                // The HUD batch has no camera transform, so everything from here is in screen
                // pixels.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, null, null, null, null);
                // The tutorial bar sits 148 px above the bottom, 50 px tall. It appears only when
                // tutorials are enabled and tutorialNumber is above 0, and the text comes from
                // player.tutorial by that number.
                if (player.tutorialEnabled == true && player.tutorialNumber > 0)
                {
                    spriteBatch.Draw(TEXdialog, new Rectangle(0, screenHeight - 148, screenWidth, 50), player.tutorialColor);
                    drawCentered(player.tutorial[player.tutorialNumber], screenWidth, screenHeight, 0.8f, 0, player.tutorialColor, FONTuniversalFruitcake, spriteBatch);
                }

                // AUTO HIDE
                if (gameSettings.resolution == 1280)
                    player.HUDautoHideBarOffset.X = 300;
                // The auto-hide icon's X is reset to 300 or 600 for the two supported resolutions
                // on every frame. Any other resolution keeps whatever X was last stored.
                if (gameSettings.resolution == 1920)
                    player.HUDautoHideBarOffset.X = 600;
                // end of auto hide

                spriteBatch.Draw(TEXhudBar, new Rectangle(0, (int)player.HUDbarPosition, screenWidth, 120), Color.White);
                // HUDautoHide false shows TEXautoHideOn and true shows TEXautoHideOff, both 0.8
                // scale about (25, 25).
                if (player.HUDautoHide == false)
                    spriteBatch.Draw(TEXautoHideOn, new Vector2(player.HUDautoHideBarOffset.X, player.HUDbarPosition + player.HUDautoHideBarOffset.Y), null, Color.White, 0, new Vector2(25, 25), 0.8f, SpriteEffects.None, 0);
                else
                    spriteBatch.Draw(TEXautoHideOff, new Vector2(player.HUDautoHideBarOffset.X, player.HUDbarPosition + player.HUDautoHideBarOffset.Y), null, Color.White, 0, new Vector2(25, 25), 0.8f, SpriteEffects.None, 0);

                foreach (Card card in myCardList)
                {
                    // Card must be a class for this assignment to compile inside foreach, so every
                    // card's stored Y follows the sliding HUD bar.
                    card.position.Y = player.HUDbarPosition;
                    if (card.isAvailable == true)
                    {
                        #region QUICK SELECT
                        // Quick select maps sequencedCardNumber 1 to 11 onto card ids: 1→2, 2→3,
                        // 3→5, 4→7, 5→4, 6→9, 7→6, 8→8, 9→15, 10→14, 11→11. Other values leave
                        // currentCard as it is. The mapping runs once per available card with the
                        // same result, and not at all if no card is available.
                        if (player.quickSelect == true)
                        {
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
                        #endregion
                        if (player.HUDbarActive == true)
                        {
                            // Each card gets a 5 px shadow, then the card in its own colour.
                            spriteBatch.Draw(TEXcard[card.referenceNumber], new Vector2(card.position.X + 5, card.position.Y + 5), new Color(0, 0, 0, 150));
                            spriteBatch.Draw(TEXcard[card.referenceNumber], new Vector2(card.position.X, card.position.Y), card.color);
                            // A grey copy then covers the card from the top down to
                            // TEXcard[1].Height - chargeProgress rows. For a 100 px card with
                            // chargeProgress 30, the top 70 rows are grey and the bottom 30 show
                            // the coloured card.
                            spriteBatch.Draw(TEXcard[card.referenceNumber], new Vector2(card.position.X, card.position.Y), new Rectangle(0, 0, TEXcard[1].Width, TEXcard[1].Height - card.chargeProgress), new Color(100, 100, 100, 255));
                        }
                    }
                    else
                    {
                        // Unavailable cards show the dark unavailable texture at the card's
                        // position in place of the card image.
                        if (card.isAvailable == false)
                            spriteBatch.Draw(TEXunavailable, new Vector2(card.position.X, card.position.Y), new Color(50, 50, 50, 255));
                    }
                }
                // When player.IsXBOX is set and the HUD bar is inactive, a single card is shown at
                // 5% of the width and 85% of the height. It uses singleCardNumber, cardColor and
                // the same charge overlay driven by cardProgress.
                if (player.IsXBOX == true)
                {
                    if (player.HUDbarActive == false)
                    {
                        spriteBatch.Draw(TEXcard[player.singleCardNumber], new Vector2(screenWidth * 0.05f + 5, screenHeight * 0.85f + 5), new Color(0, 0, 0, 150));
                        spriteBatch.Draw(TEXcard[player.singleCardNumber], new Vector2(screenWidth * 0.05f, screenHeight * 0.85f), player.cardColor);
                        spriteBatch.Draw(TEXcard[player.singleCardNumber], new Vector2(screenWidth * 0.05f, screenHeight * 0.85f), new Rectangle(0, 0, TEXcard[1].Width, TEXcard[1].Height - player.cardProgress), new Color(100, 100, 100, 255));
                    }
                }
                // The menu and restart button X positions are stored on player as fractions of the
                // screen width, so they can change with resolution. At 1280 they sit at 0.82 and
                // 0.77, and at 1920 at 0.72 and 0.68.
                if (gameSettings.resolution == 1280)
                {
                    player.menuButtonFactor = 0.82f;
                    player.restartButtonFactor = 0.77f;
                    spriteBatch.Draw(TEXmenuLevel, new Vector2(screenWidth * player.menuButtonFactor, player.HUDbarPosition + 15), player.menuButtonColor);
                    spriteBatch.Draw(TEXrestartLevel, new Vector2(screenWidth * player.restartButtonFactor, player.HUDbarPosition + 15), player.resetButtonColor);
                }
                if (gameSettings.resolution == 1920)
                {
                    player.menuButtonFactor = 0.72f;
                    player.restartButtonFactor = 0.68f;
                    spriteBatch.Draw(TEXmenuLevel, new Vector2(screenWidth * player.menuButtonFactor, player.HUDbarPosition + 15), player.menuButtonColor);
                    spriteBatch.Draw(TEXrestartLevel, new Vector2(screenWidth * player.restartButtonFactor, player.HUDbarPosition + 15), player.resetButtonColor);
                }
                // The sun counter icon scales with player.newSunScale about its (60, 60) origin.
                // Next to it are the collected value and the live ant count against antsToSurvive.
                spriteBatch.Draw(TEXsunPickup, new Vector2(100, 80), null, Color.White, 0f, new Vector2(60, 60), player.newSunScale, SpriteEffects.None, 0);
                spriteBatch.DrawString(FONTmenu, "" + player.collectedSunValue, new Vector2(130, 55), Color.White);
                spriteBatch.DrawString(FONTmenu, "ANTS " + myAntList.Count.ToString() + "/" + player.antsToSurvive, new Vector2(screenWidth - 220, 55), Color.Yellow);


                #region MESSAGES

                // Each message bar starts at screenHeight × message.offset − 3 and is 50 px tall.
                // At offset 0.5 on a 720 px screen it starts at y 357.
                foreach (Message message in myMessageList)
                {
                    spriteBatch.Draw(TEXdialog, new Rectangle(0, (int)(screenHeight * message.offset - 3), screenWidth, 50), message.color);
                    drawCentered(message.message, screenWidth, screenHeight, message.offset, 0, message.color, FONTuniversalFruitcake, spriteBatch);
                }

                #endregion
                #region CURTAIN( THUNDER / LEVEL COMPLETE / SELECT MENU) | TOOLTIP | PURCHASE SCREEN

                // The thunder curtain only appears during a thunderstorm. The player curtain is
                // drawn on every frame, so its colour's alpha alone decides how much of the scene
                // it hides.
                if (weather.isThunderstorm == true)
                    spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), weather.thunderCurtainColor);

                spriteBatch.Draw(TEXcurtain, new Rectangle(0, 0, screenWidth, screenHeight), player.curtainColor);

                // The centre text shows MISSION COMPLETE! first, then MISSION FAILED!, and
                // otherwise the mission number while textAlpha is above 0. All three fade by
                // textAlpha cast to int.
                if (player.levelComplete == true)
                    drawCentered("MISSION COMPLETE!", screenWidth, screenHeight, 0.45f, 0, new Color(255, 255, 255, (int)player.textAlpha), FONTgrilledCheese, spriteBatch);
                else
                {
                    if (player.levelFailed == true)
                        drawCentered("MISSION FAILED!", screenWidth, screenHeight, 0.45f, 0, new Color(255, 255, 255, (int)player.textAlpha), FONTgrilledCheese, spriteBatch);
                    else
                    {
                        if (player.textAlpha > 0)
                            drawCentered("MISSION " + player.currentLevel, screenWidth, screenHeight, 0.45f, 0, new Color(255, 255, 255, (int)player.textAlpha), FONTgrilledCheese, spriteBatch);
                    }
                }
                // The tooltip and cursor appear only while menu.menuPosition is not 1. The pause
                // overlay draws its own cursor in exactly that case, so at most one of the two
                // cursors shows.
                if (menu.menuPosition != 1)
                {
                    if (tooltip.tooltipText != null)
                    {
                        // The tooltip box is two rectangles: a dark one offset by 2 px and 3 px,
                        // then a green one. Their width is the text width measured with FONTmenu
                        // minus 10, although the text itself is drawn with FONTcard.
                        spriteBatch.Draw(TEXcurtain, new Rectangle((int)player.mousePosition.X - 3, (int)player.mousePosition.Y - 17, (int)FONTmenu.MeasureString(tooltip.tooltipText).X - 10, 30), new Color(0, 0, 0, 200));
                        spriteBatch.Draw(TEXcurtain, new Rectangle((int)player.mousePosition.X - 5, (int)player.mousePosition.Y - 20, (int)FONTmenu.MeasureString(tooltip.tooltipText).X - 10, 30), new Color(50, 100, 30, 200));
                        spriteBatch.DrawString(FONTcard, tooltip.tooltipText, new Vector2(player.mousePosition.X + 6, player.mousePosition.Y - 23), Color.Black);
                        spriteBatch.DrawString(FONTcard, tooltip.tooltipText, new Vector2(player.mousePosition.X + 5, player.mousePosition.Y - 25), Color.White);
                    }
                    // A red cursor shows while an atomic bomb or airstrike is selected. Otherwise
                    // the cursor is hidden between selecting an ant and choosing its angle, when
                    // the aiming arrow stands in for it.
                    if (player.atomicBombSelected == true || player.airstrikeSelected == true)
                        spriteBatch.Draw(TEXcursor[player.cursorType], player.mousePosition, null, Color.Red, 0f, new Vector2(50, 50), player.cursorScale, SpriteEffects.None, 0);
                    else
                    {
                        if (player.antSelected == false || player.angleSelected == true)
                            spriteBatch.Draw(TEXcursor[player.cursorType], player.mousePosition, null, player.cursorColor, 0f, new Vector2(50, 50), player.cursorScale, SpriteEffects.None, 0);

                    }
                } 

                #endregion

                spriteBatch.End();

                #endregion

            }
            
            #endregion

            #region MEGA BLOOM

            // Closing is the results screen. Each frame it moves the tally one step, then draws
            // the backdrop, the counted stats, the score, the end menu and the upgrade image.
            if (player.gameState == GameState.Closing)
            {
                bloom.Visible = false;
                bloom.Settings = BloomSettings.PresetSettings[1];
                bloom.BeginDraw();
                GraphicsDevice.Clear(Color.Black);

                #region CALCULATIONS

                // A negative calculationTimer delays counting. From -30 it takes 30 calls to reach
                // 0 and the 31st runs the step. From 0 or more, a step runs on every call.
                player.calculationTimer++;
                if (player.calculationTimer > 0)
                {
                    player.calculationTimer = 0;

                    // Each step moves exactly one unit from a source counter to its displayed
                    // counter, taking sources in this order: seconds, minutes, sun, birds, worms,
                    // spawned ants, finished ants, survival target, survival percentage, then
                    // score. A later source only starts once every earlier one is below 1.
                    if (player.elapsedSeconds >= 1)
                    {
                        player.elapsedSeconds -= 1;
                        player.calculatedSeconds += 1;
                        FXclick.Play(0.5f, 0, 0);
                        // For the first five sources the gun sound is checked after the decrement,
                        // so it plays on the step that leaves 1, one step before the last. The
                        // later sources check before decrementing.
                        if (player.elapsedSeconds == 1)
                            FXaaGun.Play();
                    }
                    else
                    {
                        if (player.elapsedMinutes >= 1)
                        {
                            player.elapsedMinutes -= 1;
                            player.calculatedMinutes += 1;
                            FXclick.Play();
                            if (player.elapsedMinutes == 1)
                            {
                                FXaaGun.Play();
                            }
                        }
                        else
                        {
                            if (player.collectedSun >= 1)
                            {
                                player.collectedSun -= 1;
                                player.calculatedSun += 1;
                                FXclick.Play(0.5f, 0, 0);
                                if (player.collectedSun == 1)
                                    FXaaGun.Play();
                            }
                            else
                            {
                                if (player.birdsKilled >= 1)
                                {
                                    player.birdsKilled -= 1;
                                    player.calculatedBirds += 1;
                                    FXclick.Play(0.5f, 0, 0);
                                    if (player.birdsKilled == 1)
                                        FXaaGun.Play();
                                }
                                else
                                {
                                    if (player.wormsKilled >= 1)
                                    {
                                        player.wormsKilled -= 1;
                                        player.calculatedWorms += 1;
                                        FXclick.Play(0.5f, 0, 0);
                                        if (player.wormsKilled == 1)
                                        {
                                            FXaaGun.Play();
                                        }
                                    }
                                    else
                                    {
                                        if (player.antsSpawned >= 1)
                                        {
                                            if (player.antsSpawned == 1)
                                            {
                                                FXclick.Play(0.5f, 0, 0);
                                                // On the last spawned ant, antsFinished is set from
                                                // calculatedAnts before this step's increment, so
                                                // the +1 counts that ant. With 20 spawned and 5
                                                // killed, it is 19 − 5 + 1 = 15, and the next stage
                                                // counts those 15 up.
                                                player.antsFinished = player.calculatedAnts - player.antsKilled + 1;
                                            }
                                            player.antsSpawned -= 1;
                                            player.calculatedAnts += 1;
                                            // On the last spawned ant the click plays twice, once
                                            // from the branch above and once here.
                                            FXclick.Play(0.5f, 0, 0);
                                        }
                                        else
                                        {
                                            if (player.antsFinished >= 1)
                                            {
                                                if (player.antsFinished == 1)
                                                    FXaaGun.Play();
                                                player.antsFinished -= 1;
                                                player.calculatedAntsFinished += 1;
                                                FXclick.Play(0.5f, 0, 0);
                                            }
                                            else
                                            {
                                                if (player.antsToSurvive >= 1)
                                                {
                                                    if (player.antsToSurvive == 1)
                                                        FXaaGun.Play();
                                                    player.antsToSurvive -= 1;
                                                    player.calculatedSurvival += 1;
                                                    FXclick.Play(0.5f, 0, 0);
                                                }
                                                else
                                                {
                                                    if (player.antsSurvivalPercentage >= 1)
                                                    {
                                                        if (player.antsSurvivalPercentage == 1)
                                                        {
                                                            FXaaGun.Play();
                                                            // The score is computed only on the last percentage
                                                            // step, and calculatedPercentage there doesn't yet
                                                            // include the unit added below. With 79 there, 4
                                                            // birds, 3 worms and 10 sun, the score is 79 + 20 +
                                                            // 30 + 20 = 149 units.
                                                            if (player.calculatedPercentage >= 100)
                                                                player.scoreCalculated = (int)player.calculatedPercentage * 2 + player.calculatedBirds * 5 + player.calculatedWorms * 10 + player.calculatedSun * 2;
                                                            else
                                                                player.scoreCalculated = (int)player.calculatedPercentage + player.calculatedBirds * 5 + player.calculatedWorms * 10 + player.calculatedSun * 2;
                                                        }
                                                        player.antsSurvivalPercentage -= 1;
                                                        player.calculatedPercentage += 1;
                                                        FXclick.Play(0.5f, 0, 0);
                                                    }
                                                    else
                                                    {
                                                        // Score units are counted down one per step, each
                                                        // adding 100 to calculatedScore. A score that starts
                                                        // at 0 goes straight to calculationsComplete and
                                                        // writes no records.
                                                        if (player.scoreCalculated >= 1)
                                                        {
                                                            FXclick.Play(0.5f, 0, 0);
                                                            // The records are written on the last unit, before
                                                            // the +100 below it runs, so that unit is added to
                                                            // the score compared here; for 134 points it is
                                                            // 13400, as displayed.
                                                            if (player.scoreCalculated == 1)
                                                            {
                                                                FXaaGun.Play();
                                                                // Each record is only raised and is never lowered by
                                                                // a weaker result, and only a completed mission
                                                                // writes them. The percentage is cast to int when it
                                                                // is stored.
                                                                if (player.levelComplete == true && player.calculatedScore + 100 > saveData.bestScore[player.currentLevel])
                                                                    saveData.bestScore[player.currentLevel] = player.calculatedScore + 100;
                                                                if (player.levelComplete == true && player.calculatedPercentage > saveData.bestSuccess[player.currentLevel])
                                                                    saveData.bestSuccess[player.currentLevel] = (int)player.calculatedPercentage;
                                                                if (player.levelComplete == true && player.currentLevel + 1 > saveData.level)
                                                                    saveData.level = player.currentLevel + 1;
                                                                // A best time is replaced when the new run has more
                                                                // minutes, or the same minutes and more seconds.
                                                                // Against a stored 3m10s, 3m20s replaces it and
                                                                // 2m50s does not.
                                                                if (player.levelComplete == true && player.calculatedMinutes > saveData.bestMinutes[player.currentLevel])
                                                                {
                                                                    saveData.bestMinutes[player.currentLevel] = player.calculatedMinutes;
                                                                    saveData.bestSeconds[player.currentLevel] = player.calculatedSeconds;
                                                                }
                                                                if (player.levelComplete == true && player.calculatedMinutes == saveData.bestMinutes[player.currentLevel])
                                                                {
                                                                    if (player.calculatedSeconds > saveData.bestSeconds[player.currentLevel])
                                                                    {
                                                                        saveData.bestMinutes[player.currentLevel] = player.calculatedMinutes;
                                                                        saveData.bestSeconds[player.currentLevel] = player.calculatedSeconds;
                                                                    }
                                                                }
                                                                // calculationsComplete is set on the last score
                                                                // unit, before that unit's +100 is added below, so
                                                                // both lines still run in this step.
                                                                player.calculationsComplete = true;
                                                            }
                                                            player.scoreCalculated -= 1;
                                                            player.calculatedScore += 100;
                                                        }
                                                        else
                                                        {
                                                            player.calculationsComplete = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                #endregion

                // The results backdrop reuses the menu sky, fade and cliffs, then a fade band and
                // a black curtain at alpha 210. Both run from y 100 and stop 180 px above the
                // bottom.
                spriteBatch.Begin();
                spriteBatch.Draw(TEXmenuSky, new Rectangle(0, 0, screenWidth, screenHeight), Color.White); // menu sky
                spriteBatch.Draw(TEXfade, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                spriteBatch.Draw(TEXmenuCliffs, new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                spriteBatch.Draw(TEXfadeH, new Rectangle(0, 100, screenWidth, screenHeight - 280), Color.White);
                spriteBatch.Draw(TEXcurtain, new Rectangle(0, 100, screenWidth, screenHeight - 280), new Color(0, 0, 0, 210));
                if (player.levelComplete == true)
                    drawStandardCentered("MISSION COMPLETE!", screenWidth, screenHeight, 100, 0, Color.Yellow, FONTgrilledCheese, spriteBatch);
                if (player.levelFailed == true)
                    drawStandardCentered("MISSION FAILED!", screenWidth, screenHeight, 100, 0, Color.Yellow, FONTgrilledCheese, spriteBatch);

                // The eight stat lines are first drawn as a black shadow 2 px down and right. Rows
                // fall at 30% to 65% of the screen height in 5% steps, which is y 216 to 468 on a
                // 720 px screen.
                spriteBatch.DrawString(FONTmenu, "Game-time: " + player.calculatedMinutes + "m:" + player.calculatedSeconds + "s", new Vector2(screenWidth * 0.1f + 2, screenHeight * 0.3f + 2), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(FONTmenu, "Sun Collected: " + player.calculatedSun, new Vector2(screenWidth * 0.1f + 2, screenHeight * 0.35f + 2), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(FONTmenu, "Birds Killed: " + player.calculatedBirds, new Vector2(screenWidth * 0.1f + 2, screenHeight * 0.4f + 2), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(FONTmenu, "Worms Killed: " + player.calculatedWorms, new Vector2(screenWidth * 0.1f + 2, screenHeight * 0.45f + 2), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(FONTmenu, "Starting Ants: " + player.calculatedAnts, new Vector2(screenWidth * 0.1f + 2, screenHeight * 0.5f + 2), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(FONTmenu, "Finishing Ants: " + player.calculatedAntsFinished, new Vector2(screenWidth * 0.1f + 2, screenHeight * 0.55f + 2), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(FONTmenu, "Expected Survival: " + player.calculatedSurvival, new Vector2(screenWidth * 0.1f + 2, screenHeight * 0.6f + 2), new Color(0, 0, 0, 150));
                spriteBatch.DrawString(FONTmenu, "Success Rate: " + player.calculatedPercentage + "%", new Vector2(screenWidth * 0.1f + 2, screenHeight * 0.65f + 2), new Color(0, 0, 0, 150));

                spriteBatch.DrawString(FONTmenu, "Game-time: " + player.calculatedMinutes + "m:" + player.calculatedSeconds + "s", new Vector2(screenWidth * 0.1f, screenHeight * 0.3f), Color.White);
                spriteBatch.DrawString(FONTmenu, "Sun Collected: " + player.calculatedSun, new Vector2(screenWidth * 0.1f, screenHeight * 0.35f), Color.White);
                spriteBatch.DrawString(FONTmenu, "Birds Killed: " + player.calculatedBirds, new Vector2(screenWidth * 0.1f, screenHeight * 0.4f), Color.White);
                spriteBatch.DrawString(FONTmenu, "Worms Killed: " + player.calculatedWorms, new Vector2(screenWidth * 0.1f, screenHeight * 0.45f), Color.White);
                // Starting ants and expected survival are always pale yellow. Finishing ants turn
                // pink while below expected survival, and the success rate turns pink while under
                // 100.
                spriteBatch.DrawString(FONTmenu, "Starting Ants: " + player.calculatedAnts, new Vector2(screenWidth * 0.1f, screenHeight * 0.5f), new Color(255, 255, 150, 255));
                if (player.calculatedAntsFinished < player.calculatedSurvival)
                    spriteBatch.DrawString(FONTmenu, "Finishing Ants: " + player.calculatedAntsFinished, new Vector2(screenWidth * 0.1f, screenHeight * 0.55f), new Color(255, 150, 150, 255));
                else
                    spriteBatch.DrawString(FONTmenu, "Finishing Ants: " + player.calculatedAntsFinished, new Vector2(screenWidth * 0.1f, screenHeight * 0.55f), new Color(255, 255, 150, 255));
                spriteBatch.DrawString(FONTmenu, "Expected Survival: " + player.calculatedSurvival, new Vector2(screenWidth * 0.1f, screenHeight * 0.6f), new Color(255, 255, 150, 255));
                if (player.calculatedPercentage < 100)
                    spriteBatch.DrawString(FONTmenu, "Success Rate: " + player.calculatedPercentage + "%", new Vector2(screenWidth * 0.1f, screenHeight * 0.65f), new Color(255, 150, 150, 255));
                else
                    spriteBatch.DrawString(FONTmenu, "Success Rate: " + player.calculatedPercentage + "%", new Vector2(screenWidth * 0.1f, screenHeight * 0.65f), new Color(255, 255, 150, 255));

                drawStandardCentered("SCORE", screenWidth, screenHeight, 200, 0, Color.Yellow, FONTmenu, spriteBatch);
                // The score text is calculatedScore, which grows by 100 on each tally step, so it
                // visibly counts up while the tally runs.
                drawStandardCentered(player.calculatedScore + "", screenWidth, screenHeight, 240, 0, Color.Yellow, FONTmenu, spriteBatch);

                foreach (MenuItem menuItem in myMenuItemList)
                {
                    // Only items with menuIndex 12 form the end menu. After a failed mission, the
                    // item whose menuItem is 2 is recoloured dark red, and because MenuItem is a
                    // class, the item keeps that colour.
                    if (menuItem.menuIndex == 12)
                    {
                        if (player.levelComplete == true)
                        {
                            spriteBatch.Draw(TEXmenuItem[menuItem.type], new Vector2(menuItem.position.X + 5, menu.menuHeight + menuItem.position.Y + 5), null, new Color(0, 0, 0, 150), menuItem.rotation, menuItem.origin, menuItem.scale, SpriteEffects.None, 0);
                            spriteBatch.Draw(TEXmenuItem[menuItem.type], new Vector2(menuItem.position.X, menu.menuHeight + menuItem.position.Y), null, menuItem.color, menuItem.rotation, menuItem.origin, menuItem.scale, SpriteEffects.None, 0);
                        }
                        if (player.levelComplete == false)
                        {
                            if (menuItem.menuItem == 2)
                                menuItem.color = Color.DarkRed;
                            spriteBatch.Draw(TEXmenuItem[menuItem.type], new Vector2(menuItem.position.X + 5, menu.menuHeight + menuItem.position.Y + 5), null, new Color(0, 0, 0, 150), menuItem.rotation, menuItem.origin, menuItem.scale, SpriteEffects.None, 0);
                            spriteBatch.Draw(TEXmenuItem[menuItem.type], new Vector2(menuItem.position.X, menu.menuHeight + menuItem.position.Y), null, menuItem.color, menuItem.rotation, menuItem.origin, menuItem.scale, SpriteEffects.None, 0);
                        }
                    }
                }

                // The upgrade image for the current level is a square at 70% of the width and 32%
                // of the height: 250 px at 1280 and 400 px at 1920. At any other resolution it is
                // skipped, but the label is still drawn.
                if (gameSettings.resolution == 1280)
                    spriteBatch.Draw(TEXupgrade[player.currentLevel], new Rectangle((int)(screenWidth * 0.7f), (int)(screenHeight * 0.32f), 250, 250), Color.White);
                else
                    if (gameSettings.resolution == 1920)
                        spriteBatch.Draw(TEXupgrade[player.currentLevel], new Rectangle((int)(screenWidth * 0.7f), (int)(screenHeight * 0.32f), 400, 400), Color.White);
                // The label is drawn twice, black 2 px lower and to the right, then white, to give
                // it a shadow.
                spriteBatch.DrawString(FONTuniversalFruitcake, "ANT UPGRADE", new Vector2((int)(screenWidth * 0.7f) + 12, (int)(screenHeight * 0.32f) + 7), Color.Black);
                spriteBatch.DrawString(FONTuniversalFruitcake, "ANT UPGRADE", new Vector2((int)(screenWidth * 0.7f) + 10, (int)(screenHeight * 0.32f) + 5), Color.White);

                spriteBatch.Draw(TEXcursor[1], new Vector2(player.mousePosition.X + 2, player.mousePosition.Y + 2), new Color(0, 0, 0, 150)); // mouse cursor
                spriteBatch.Draw(TEXcursor[1], player.mousePosition, Color.White); // mouse cursor
                spriteBatch.End();
            }

            #endregion

            #region PAUSE MENU
            // The pause overlay depends only on menu.menuOpen, not on gameState, so it draws over
            // whatever the state block drew this frame.
            if (menu.menuOpen == true)
            {
                // Setting menu.size to the screen height also changes the height of the fade band
                // the Opening menus draw from the same field.
                menu.size = screenHeight;
                spriteBatch.Begin();
                spriteBatch.Draw(TEXcurtain, new Rectangle(0, (int)menu.menuHeight - 250, screenWidth, menu.size), new Color(0, 0, 0, 150));
                spriteBatch.Draw(TEXfadeH, new Rectangle(0, (int)menu.menuHeight - 250, screenWidth, menu.size), Color.White);
                // The how-to-play image fills a full-screen-sized rectangle starting 200 px above
                // menuHeight, so it slides with the pause menu.
                spriteBatch.Draw(TEXhowtoplay, new Rectangle(0, (int)menu.menuHeight - 200, screenWidth, screenHeight), Color.White);
                foreach (MenuItem menuItem in myMenuItemList)
                {
                    // Only menu items with menuIndex 10 belong to the pause overlay, each with the
                    // usual 5 px shadow.
                    if (menuItem.menuIndex == 10)
                    {
                        spriteBatch.Draw(TEXmenuItem[menuItem.type], new Vector2(menuItem.position.X + 5, menu.menuHeight + menuItem.position.Y + 5), null, new Color(0, 0, 0, 150), menuItem.rotation, menuItem.origin, menuItem.scale, SpriteEffects.None, 0);
                        spriteBatch.Draw(TEXmenuItem[menuItem.type], new Vector2(menuItem.position.X, menu.menuHeight + menuItem.position.Y), null, menuItem.color, menuItem.rotation, menuItem.origin, menuItem.scale, SpriteEffects.None, 0);
                    }
                }
                if (menu.menuPosition == 1)
                {
                    // The pause cursor is drawn at half scale, once as a black copy at alpha 150
                    // and once in white, at the same position.
                    spriteBatch.Draw(TEXcursor[player.cursorType], new Vector2(player.mousePosition.X, player.mousePosition.Y), null, new Color(0, 0, 0, 150), 0f, new Vector2(50, 50), 0.5f, SpriteEffects.None, 0);
                    spriteBatch.Draw(TEXcursor[player.cursorType], new Vector2(player.mousePosition.X, player.mousePosition.Y), null, Color.White, 0f, new Vector2(50, 50), 0.5f, SpriteEffects.None, 0);
                }
                spriteBatch.End();
            } 
            #endregion
                       
            #region MISSION SELECT LOADING

            // The outro plays video exactly like the intro states, stretched to the full screen.
            if (player.gameState == GameState.Outro)
            {
                bloom.Visible = false;
                bloom.BeginDraw();

                GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin();
                spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0, 0, screenWidth, screenHeight), Color.White);
                spriteBatch.End();
            }
            // The loading text depends on menu.loadingText alone and clears to black first, so it
            // replaces everything drawn earlier in the frame.
            if (menu.loadingText == true) // MISSION SELECT
            {
                bloom.Visible = false;
                bloom.BeginDraw();

                GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin();
                // loadText chooses one of six fixed lines, centred at half the screen height. Any
                // other value leaves a plain black screen.
                if (loadText == 1)
                    drawStandardCentered("Saving the world... Please wait...", screenWidth, screenHeight, screenHeight * 0.5f, 0, Color.White, FONTmenu, spriteBatch);
                if (loadText == 2)
                    drawStandardCentered("Working on a cure for cancer... Please wait...", screenWidth, screenHeight, screenHeight * 0.5f, 0, Color.White, FONTmenu, spriteBatch);
                if (loadText == 3)
                    drawStandardCentered("Locating the real Bin Laden... Please wait...", screenWidth, screenHeight, screenHeight * 0.5f, 0, Color.White, FONTmenu, spriteBatch);
                if (loadText == 4)
                    drawStandardCentered("Deconstructing the human genome... Please wait...", screenWidth, screenHeight, screenHeight * 0.5f, 0, Color.White, FONTmenu, spriteBatch);
                if (loadText == 5)
                    drawStandardCentered("Thinking about stuff... Please wait...", screenWidth, screenHeight, screenHeight * 0.5f, 0, Color.White, FONTmenu, spriteBatch);
                if (loadText == 6)
                    drawStandardCentered("Plotting to take over the world... Please wait...", screenWidth, screenHeight, screenHeight * 0.5f, 0, Color.White, FONTmenu, spriteBatch);
                spriteBatch.End();
            }
            #endregion

            // base.Draw comes last, so the game's drawable components are drawn after all the
            // scene work above.
            base.Draw(gameTime);
        }
    }
}
