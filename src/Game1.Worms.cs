/*
 * Runs the worm enemies and the objects they spawn. Worms parachute in, land, walk, aim at ants
 * and spray flame; the file also handles the probe targets, flame and musket bullets, and birds.
 * Each update, updateWorms moves every worm through an action code (4 parachute, 0 walking, 2
 * shooting, 3 dying) using terrain probes from DetectSingleCollision, and a walking worm launches
 * Target probes along its aim. updateTarget flies those probes and, when one passes near an ant,
 * switches the owning worm, matched by index, into shooting. Every update method queues removals
 * in a delete list and removes them after its foreach, because a list cannot change while it is
 * enumerated.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace AdamantAntsXBOX
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        //Creates a worm
        public void createWorm(Vector2 position)
        {
            // New worms start in action 4 (parachute) at scale 0.2, which updateWorms grows to 0.4
            // before landing. The index is random in 1..99999 because Next excludes its upper
            // bound. It is the only link between a worm and the targets it launches, so two worms
            // drawing the same index would both react to each other's targets.
            worm = new Worm();        
            // Each worm owns its own flame sound instance, so one worm's flame can play or stop
            // without cutting off another's. With IsLooped false the sound ends on its own, and
            // updateWorms plays it again whenever it has stopped.
            worm.FXfireInstance = FXfire.CreateInstance();
            worm.FXfireInstance.IsLooped = false;
            worm.index = randomizer.Next(1, 100000);
            worm.action = 4;
            worm.scale = 0.2f;
            worm.frameTimer = 0;
            worm.frame = 1;
            worm.origin = new Vector2(170f, 100f);
            worm.position = position;            
            myWormList.Add(worm);
        }

        //Updates the worm positions and poses
        public void updateWorms()
        {
            // Worms to remove are only queued in myWormDeleteList inside this loop; they are
            // removed after the loop ends.
            foreach (Worm worm in myWormList)
            {
                //If worm is alive
                if (worm.isDead == false)
                {
                    //However they died, kill them!
                    if (worm.health <= 0)
                    {
                        // Next(1, 6) picks a pain clip from indices 1 to 5. Setting action 3 hands
                        // the worm to the dying block at the end of this same loop pass, and
                        // resetting deathFrameTimer restarts its animation clock.
                        createPositionalSound(SPEECHpain[randomizer.Next(1, 6)], player.cameraPosition, worm.position);
                        worm.scale = 0.38f;
                        worm.action = 3;
                        worm.isDead = true;
                        worm.deathFrameTimer = 0;

                    }
                    //Falling into the water kills them
                    if (worm.position.Y > screenHeight * player.waterLine - 50)
                    {
                        // Next(1, 3) picks splash clip 1 or 2. The cutoff is 50 pixels above
                        // screenHeight times waterLine, and a worm crossing it is queued for
                        // removal without playing the death animation.
                        createPositionalSound(FXwaterSplash[randomizer.Next(1, 3)], player.cameraPosition, worm.position);
                        myWormDeleteList.Add(worm);
                    }
                }


                //If there is nothing beneath the worm
                if (DetectSingleCollision(new Rectangle((int)worm.position.X - worm.width / 2 + 5, (int)worm.position.Y - 30, worm.width - 10, 15), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0)
                {
                    //If there is no ground, fall time!
                    worm.fallTimer += 1;
                    // The ground probe is a strip 15 pixels tall, starting 30 pixels above
                    // position and inset 5 pixels on each side; a zero result means no terrain
                    // there. Falling starts only after more than fallThreshold consecutive empty
                    // frames, so short gaps do not start a fall.
                    if (worm.fallTimer > worm.fallThreshold)
                        worm.isFalling = true;

                }
                //Otherwise..
                else
                {
                    // Any terrain contact resets the fall count. Setting hasLanded enables the
                    // edge check further down.
                    worm.fallTimer = 0;
                    if (worm.isFalling == true)
                    {
                        worm.hasLanded = true;
                    //If we've fallen high enough to take fall damage
                    if (worm.fallSpeed > worm.fallToDeathSpeed)
                    {
                        // A landing faster than fallToDeathSpeed only sets health to 0 here, along
                        // with the sound and five dust puffs. The switch to action 3 happens at
                        // the health check at the top of the next update.
                        createPositionalSound(SPEECHpain[randomizer.Next(1, 6)], player.cameraPosition, worm.position);
                        for (int i = 0; i < 5; i += 1)
                        {
                            createDust(worm.position, 3, TEXcollisionAnt);
                        }
                        createPositionalSound(FXimpact, player.cameraPosition, worm.position);
                        worm.health = 0;
                    }
                        worm.isFalling = false;
                    }
                }

                //If falling
                if (worm.isFalling == true)
                {
                    //Gradually stop moving forward - momentum reduction
                    if (worm.speed > 0)
                        worm.speed -= 0.05f;

                    // Horizontal speed moves 0.05 toward zero on each falling frame, so a worm
                    // walking at 0.4 loses its forward drift in about 8 frames.
                    if (worm.speed < 0)
                        worm.speed += 0.05f;

                    //Then add the fallspeed
                    
                    worm.position.Y += worm.fallSpeed;

                    //If it's not at the maximum speed, gradually increase it
                    if (worm.fallSpeed < worm.maximumFallSpeed)
                        worm.fallSpeed += worm.gravity;

                    // Direction 1 moves right (+X) and 2 moves left (-X); any other value leaves X
                    // unchanged. Fall speed is compared with maximumFallSpeed before gravity is
                    // added, so it can end up one gravity step above the maximum.
                    if (worm.direction == 1)
                    {
                        worm.position.X += worm.speed;
                    }
                    if (worm.direction == 2)
                    {
                        worm.position.X -= worm.speed;
                    }
                }
                //Grounded
                else
                {
                    //Stop moving if dead
                    if (worm.action != 3)
                    {
                        //Gravity reset to 0
                        worm.fallSpeed = 0;
                        //Automatically stand up
                        worm.position.Y -= 0.6f;

                        // The grounded branch skips dying worms (action 3). Lifting Y by 0.6 each
                        // frame raises a worm sunk into terrain until the probe clears. Once the
                        // fall timer then passes fallThreshold, gravity pulls the worm back down.
                        if (worm.direction == 1)
                        {
                            worm.position.X += worm.speed;
                        }
                        if (worm.direction == 2)
                        {
                            worm.position.X -= worm.speed;
                        }
                    }
                }               

                //If the front pixel collides, reverse direction
                if (DetectSingleCollision(new Rectangle((int)worm.position.X - worm.width / 2, (int)worm.position.Y - 70, worm.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
                {      
                    //Go left
                    if (worm.direction == 1)
                    {
                        // The front probe is a full-width strip 20 pixels tall, starting 70 pixels
                        // above position. On a hit the worm turns around and is shifted 10 pixels
                        // in its new direction, away from the contact it just made.
                        worm.direction = 2;
                        worm.position.X -= 10;
                    }
                    //Go right
                    else if (worm.direction == 2)
                    {
                        worm.direction = 1;
                        worm.position.X += 10;
                    }    
                }
                //Otherwise, if moving slowly
                else if (worm.fallSpeed < 4)
                {
                    //If we have landed and are hitting terrain on an edge...
                    if (worm.hasLanded == true)
                    {
                        //Move right
                        if (worm.direction == 1)
                        {
                            // When fallSpeed is below 4 and the worm has landed, it checks a box
                            // 100 wide and 25 tall starting 5 pixels below its position, on the
                            // side it is heading toward: X to X+100 going right, X-100 to X going
                            // left. Terrain in that box turns the worm around with the same
                            // 10-pixel shift.
                            if (DetectSingleCollision(new Rectangle((int)worm.position.X, (int)worm.position.Y + 5, 100, 25), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
                            {
                                worm.direction = 2;
                                worm.position.X -= 10;
                            }
                        }
                        //Move Left
                        else if (worm.direction == 2)
                        {
                            if (DetectSingleCollision(new Rectangle((int)worm.position.X - 100, (int)worm.position.Y + 5, 100, 25), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
                            {
                                worm.direction = 1;
                                worm.position.X += 10;
                            }
                        }
                    }
                }

                //Animation and movement
                //Walking around
                if (worm.action == 0 && worm.isDead == false && worm.health > 0)
                {
                    //Look for ants only when not falling fast
                    if (worm.fallSpeed < 2)
                    {
                        // Aiming runs only for a living walking worm with fallSpeed below 2. While
                        // no ant is locked (antShootIndex 0), each ant within 800 pixels turns
                        // shootRotation 20% of the way toward it. WrapAngle keeps the step on the
                        // short side, so a 1.0-radian gap closes by 0.2 this frame. With several
                        // ants in range the aim is nudged toward each in turn, and any ant out of
                        // range resets antShootIndex to 0.
                        foreach (Ant ant in myAntList)
                        {
                            //If an ant is in range, aim at it
                            if (Vector2.Distance(ant.position, worm.position) < 800 && worm.action != 2 && worm.antShootIndex == 0)
                            {
                                //Point the gun at the ant
                                Vector2 diff = ant.position - worm.position;
                                //Angle towards the ant
                                float targetAngle = (float)Math.Atan2(diff.Y, diff.X);
                                //Smooth the rotation towards the target angle
                                float smoothed = MathHelper.WrapAngle(targetAngle - worm.shootRotation) *0.2f;
                                worm.shootRotation += smoothed;

                                worm.targetUpdateTimer++;
                                if (worm.targetUpdateTimer > worm.targetUpdateSpeed)
                                {
                                    worm.targetUpdateTimer = 0;
                                    // The timer advances once per in-range ant per frame. Each
                                    // time it passes targetUpdateSpeed, a probe is launched along
                                    // the current aim, carrying the worm's index so updateTarget
                                    // can find this worm again.
                                    createTarget(worm.position, worm.shootRotation, worm.index);
                                }
                            }
                            else
                            {
                                worm.antShootIndex = 0;
                            }
                        }
                    }

                    // Walking resets speed to a fixed 0.4 on every frame, replacing whatever value
                    // falling or shooting left behind, and sets the walking sprite origin.
                    worm.origin = new Vector2(57, 95);
                    worm.speed = 0.4f;
                    //Walk right
                    if (worm.direction == 1)
                    {
                        worm.position.X += worm.speed;
                    }
                    //Walk left
                    if (worm.direction == 2)
                    {
                        worm.position.X -= worm.speed;
                    }
                    // The walk cycle steps through frames 1, 2, 3 and back to 1, advancing once
                    // frameTimer passes frameThreshold.
                    worm.frameTimer += 1;
                    if (worm.frameTimer > worm.frameThreshold)
                    {
                        worm.frameTimer = 0;
                        worm.frame += 1;
                        if (worm.frame > 3)
                            worm.frame = 1;
                    }
                }

                //Shooting bullet (getting the direction)
                else if (worm.action == 2)
                {                   
                    //No health left - die
                    if (worm.health <= 0)
                    {
                        worm.action = 3;
                        worm.isDead = false;
                    }

                    //Play the flame sound
                    if (worm.FXfireInstance.State == SoundState.Stopped)
                    {
                        // The flame sound is played again whenever it has stopped, so it repeats
                        // for as long as the worm stays in action 2.
                        worm.FXfireInstance.Play();
                    }
                    
                    if (worm.direction == 1)
                    {
                        // Both facings use the same body origin; only the gun origin's Y differs
                        // (93 facing right, 145 facing left).
                        worm.origin = new Vector2(100, 200);
                        worm.gunOrigin = new Vector2(213, 93);
                    }
                    if (worm.direction == 2)
                    {
                        worm.origin = new Vector2(100, 200);
                        worm.gunOrigin = new Vector2(213, 145);
                    }

                    // A shooting worm stands still. While not reloading it emits one flame
                    // particle (type 2) on every update. After more than reloadThreshold particles
                    // it returns to walking, but only if its health is above zero.
                    worm.speed = 0;
                    if (worm.reloading == false)
                    {
                        // Adding π turns the aim half a circle. This matches the shooting aim
                        // below, which is measured from the ant toward the worm and is therefore
                        // the reverse of the true direction.
                        createWormBullet(worm.position, worm.shootRotation + MathHelper.Pi, 2);
                        worm.reloadTimer += 1;
                        if (worm.reloadTimer > worm.reloadThreshold)
                        {
                            worm.reloadTimer = 0;
                            if (worm.health > 0)
                                worm.action = 0;
                        }
                    }                               
                    
                    // Only the ant whose index matches antShootIndex steers the worm. Within 300
                    // pixels the worm faces it, turning right if the ant has the larger X, and
                    // smooths its aim by 20% per frame. Beyond 300 pixels the lock is cleared, but
                    // the worm stays in action 2 until the reload count ends the burst.
                    foreach (Ant ant in myAntList)
                    {
                        //If this is the ant being shot at...
                        if (worm.antShootIndex == ant.index)
                        {
                            if (Vector2.Distance(worm.position, ant.position) < 300)
                            {
                                if (worm.position.X < ant.position.X)
                                    worm.direction = 1;
                                else
                                    worm.direction = 2;

                                //Adjust the aim angle if not reloading
                                if (worm.reloading == false)
                                {
                                    // The difference is worm minus ant, so this angle points away
                                    // from the ant. The +π offset applied when firing turns it
                                    // back.
                                    Vector2 diff = worm.position - ant.position;
                                    //Angle from the ant
                                    float targetAngle = (float)Math.Atan2(diff.Y, diff.X);
                                    //Smooth the rotation towards the target angle
                                    float smoothing = MathHelper.WrapAngle(targetAngle - worm.shootRotation) * 0.2f;
                                    worm.shootRotation += smoothing;
                                }
                            }
                            //This ant is too far away, can't shoot it, give up.
                            else
                            {
                                worm.antShootIndex = 0;
                            }
                        }                                                
                    }
                }
                else if (worm.action == 4)
                {
                    // Parachuting forces a constant descent of 1 pixel per frame, overriding
                    // gravity on every update. Scale grows by 0.005 per frame from the 0.2 set at
                    // creation and is clamped at 0.4, which takes about 40 frames.
                    worm.isFalling = true;
                    worm.fallSpeed = 1;
                    //Special - for parachute
                    worm.origin = new Vector2(161, 100);

                    if (worm.scale < 0.4f)
                        worm.scale += 0.005f;
                    if (worm.scale > 0.4f)
                        worm.scale = 0.4f;

                    // parachuteSway eases toward +0.5 or -0.5 using SmoothStep with amount 0.04.
                    // It switches target once it passes ±0.45, which makes it swing back and
                    // forth.
                    if (worm.parachuteSwayDirection == 1)
                    {
                        worm.parachuteSway = MathHelper.SmoothStep(worm.parachuteSway, 0.5f, 0.04f);
                        if (worm.parachuteSway > 0.45f)
                            worm.parachuteSwayDirection = 2;
                    }

                    if (worm.parachuteSwayDirection == 2)
                    {
                        worm.parachuteSway = MathHelper.SmoothStep(worm.parachuteSway, -0.5f, 0.04f);
                        if (worm.parachuteSway < -0.45f)
                            worm.parachuteSwayDirection = 1;
                    }

                    //Land - the thin column is intentional
                    if (DetectSingleCollision(new Rectangle((int)worm.position.X - worm.width / 2 + 5, (int)worm.position.Y - 50, worm.width - 10, 150), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
                    {
                        // The landing probe is a column 150 tall starting 50 pixels above
                        // position, so it finds ground up to 100 pixels below the worm. On contact
                        // the worm switches to walking and is moved down 100 pixels.
                        worm.scale = 0.4f;
                        worm.action = 0;
                        worm.position.Y += 100;
                    }
                }



                //If dead
                if (worm.action == 3)
                {
                    // The dying block runs for any worm in action 3. It steps deathFrame up to 8,
                    // one step per deathFrameThreshold frames. After that it fades the worm by 1
                    // alpha per frame.
                    worm.isDead = true;
                    worm.origin = new Vector2(141, 170);
                    worm.speed = 0;
                    worm.scale = 0.3f;
                    worm.deathFrameTimer += 1;
                    if (worm.deathFrameTimer > worm.deathFrameThreshold)
                    {
                        worm.deathFrameTimer = 0;
                        if (worm.deathFrame < 8)
                        {
                            worm.deathFrame += 1;
                        }
                    }

                    if (worm.deathFrame >= 8)
                    {
                        worm.color.A -= 1;
                        if (worm.isGhost == false)
                        {
                            //Create the worm's ghost once
                            if (worm.color.A > 200)
                            {
                                // The ghost is created only while alpha is above 200, and isGhost
                                // prevents a second one. A fade that starts from 255 creates the
                                // ghost on its first fading frame.
                                createGhost(worm.position, worm.origin, worm.scale, worm.direction, TEXwormWalk[1]);
                                worm.isGhost = true;
                            }
                        }

                        if (worm.color.A <= 0)
                        {
                            // A worm whose alpha has reached 0 is queued for removal.
                            myWormDeleteList.Add(worm);
                        }
                    }
                }
            }
            //Delete methods!
            if (myWormDeleteList.Count > 0)
            {
                // Each entry in the delete list, whether from drowning or a finished death fade,
                // adds one to player.wormsKilled.
                foreach (Worm worm in myWormDeleteList)
                {
                    //Count the removed worm as killed
                    player.wormsKilled++;
                    myWormList.Remove(worm);
                }
                // Clearing the list stops the same worms from being counted and removed again on
                // the next update.
                myWormDeleteList.Clear();
            }
        }
        //Creates a target for the worm
        public void createTarget(Vector2 position, float rotation, int wormIndex)
        {
            // The probe starts 20 pixels above the worm and carries the worm's index and aim
            // angle; updateTarget moves it from myTargetList.
            target = new Target();
            target.position.X = position.X;
            target.position.Y = position.Y - 20;
            target.index = wormIndex;
            target.rotation = rotation;
            myTargetList.Add(target);
        }
        //Updates the worm targets and their index + collision
        public void updateTarget()
        {
            foreach (Target target in myTargetList)
            {
                // Targets travel in a straight line along their rotation at target.speed per
                // update, using cos for X and sin for Y.
                target.position.X += (float)Math.Cos(target.rotation) * target.speed;
                target.position.Y += (float)Math.Sin(target.rotation) * target.speed;                

                foreach (Ant ant in myAntList)
                {
                    // An ant counts as found when it lies within five times the target's
                    // boundingSize. A find does not remove the target, so while it flies it can
                    // lock its worm onto other ants it passes.
                    if (Vector2.Distance(target.position, new Vector2(ant.position.X, ant.position.Y)) < target.boundingSize * 5)
                    {
                        foreach (Worm worm in myWormList)
                        {
                            // antShootIndex stores the found ant. The half-turn is applied only
                            // when the worm switches into action 2, so a later target does not
                            // flip a worm that is already shooting. Resetting reloadTimer starts a
                            // full burst.
                            if (worm.index == target.index)
                            {                        
                                //Ant index - prevent it from changing
                                worm.antShootIndex = ant.index;
                                // The walking aim points at the ant; the shooting aim is its reverse.
                                if (worm.action != 2)
                                    worm.shootRotation += MathHelper.Pi;
                                worm.action = 2;
                                worm.targetTimer = 0;
                                worm.reloadTimer = 0;
                            }
                        }
                    }
                }

                //Remove the target if it hits terrain, or is off the front or back of the map
                //Or off the top or bottom
                if (DetectSingleCollision(new Rectangle((int)target.position.X - target.boundingSize / 2, (int)target.position.Y - target.boundingSize / 2, target.boundingSize, target.boundingSize), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
                {
                    // A target is queued when it touches terrain or leaves the map: X below 0 or
                    // beyond mapWidth, Y above -200 or below the waterline. Several checks can
                    // queue the same target in one frame; List.Remove returns false for the repeat
                    // entries, so they have no further effect.
                    myTargetDeleteList.Add(target);
                }
                if (target.position.X < 0)
                    myTargetDeleteList.Add(target);
                if (target.position.X > player.mapWidth)
                    myTargetDeleteList.Add(target);

                if (target.position.Y < -200)
                    myTargetDeleteList.Add(target);
                if (target.position.Y > screenHeight * player.waterLine)
                    myTargetDeleteList.Add(target);
            }
            if (myTargetDeleteList.Count > 0)
            {
                foreach (Target target in myTargetDeleteList)
                {
                    myTargetList.Remove(target);
                }
                myTargetDeleteList.Clear();
            }
        }
        //Creates a worm bullet
        public void createWormBullet(Vector2 position, float rotation, int type)
        {
            // Only types 1 and 2 create a bullet; any other type adds nothing. Type 1 plays a
            // musket shot, using clips 4 to 6 when the camera is more than 1200 pixels away and
            // clips 1 to 3 otherwise.
            if (type == 1)
            {
                //Sound effect
                if (Vector2.Distance(player.cameraPosition, position) > 1200)
                    createPositionalSound(FXmusket[randomizer.Next(4, 7)], player.cameraPosition, position);
                else
                    createPositionalSound(FXmusket[randomizer.Next(1, 4)], player.cameraPosition, position);

                wormBullet = new WormBullet();
                // Musket bullets are solid orange and start 10 pixels above the given position.
                wormBullet.color = new Color(255, 150, 0, 255);                
                wormBullet.position.X = position.X;
                wormBullet.position.Y = position.Y - 10;
                // bulletAccuracy is in hundredths of a radian, so an accuracy of 10 spreads shots
                // by up to ±0.1 rad. An accuracy of 0 gives Next(0,0), which returns 0; a negative
                // value would throw.
                wormBullet.rotation = rotation + randomizer.Next(-player.bulletAccuracy, player.bulletAccuracy) / 100f;
                wormBullet.type = type;
                myWormBulletList.Add(wormBullet);
            }

            if (type == 2)
            {
                // Type 2 is the flame particle emitted by shooting worms. It plays no sound here;
                // the worm's own flame sound instance is handled in updateWorms.
                wormBullet = new WormBullet();
                //Flame - partly transparent
                wormBullet.color = new Color(255, 220, 0, 155);
                wormBullet.position.X = position.X;
                wormBullet.position.Y = position.Y - 10;
                // The aim gets the same spread as type 1: Next(-accuracy, accuracy) / 100 radians.
                wormBullet.rotation = rotation + randomizer.Next(-player.bulletAccuracy, player.bulletAccuracy) / 100f;                
                wormBullet.type = type;
                myWormBulletList.Add(wormBullet);
            }
        }
        //Updates the worm bullets - they go away after a certain distance!
        public void updateWormBullets()
        {
            // Bullets are removed only after this loop, so a bullet stopped by a shield in this
            // frame still moves and can still damage ants before it goes.
            foreach (WormBullet wormBullet in myWormBulletList)
            {
                //Ant shields block worm bullets
                foreach (Ant ant in myAntList)
                {
                    // Only ants in action 7 with shieldActive block bullets. The shield centre
                    // sits half the ant's origin Y above its position, and a bullet inside
                    // shieldRadius plays the crackle and sets the strike colour.
                    if (ant.action == 7 && ant.shieldActive == true)
                    {
                        if (Vector2.Distance(new Vector2(ant.position.X, ant.position.Y - ant.origin.Y / 2), wormBullet.position) < ant.shieldRadius)
                        {
                            createPositionalSound(FXshieldCrackle, player.cameraPosition, ant.position);
                            ant.shieldColor = ant.shieldStrikeColor;
                            myWormBulletDeleteList.Add(wormBullet);
                        }

                    }
                }
                //Worm bullet moving
                wormBullet.position.X += (float)Math.Cos(wormBullet.rotation) * wormBullet.speed;
                wormBullet.position.Y += (float)Math.Sin(wormBullet.rotation) * wormBullet.speed;

                //Flamethrower
                if (wormBullet.type == 2)
                {
                    // Flame particles grow 0.01 in scale and lose 2 alpha per update. Starting at
                    // 155, alpha reaches 1 after 77 updates, and the particle is queued then.
                    wormBullet.scale += 0.01f;
                    wormBullet.color.A -= 2;

                    if (wormBullet.color.A <= 2)
                    {                        
                        myWormBulletDeleteList.Add(wormBullet);
                    }
                }
                // distance counts updates, not pixels, so range is a lifetime in frames.
                wormBullet.distance += 1;
                if (wormBullet.distance > wormBullet.range)
                {
                    // Once the range is passed, a flame particle has lost 7 alpha per update.
                    // The alpha stops at 0 rather than wrapping the byte to a high value.
                    wormBullet.color.A = (byte)Math.Max(wormBullet.color.A - 5, 0);
                    if (wormBullet.color.A <= 0)
                        myWormBulletDeleteList.Add(wormBullet);
                }

                //Worm bullet damaging ants
                
                foreach (Ant ant in myAntList)
                {
                     //Causes damage over time
                    if (Vector2.Distance(wormBullet.position, ant.position) < 30)
                    {
                        // Damage uses a timer on the ant, not the bullet. Each bullet within 30
                        // pixels adds one tick, and each time the timer passes healthThreshold the
                        // ant loses 1 health. Several particles over the same ant tick it several
                        // times per update, so a dense flame stream hurts faster.
                        ant.healthTimer += 1;
                        if (ant.healthTimer > ant.healthThreshold)
                        {
                            ant.healthTimer = 0;
                            ant.health -= 1;
                        }
                    }
                }
            }

            //Delete bullets that are past their range
            if (myWormBulletDeleteList.Count > 0)
            {
                // A bullet can be queued more than once (shield, fade, range); List.Remove on an
                // entry already removed just returns false.
                foreach (WormBullet wormBullet in myWormBulletDeleteList)
                {
                    myWormBulletList.Remove(wormBullet);
                }
                myWormBulletDeleteList.Clear();
            }
        }
        //Creates bird
        public void createBird(Vector2 position, int type, int quantity)
        {
            //Only a single bird of type 2
            if (type == 2)
                quantity = 0;

            // The loop runs quantity + 1 times because of <=, so quantity 3 makes four birds. Type
            // 2 sets quantity to 0, which makes exactly one.
            for (int i = 0; i <= quantity; i += 1)
            {
                bird = new Bird();
                bird.FXdiveInstance = FXdive.CreateInstance();
                bird.FXdiveInstance.IsLooped = false;
                // Bird indices are random in 1..999999. Each bird is placed up to 399 pixels to
                // the right of the given X, at the same Y.
                bird.index = randomizer.Next(1, 1000000);
                bird.position.X = position.X + randomizer.Next(0, 400);
                bird.position.Y = position.Y;
                bird.type = type;
                bird.scale = 0.4f;
                bird.origin = new Vector2(113, 127);

                // Types 1 and 3 differ in speed (3 and 2), dive pitch (0.5 and 0.4) and attack
                // speed (15 and 13). Type 2 flies fastest at 4 and keeps the dive instance's
                // default pitch of 0. Every type draws attackDistance from 400 to 599, and any
                // other type gets only the shared fields.
                if (type == 1)
                {
                    bird.width = 30;
                    bird.height = 50;
                    bird.speed = 3f;
                    bird.FXdiveInstance.Pitch = 0.5f;
                    bird.attackDistance = randomizer.Next(400, 600);
                    bird.attackSpeed = 15;
                }
                if (type == 2)
                {
                    bird.width = 30;
                    bird.height = 50;
                    bird.speed = 4;
                    bird.attackDistance = randomizer.Next(400, 600);
                    bird.attackSpeed = 14;
                }
                if (type == 3)
                {
                    bird.width = 30;
                    bird.height = 50;
                    bird.speed = 2f;
                    bird.FXdiveInstance.Pitch = 0.4f;
                    bird.attackDistance = randomizer.Next(400, 600);
                    bird.attackSpeed = 13;
                }
                myBirdList.Add(bird);
            }
        }
    }
}
