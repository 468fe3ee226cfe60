/*
 * Helpers for the game class covering several separate jobs. They draw centred text with a drop
 * shadow, test per-pixel overlap between sprites and erase terrain pixels inside a circle. They
 * also reapply video settings, set distance-based sound volume and pan, decay screen shake and
 * move the sun and moon through the day/night colour fades. The rest runs the weather and its
 * clouds. The methods share state held on the class: player, sun, moon, weather, gameSettings, the
 * randomizer, the terrain texture with its COLterrainData pixel copy, and myCloudList.
 * updateWeather is the only caller of createCloud shown here, and updateClouds moves and removes
 * the clouds that createCloud adds.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;

namespace AdamantAntsXBOX
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Draws text horizontally centred on ScreenWidth, first as a black copy with the text
        /// colour's alpha and then in drawColor on top, so the black copy shows as a drop shadow.
        /// Button 0 places it at customHeight times the screenHeight field. Buttons 1 to 4 ignore
        /// customHeight and use fixed rows at 0.65, 0.7, 0.75 and 0.8 of screenHeight, shifted 25
        /// pixels right with a 3-pixel shadow. Any other button value draws nothing.
        /// </summary>
        public void drawCentered(string text, int ScreenWidth, int ScreenHeight, float customHeight, int button, Color drawColor, SpriteFont spriteFont, SpriteBatch spriteBatch)
        {
            Vector2 stringDimensions = spriteFont.MeasureString(text);
            // The text width is cast to int before halving, so for ScreenWidth 1280 and a
            // 201.6-pixel-wide string the offset is 640 - 201 / 2 = 640 - 100 = 540.
            int stringOffset = (ScreenWidth / 2) - (int)stringDimensions.X / 2;

            if (button == 0)
            {
                    stringOffset = (ScreenWidth / 2) - (int)stringDimensions.X / 2;
                    // The shadow is drawn before the text so that the text covers it; it is offset
                    // 2 pixels right and down.
                    spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 2, (screenHeight * customHeight) + 2), new Color(0, 0, 0, (int)drawColor.A));
                    spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset, (screenHeight * customHeight)), drawColor);
            }
            // Example: with screenHeight 720, button 1 puts the text at y = 468 and button 4 at y
            // = 576.
            if (button == 1)
            {
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25 + 3, (screenHeight * 0.65f) + 3), new Color(0, 0, 0, (int)drawColor.A));
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25, (screenHeight * 0.65f)), drawColor);
            }
            
            if (button == 2)
            {
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25 + 3, (screenHeight * 0.7f) + 3), new Color(0, 0, 0, (int)drawColor.A));
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25, (screenHeight * 0.7f)), drawColor);
            }
            
            if (button == 3)

            {
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25 + 3, (screenHeight * 0.75f) + 3), new Color(0, 0, 0, (int)drawColor.A));
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25, (screenHeight * 0.75f)), drawColor);
            }
            if (button == 4)
            {
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25 + 3, (screenHeight * 0.8f) + 3), new Color(0, 0, 0, (int)drawColor.A));
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25, (screenHeight * 0.8f)), drawColor);
            }

         }
        
        
        /// <summary>
        /// Same layout as drawCentered, except that for button 0 customHeight is an absolute pixel
        /// y coordinate rather than a fraction of the screen height.
        /// </summary>
        public void drawStandardCentered(string text, int ScreenWidth, int ScreenHeight, float customHeight, int button, Color drawColor, SpriteFont spriteFont, SpriteBatch spriteBatch)
        {
            Vector2 stringDimensions = spriteFont.MeasureString(text);
            int stringOffset = (ScreenWidth / 2) - (int)stringDimensions.X / 2;

            if (button == 0)
            {
                stringOffset = (ScreenWidth / 2) - (int)stringDimensions.X / 2;
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 2, customHeight + 2), new Color(0, 0, 0, (int)drawColor.A));
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset, customHeight), drawColor);
            }

            if (button == 1)
            {
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25 + 3, (screenHeight * 0.65f) + 3), new Color(0, 0, 0, (int)drawColor.A));
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25, (screenHeight * 0.65f)), drawColor);
            }

            if (button == 2)
            {
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25 + 3, (screenHeight * 0.7f) + 3), new Color(0, 0, 0, (int)drawColor.A));
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25, (screenHeight * 0.7f)), drawColor);
            }

            if (button == 3)

            {
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25 + 3, (screenHeight * 0.75f) + 3), new Color(0, 0, 0, (int)drawColor.A));
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25, (screenHeight * 0.75f)), drawColor);
            }
            if (button == 4)
            {
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25 + 3, (screenHeight * 0.8f) + 3), new Color(0, 0, 0, (int)drawColor.A));
                spriteBatch.DrawString(spriteFont, text, new Vector2(stringOffset + 25, (screenHeight * 0.8f)), drawColor);
            }

        }
        /// <summary>
        /// Per-pixel test between two sprites whose colour arrays are row-major and exactly as wide
        /// as their rectangles. It returns 1 at the first overlapping pixel where A is fully
        /// transparent and B fully opaque. It returns 2 where A has any alpha and B's alpha is 151
        /// to 254. It returns 0 if neither is found.
        /// </summary>
        public int DetectCollision(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB, Color[] dataB)
        {
            // These four values bound the intersection of the two rectangles; if they do not
            // overlap, top >= bottom or left >= right, the loops never run and the result is 0.
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            // Pixels are scanned row by row from the top-left of the overlap, and the first match
            // of either kind decides the result.
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // World coordinates are turned into each sprite's local index. Example: for A
                    // at Left 10, Top 20, Width 32, the world pixel (12, 21) is dataA[2 + 1 * 32]
                    // = dataA[34]. The values are kept in the colorA and colorB fields.
                    colorA = dataA[(x - rectangleA.Left) + (y - rectangleA.Top) * rectangleA.Width];
                    colorB = dataB[(x - rectangleB.Left) + (y - rectangleB.Top) * rectangleB.Width];

                    // This check runs before the partial-alpha one, so a pixel meeting the first
                    // condition always yields 1.
                    if (colorA.A == 0 && colorB.A == 255)
                    {
                        return 1;
                    }
                    // Because of the A != 0 condition, B pixels with alpha 151 to 254 only count
                    // where A itself is visible.
                    if (colorA.A != 0 && colorB.A > 150 && colorB.A < 255)
                    {
                        return 2;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Like DetectCollision, but only B's pixels are examined; rectangleA serves purely as an
        /// area. It returns 1 for the first fully opaque B pixel in the overlap, 2 for the first
        /// partly transparent one (alpha 1 to 254), and 0 if every overlapping B pixel is fully
        /// transparent.
        /// </summary>
        public int DetectSingleCollision(Rectangle rectangleA, Rectangle rectangleB, Color[] dataB)
        {
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    colorB = dataB[(x - rectangleB.Left) + (y - rectangleB.Top) * rectangleB.Width];

                    // Pixels with alpha 0 match neither test, so fully transparent areas of B
                    // never register.
                    if (colorB.A == 255)
                    {
                        return 1;
                    }
                    if (colorB.A > 0 && colorB.A < 255)
                    {
                        return 2;
                    }

                }
            }
            return 0;
        }

        /// <summary>
        /// Erases fully opaque terrain pixels inside the circle by making them transparent, in both
        /// the CPU-side COLterrainData array and the terrain texture. Partly transparent pixels
        /// inside the circle are left alone.
        /// </summary>
        public void DeformTerrain(Circle circle)
        {
            // The left bound. 
            int leftBound = Math.Max(0, (int)(circle.X - circle.Radius));

            // The right bound. 
            int rightBound = Math.Min(TEXcurrentTerrain.Width, (int)(circle.X + circle.Radius));

            // The top bound. 
            int topBound = Math.Max(0, (int)(circle.Y - circle.Radius));

            // The bottom bound. 
            int bottomBound = Math.Min(TEXcurrentTerrain.Height, (int)(circle.Y + circle.Radius));


            // The box is clamped to the texture, with right and bottom exclusive. Example: a
            // circle at X = 5 with Radius 10 gives leftBound max(0, -5) = 0 and rightBound 15.
            // Only pixels that Contains accepts are changed, which trims the box to the circle.
            for (int x = leftBound; x < rightBound; x++)
            {
                for (int y = topBound; y < bottomBound; y++)
                {
                    if (circle.Contains(new Point(x, y)))
                    {
                        // COLterrainData uses the texture's width as its row stride, so index x +
                        // y * Width addresses pixel (x, y).
                        if (COLterrainData[x + y * TEXcurrentTerrain.Width].A == 255)
                        {
                            COLterrainData[x + y * TEXcurrentTerrain.Width] = Color.Transparent;
                       
                        }
                    }
                }
            }

            // The whole array is uploaded after the loop, once per call rather than once per
            // pixel, keeping the texture in step with the array that the collision checks read.
            TEXcurrentTerrain.SetData(COLterrainData);
        }

        /// <summary>
        /// The counterpart of DeformTerrain: inside the circle it erases only pixels whose alpha is
        /// 11 to 254. Fully opaque pixels and nearly transparent ones (alpha 10 or less) survive.
        /// </summary>
        public void DeformSolidTerrain(Circle circle)
        {
            // The left bound. 
            int leftBound = Math.Max(0, (int)(circle.X - circle.Radius));

            // The right bound. 
            int rightBound = Math.Min(TEXcurrentTerrain.Width, (int)(circle.X + circle.Radius));

            // The top bound. 
            int topBound = Math.Max(0, (int)(circle.Y - circle.Radius));

            // The bottom bound. 
            int bottomBound = Math.Min(TEXcurrentTerrain.Height, (int)(circle.Y + circle.Radius));


            for (int x = leftBound; x < rightBound; x++)
            {
                for (int y = topBound; y < bottomBound; y++)
                {
                    if (circle.Contains(new Point(x, y)))
                    {
                        // Example: a pixel with alpha 200 is cleared, while one with alpha 255 or
                        // 5 is kept.
                        if (COLterrainData[x + y * TEXcurrentTerrain.Width].A < 255 && COLterrainData[x + y * TEXcurrentTerrain.Width].A > 10 )
                        {
                            COLterrainData[x + y * TEXcurrentTerrain.Width] = Color.Transparent;

                        }
                    }
                }
            }

            TEXcurrentTerrain.SetData(COLterrainData);
        }
        

        /// <summary>
        /// Applies gameSettings to the graphics device and dependent objects. It sets the screen
        /// size and related layout, the multisample count and the back buffer, rebuilds the render
        /// target and the bloom component, and repositions the menu items. Only resolutions 1920
        /// and 1280 and multisampling levels 0 to 3 are handled; other values leave those parts
        /// unchanged.
        /// </summary>
        public void updateVideoSettings()
        {
            // Bloom is hidden here and stays hidden on the replacement created below; both are set
            // to Visible = false.
            bloom.Visible = false;
            if (gameSettings.resolution == 1920)
            {
                // The warning is only shown when the Guide is not already on screen.
                // BeginShowMessageBox is asynchronous and the callback is null, so the settings
                // are applied without waiting for the player's answer.
                if (!Guide.IsVisible)
                {
                    var messageBoxTextResolution = new List<string>();
                    messageBoxTextResolution.Add("OK");
                    Guide.BeginShowMessageBox("Resolution Change", "Adamant Ants will run at 1920 x 1080 resolution on a supported TV at the cost of performance, but we HIGHLY recommend reducing anti-aliasing and disabling bloom in order for it to run optimally.", messageBoxTextResolution, 0, MessageBoxIcon.Warning, null, null);
                }

                // At 1920 the parallax offset is 0 and the waterline sits at 0.7. The waterline
                // value is also written to the water-reflection effect so the shader uses the same
                // height as the player object.
                screenWidth = 1920;
                screenHeight = 1080;
                gameSettings.resolution = 1920;
                player.parallaxOffset.Y = 0;
                sun.position.X = screenWidth / 2;
                moon.position.X = screenWidth / 2;
                player.waterLine = 0.7f;
                VFXwaterReflect.Parameters["waterline"].SetValue(player.waterLine);
            }
            if (gameSettings.resolution == 1280)
            {
                screenWidth = 1280;
                screenHeight = 720;
                gameSettings.resolution = 1280;
                player.parallaxOffset.Y = -100;
                sun.position.X = screenWidth / 2;
                moon.position.X = screenWidth / 2;
                player.waterLine = 0.8f;
                VFXwaterReflect.Parameters["waterline"].SetValue(player.waterLine);
            }

            // Levels 1, 2 and 3 map to 2, 4 and 8 samples; level 0 turns multisampling off.
            if (gameSettings.multiSamplingLevel == 0)
            {
                graphics.PreferMultiSampling = false;

                graphics.GraphicsDevice.PresentationParameters.MultiSampleCount = 0;
            }
            else if (gameSettings.multiSamplingLevel == 1)
            {
                graphics.PreferMultiSampling = true;

                graphics.GraphicsDevice.PresentationParameters.MultiSampleCount = 2;
            }
            else if (gameSettings.multiSamplingLevel == 2)
            {
                graphics.PreferMultiSampling = true;

                graphics.GraphicsDevice.PresentationParameters.MultiSampleCount = 4;
            }
            else if (gameSettings.multiSamplingLevel == 3)
            {
                graphics.PreferMultiSampling = true;

                graphics.GraphicsDevice.PresentationParameters.MultiSampleCount = 8;
            }
       
            // The old bloom component is disposed before ApplyChanges resets the device. A new one
            // is built afterwards so that its resources match the new back buffer.
            bloom.Dispose();
            graphics.PreferredBackBufferWidth = screenWidth;
            graphics.PreferredBackBufferHeight = screenHeight;
            graphics.ApplyChanges();

            // The render target is recreated to match the new back-buffer size and formats. The
            // previous target is disposed first.
            renderTarget.Dispose();
            renderTarget = new RenderTarget2D(graphics.GraphicsDevice,
                                              graphics.PreferredBackBufferWidth,
                                              graphics.PreferredBackBufferHeight, false,
                                              graphics.PreferredBackBufferFormat,
                                              graphics.PreferredDepthStencilFormat);






            // The new component is added to Components and then initialized explicitly, using
            // preset 1 and showing the final result buffer.
            bloom = new BloomComponent(this);
            Components.Add(bloom);
            bloom.Settings = BloomSettings.PresetSettings[1];
            bloom.Visible = false;
            bloom.ShowBuffer = BloomComponent.IntermediateBuffer.FinalResult;

            bloom.Initialize();




            // Every menu item is recentred horizontally on the new screen width. Only items in
            // menu 10 get a new vertical position.
            foreach (MenuItem menuItem in myMenuItemList)
            {
                menuItem.position.X = screenWidth / 2;

                // Start, Options and Exit are spaced 50 pixels apart. They start at y = 290 at
                // 720p and at y = 590 at 1080p.
                if (menuItem.menuIndex == 10)
                {
                    if (gameSettings.resolution == 1280)
                    {
                        if (menuItem.menuItem == (int)Menu.menuItem.Start)
                            menuItem.position.Y = 290;
                        if (menuItem.menuItem == (int)Menu.menuItem.Options)
                            menuItem.position.Y = 340;
                        if (menuItem.menuItem == (int)Menu.menuItem.Exit)
                            menuItem.position.Y = 390;

                    }
                    if (gameSettings.resolution == 1920)
                    {
                        if (menuItem.menuItem == (int)Menu.menuItem.Start)
                            menuItem.position.Y = 590;
                        if (menuItem.menuItem == (int)Menu.menuItem.Options)
                            menuItem.position.Y = 640;
                        if (menuItem.menuItem == (int)Menu.menuItem.Exit)
                            menuItem.position.Y = 690;

                    }
                }


            }

        }

        /// <summary>
        /// Plays a one-shot sound whose volume falls off with distance from the listener. Nothing
        /// plays when sound is off or when the distance reaches player.mapWidth.
        /// </summary>
        public void createPositionalSound(SoundEffect soundEffect, Vector2 listeningPosition, Vector2 emitterPosition)
        {
            if (gameSettings.soundOn)
            {
                //spatial sounds
                float distance = Vector2.Distance(new Vector2(listeningPosition.X, listeningPosition.Y), new Vector2(emitterPosition.X, emitterPosition.Y));

                // At or beyond mapWidth the sound is skipped rather than played silently.
                if (distance < player.mapWidth)
                {
                    // The expression works out to (mapWidth - distance) / mapWidth. Example: with
                    // mapWidth 2000 and distance 500, (1500) / 1000 / 2 = 0.75. The volume is 1 at
                    // the listener and approaches 0 near mapWidth.
                    float volume = (player.mapWidth - distance) / (player.mapWidth / 2) / 2;

                    float pan = 0;

                    // The pan is coarse: fully centred only when the x positions are equal,
                    // otherwise half right for emitters to the right and half left for emitters to
                    // the left.
                    if (listeningPosition.X < emitterPosition.X)
                        pan = 0.5f;

                    if (listeningPosition.X > emitterPosition.X)
                        pan = -0.5f;

                   soundEffect.Play(volume, 0, pan);

                }
            }
        }

        /// <summary>
        /// Same distance volume and pan as createPositionalSound, applied to a caller-owned
        /// instance. Play is called first, then Pan and Volume are assigned on the running
        /// instance.
        /// </summary>
        public void createPositionalSoundInstance(SoundEffectInstance soundEffectInstance, Vector2 listeningPosition, Vector2 emitterPosition)
        {
            if (gameSettings.soundOn)
            {
                //spatial sounds
                float distance = Vector2.Distance(new Vector2(listeningPosition.X, listeningPosition.Y), new Vector2(emitterPosition.X, emitterPosition.Y));

                if (distance < player.mapWidth)
                {
                    float volume = (player.mapWidth - distance) / (player.mapWidth / 2) / 2;

                    float pan = 0;

                    if (listeningPosition.X < emitterPosition.X)
                        pan = 0.5f;

                    if (listeningPosition.X > emitterPosition.X)
                        pan = -0.5f;

                    soundEffectInstance.Play();
                    soundEffectInstance.Pan = pan;
                    soundEffectInstance.Volume = volume;


                }
            }
        }

        /// <summary>
        /// The amount is stored ten times larger so that updateScreenShakes can count it down one
        /// unit per call. Example: createShake(3) stores 30, which decays to 0 over 30 calls.
        /// </summary>
        public void createShake(float amount)
        {
            player.screenShakeAmount = amount * 10;
        }

        /// <summary>
        /// Called once per update: it moves the stored shake one unit toward zero and then picks a
        /// random offset within the remaining amount.
        /// </summary>
        public void updateScreenShakes()
        {
            if (player.screenShakeAmount > 0)
                player.screenShakeAmount--;
            if (player.screenShakeAmount < 0)
                player.screenShakeAmount ++;

            // Random.Next excludes its upper bound, so a stored amount of 30 gives offsets from
            // -3.0 to 2.9. At 0 both calls return 0 and the shake stops.
            player.screenShake.X = randomizer.Next((int)-player.screenShakeAmount, (int)player.screenShakeAmount) / 10f;
            player.screenShake.Y = randomizer.Next((int)-player.screenShakeAmount, (int)player.screenShakeAmount) / 10f;
        }

        /// <summary>
        /// Advances the sun and moon and fades the sky, stars and terrain tint one colour step at a
        /// time. The sun moves 0.1 units up per call and wraps from below -500 back to 1000, so a
        /// full cycle takes 1500 / 0.1 = 15000 calls. The moon wraps on the same path
        /// independently.
        /// </summary>
        public void updateDayNightCycle()
        {
            moon.position.Y -= 0.1f;
            sun.position.Y -= 0.1f;

            // Each sun wrap counts as a new day and picks the sky colour that the next day will
            // fade toward.
            if (sun.position.Y < -500)
            {
                sun.position.Y = 1000;
                player.currentDay = player.currentDay + 1;
                // Next(1, 5) returns 1 to 4, so exactly one of the four colours below is always
                // chosen.
                int randomColor = randomizer.Next(1, 5);

                if (randomColor == 1)
                    sun.targetSkyColor = new Color(249, 233, 40, 255); // dawn
                if (randomColor == 2)
                    sun.targetSkyColor = new Color(255, 100, 40, 255); // dawn
                if (randomColor == 3)
                    sun.targetSkyColor = new Color(149, 133, 255, 255); // violet
                if (randomColor == 4)
                    sun.targetSkyColor = new Color(255, 40, 255, 255); // violet
            }
            if (moon.position.Y < -500)
            {
                moon.position.Y = 1000;
            }

            // The moon glow is fixed at 0.8 on every call.
            moon.glowScale = 800f / 1000;
            // Near the top or bottom of its path (y below 200 or above 800) the sun glow shrinks
            // by 0.002 per call while it is positive.
            if (sun.position.Y < 200 || sun.position.Y > 800)
            {
                if (sun.glowScale > 0)
                    sun.glowScale -= 0.002f;

            }

            else
            {
                // In the middle band the glow creeps by 0.001 toward the sun's distance from (500,
                // 0) divided by 75. Example: for the sun at (640, 400), the distance is about
                // 423.8, so the glow aims for about 5.65. Both tests can fire in one call, which
                // keeps the glow within 0.001 of the target.
                if (sun.glowScale < Vector2.Distance(sun.position, new Vector2(500, 0)) / 75)
                
                {
                    sun.glowScale += 0.001f;

                }

                if (sun.glowScale > Vector2.Distance(sun.position, new Vector2(500, 0)) / 75)
                {
                    sun.glowScale -= 0.001f;

                }

            }
            // The timer counts calls; the colour fades below only take a step when it passes
            // skyColorThreshold, so a larger threshold gives slower fades.
            sun.skyColorTimer++;

            //At night, fade the stars in.

            if (sun.position.Y <= 0 || sun.position.Y >= 750)
            {
                // Night is y <= 0 or y >= 750. On each step the stars fade in toward alpha 255 and
                // the sky heads toward pure blue (0, 0, 255).
                sun.currentCycle = "Night";
                if (sun.skyColorTimer > sun.skyColorThreshold)
                {
                    if (sun.starAlpha < 255)
                        sun.starAlpha += 1;

                    sun.skyColorTimer = 0;
                    // Each channel moves by at most 1 per step, so a full fade from 255 to 0 takes
                    // 255 steps of the timer.
                    if (sun.skyColor.R > 0)
                        sun.skyColor.R -= 1;
                    if (sun.skyColor.R < 0)
                        sun.skyColor.R += 1;

                    if (sun.skyColor.G > 0)
                        sun.skyColor.G -= 1;

                    if (sun.skyColor.B > 255)
                        sun.skyColor.B -= 1;
                    if (sun.skyColor.B < 255)
                        sun.skyColor.B += 1;

                    // At night the terrain tint heads toward (0, 0, 180) under clouds and toward
                    // (80, 80, 255) in clear weather.
                    if (weather.isCloudy)
                    {
                        if (sun.terrainColor.R > 0)
                            sun.terrainColor.R -= 1;
                        if (sun.terrainColor.G > 0)
                            sun.terrainColor.G -= 1;


                        if (sun.terrainColor.B < 180)
                            sun.terrainColor.B += 1;
                        if (sun.terrainColor.B > 180)
                            sun.terrainColor.B -= 1;
                    }

                    else
                    {
                        if (sun.terrainColor.R > 80)
                            sun.terrainColor.R -= 1;
                        if (sun.terrainColor.R < 80)
                            sun.terrainColor.R += 1;

                        if (sun.terrainColor.G > 80)
                            sun.terrainColor.G -= 1;
                        if (sun.terrainColor.G < 80)
                            sun.terrainColor.G += 1;


                        if (sun.terrainColor.B < 255)
                            sun.terrainColor.B += 1;
                        if (sun.terrainColor.B > 255)
                            sun.terrainColor.B -= 1;
                    }


                }

            }

            //By day, fade the stars out.
            else if (sun.position.Y > 0 && sun.position.Y < 750)
            {
                // Day is the band 0 < y < 750. The stars fade out and the sky moves one unit per
                // channel toward the targetSkyColor chosen at the last wrap.
                sun.currentCycle = "Day";
                if (sun.skyColorTimer > sun.skyColorThreshold)
                {
                    if (sun.starAlpha > 0)
                        sun.starAlpha -= 1;

                    sun.skyColorTimer = 0;
                    // The paired greater/less tests converge on the target from either side and
                    // stop changing once each channel matches it.
                    if (sun.skyColor.R < sun.targetSkyColor.R)
                        sun.skyColor.R += 1;
                    if (sun.skyColor.R > sun.targetSkyColor.R)
                        sun.skyColor.R -= 1;

                    if (sun.skyColor.G < sun.targetSkyColor.G)
                        sun.skyColor.G += 1;
                    if (sun.skyColor.G > sun.targetSkyColor.G)
                        sun.skyColor.G -= 1;

                    if (sun.skyColor.B < sun.targetSkyColor.B)
                        sun.skyColor.B += 1;
                    if (sun.skyColor.B > sun.targetSkyColor.B)
                        sun.skyColor.B -= 1;

                    // By day the terrain tint heads toward grey 185 under clouds and toward white
                    // in clear weather.
                    if (weather.isCloudy)
                    {
                        if (sun.terrainColor.R < 185)
                            sun.terrainColor.R += 1;
                        if (sun.terrainColor.R > 185)
                            sun.terrainColor.R -= 1;

                        if (sun.terrainColor.G < 185)
                            sun.terrainColor.G += 1;
                        if (sun.terrainColor.G > 185)
                            sun.terrainColor.G -= 1;

                        if (sun.terrainColor.B < 185)
                            sun.terrainColor.B += 1;
                        if (sun.terrainColor.B > 185)
                            sun.terrainColor.B -= 1;
                    }

                    else
                    {
                        if (sun.terrainColor.R < 255)
                            sun.terrainColor.R += 1;
                        if (sun.terrainColor.G < 255)
                            sun.terrainColor.G += 1;
                        if (sun.terrainColor.B < 255)
                            sun.terrainColor.B += 1;
                    }
                }

            }

        }

        /// <summary>
        /// A weather state machine run once per update. Clear weather becomes cloudy at random,
        /// cloudy weather turns to rain after rainInitializationThreshold calls, and rain lasts
        /// rainDuration calls before everything resets to clear. Thunder can start at random during
        /// rain. The rain ambience fades in and out with the rain, and its Stopped state marks when
        /// a new storm may spawn rain drops.
        /// </summary>
        public void updateWeather()
        {
            if (!weather.isCloudy)
            {
                if (!menu.menuOpen)
                {
                    // Next(1, 10000) yields 1 to 9999, so the cloud settings are rerolled on about
                    // 1 call in 9999.
                    int randomCloudCover = randomizer.Next(1, 10000);

                    if (randomCloudCover == 100)
                    {
                        //Random cloud cover and spawn chance.
                        weather.cloudCover = randomizer.Next(0, 8);

                        // Rolls of 6 and 7 become 0, so cloudCover ranges over 0 to 5 with 0 three
                        // times as likely as any other value (3 in 8).
                        if (weather.cloudCover >= 6)
                            weather.cloudCover = 0;

                        weather.cloudChance = randomizer.Next(50, 2000);
                    }

                    // The limit is cloudCover * 2 fair-weather clouds; at cover 0 the limit is 0
                    // and no new clouds spawn.
                    createCloud(weather.isCloudy, weather.cloudCover * 2, weather.cloudChance);

                    // The chance of rain starting is about 1 in (chanceOfRain - 1) per call. The
                    // call matches only when chanceOfRain is greater than 10, because 10 must be a
                    // possible result.
                    int randomRain = randomizer.Next(1, weather.chanceOfRain);

                    if (randomRain == 10)
                    {
                        weather.isCloudy = true;

                        //Random cloud cover and spawn chance.
                        weather.cloudCover = randomizer.Next(4, 6);

                        // These cover and spawn values take effect only once the weather is clear
                        // again; the cloudy branch below always uses 10 clouds and a spawn chance
                        // of 100.
                        weather.cloudChance = randomizer.Next(100, 500);
                    }
                }
            }

            else if (weather.isCloudy)
            {
                // The cloudy build-up only advances while a game is running and the menu is
                // closed.
                if (!menu.menuOpen && menu.gameInProgress)
                {
                    createCloud(true, 10, 100);

                    // Counts calls spent cloudy; rain starts when it passes
                    // rainInitializationThreshold and the counter is reset when the rain ends.
                    weather.rainInitializationTimer = weather.rainInitializationTimer + 1;

                    // Once the counter passes the threshold, this branch runs on every call while
                    // it stays cloudy; rainDuration is drawn on the first, while rainTimer is 0.
                    // The rain drops are spawned only when the ambience is stopped, so they are
                    // created once per storm; fewer are spawned at 1920 than at 1280.
                    if (weather.rainInitializationTimer > weather.rainInitializationThreshold)
                    {
                        weather.isRaining = true;

                        if (FXrainAmbienceInstance.State == SoundState.Stopped)
                        {
                            if (gameSettings.resolution == 1280)
                            {
                                for (int i = 0; i < 400; i++)
                                {
                                    createRain(player.cameraPosition);
                                }
                            }
                            else if (gameSettings.resolution == 1920)
                            {
                                for (int i = 0; i < 250; i++)
                                {
                                    createRain(player.cameraPosition);
                                }
                            }
                            FXrainAmbienceInstance.Play();
                            FXrainAmbienceInstance.Volume = 0;
                        }

                        if (weather.rainTimer == 0)
                            weather.rainDuration = randomizer.Next(3000, 7000);
                    }
                }

            }

            // The rain block runs regardless of the menu state, so the rain timer keeps advancing
            // while the menu is open.
            if (weather.isRaining)
            {
                if (sun.skyColor.A > 150)
                    sun.skyColor.A -= 1;

                // The ambience starts at volume 0 and rises 0.005 per call, reaching about 0.9
                // after roughly 180 calls.
                if (FXrainAmbienceInstance.Volume < 0.9f)
                    FXrainAmbienceInstance.Volume += 0.005f;

                // As with rain, a match needs chanceOfThunderInRain above 10. A new match during a
                // storm draws a new thunderDuration, while thunderTimer keeps counting.
                int randomLightning = randomizer.Next(1, weather.chanceOfThunderInRain);

                if (randomLightning == 10)
                {
                    weather.isThunderstorm = true;
                    weather.thunderDuration = randomizer.Next(2000, 4000);
                }

                // On the first rain call rainTimer is 0, so rainDuration (3000 to 6999) has just
                // been drawn above before this increment.
                weather.rainTimer++;

                // Ending the rain also clears isCloudy, which lets updateClouds fade out and
                // remove the storm clouds, and resets all timers for the next storm.
                if (weather.rainTimer > weather.rainDuration)
                {
                    weather.isRaining = false;
                    weather.isThunderstorm = false;
                    weather.isCloudy = false;
                    weather.rainTimer = 0;
                    weather.rainInitializationTimer = 0;
                    weather.thunderTimer = 0;
                }
            }

            else if (!weather.isRaining)
            {
                // Out of rain the sky alpha recovers by 1 per call to 255.
                if (sun.skyColor.A < 255)
                    sun.skyColor.A += 1;

                // The ambience fades 0.005 per call and is stopped at 0.1. Once stopped, the next
                // storm may spawn its rain drops.
                if (FXrainAmbienceInstance.State == SoundState.Playing)
                {
                    if (FXrainAmbienceInstance.Volume > 0.1f)
                        FXrainAmbienceInstance.Volume -= 0.005f;

                    if (FXrainAmbienceInstance.Volume <= 0.1f)
                        FXrainAmbienceInstance.Stop();
                }
            }

            // While the thunderstorm lasts, createLightning is called on every update until
            // thunderTimer passes thunderDuration.
            if (weather.isThunderstorm)
            {
                createLightning(player.cameraPosition);

                weather.thunderTimer++;

                if (weather.thunderTimer > weather.thunderDuration)
                {
                    weather.isThunderstorm = false;
                    weather.thunderTimer = 0;
                }

            }
        }

        /// <summary>
        /// Adds at most one cloud per call, placed off the right edge and given random motion and
        /// size. Fair-weather clouds are white and partly transparent; storm clouds are dark and
        /// opaque. The new cloud is held in the cloud field before it joins myCloudList.
        /// </summary>
        public void createCloud(bool isStormCloud, int cloudLimit, int spawnCloudChance)
        {
            // The limit counts every cloud in the list, storm and fair-weather alike.
            if (myCloudList.Count < cloudLimit)
            {
                // Spawning happens on a roll of 10 out of 1 to spawnCloudChance - 1. Example: a
                // chance of 100 gives about 1 cloud per 99 calls below the limit.
                int randomCloud = randomizer.Next(1, spawnCloudChance);

                if (randomCloud == 10)
                {
                    cloud = new Cloud();
                    cloud.type = randomizer.Next(1, 5);
                    // The start x depends on resolution; for other resolution values x keeps its
                    // default.
                    if (gameSettings.resolution == 1280)
                        cloud.position.X = player.mapWidth * 1.5f;
                    else if (gameSettings.resolution == 1920)
                        cloud.position.X = player.mapWidth * 2;

                    cloud.position.Y = randomizer.Next(0, 200);
                    // Example ranges: speed 0.5 to 1.99, rotation -0.05 to 0.04 and scale 2.0 to
                    // 3.9, since Next excludes its upper bound.
                    cloud.speed = randomizer.Next(50, 200) / 100f;
                    cloud.rotation = randomizer.Next(-5, 5) / 100f;
                    cloud.scale = randomizer.Next(20, 40) / 10f;
                    // Fair-weather clouds get alpha 150 to 199; storm clouds are grey (50, 50, 50)
                    // and fully opaque.
                    if (!isStormCloud)
                        cloud.color = new Color(255, 255, 255, randomizer.Next(150, 200));

                    else
                        cloud.color = new Color(50, 50, 50, 255);

                    cloud.isStormCloud = isStormCloud;
                    myCloudList.Add(cloud);
                }

            }


        }
        /// <summary>
        /// Moves every cloud left by its speed each call. Fair-weather clouds are recycled when
        /// they leave the screen. Storm clouds are only faded and removed once the weather is no
        /// longer cloudy.
        /// </summary>
        public void updateClouds()
        {
            foreach (Cloud cloud in myCloudList)
            {

                // Clouds are never moved right, so a cloud can only leave on the left side.
                cloud.position.X -= cloud.speed;

                if (!cloud.isStormCloud)
                {
                    // A fair-weather cloud that passes x = -1400 reappears at mapWidth / 1.5 with
                    // new position, speed, scale, rotation and alpha; its type and RGB are kept.
                    if (cloud.position.X < -1400)
                    {
                        cloud.position.X = player.mapWidth / 1.5f;
                        cloud.position.Y = randomizer.Next(0, 200);
                        cloud.speed = randomizer.Next(50, 200) / 100f;
                        cloud.scale = randomizer.Next(20, 40) / 10f;
                        cloud.rotation = randomizer.Next(-5, 5) / 100f;

                        cloud.color.A = (byte)randomizer.Next(150, 200);

                    }
                }

                else if (cloud.isStormCloud)
                {

                    // While it is still cloudy, storm clouds just drift left. Afterwards they
                    // lighten toward white, fade toward alpha 100 and are queued for removal past
                    // x = -1200.
                    if (!weather.isCloudy)
                    {
                        if (cloud.color.R < 255)
                            cloud.color.R += 1;
                        if (cloud.color.G < 255)
                            cloud.color.G += 1;
                        if (cloud.color.B < 255)
                            cloud.color.B += 1;

                        if (cloud.color.A > 100)
                            cloud.color.A -= 1;

                        if (cloud.position.X < -1200)
                        {
                            myCloudDeleteList.Add(cloud);

                        }


                    }

                }
            }
            // Removal is deferred to a second list because removing items from myCloudList inside
            // its own foreach would throw InvalidOperationException. The delete list is cleared so
            // clouds are not removed twice.
            if (myCloudDeleteList.Count > 0)
            {
                foreach (Cloud cloud in myCloudDeleteList)
                {
                    myCloudList.Remove(cloud);
                }

                myCloudDeleteList.Clear();
            }


        }



    }


}
