/*
 * Runs the game's short-lived visual effects, pickups and scripted arrivals: rain, lightning,
 * dust, smoke, explosions, sun pickups, anti-aircraft bullets and their trails, and helicopters.
 * Each effect has a create method that builds one object with randomized values and appends it to
 * a list field, and an update method, meant to run once per frame, that advances every object in
 * that list. Objects that finish are gathered in a matching delete list and removed after the
 * loop, because removing from a List while a foreach walks it throws. The tutorial state machine
 * and flag placement also live here and read and write shared fields on player, weather and
 * gameSettings.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        #region Rain/Lightning

        /// <summary>
        /// Builds one raindrop high above the screen, at Y from -2000 to -301, and at an X up to
        /// one screen width either side of the camera. Because Random.Next excludes its upper
        /// bound, speed is 10–19 / 5 = 2.0–3.8 and scale is 2–9 / 5 = 0.4–1.8. The drop is reused
        /// when it passes resetHeight, which is picked between the water line's share of the screen
        /// height and the full height.
        /// </summary>
        public void createRain(Vector2 position)
        {

            // Assigns the shared rain field, then configures and stores that same object; the list
            // holds the reference.
            rain = new Rain();

            rain.position.Y = randomizer.Next(-2000, -300);
            rain.origin.X = randomizer.Next(5, 15);
            rain.origin.Y = randomizer.Next(5, 15);
            rain.position.X = randomizer.Next((int)player.cameraPosition.X - screenWidth, (int)player.cameraPosition.X + screenWidth);
            rain.speed = randomizer.Next(10, 20) / 5f;
            rain.color.A = (byte)randomizer.Next(100, 150);
            rain.scale = randomizer.Next(2, 10) / 5f;
            // The lower bound is a fraction of screenHeight: with waterLine 0.5 and a height of
            // 720, resetHeight falls in 360–719.
            rain.resetHeight = randomizer.Next((int)(screenHeight * player.waterLine), screenHeight);

            myRainList.Add(rain);

        }

        /// <summary>
        /// Moves every drop down by its speed and one pixel left each frame, and adds acceleration
        /// to the speed. While it rains, a drop that passes resetHeight is sent back to Y
        /// -500..-301 near the camera, so the pool keeps a steady size. When rain stops, those
        /// drops are queued for removal instead, so the shower thins out rather than vanishing at
        /// once.
        /// </summary>
        public void updateRain()
        {

            foreach (Rain rain in myRainList)
            {

                rain.position.Y = rain.position.Y + rain.speed;
                rain.position.X = rain.position.X - 1;

                rain.speed = rain.speed + rain.acceleration;

                if (weather.isRaining == true)
                {
                    if (rain.position.Y > rain.resetHeight)
                    {

                        rain.origin.X = randomizer.Next(5, 15);
                        rain.origin.Y = randomizer.Next(5, 15);

                        // The respawn height is closer to the screen than the -2000 to -300 used
                        // at creation, so recycled drops come back on screen sooner than the first
                        // wave.
                        rain.position.Y = randomizer.Next(-500, -300);
                        rain.position.X = randomizer.Next((int)player.cameraPosition.X - screenWidth, (int)player.cameraPosition.X + screenWidth);
                        rain.speed = randomizer.Next(10, 20) / 5f;

                    }
                }
                else
                {
                    if (rain.position.Y > rain.resetHeight) myRainDeleteList.Add(rain);
                }

            }

            // Removal waits until the loop has finished, because changing myRainList inside its
            // own foreach would throw.
            if (myRainDeleteList.Count > 0)
            {

                foreach (Rain rain in myRainDeleteList)
                {

                    myRainList.Remove(rain);

                }

                myRainDeleteList.Clear();

            }

        }

        /// <summary>
        /// Random.Next(1, 150) yields 1–149, so a strike happens on about 1 call in 149. When it
        /// does, half the strikes (windowSwitch is 1 or 2) also flash the thunder curtain to full
        /// alpha. One of FXlightning entries 1–4 is played, and a bolt is added up to half a screen
        /// width either side of position.
        /// </summary>
        public void createLightning(Vector2 position)
        {

            int chance = randomizer.Next(1, 150);

            if (chance == 10)
            {

                int windowSwitch = randomizer.Next(1, 3);

                if (windowSwitch == 1)
                    weather.thunderCurtainColor.A = 255;
                // Next(1, 5) picks an index from 1 to 4; index 0 is never chosen, so FXlightning
                // needs at least five entries.
                FXlightning[randomizer.Next(1, 5)].Play();

                lightning = new Lightning();

                lightning.origin = new Vector2(150, 20);
                lightning.position.X = position.X - randomizer.Next(-screenWidth / 2, screenWidth / 2);
                lightning.position.Y = randomizer.Next(-100, 500);
                // Rotation is 1.0–9.9 radians, and scale is 10–99 / 50 = 0.2–1.98.
                lightning.rotation = randomizer.Next(10, 100) / 10f;
                lightning.scale = randomizer.Next(10, 100) / 50f;

                myLightningList.Add(lightning);

            }

        }

        /// <summary>
        /// Fades the curtain by 20 alpha per call. From 255 it reaches 15 after 12 calls, and the
        /// &lt;= 20 check then sets it to 0. Each bolt's frame is advanced, and the bolt is removed
        /// once frame passes 11.
        /// </summary>
        public void updateLightning()
        {

            if (weather.thunderCurtainColor.A > 0)
            {

                weather.thunderCurtainColor.A -= 20;
                // Snaps to 0 once alpha is at or below 20, so the curtain settles at 0 instead of
                // stepping below it.
                if (weather.thunderCurtainColor.A <= 20)
                    weather.thunderCurtainColor.A = 0;

            }

            foreach (Lightning lightning in myLightningList)
            {

                lightning.frame++;

                if (lightning.frame > 11) myLightningDeleteList.Add(lightning);

            }

            foreach (Lightning lightning in myLightningDeleteList)
            {

                myLightningList.Remove(lightning);

            }

            myLightningDeleteList.Clear();

        }

        #endregion

        #region Dust/Smoke Trail

        /// <summary>
        /// Spawns one dust puff at an edge of the texture's bounds placed at position, with a
        /// velocity that pushes it outward from that edge. Direction 1 uses the right edge and
        /// moves left, 2 uses the left edge and moves right, 3 uses the bottom and moves up, and 4
        /// uses the bottom with a wider and faster upward burst. Any other direction leaves
        /// position and speed as the Dust object holds them and still adds the puff.
        /// </summary>
        public void createDust(Vector2 position, int direction, Texture2D texture)
        {

            dust = new Dust();

            // Starts at alpha 205; updateDust takes 1 off per frame, so a puff lasts about 205
            // frames.
            dust.color = new Color(255, 255, 205, 205);
            dust.rotation = randomizer.Next(-100, 100) / 5f;
            dust.rotationSpeed = randomizer.Next(-10, 10) / 1000f;

            if (direction == 1)
            {

                dust.position.X = position.X + texture.Width - 20;
                // The Y range is Next(0, texture.Height - 50), so the texture must be more than 50
                // pixels tall; otherwise the lower bound exceeds the upper and Next throws.
                dust.position.Y = position.Y + randomizer.Next(0, texture.Height - 50);
                dust.speed.X = randomizer.Next(-20, -10) / 5f;
                dust.speed.Y = randomizer.Next(-20, 0) / 10f;

            }
            else
            {
                if (direction == 2)
                {

                    dust.position.X = position.X + 20;
                    dust.position.Y = position.Y + randomizer.Next(0, texture.Height - 50);
                    dust.speed.X = randomizer.Next(10, 20) / 5f;
                    dust.speed.Y = randomizer.Next(-20, 0) / 10f;

                }
                else
                {
                    if (direction == 3)
                    {

                        // Needs texture.Width above 30 for the same reason.
                        dust.position.X = position.X + randomizer.Next(0, texture.Width - 30);
                        dust.position.Y = position.Y + texture.Height - 30;
                        dust.speed.X = randomizer.Next(-10, 10) / 5f;
                        dust.speed.Y = randomizer.Next(-20, -10) / 5f;

                    }
                    else
                    {
                        if (direction == 4)
                        {

                            dust.position.X = position.X + randomizer.Next(0, texture.Width);
                            dust.position.Y = position.Y + texture.Height;
                            dust.speed.X = randomizer.Next(-20, 20) / 5f;
                            dust.speed.Y = randomizer.Next(-40, -20) / 5f;
                        }

                    }

                }
            }

            myDustList.Add(dust);

        }

        /// <summary>
        /// Moves each puff by its speed and eases horizontal speed toward 1 by 0.01 per frame.
        /// Vertical speed gains 0.04 per frame until it reaches 5, which acts as gravity, while
        /// scale grows 0.05 and alpha drops 1 per frame. A puff is queued for removal when alpha
        /// hits 0.
        /// </summary>
        public void updateDust()
        {

            foreach (Dust dust in myDustList)
            {

                dust.position.X = dust.position.X + dust.speed.X;
                dust.position.Y = dust.position.Y + dust.speed.Y;

                // The two checks nudge speed.X toward 1 from either side, so drift settles near +1
                // instead of at zero.
                if (dust.speed.X > 1) dust.speed.X = dust.speed.X - 0.01f;
                if (dust.speed.X < 1) dust.speed.X = dust.speed.X + 0.01f;
                if (dust.speed.Y < 5) dust.speed.Y = dust.speed.Y + 0.04f;

                dust.rotation = dust.rotation + dust.rotationSpeed;
                dust.scale = dust.scale + 0.05f;
                dust.color.A -= 1;

                if (dust.color.A <= 0) myDustDeleteList.Add(dust);

            }

            foreach (Dust dust in myDustDeleteList)
            {

                myDustList.Remove(dust);

            }

            myDustDeleteList.Clear();

        }

        /// <summary>
        /// Adds a smoke puff at position with the given RGB and an alpha within 50 of colorRange.
        /// For example, colorRange 150 gives alpha 100–199. Its rotation starts between -1.0 and
        /// 0.9 radians and turns by up to ±0.01 per frame.
        /// </summary>
        public void createSmoke(Vector2 position, Color color, int colorRange)
        {

            smokeTrail = new SmokeTrail();

            smokeTrail.position = position;
            smokeTrail.rotation = randomizer.Next(-10, 10) / 10f;
            smokeTrail.rotationSpeed = randomizer.Next(-10, 10) / 1000f;
            smokeTrail.color = new Color(color.R, color.G, color.B, randomizer.Next(colorRange - 50, colorRange + 50));

            mySmokeTrailList.Add(smokeTrail);

        }

        /// <summary>
        /// Smoke does not move; it only turns, grows 0.005 per frame and loses 1 alpha per frame,
        /// so a puff that starts at alpha 150 lasts 150 frames.
        /// </summary>
        public void updateSmokeTrails()
        {

            foreach (SmokeTrail smokeTrail in mySmokeTrailList)
            {

                smokeTrail.rotation = smokeTrail.rotation + smokeTrail.rotationSpeed;

                smokeTrail.scale = smokeTrail.scale + 0.005f;
                smokeTrail.color.A -= 1;

                if (smokeTrail.color.A <= 0) mySmokeTrailDeleteList.Add(smokeTrail);

            }

            if (mySmokeTrailDeleteList.Count > 0)
            {

                foreach (SmokeTrail smokeTrail in mySmokeTrailDeleteList)
                {

                    mySmokeTrailList.Remove(smokeTrail);

                }

                mySmokeTrailDeleteList.Clear();

            }
        }

        #endregion

        #region Explosions

        /// <summary>
        /// Starts the rumble, a 10-step camera shake and a sound placed relative to the camera,
        /// then adds an explosion sprite. Rumble strength is half of scale, so scale 1.0 gives 0.5
        /// on both motors.
        /// </summary>
        public void createExplosion(Vector2 position, float scale)
        {

            createVibration(10, scale / 2, scale / 2);
            createShake(10);
            createPositionalSound(FXexplosion, player.cameraPosition, position);

            explosion = new Explosion();

            explosion.position = position;
            explosion.scale = scale;
            // The animation starts at frame 10, not 0.
            explosion.frame = 10;
            explosion.rotation = randomizer.Next(-100, 100) / 10f;

            myExplosionList.Add(explosion);

        }

        /// <summary>
        /// Advances an explosion one frame each time frameTimer exceeds frameThreshold. Starting
        /// from frame 10, it takes 75 advances to reach 85, where it is removed. From frame 61 on,
        /// each advance also takes 7 off alpha so the end of the blast fades.
        /// </summary>
        public void updateExplosions()
        {

            foreach (Explosion explosion in myExplosionList)
            {

                explosion.frameTimer++;

                if (explosion.frameTimer > explosion.frameThreshold)
                {

                    explosion.frameTimer = 0;
                    explosion.frame++;

                    if (explosion.frame >= 85) myExplosionDeleteList.Add(explosion);

                    if (explosion.frame > 60) explosion.color.A -= 7;

                }

            }

            foreach (Explosion explosion in myExplosionDeleteList)
            {

                myExplosionList.Remove(explosion);

            }

            myExplosionDeleteList.Clear();

        }
        #endregion

        #region Sun + Tutorial

        /// <summary>
        /// Drops new sun pickups at random, animates the HUD pulse shown after a collection, and
        /// moves, ages and collects every pickup. Spawn odds fall as clouds increase: with 2
        /// clouds, Next(1, 600) hits 10 on about 1 call in 599. No sun spawns while it rains.
        /// </summary>
        public void updateSun(MouseState mouseState, GamePadState padState)
        {

            int chance = randomizer.Next(1, myCloudList.Count * 50 + 500);

            if (chance == 10 && weather.isRaining != true)
            {

                sunCollectible = new SunCollectible();

                // X stays 50 pixels inside each edge of a screen centred on the camera, and Y
                // starts off screen at -200.
                sunCollectible.position.X = randomizer.Next((int)player.cameraPosition.X - screenWidth / 2 + 50, (int)player.cameraPosition.X + screenWidth / 2 - 50);
                sunCollectible.position.Y = -200;

                // targetDropDistance is set here only for resolutions 1280 and 1920; any other
                // resolution leaves the pickup's own value.
                if (gameSettings.resolution == 1280)
                    sunCollectible.targetDropDistance = randomizer.Next(150, screenHeight - 300);
                if (gameSettings.resolution == 1920)
                    sunCollectible.targetDropDistance = randomizer.Next(150, screenHeight - 350);

                sunCollectible.value = 50;

                mySunCollectibleList.Add(sunCollectible);

            }

            // Two-phase pulse driven by newSunDirection. SmoothStep with amount 0.2 moves 10.4% of
            // the remaining gap per frame (0.2² × (3 - 0.4) = 0.104), so scale eases up to 0.99
            // and then back down to 0.51. It then snaps to 0.5 and clears the flag.
            if (player.newSunAdded == true)
            {

                if (player.newSunDirection == 0)
                {

                    player.newSunScale = MathHelper.SmoothStep(player.newSunScale, 1f, 0.2f);
                    if (player.newSunScale >= 0.99f)
                    {

                        player.newSunDirection = 1;

                    }

                }

                if (player.newSunDirection == 1)
                {

                    player.newSunScale = MathHelper.SmoothStep(player.newSunScale, 0.5f, 0.2f);
                    if (player.newSunScale <= 0.51f)
                    {

                        player.newSunAdded = false;
                        player.newSunScale = 0.5f;
                        player.newSunDirection = 0;
                    }

                }

            }

            // Each pickup spins 0.05 radians per frame and falls at dropSpeed until it passes
            // targetDropDistance. Uncollected pickups age, and after durationThreshold frames they
            // lose 10 alpha per frame. A pickup that fades out counts as missed.
            foreach (SunCollectible sunCollectible in mySunCollectibleList)
            {

                sunCollectible.rotation = sunCollectible.rotation + 0.05f;

                if (sunCollectible.position.Y < sunCollectible.targetDropDistance)
                    sunCollectible.position.Y = sunCollectible.position.Y + sunCollectible.dropSpeed;

                if (sunCollectible.isCollected != true)
                {

                    sunCollectible.durationTimer++;
                    if (sunCollectible.durationTimer >= sunCollectible.durationThreshold)
                    {

                        sunCollectible.color.A -= 10;

                        if (sunCollectible.color.A <= 10)
                        {

                            mySunCollectibleDeleteList.Add(sunCollectible);
                            player.missedSun++;
                        }

                    }

                    // Only a new press counts: the button is down now and was up in the stored
                    // last state, so holding the button collects nothing more.
                    if ((mouseState.LeftButton == ButtonState.Pressed && lastMouseState.LeftButton == ButtonState.Released) ||
                    (padState.IsButtonDown(Buttons.A) && lastPadState.IsButtonUp(Buttons.A)))
                    {

                        // A hit needs the cursor within 35 pixels of the pickup centre; one press
                        // can collect every pickup in that radius.
                        if (Vector2.Distance(player.cursorAbsolutePosition, sunCollectible.position) < 35)
                        {

                            FXclick.Play();

                            sunCollectible.isCollected = true;

                        }

                    }

                }

                // This runs in the same frame as the click, so a collected pickup starts flying at
                // once.
                if (sunCollectible.isCollected == true)
                {

                    // The HUD target is fixed relative to the camera: 550 pixels left and 350 up.
                    sunCollectible.targetHUDposition.X = player.cameraPosition.X - 500 - 50;
                    sunCollectible.targetHUDposition.Y = player.cameraPosition.Y - 350;

                    // Amount 0.15 closes about 6.1% of the gap per frame (0.0225 × 2.7). The
                    // target is recomputed each frame, so it follows the camera.
                    sunCollectible.position.X = MathHelper.SmoothStep(sunCollectible.position.X, sunCollectible.targetHUDposition.X, 0.15f);
                    sunCollectible.position.Y = MathHelper.SmoothStep(sunCollectible.position.Y, sunCollectible.targetHUDposition.Y, 0.15f);

                    if (sunCollectible.scale > 0.3f) sunCollectible.scale -= 0.001f;

                    // Within 75 pixels the pickup counts as banked: counters rise by one and by
                    // its value of 50, the HUD pulse starts and the pickup is removed.
                    if (Vector2.Distance(sunCollectible.position, sunCollectible.targetHUDposition) < 75)
                    {

                        player.newSunAdded = true;
                        FXsunCollected.Play();
                        FXcard.Play();

                        player.collectedSun++;
                        player.collectedSunValue += sunCollectible.value;

                        mySunCollectibleDeleteList.Add(sunCollectible);

                    }

                }

            }

            foreach (SunCollectible sunCollectible in mySunCollectibleDeleteList)
            {

                mySunCollectibleList.Remove(sunCollectible);

            }

            mySunCollectibleDeleteList.Clear();

        }

        /// <summary>
        /// Each hint goes through three stages held in tutorialPosition. Stage 0 fades in by 2
        /// alpha per frame, which is 127 frames from 0, and stage 1 waits for tutorialNext. Stage 2
        /// fades out by 1 per frame, waits tutorialThreshold more frames, then moves to the next
        /// tutorialNumber. The second chain sets tutorialNext from the current hint's goal.
        /// </summary>
        public void updateTutorial(GamePadState gamePadState)
        {

            if (player.tutorialPosition == 0)
            {

                if (player.tutorialColor.A < 254) player.tutorialColor.A += 2;

                // Alpha moves 0, 2, 4 … 254, then is set to 255 so stage 1 shows the hint fully
                // opaque.
                if (player.tutorialColor.A >= 254)
                {

                    player.tutorialPosition++;
                    player.tutorialColor.A = 255;

                }

            }
            else
            {
                if (player.tutorialPosition == 1)
                {

                    if (player.tutorialNext == true)
                    {

                        player.tutorialPosition++;
                        player.tutorialNext = false;

                    }

                }
                else
                {
                    if (player.tutorialPosition == 2)
                    {

                        // Fades from 255 down to 1 (254 frames), then holds there while
                        // tutorialTimer counts.
                        if (player.tutorialColor.A > 1) player.tutorialColor.A -= 1;

                        if (player.tutorialColor.A <= 1)
                        {

                            player.tutorialTimer++;
                            if (player.tutorialTimer > player.tutorialThreshold)
                            {

                                player.tutorialTimer = 0;

                                player.tutorialColor.A = 0;
                                player.tutorialNumber++;
                                player.tutorialPosition = 0;
                                // The last goal keeps setting tutorialNext through the fade-out,
                                // so it is cleared here, or the next hint would pass unmet.
                                player.tutorialNext = false;

                            }

                        }

                    }

                }

            }

            // The goals are 3 suns collected for hint 1, the X button for hint 2 and either
            // trigger for hint 3. Reaching hint 4 turns the tutorial off.
            if (player.tutorialNumber == 1)
            {

                if (player.collectedSun >= 3)
                {

                    player.tutorialNext = true;

                }

            }
            else
            {
                if (player.tutorialNumber == 2)
                {

                    if (gamePadState.IsButtonDown(Buttons.X))
                    {

                        // Resetting tutorialTimer while the goal input is held keeps the post-fade
                        // wait from starting until the input is let go.
                        player.tutorialTimer = 0;
                        player.tutorialNext = true;

                    }

                }
                else
                {
                    if (player.tutorialNumber == 3)
                    {

                        if (gamePadState.IsButtonDown(Buttons.LeftTrigger) || gamePadState.IsButtonDown(Buttons.RightTrigger))
                        {

                            player.tutorialTimer = 0;
                            player.tutorialNext = true;

                        }

                    }
                    else
                    {
                        if (player.tutorialNumber == 4)
                        {

                            // Turning tutorialEnabled off here leaves tutorialNumber at 4; this
                            // method does not move the hint past 4.
                            player.tutorialEnabled = false;
                            player.tutorialTimer = 0;
                            player.tutorialNext = false;

                        }
                        else
                        {
                            // Hint numbers 5 to 9 return at once and hint 10 does nothing, so
                            // these numbers have no goal.
                            if (player.tutorialNumber == 5)
                            {


                                return;

                            }else
                            {
                                if (player.tutorialNumber == 6)
                                {


                                    return;

                                }else
                                {
                                    if (player.tutorialNumber == 7)
                                    {


                                        return;

                                    }else
                                    {
                                        if (player.tutorialNumber == 8)
                                        {


                                            return;

                                        }else
                                        {
                                            if (player.tutorialNumber == 9)
                                            {


                                                return;

                                            }else
                                            {
                                                if (player.tutorialNumber == 10)
                                                {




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

        #region Anti Aircraft Bullets

        /// <summary>
        /// Plays the gun sound relative to the camera and fires one bullet with random spread. With
        /// aaAntAccuracy 10, the angle changes by -10 to 9 hundredths of a radian, so a larger
        /// value gives a wider spread.
        /// </summary>
        public void createBullet(Vector2 position, float rotation)
        {

            createPositionalSound(FXaaGun, player.cameraPosition, position);

            aaBullet = new AABullet();

            aaBullet.position = position;
            // Next throws if aaAntAccuracy is negative, because the lower bound would exceed the
            // upper.
            aaBullet.rotation = rotation + randomizer.Next(-player.aaAntAccuracy, player.aaAntAccuracy) / 100f;

            myAABulletList.Add(aaBullet);

        }

        /// <summary>
        /// Moves each bullet along its angle by speed per frame and counts frames in distance.
        /// After range frames it loses 5 alpha per frame until removed. Every bird within 30 pixels
        /// takes 5 damage and sheds feathers, and the bullet is queued for removal.
        /// </summary>
        public void updateBullets()
        {

            foreach (AABullet aaBullet in myAABulletList)
            {

                // Trails begin only after the first 4 frames, so they don't pile up at the muzzle.
                // A trail copy is left every afterEffectUpdateRate + 1 frames.
                if (gameSettings.afterEffectsEnabled && aaBullet.distance > 4)
                {

                    aaBullet.afterEffectTimer++;
                    if (aaBullet.afterEffectTimer > gameSettings.afterEffectUpdateRate)
                    {

                        aaBullet.afterEffectTimer = 0;
                        createAfterEffect(aaBullet.position, aaBullet.origin, aaBullet.rotation, aaBullet.scale, aaBullet.color);

                    }



                }

                aaBullet.position.X = aaBullet.position.X + ((float)Math.Cos(aaBullet.rotation) * aaBullet.speed);
                aaBullet.position.Y = aaBullet.position.Y + ((float)Math.Sin(aaBullet.rotation) * aaBullet.speed);

                aaBullet.distance++;
                if (aaBullet.distance > aaBullet.range)
                {

                    aaBullet.color.A -= 5;
                    if (aaBullet.color.A <= 0) myAABulletDeleteList.Add(aaBullet);

                }

                foreach (Bird bird in myBirdList)
                {

                    // The loop does not stop at the first hit, so one bullet can damage several
                    // birds in the same frame.
                    if (Vector2.Distance(aaBullet.position, bird.position) < 30)
                    {

                        bird.health -= 5;

                        createFeathers(bird.position, bird.type, 1);

                        myAABulletDeleteList.Add(aaBullet);

                    }

                }

            }

            if (myAABulletDeleteList.Count > 0)
            {

                foreach (AABullet aaBullet in myAABulletDeleteList)
                {

                    myAABulletList.Remove(aaBullet);

                }

                myAABulletDeleteList.Clear();

            }

        }
        #endregion

        #region After Effects

        /// <summary>
        /// Stores a snapshot of a sprite's pose and colour at alpha 50, which gives the faint trail
        /// left behind bullets.
        /// </summary>
        public void createAfterEffect(Vector2 position, Vector2 origin, float rotation, float scale, Color color)
        {

            AfterEffect afterEffect = new AfterEffect();

            afterEffect.position = position;
            afterEffect.origin = origin;
            afterEffect.rotation = rotation;
            afterEffect.scale = scale;
            afterEffect.color = color;
            afterEffect.color.A = 50;

            myAfterEffectList.Add(afterEffect);

        }

        /// <summary>
        /// Copies lose 2 alpha per frame and go at 2 or below: 50, 48 … 2, which is 24 frames. When
        /// after-effects are disabled this does nothing, so existing copies stay in the list
        /// unchanged.
        /// </summary>
        public void updateAfterEffects()
        {

            if (gameSettings.afterEffectsEnabled)
            {

                foreach (AfterEffect afterEffect in myAfterEffectList)
                {

                    afterEffect.color.A -= 2;

                    if (afterEffect.color.A <= 2) myAfterEffectDeleteList.Add(afterEffect);

                }

                foreach (AfterEffect afterEffect in myAfterEffectDeleteList)
                {

                    myAfterEffectList.Remove(afterEffect);

                }

                myAfterEffectDeleteList.Clear();

            }
        }

        #endregion

        #region Helicopter

        /// <summary>
        /// Builds a helicopter that flies from startPosition to dropPosition, unloads payLoad units
        /// and leaves for endPosition. belongsToAnts picks whether it drops ants or worms. Each
        /// helicopter owns its own rotor sound instance, starting silent so updateHelicopter can
        /// fade it in.
        /// </summary>
        public void createHelicopter(Vector2 startPosition, Vector2 dropPosition, Vector2 endPosition, bool belongsToAnts, int payLoad)
        {

            helicopter = new Helicopter();

            helicopter.payLoad = payLoad;
            helicopter.position = startPosition;
            helicopter.startPosition = startPosition;
            helicopter.dropOffPosition = dropPosition;
            helicopter.exitPosition = endPosition;
            helicopter.belongsToAnts = belongsToAnts;

            helicopter.FXheliInstance = FXhuey.CreateInstance();
            helicopter.FXheliInstance.Volume = 0;

            myHelicopterList.Add(helicopter);

        }

        /// <summary>
        /// Runs each active helicopter through its phases in order: approach, opening the doors
        /// through frames up to 3, hovering while it unloads, then closing the doors and flying
        /// out. The rotor frame swaps between 1 and 2 every bladeThreshold frames, and the rear
        /// rotor turns 0.5 radians per frame. A helicopter that is no longer active has its sound
        /// stopped and released, then is removed.
        /// </summary>
        public void updateHelicopter()
        {

            foreach (Helicopter helicopter in myHelicopterList)
            {

                if (helicopter.active == true)
                {

                    if (helicopter.FXheliInstance.State == SoundState.Stopped) helicopter.FXheliInstance.Play();

                    helicopter.bladeTimer++;
                    if (helicopter.bladeTimer > helicopter.bladeThreshold)
                    {

                        helicopter.bladeTimer = 0;

                        if (helicopter.bladeDirection == 1) helicopter.bladeDirection = 2; else helicopter.bladeDirection = 1;

                    }

                    helicopter.rearBladeRotation = helicopter.rearBladeRotation + 0.5f;

                    if (helicopter.dropOffReached != true)
                    {

                        // Volume climbs 0.005 per frame up to 0.3, so the rotor fades in over
                        // about 60 frames.
                        if (helicopter.FXheliInstance.Volume < 0.3f)
                            helicopter.FXheliInstance.Volume += 0.005f;

                        // Amount 0.05 covers only about 0.7% of the remaining gap per frame
                        // (0.0025 × 2.9), which gives a long, slowing approach. Arrival is
                        // declared within 20 pixels because the easing never quite reaches the
                        // point.
                        helicopter.position.X = MathHelper.SmoothStep(helicopter.position.X, helicopter.dropOffPosition.X, 0.05f);
                        helicopter.position.Y = MathHelper.SmoothStep(helicopter.position.Y, helicopter.dropOffPosition.Y, 0.05f);

                        if (Vector2.Distance(helicopter.position, helicopter.dropOffPosition) < 20)
                        {

                            helicopter.dropOffReached = true;
                            createPositionalSound(FXhueyDoorSlide, player.cameraPosition, helicopter.position);

                        }

                    }

                    if (helicopter.dropOffReached && helicopter.doorsOpen != true)
                    {

                        helicopter.frameTimer++;
                        if (helicopter.frameTimer > helicopter.frameThreshold)
                        {

                            helicopter.frameTimer = 0;
                            helicopter.frame++;

                            // The doors count as open when the animation reaches frame 3, and the
                            // door sound plays once at that moment.
                            if (helicopter.frame == 3)
                            {

                                createPositionalSound(FXhueyDoorClose, player.cameraPosition, helicopter.position);
                                helicopter.doorsOpen = true;

                            }
                        }

                    }

                    if (helicopter.doorsOpen && helicopter.lastAntDropped != true)
                    {

                        helicopter.hoverTimer++;
                        if (helicopter.hoverTimer > helicopter.hoverThreshold)
                        {

                            helicopter.hoverTimer = 0;

                            // A new hover target up to 50 pixels away is chosen every
                            // hoverThreshold frames. Amount 0.02 moves about 0.12% of the gap per
                            // frame, so the drift stays gentle.
                            helicopter.hoverOffsetTarget.X = randomizer.Next(-50, 50);
                            helicopter.hoverOffsetTarget.Y = randomizer.Next(-50, 50);

                        }

                        helicopter.hoverOffset.X = MathHelper.SmoothStep(helicopter.hoverOffset.X, helicopter.hoverOffsetTarget.X, 0.02f);
                        helicopter.hoverOffset.Y = MathHelper.SmoothStep(helicopter.hoverOffset.Y, helicopter.hoverOffsetTarget.Y, 0.02f);

                        if (helicopter.belongsToAnts == true)
                        {

                            // createAnts runs every frame while the doors are open. The drop ends
                            // when the player's spawned count equals payLoad exactly, and the flag
                            // is set on both the helicopter and the player.
                            createAnts(helicopter.position);

                            if (player.antsSpawned == helicopter.payLoad)
                            {

                                createPositionalSound(FXhueyDoorSlide, player.cameraPosition, helicopter.position);
                                helicopter.lastAntDropped = true;
                                player.lastAntDropped = true;

                            }

                        }
                        else
                        {
                            if (helicopter.belongsToAnts == false)
                            {

                                // Worm drops are paced by player.wormSpawnTimer, one worm every
                                // wormSpawnSpeed + 1 frames. The helicopter leaves once
                                // payLoadDelivered reaches payLoad.
                                if (helicopter.payLoadDelivered < helicopter.payLoad)
                                {

                                    player.wormSpawnTimer++;
                                    if (player.wormSpawnTimer > player.wormSpawnSpeed)
                                    {

                                        player.wormSpawnTimer = 0;

                                        createWorm(helicopter.position);
                                        helicopter.payLoadDelivered++;

                                    }
                                }
                                else helicopter.lastAntDropped = true;
                            }
                        }
                    }

                    if (helicopter.lastAntDropped == true)
                    {

                        // The rotor fades out by 0.005 per frame only once the helicopter is above
                        // Y -200, and never below 0.05.
                        if (helicopter.position.Y < -200)
                        {

                            if (helicopter.FXheliInstance.Volume > 0.05f)
                                helicopter.FXheliInstance.Volume -= 0.005f;

                        }

                        helicopter.frameTimer++;
                        if (helicopter.frameTimer > helicopter.frameThreshold)
                        {

                            helicopter.frameTimer = 0;

                            // The door frames run backwards to 1, and the close sound plays once,
                            // guarded by dropComplete.
                            if (helicopter.frame > 1)
                            {

                                helicopter.frame--;

                            }
                            else
                            {
                                if (helicopter.dropComplete != true)
                                {

                                    createPositionalSound(FXhueyDoorClose, player.cameraPosition, helicopter.position);
                                    helicopter.dropComplete = true;

                                }

                            }

                        }

                        // Amount 0.04 moves about 0.47% of the gap per frame (0.0016 × 2.92).
                        // Within 20 pixels of the exit the helicopter turns inactive and is
                        // cleaned up on the next pass.
                        helicopter.position.X = MathHelper.SmoothStep(helicopter.position.X, helicopter.exitPosition.X, 0.04f);
                        helicopter.position.Y = MathHelper.SmoothStep(helicopter.position.Y, helicopter.exitPosition.Y, 0.04f);

                        if (Vector2.Distance(helicopter.position, helicopter.exitPosition) < 20)
                        {

                            helicopter.active = false;

                        }

                    }

                }
                else
                {
                    // An inactive helicopter's sound is stopped if it is still playing and then
                    // released, and the helicopter is removed.
                    if (helicopter.FXheliInstance.State == SoundState.Playing)
                    {

                        helicopter.FXheliInstance.Stop();
                        helicopter.active = false;

                    }

                    // The instance is disposed in the same pass that queues the helicopter for
                    // removal, so no later pass reaches it again.
                    helicopter.FXheliInstance.Dispose();
                    myHelicopterDeleteList.Add(helicopter);

                }

            }

            foreach (Helicopter helicopter in myHelicopterDeleteList)
            {

                myHelicopterList.Remove(helicopter);

            }

            myHelicopterDeleteList.Clear();

        }
        #endregion

        #region Flag

        /// <summary>
        /// Places a flag at position and marks it with the FLAG_AVAILABLE value of
        /// GameConstants.FLAG_PROPERTIES, stored as an int.
        /// </summary>
        public void createFlag(Vector2 position)
        {

            flag = new Flag();

            flag.position = position;
            flag.type = (int)GameConstants.FLAG_PROPERTIES.FLAG_AVAILABLE;

            myFlagList.Add(flag);

        }

        #endregion
    }
}
