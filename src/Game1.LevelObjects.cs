/*
 * Runs the per-frame logic for the objects that live inside a level: the end-of-level fade and
 * scoring, birds, feathers, ability cards, on-screen messages, mortar shells, the atom bomb,
 * airstrikes, morph and ghost effects, mission-select rows and fireworks. Most create methods
 * build a new object in a shared field and append it to its list. Most update methods walk their
 * list once per call and queue removals, plus new birds, in side lists. Those side lists are
 * applied only after the walk, because a foreach cannot change the list it is enumerating. The
 * routines feed each other: airstrikes launch shells through createMortar, and impacts call
 * createExplosion, createFeathers, DeformTerrain and positional sounds. A completed level 12
 * drives the fireworks from updateLevel. Terrain hits go through DetectSingleCollision against
 * COLterrainData, and anything below screenHeight * player.waterLine counts as fallen into the
 * water.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace AdamantAntsXBOX
{
    public partial class Game1 : Game
    {

        // level update - fading, changing stages etc.
        public void updateLevel()
        {
            // While the level is still running, the intro text and the curtain fade out by one
            // step per call. The guards stop the byte alpha at 0, so it never wraps round to 255.
            if (player.levelComplete || player.levelFailed)
            { }
            else
            {
                if (player.textAlpha > 0)
                    player.textAlpha--; //start of level
                if (player.curtainColor.A > 0)
                    player.curtainColor.A -= 1;
            }

            // This end phase runs on every call once the level is won or lost, so the ants stay
            // frozen and the text keeps fading back in until the state changes.
            if (player.levelFailed == true || player.levelComplete == true)
            {
                // Fireworks run only after a win on level 12: each call may launch one and then
                // moves all of them.
                if (player.levelComplete == true && player.currentLevel == 12)
                {
                    createFirework();
                    updateFirework();
                }
                foreach (Ant myAnt in myAntList)
                {
                    // Zero speed plus a fixed frame holds every ant still in one pose for the
                    // whole end phase.
                    myAnt.speed = 0f;
                    myAnt.frame = 1;

                }
                if (player.textAlpha < 255)
                    player.textAlpha++;
                // The curtain waits for more than 200 calls, then rises one alpha step per call.
                // Full opacity therefore comes roughly 455 calls after the level ends.
                player.levelFailTimer++;
                if(player.levelFailTimer > 200)
                {
                    if (player.curtainColor.A < 255)
                        player.curtainColor.A += 1;
                    
                    if (player.curtainColor.A >= 255)
                    {
                        foreach (Ant myAnt in myAntList)
                        {
                            // The jackhammer loops would keep sounding on the closing screen, so
                            // each one that is still playing is stopped before the state changes.
                            if (myAnt.FXjackHammerInstance.State == SoundState.Playing)
                            {
                                myAnt.FXjackHammerInstance.Stop();
                            }
                        }
                        player.calculationsComplete = false;
                        if (gameSettings.musicOn)
                            MediaPlayer.Play(songList[3]);
                        // Setting gameState to Closing is what ends this end phase. The curtain
                        // alpha is pinned at 255 so the closing screen starts fully covered.
                        player.gameState = GameState.Closing;
                        player.curtainColor.A = 255;
                        // Worked example: with 20 ants spawned, 5 killed and 10 needed, part is 15
                        // and the percentage is (int)(1500 / 10) = 150. The score is then 150 + 10
                        // * (10 - 20) = 50.
                        player.antsSurvivalPercentage = calculateRelativePercentage(player.antSpawnTarget - player.antsKilled, player.antsToSurvive);
                        player.score = (int)player.antsSurvivalPercentage + (10 * (player.antsToSurvive - player.antSpawnTarget));
                    }
                }
            }
        }

        // update bird!
        public void updateBirds()
        {
            // A bird is either cruising, where it animates, flies and looks for ants, or diving
            // (isAttacking), where it speeds up, curves and explodes on the terrain. The same bird
            // may be queued for deletion more than once in a call; a later Remove of a bird
            // already taken out finds nothing and changes nothing.
            foreach (Bird myBird in myBirdList)
            {
                if (myBird.health <= 0)
                {
                    // A dead bird is only queued here, so it still runs the rest of this call's
                    // logic before it is removed at the end.
                    player.birdsKilled++;
                    createExplosion(myBird.position, 1.8f);
                    createPositionalSound(FXbirdDie, player.cameraPosition, myBird.position);
                    myBirdDeleteList.Add(myBird);
                }
                if (myBird.position.Y > screenHeight * player.waterLine)
                    myBirdDeleteList.Add(myBird);
                if (myBird.position.X < 0)
                    myBirdDeleteList.Add(myBird);

                // While a bird has spotted an ant, its icon pulses. SmoothStep with amount 0.2
                // closes about 10.4% of the gap per call, so from 0.2 toward 0.6 the first step
                // gives about 0.2416. The switch thresholds sit inside the targets because each
                // step only closes part of the gap.
                if (myBird.exclamation == true)
                {
                    if (myBird.iconDirection == 1)
                    {
                        myBird.iconScale = MathHelper.SmoothStep(myBird.iconScale, 0.6f, 0.2f);
                        if (myBird.iconScale >= 0.58f)
                            myBird.iconDirection = 2;
                    }
                    if (myBird.iconDirection == 2)
                    {
                        myBird.iconScale = MathHelper.SmoothStep(myBird.iconScale, 0.2f, 0.2f);
                        if (myBird.iconScale <= 0.24f)
                            myBird.iconDirection = 1;
                    }

                    myBird.exclamationTimer++;

                    // More than 50 calls after spotting an ant, the bird commits to its dive.
                    if (myBird.exclamationTimer > 50)
                    {
                        if (myBird.isAttacking == false)
                        {
                            myBird.isAttacking = true; //DIVE
                            // Type 2 birds play no dive sound of their own. Instead each of the
                            // three birds that replace it plays one.
                            if(myBird.type != 2)
                                myBird.FXdiveInstance.Play();
                        }

                        myBird.exclamation = false;

                        // A type 2 bird splits into three half-size copies that start already
                        // diving. Their rotations are offset by -0.3, -0.6 and -0.9 radians, and
                        // the parent is removed. The copies never split again, because splitting
                        // only happens through the exclamation path, which needs a bird that is
                        // not yet attacking.
                        if (myBird.type == 2)
                        {

                            for (int i = 1; i <= 3; i++)
                            {
                                bird = new Bird();
                                bird.FXdiveInstance = FXdive.CreateInstance();
                                bird.FXdiveInstance.Pitch = 0.90f;
                                bird.FXdiveInstance.Volume = 0.5f;
                                bird.FXdiveInstance.IsLooped = false;
                                bird.FXdiveInstance.Play();

                                // Next(1, 1000000) gives 1 to 999999. This index is what ants
                                // store in gunnerTargetIndex, and it is matched when a bird is
                                // deleted.
                                bird.index = randomizer.Next(1, 1000000);
                                bird.type = 2;
                                bird.width = myBird.width / 2;
                                bird.height = myBird.height / 2;
                                bird.position = myBird.position;
                                bird.scale = myBird.scale / 2f;
                                bird.speed = myBird.speed;
                                bird.rotation = myBird.rotation - (i * 0.3f);
                                bird.attackSpeed = myBird.attackSpeed;
                                bird.isAttacking = true;
                                // New birds wait in myBirdAddList until the walk over myBirdList
                                // has finished.
                                myBirdAddList.Add(bird);
                            }
                            myBirdDeleteList.Add(myBird);
                        }
                    }
                }

                if (myBird.isAttacking == false)
                {
                    if (myBird.type == 2 || myBird.type == 3)
                    {
                        if (myBird.isBlinking == false)
                        {
                            // Next(1, 50) returns 1 to 49, so a bird starts blinking with a 1 in
                            // 49 chance per call. The stop check below, with a 1 in 29 chance, can
                            // end a blink in the same call that started it.
                            int blinkOrNot = randomizer.Next(1, 50);
                            if (blinkOrNot == 10)
                            {
                                myBird.isBlinking = true;
                            }
                        }

                        if (myBird.isBlinking == true)
                        {
                            int blinkOrNot = randomizer.Next(1, 30);
                            if (blinkOrNot == 10)
                            {
                                myBird.isBlinking = false;
                            }
                        }
                    }
                    // The wing frame steps back and forth between 1 and 3 (1, 2, 3, 2, 1), moving
                    // one step every frameSpeed + 1 calls.
                    myBird.frameTimer++;

                    if (myBird.frameTimer > myBird.frameSpeed)
                    {
                        myBird.frameTimer = 0;
                        if (myBird.frameDirection == 1)
                        {
                            if (myBird.frame < 3)
                                myBird.frame++;
                            if (myBird.frame == 3)
                                myBird.frameDirection = 2;
                        }
                        else if (myBird.frameDirection == 2)
                        {
                            if (myBird.frame > 1)
                                myBird.frame--;
                            if (myBird.frame == 1)
                                myBird.frameDirection = 1;
                        }
                    }

                    // There is a 1 in 199 chance per call of a call. Next(1, 5) picks sound index
                    // 1 to 4, so FXbirdNoise[0] is never played.
                    int playBirdNoise = randomizer.Next(1, 200);
                    if (playBirdNoise == 10)
                    {
                        createPositionalSound(FXbirdNoise[randomizer.Next(1, 5)], player.cameraPosition, myBird.position);
                    }


                    // Movement subtracts the cosine and sine, so rotation 0 moves the bird left by
                    // speed pixels, and a positive rotation also carries it up the screen.
                    myBird.position.X -= (float)Math.Cos(myBird.rotation) * myBird.speed;
                    myBird.position.Y -= (float)Math.Sin(myBird.rotation) * myBird.speed;

                    // The box is centred on X and extends height pixels above position.Y, so
                    // position marks the bird's bottom centre. Any non-zero result means overlap
                    // with the terrain.
                    if (DetectSingleCollision(new Rectangle((int)(myBird.position.X - myBird.width / 2), (int)(myBird.position.Y - myBird.height), myBird.width, myBird.height), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
                    {
                        myBird.position.Y -= 1; //skippy skips terrain sometimes so this is my extra protection :)
                    }

                    foreach (Ant myAnt in myAntList)
                    {
                        // Each ant is tested with a 1 in Count chance, so about one ant per call
                        // is checked whatever the colony size. With 20 ants, each has a 1 in 20
                        // chance.
                        int checkThisAnt = randomizer.Next(0, myAntList.Count);

                        if (checkThisAnt == 0)
                        {
                            // The distance is taken to a point half of origin.Y above the ant's
                            // position. The attack sound plays only on the first sighting, while
                            // targetPosition follows the latest ant matched.
                            if (Vector2.Distance(myBird.position, new Vector2(myAnt.position.X, myAnt.position.Y - myAnt.origin.Y / 2)) < myBird.attackDistance)
                            {
                                if (myBird.exclamation == false)
                                    createPositionalSound(FXbirdAttack, player.cameraPosition, myBird.position);
                                myBird.exclamation = true;
                                myBird.targetPosition = myAnt.position;
                            }
                        }

                    }
                }
                else
                {
                    // A diving bird holds frame 2 and leaves a trail in its type's colour every
                    // smokeTrailUpdateRate + 1 calls.
                    myBird.frame = 2;
                    if (gameSettings.smokeTrailsEnabled)
                    {
                        myBird.smokeTrailTimer++;
                        if (myBird.smokeTrailTimer > gameSettings.smokeTrailUpdateRate)
                        {
                            myBird.smokeTrailTimer = 0;
                            if (myBird.type == 1)
                                createSmoke(myBird.position, new Color(255, 145, 0, 255), 255);
                            if (myBird.type == 2)
                                createSmoke(myBird.position, new Color(0, 0, 255, 255), 255);
                            if (myBird.type == 3)
                                createSmoke(myBird.position, new Color(0, 255, 0, 255), 255);
                        }
                    }
                    // Dive speed rises by 0.05 per call until it reaches attackSpeed, so going
                    // from 2 to 4 takes 40 calls. It can end up to 0.05 above attackSpeed.
                    if (myBird.speed < myBird.attackSpeed)
                        myBird.speed += 0.05f;

                    myBird.position.X -= (float)Math.Cos(myBird.rotation) * myBird.speed;
                    myBird.position.Y -= (float)Math.Sin(myBird.rotation) * myBird.speed;

                    // The rotation falls by 0.01 radians per call, bending the dive into a curve.
                    myBird.rotation -= 0.01f;

                    foreach (Ant myAnt in myAntList)
                    {
                        // Only ants with action 7 and an active shield can stop a dive. The bird
                        // is destroyed without a blast, and the shield takes its strike colour.
                        if (myAnt.action == 7)
                        {
                            if (myAnt.shieldActive == true)
                            {
                                if (Vector2.Distance(new Vector2(myAnt.position.X, myAnt.position.Y - myAnt.origin.Y / 2), myBird.position) < myAnt.shieldRadius)
                                {
                                    createFeathers(myBird.position, myBird.type, 5);
                                    createPositionalSound(FXshieldCrackle, player.cameraPosition, myAnt.position);
                                    myAnt.shieldColor = myAnt.shieldStrikeColor;

                                    createPositionalSound(FXbirdDie, player.cameraPosition, myBird.position);
                                    myBirdDeleteList.Add(myBird);
                                }

                            }
                        }
                    }

                    // On hitting the terrain, the shared birdCircle is moved to 30 pixels above
                    // the bird and carves the crater before the effects and damage are applied.
                    if (DetectSingleCollision(new Rectangle((int)(myBird.position.X - myBird.width / 2), (int)(myBird.position.Y - myBird.height), myBird.width, myBird.height), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
                    {
                        birdCircle._center = new Vector2(myBird.position.X, myBird.position.Y - 30f);
                        DeformTerrain(birdCircle);

                        createPositionalSound(FXbirdDie, player.cameraPosition, new Vector2(myBird.position.X, myBird.position.Y));
                        createExplosion(myBird.position, 1.4f);
                        createFeathers(myBird.position, myBird.type, 5);

                        foreach (Ant myAnt in myAntList)
                        {
                            if (Vector2.Distance(myAnt.position, myBird.position) < myBird.attackBlastRadius)
                            {
                                // The cast binds first, so the damage is radius minus the
                                // whole-pixel distance divided by 5. For a radius of 100 and a
                                // distance of 40, that is 100 - 8 = 92.
                                myAnt.health -= (myBird.attackBlastRadius - (int)Vector2.Distance(myBird.position, myAnt.position) / 5);
                            }
                        }
                        myBirdDeleteList.Add(myBird);
                    }
                }
            }

            // If there are birds to add, add them.
            if (myBirdAddList.Count > 0)
            {
                // New birds join only after the main walk, so they first move on the next call.
                foreach (Bird newBird in myBirdAddList)
                {
                    myBirdList.Add(newBird);
                }
                myBirdAddList.Clear();
            }

            // If there are birds to delete, remove them.
            if (myBirdDeleteList.Count > 0)
            {
                foreach (Bird oldBird in myBirdDeleteList)
                {
                    // Stopping the dive instance keeps a removed bird from sounding on after it is
                    // gone.
                    if (oldBird.FXdiveInstance.State == SoundState.Playing)
                    {
                        oldBird.FXdiveInstance.Stop();
                    }

                    foreach (Ant myAnt in myAntList)
                    {
                        // Any ant gunner aiming at this bird's index loses its target, so it stops
                        // tracking a bird that no longer exists.
                        if (oldBird.index == myAnt.gunnerTargetIndex)
                        {
                            myAnt.gunnerHasTarget = false;
                            myAnt.gunnerTargetIndex = 0;
                        }
                    }
                    myBirdList.Remove(oldBird);
                }
                myBirdDeleteList.Clear();
            }
        }

        public void createFeathers(Vector2 position, int type, int quantity)
        {
            // The loop is inclusive, so quantity + 1 feathers are made: a quantity of 5 gives 6.
            // Next's upper bound is exclusive, so rotationSpeed falls in -0.10 to 0.09, speed.X in
            // -5.00 to 4.99, and speed.Y in -8.00 to -4.02 (always upward).
            for (int i = 0; i <= quantity; i++)
            {
                feather = new Feather();
                feather.position = position;
                feather.type = type;
                feather.origin.X = randomizer.Next(20, 80);
                feather.origin.Y = randomizer.Next(30, 70);
                feather.rotationSpeed = (randomizer.Next(-10, 10)) / 100f;
                feather.speed.X = (randomizer.Next(-500, 500)) / 100f;
                feather.speed.Y = (randomizer.Next(-400, -200)) / 50f;

                myFeatherList.Add(feather);
            }
        }

        public void updateFeathers()
        {
            foreach (Feather myFeather in myFeatherList)
            {
                myFeather.rotation += myFeather.rotationSpeed;
                myFeather.position.X += myFeather.speed.X;
                myFeather.position.Y += myFeather.speed.Y;
                // Horizontal speed decays by 0.06 per call toward the band from -1 to 1. Vertical
                // speed gains 0.1 per call until it reaches at least 1, so a feather launched at
                // -8 starts falling at its cap after about 90 calls.
                if (myFeather.speed.X > 1f)
                    myFeather.speed.X -= 0.06f;
                if (myFeather.speed.X < -1f)
                    myFeather.speed.X += 0.06f;
                if (myFeather.speed.Y < 1f)
                    myFeather.speed.Y += 0.1f;

                myFeather.lifeTimer++;
                // After lifeThreshold, alpha drops by 2 per call. The feather is queued once alpha
                // is 2 or less, and it is removed at the end of that same call.
                if (myFeather.lifeTimer > myFeather.lifeThreshold)
                {
                    myFeather.color.A -= 2;
                    if (myFeather.color.A <= 2)
                        myFeatherDeleteList.Add(myFeather);
                }
            }
            // If there are feathers to delete, remove them.
            if (myFeatherDeleteList.Count > 0)
            {
                foreach (Feather oldFeather in myFeatherDeleteList)
                {
                    myFeatherList.Remove(oldFeather);
                }
                myFeatherDeleteList.Clear();
            }
        }

        public void createCard(int cardOrder, string name, bool isAvailable, int chargeSpeed, int cost, int actualTypeNumber)
        {
            card = new Card();
            card.position.Y = 50;
            
            // Only resolutions 1280 and 1920 set X, starting at 290 or 600. Each card is one
            // TEXcard[1] width plus 5 pixels to the right of the previous one, so card 2 sits at
            // base + 2 * width + 10.
            if (gameSettings.resolution == 1280)
                card.position.X = 290 + (cardOrder * TEXcard[1].Width) + (cardOrder * 5);
            if (gameSettings.resolution == 1920)
                card.position.X = 600 + (cardOrder * TEXcard[1].Width) + (cardOrder * 5);
            card.referenceNumber = cardOrder;
            card.type = actualTypeNumber;
            card.name = name;
            card.isAvailable = isAvailable;
            card.chargeSpeed = chargeSpeed;
            card.value = cost;

            myCardList.Add(card);
        }

        public void updateCards()
        {
            foreach (Card myCard in myCardList)
            {
                // Charge advances one step every chargeSpeed + 1 calls and completes at 75 steps.
                // With a chargeSpeed of 3, that is 4 calls per step, or 300 calls.
                if (myCard.isCharged == false)
                {
                    myCard.chargeTimer++;
                    if (myCard.chargeTimer > myCard.chargeSpeed)
                    {
                        myCard.chargeTimer = 0;
                        myCard.chargeProgress++;
                        if (myCard.chargeProgress >= 75)
                        {
                            myCard.isCharged = true;
                        }
                    }
                }
                // An unavailable card keeps losing its progress on every call, but its timer still
                // runs and isCharged is left as it is.
                if (myCard.isAvailable == false)
                {
                    myCard.chargeProgress = 0;
                }

                // The card whose type matches the player's current card is tinted here. Nothing in
                // this method restores the colour of the others.
                if (player.currentCard == myCard.type)
                {
                    myCard.color = new Color(255, 205, 100, 255);
                }
            }
        }

        public void createMessage(string text, int duration)
        {
            // At most three messages show at once; any extra message is dropped. Each new one is
            // stacked by the count at creation, at offset 0.05, 0.10 or 0.15.
            if (myMessageList.Count < 3)
            {
                message = new Message();
                message.offset = 0.05f + myMessageList.Count * 0.05f;
                message.targetOffset = message.offset;
                message.message = text;
                message.threshold = duration;
                
                myMessageList.Add(message);
            }
        }

        public void updateMessages()
        {
            foreach (Message myMessage in myMessageList)
            {
                // A message fades in by 2 per call while its timer is 0. Once alpha reaches 254 or
                // more, the timer starts, and because it is then non-zero the message never fades
                // in again. After threshold calls it fades out by 2 per call and is removed at 2
                // or less.
                if (myMessage.timer == 0 && myMessage.color.A < 254)
                    myMessage.color.A += 2;
                else
                {
                    myMessage.timer++;
                    if (myMessage.timer > myMessage.threshold)
                    {
                        myMessage.color.A -= 2;
                        if (myMessage.color.A <= 2)
                            myMessageDeleteList.Add(myMessage);
                    }
                }
            }
            // If there are messages to delete, remove them.
            if (myMessageDeleteList.Count > 0)
            {
                foreach (Message myMessageDelete in myMessageDeleteList)
                {
                    myMessageList.Remove(myMessageDelete);
                }
                myMessageDeleteList.Clear();
            }
        }

        public void createMortar(Vector2 position, float rotation, int power, int type)
        {
            createPositionalSound(FXmortarLaunch, player.cameraPosition, position);

            // The launch angle is shifted by 1.5 radians before (0, -1) is rotated. With XNA's Z
            // rotation this gives (sin r, -cos r), scaled by power / 50. For the airstrike's 2.7
            // and 80, r is 1.2 and the velocity is about (1.49, -0.58): right and slightly up.
            rotation -= 1.5f;
            mortar = new Mortar();
            mortar.type = type;
            mortar.position.X = position.X;
            // The shell starts 50 pixels above the launch point.
            mortar.position.Y = position.Y - 50;
            mortar.rotation = rotation;

            
            Vector2 v = new Vector2(0, -1);
            Matrix m = Matrix.CreateRotationZ(rotation);
            mortar.direction = Vector2.Transform(v, m);
            mortar.direction *= (power / 50f);
            myMortarList.Add(mortar);
        }

        public void updateMortars()
        {
            foreach (Mortar myMortar in myMortarList)
            {
                // Position advances by direction, direction gains a tenth of gravity, then
                // position advances again, so each call moves the shell about twice its velocity.
                // Atan2 of (X, -Y) makes rotation 0 point straight up, so the sprite faces along
                // its travel.
                myMortar.position += myMortar.direction;
                myMortar.direction += myMortar.gravity / 10;
                myMortar.position += myMortar.direction;
                myMortar.rotation = (float)Math.Atan2(myMortar.direction.X, -myMortar.direction.Y);

                if (DetectSingleCollision(new Rectangle((int)(myMortar.position.X - 10), (int)(myMortar.position.Y - 10), 20, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
                {
                    foreach (Worm myWorm in myWormList)
                    {
                        float distanceFromMortar = Vector2.Distance(myMortar.position, myWorm.position);
                        if (distanceFromMortar < myMortar.blastRadius)
                        {
                            // The expression reduces to (R - d) / R: 1 at the centre, falling to 0
                            // at the edge. For R = 100 and d = 50, that is 0.5 * 23 = 11.5,
                            // truncated to 11.
                            float actualDamage = (((myMortar.blastRadius - distanceFromMortar) / (myMortar.blastRadius / 2)) / 2);
                            myWorm.health -= (int)(actualDamage * 23);
                        }
                    }
                    // Mortars reuse the shared birdCircle for their crater, moving its centre to
                    // the impact point.
                    birdCircle._center = new Vector2(myMortar.position.X, myMortar.position.Y);
                    DeformTerrain(birdCircle);
                    createExplosion(myMortar.position, 1.6f);
                    myMortarDeleteList.Add(myMortar);
                }
                // A mortar that misses the terrain is removed once it falls below the water line.
                if (myMortar.position.Y > screenHeight * player.waterLine)
                    myMortarDeleteList.Add(myMortar);
                if (gameSettings.smokeTrailsEnabled)
                {
                    myMortar.smokeTrailTimer++;
                    // The trail uses >= here, so a puff comes every smokeTrailUpdateRate calls
                    // rather than every rate + 1 calls.
                    if (myMortar.smokeTrailTimer >= gameSettings.smokeTrailUpdateRate)
                    {
                        myMortar.smokeTrailTimer = 0;
                        createSmoke(myMortar.position, Color.White, 200);
                    }
                }
            }

            // If there are mortars to delete, remove them.
            if (myMortarDeleteList.Count > 0)
            {
                foreach (Mortar myMortarDelete in myMortarDeleteList)
                {
                    myMortarList.Remove(myMortarDelete);
                }
                myMortarDeleteList.Clear();
            }
        }

        public void createAtomBomb(Vector2 position)
        {

            // One atomBomb object is reused: each drop puts it 300 pixels above the top of the
            // screen, offset -200 to 199 pixels from the target. Calling this again mid-fall
            // restarts the fall.
            atomBomb.position.Y = -300;
            atomBomb.position.X = position.X + randomizer.Next(-200, 200);
            atomBomb.isDropped = true;
        }

        public void updateAtomBomb()
        {
            if (atomBomb.isDropped == true)
            {
                // The bomb falls by speed while speed grows by acceleration each call, so the fall
                // keeps speeding up.
                atomBomb.position.Y += atomBomb.speed;
                atomBomb.speed += atomBomb.acceleration;

                if (DetectSingleCollision(new Rectangle((int)(atomBomb.position.X - 10), (int)(atomBomb.position.Y - 10), 20, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
                {
                    foreach (Worm myWorm in myWormList)
                    {
                        float distanceFromBomb = Vector2.Distance(atomBomb.position, myWorm.position);
                        if (distanceFromBomb < atomBomb.blastRadius)
                        {
                            // The same (R - d) / R falloff as mortars, scaled by 40. The hit also
                            // shakes the camera and carves the larger atomCircle.
                            float actualDamage = (((atomBomb.blastRadius - distanceFromBomb) / (atomBomb.blastRadius / 2)) / 2);
                            myWorm.health -= (int)(actualDamage * 40);
                        }
                    }

                    createShake(100f);
                    atomCircle._center = new Vector2(atomBomb.position.X, atomBomb.position.Y);
                    DeformTerrain(atomCircle);
                    createExplosion(atomBomb.position, 4f);
                    atomBomb.isDropped = false;
                }

                if (atomBomb.position.Y > screenHeight * player.waterLine)
                {
                    // Next(1, 3) picks splash sound 1 or 2.
                    createPositionalSound(FXwaterSplash[randomizer.Next(1, 3)], player.cameraPosition, atomBomb.position);
                    atomBomb.isDropped = false;
                }
            }
        }

        public void createAirstrike(Vector2 targetLocation, int numberOfBombs)
        {
            airstrike = new Airstrike();
            airstrike.dropLocation = targetLocation;
            airstrike.bombDropTarget = numberOfBombs;
            airstrike.position = airstrike.startLocation;
            myAirstrikeList.Add(airstrike);
        }

        public void updateAirstrike()
        {
            foreach (Airstrike myAirstrike in myAirstrikeList)
            {
                // Airstrikes leave the list 400 pixels past the map's right edge, or near their
                // exit point once their bombs are dropped.
                if (myAirstrike.position.X > player.mapWidth + 400)
                {
                    myAirstrikeDeleteList.Add(myAirstrike);
                }

                // While the plane is within half a screen width of the camera, the screen shakes
                // on every call, but the flyby sound plays only once.
                if (Vector2.Distance(player.cameraPosition, myAirstrike.position) < screenWidth / 2)
                {
                    createShake(5f);
                    if (myAirstrike.flownBy == false)
                    {
                        createPositionalSound(FXairstrikeFlyby, player.cameraPosition, myAirstrike.position);
                        myAirstrike.flownBy = true;
                    }
                }

                // The trail is drawn 100 pixels behind the plane on every call, whether or not
                // smokeTrailsEnabled is set.
                createSmoke(new Vector2(myAirstrike.position.X - 100, myAirstrike.position.Y), Color.White, 150);
                myAirstrike.position.X += myAirstrike.speed;

                if (myAirstrike.targetBombed == false)
                {
                    // Dropping starts ahead of the target so the bombs spread across it. With a
                    // target X of 2000, 3 bombs, speed 10 and dropRate 20, dropping starts past
                    // 1400, with a bomb every 21 calls (210 pixels), near 1610, 1820 and 2030.
                    if (myAirstrike.position.X > myAirstrike.dropLocation.X - (myAirstrike.bombDropTarget * myAirstrike.speed * myAirstrike.dropRate))
                    {
                        myAirstrike.dropTimer++;
                        if (myAirstrike.dropTimer > myAirstrike.dropRate)
                        {
                            createMortar(new Vector2(myAirstrike.position.X + 30, myAirstrike.position.Y + 70), 2.7f, 80, 2);
                            myAirstrike.bombsDropped++;
                            myAirstrike.dropTimer = 0;
                            if (myAirstrike.bombsDropped >= myAirstrike.bombDropTarget)
                            {
                                myAirstrike.targetBombed = true;
                            }
                        }

                    }
                }

                if (myAirstrike.targetBombed == true)
                {
                    // With amount 0.1, SmoothStep closes about 2.8% of the vertical gap per call.
                    // Removal needs the full 2D distance to the exit to fall under 200.
                    myAirstrike.position.Y = MathHelper.SmoothStep(myAirstrike.position.Y, myAirstrike.exitLocation.Y, 0.1f);
                    if (Vector2.Distance(myAirstrike.position, myAirstrike.exitLocation) < 200)
                    {
                        myAirstrikeDeleteList.Add(myAirstrike);
                    }
                }
            }

            // If there are airstrikes to delete, remove them.
            if (myAirstrikeDeleteList.Count > 0)
            {
                foreach (Airstrike myAirstrikeDelete in myAirstrikeDeleteList)
                {
                    myAirstrikeList.Remove(myAirstrikeDelete);
                }
                myAirstrikeDeleteList.Clear();
            }
        }

        public void createMorph(Vector2 position)
        {
            morph = new Morph();
            morph.position = position;
            myMorphList.Add(morph);
        }

        public void updateMorph()
        {
            foreach (Morph myMorph in myMorphList)
            {
                // A morph lives until its frame count reaches 50, gaining one frame per call.
                myMorph.frame++;
                if (myMorph.frame >= 50)
                {
                    myMorphDeleteList.Add(myMorph);
                }
            }

            // If there are morphs to delete, remove them.
            if (myMorphDeleteList.Count > 0)
            {
                foreach (Morph myMorphDelete in myMorphDeleteList)
                {
                    myMorphList.Remove(myMorphDelete);
                }
                myMorphDeleteList.Clear();
            }
        }

        public void createGhost(Vector2 position, Vector2 origin, float scale, int direction, Texture2D texture)
        {
            ghost = new Ghost();
            ghost.position = position;
            // The scale is fixed at 0.4, and the ghost starts half transparent at alpha 120.
            ghost.scale = 0.4f;
            ghost.texture = texture;
            ghost.direction = direction;
            ghost.origin = origin;
            ghost.color = new Color(255, 255, 255, 120);
            myGhostList.Add(ghost);
        }

        public void updateGhosts()
        {
            foreach (Ghost myGhost in myGhostList)
            {
                //flicker by changing frame
                myGhost.frameTimer++;
                // The frame cycles through 1 to 4, advancing every frameThreshold + 1 calls.
                if (myGhost.frameTimer > myGhost.frameThreshold)
                {
                    myGhost.frameTimer = 0;
                    myGhost.frame++;
                    if (myGhost.frame >= 5)
                        myGhost.frame = 1;
                }

                //float upwards
                myGhost.position.Y -= 2;

                // Alpha drops one step every fadeSpeed + 1 calls from 120. With a fadeSpeed of 2,
                // that is 360 calls. For a byte, <= 0 means exactly 0, and the ghost is removed in
                // that same call.
                myGhost.fadeTimer++;
                if (myGhost.fadeTimer > myGhost.fadeSpeed)
                {
                    myGhost.fadeTimer = 0;
                    myGhost.color.A -= 1;
                    if (myGhost.color.A <= 0)
                        myGhostDeleteList.Add(myGhost);
                }
            }

            if (myGhostDeleteList.Count > 0)
            {
                foreach (Ghost myGhostDelete in myGhostDeleteList)
                {
                    myGhostList.Remove(myGhostDelete);
                }
                myGhostDeleteList.Clear();
            }
        }

        /// <summary>
        /// One row of the mission select per level, 150 pixels apart to match the rows that are
        /// drawn and hit-tested around each position.
        /// </summary>
        public void createLevelItems()
        {
            for (int i = 1; i <= 12; i++)
            {
                levelItem = new LevelItem();
                levelItem.levelNumber = i;
                // The rows run down from Y 0 for level 1 to Y 1650 for level 12, all at X 100.
                levelItem.position = new Vector2(100, (i - 1) * 150);
                myLevelItemList.Add(levelItem);
            }
        }

        /// <summary>
        /// Now and then launches a firework from the bottom of the view to burst at its range.
        /// </summary>
        public void createFirework()
        {
            // There is a 1 in 30 chance per call. Each firework starts at the bottom edge
            // somewhere across the current view, with a range of 300 to 599 pixels and a burst
            // scale of 0.5 to 1.4.
            if (randomizer.Next(0, 30) == 0)
            {
                firework = new Firework();
                firework.position = new Vector2(player.cameraPosition.X + randomizer.Next(0, screenWidth), screenHeight);
                firework.range = randomizer.Next(300, 600);
                firework.scale = randomizer.Next(5, 15) / 10f;
                myFireworkList.Add(firework);
            }
        }

        public void updateFirework()
        {
            foreach (Firework myFirework in myFireworkList)
            {
                // Fireworks rise 5 pixels per call, so a range of 300 bursts after 60 calls, using
                // its own scale for the explosion.
                myFirework.position.Y -= 5;
                myFirework.distance += 5;
                if (myFirework.distance >= myFirework.range)
                {
                    createExplosion(myFirework.position, myFirework.scale);
                    myFireworkDeleteList.Add(myFirework);
                }
            }

            if (myFireworkDeleteList.Count > 0)
            {
                foreach (Firework myFireworkDelete in myFireworkDeleteList)
                {
                    myFireworkList.Remove(myFireworkDelete);
                }
                myFireworkDeleteList.Clear();
            }
        }

        /// <summary>
        /// part as a whole-number percentage of whole. The score screen counts it down one unit
        /// at a time and fixes the score when exactly 1 is left, so it must not have a fraction.
        /// </summary>
        public float calculateRelativePercentage(float part, float whole)
        {
            // The cast truncates toward zero, so 2 out of 3 gives 66, not 67.
            return (int)(part * 100 / whole);
        }
    }
}
