/*
 * Advances every ant by one step. It first decides level failure, then removes ants that have no
 * health left or have sunk below the water line. Next it applies falling, walking and wall bounce,
 * and then runs the behaviour picked by each ant's numeric action code. Ants to remove are
 * gathered in myAntDeleteList and taken out of myAntList only after the loop, because a foreach
 * over a List throws if the list changes while it is being enumerated. The game-wide fields are
 * shared state: the player, the terrain collision data, the shared deform circles and the sound
 * effects.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace AdamantAntsXBOX
{
public partial class Game1 : Microsoft.Xna.Framework.Game
{
/// <summary>
/// Timers here count calls to this method, so every threshold below is a number of calls.
/// </summary>
public void updateAnts()
{
// Once the level is complete or failed, both checks are skipped so the decided outcome is not
// overwritten.
if (!(player.levelComplete || player.levelFailed))
{
if (myAntList.Count == 0 && myHelicopterList.Count == 0)
{
player.levelFailed = true;
}
}
if (!(player.levelComplete || player.levelFailed))
{
// Gives a grace period: survivors are compared with antsToSurvive only after more than 1800 calls.
// The counter resets when failure triggers.
player.beginFailureCheckTimer++;
if (player.beginFailureCheckTimer > 1800)
{
if (myAntList.Count < player.antsToSurvive)
{
player.beginFailureCheckTimer = 0;
player.levelFailed = true;
}
}
}
foreach (Ant a in myAntList)
{
if (a.health <= 0)
{
// Stops the jackhammer loop so it does not keep playing after the ant is removed.
if (a.FXjackHammerInstance.State == SoundState.Playing) a.FXjackHammerInstance.Stop();
// Random.Next(1, 6) gives an index from 1 to 5.
createPositionalSound(SPEECHpain[randomizer.Next(1, 6)], player.cameraPosition, a.position);
createBodyParts(a.position);
myAntDeleteList.Add(a);
}else{
// waterLine is a fraction of the screen height. For example, with screenHeight 720 and waterLine
// 0.8, any ant below Y 526 (576 - 50) drowns.
if (a.position.Y > screenHeight * player.waterLine - 50)
{
player.waterDisturbance += 0.1f;
if (a.FXjackHammerInstance.State == SoundState.Playing)
{
a.FXjackHammerInstance.Stop();
}
createPositionalSound(SPEECHpain[randomizer.Next(1, 6)], player.cameraPosition, a.position);
// Random.Next(1, 3) picks splash 1 or 2.
createPositionalSound(FXwaterSplash[randomizer.Next(1, 3)], player.cameraPosition, a.position);
myAntDeleteList.Add(a);
}else{
// Action 96 skips the ground, gravity and wall handling entirely, because its branch below moves
// the ant along its own trajectory.
if (a.action != 96)
{
// Probes a 15-pixel strip from 30 to 15 pixels above the feet, trimmed 5 pixels on each side. An
// empty result only counts up fallTimer, so short gaps under the ant do not start a fall.
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2 + 5, (int)a.position.Y - 30, a.width - 10, 15), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0)
{
a.fallTimer++;
if (a.fallTimer > a.fallThreshold) a.isFalling = true;
}else{
a.fallTimer = 0;
// Landing from a fall faster than fallToDeathSpeed switches the ant to action 98, which fades it
// out and deletes it. Action 4 is exempt from this.
if (a.isFalling && a.action != 4)
{
if (a.fallSpeed > a.fallToDeathSpeed)
{
createPositionalSound(SPEECHpain[randomizer.Next(1, 6)], player.cameraPosition, a.position);
for (int i = 0; i < 5; i++)
{
createDust(a.position, 3, TEXcollisionAnt);
}
createPositionalSound(FXimpact, player.cameraPosition, a.position);
a.action = 98;
}
if (a.action == 1) a.action = 0;
a.isFalling = false;
}
}
// While falling, horizontal speed moves 0.05 toward zero each call. fallSpeed grows by gravity
// until it reaches maximumFallSpeed. Action 5 does not move vertically.
if (a.isFalling)
{
if (a.speed > 0) a.speed -= 0.05f;
if (a.speed < 0) a.speed += 0.05f;
if (a.action != 5)
{
a.position.Y += a.fallSpeed;
}
if (a.fallSpeed < a.maximumFallSpeed) a.fallSpeed += a.gravity;
if (!a.isSelected && a.action != 9)
{
if (a.direction == 1)
{
a.position.X += a.speed;
}
if (a.direction == 2)
{
a.position.X -= a.speed;
}
}
}else{
// On the ground the ant rises 0.6 pixels per call, which lets it ride up slopes. The head probe
// below pushes it back down 1 pixel while terrain is above it.
a.fallSpeed = 0;
if (!a.isSelected && a.action != 9)
{
a.position.Y -= 0.6f;
if (a.direction == 1)
{
a.position.X += a.speed;
}
if (a.direction == 2)
{
a.position.X -= a.speed;
}
}
}
if (!a.isSelected)
{
// Head probe covers 65 to 50 pixels above the feet, trimmed 10 pixels on each side.
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2 + 10, (int)a.position.Y - 65, a.width - 20, 15), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
a.position.Y += 1;
}
}
if (!a.isSelected)
{
// Body probe covers 50 to 30 pixels above the feet. On a hit the ant turns around and steps 10
// pixels back, so the same wall does not register again next call.
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 50, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
if (a.direction == 1)
{
a.direction = 2;
a.position.X -= 10;
}else{
if (a.direction == 2)
{
a.direction = 1;
a.position.X += 10;
}
}
}
}
// An ant moving faster than 5 is switched to action 1 and falls, unless its action is one of those
// listed, which manage their own vertical state.
if (a.action != 4 && a.action != 1 && a.action != 3 && a.action != 9 && a.action != 7 && a.action != (int)GameConstants.ANT_ACTIONS.PARACHUTE && a.fallSpeed > 5)
{
a.isFalling = true;
a.action = 1;
a.frame = 1;
}
}
// Action 12 shoves every other ant within 10 pixels to 10 pixels on the far side and faces it
// away. An ant at exactly the same X is not moved.
if (a.action == 12)
{
foreach (Ant an in myAntList)
{
if (a.index != an.index)
{
if (Vector2.Distance(a.position, an.position) < 10)
{
if (a.position.X > an.position.X)
{
an.position.X = a.position.X - 10;
an.direction = 2;
}
if (a.position.X < an.position.X)
{
an.position.X = a.position.X + 10;
an.direction = 1;
}
}
}
}
}
// Action 12 holds still, and trafficFrame ping-pongs between 1 and 3.
if (a.action == 12)
{
a.speed = 0;
a.rotation = 0;
a.origin = new Vector2(76, 220);
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2 + 3, (int)a.position.Y - 20, a.width - 6, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
a.isFalling = false;
a.fallSpeed = 0f;
}
a.trafficFrameTimer++;
if (a.trafficFrameTimer > a.trafficFrameThreshold)
{
a.trafficFrameTimer = 0;
if (a.trafficFrameDirection == 1)
{
a.trafficFrame++;
if (a.trafficFrame >= 3) a.trafficFrameDirection = 2;
}else{
if (a.trafficFrameDirection == 2)
{
a.trafficFrame--;
if (a.trafficFrame <= 1) a.trafficFrameDirection = 1;
}
}
}
}else{
// Action 2 runs frames 1 to 14 with a pick sound on frame 7. Each time the frame advances and the
// tall probe (5 pixels wider on each side) returns 1, the ant sinks by digAngle and carves a
// circle just above its feet. Otherwise digAbortTimer counts toward giving up.
if (a.action == 2)
{
if (!a.isSelected) a.speed = 0.4f;
a.rotation = 0;
a.origin = new Vector2(85, 190);
a.fallSpeed = 0;
a.isFalling = false;
a.frameTimer++;
if (a.frameTimer > a.frameThreshold)
{
a.frameTimer = 0;
a.frame++;
if (a.frame == 7) createPositionalSound(FXpickAxe, player.cameraPosition, a.position);
if (a.frame > 14) a.frame = 1;
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2 - 5, (int)(a.position.Y - 65), a.width + 10, 65), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 1)
{
a.position.Y += a.digAngle;
a.deformCircleTimer = 0;
// circle is shared by all diggers; only its centre is set here, so the carve radius is the same
// for every ant.
circle._center = new Vector2(a.position.X, a.position.Y - circle._radius);
DeformTerrain(circle);
a.dustTimer++;
if (a.dustTimer > a.dustThreshold)
{
a.dustTimer = 0;
if (a.direction == 1) createDust(a.position, 1, TEXcollisionAnt);
if (a.direction == 2) createDust(a.position, 2, TEXcollisionAnt);
}
}else{
a.digAbortTimer++;
if (a.digAbortTimer > a.digAbortThreshold)
{
a.digAbortTimer = 0;
a.action = 0;
a.frame = 1;
}
}
}
a.digTimer++;
// Digging also ends after digThreshold calls, or as soon as fallSpeed exceeds 4.
if (a.digTimer > a.digThreshold || a.fallSpeed > 4)
{
a.digTimer = 0;
a.action = 0;
a.frame = 1;
}
}else{
// Action 3 ping-pongs its frame between 1 and 3. While terrain is under the feet, it carves every
// deformCircleSpeed calls and sinks by jackHammerSpeed.
if (a.action == 3)
{
if (!a.isSelected) a.speed = 0f;
a.rotation = 0;
a.origin = new Vector2(85, 190);
a.jackHammerFrameTimer++;
if (a.jackHammerFrameTimer > a.jackHammerFrameThreshold)
{
if (a.frameDirection == 1)
{
a.frame++;
if (a.frame == 3) a.frameDirection = 2;
}else{
if (a.frameDirection == 2)
{
a.frame--;
if (a.frame == 1) a.frameDirection = 1;
}
}
a.jackHammerFrameTimer = 0;
}
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 1)
{
a.isJackHammering = true;
a.deformCircleTimer++;
if (a.deformCircleTimer > a.deformCircleSpeed)
{
a.deformCircleTimer = 0;
circle._center = new Vector2(a.position.X, a.position.Y - circle._radius - 10);
DeformTerrain(circle);
}
a.dustTimer++;
if (a.dustTimer > a.dustThreshold)
{
a.dustTimer = 0;
createDust(a.position, 3, TEXcollisionAnt);
}
}else{
a.fallSpeed = 0;
a.isJackHammering = false;
// lastPosition is stored at the end of every update, so this undoes this call's movement and keeps
// the ant in place while it waits to abort.
a.position = a.lastPosition;
a.jackHammerAbortTimer++;
if (a.jackHammerAbortTimer > a.jackHammerAbortThreshold)
{
a.jackHammerAbortTimer = 0;
a.action = 0;
a.frame = 1;
if (a.FXjackHammerInstance.State == SoundState.Playing)
{
a.FXjackHammerInstance.Stop();
}
}
}
if (a.isJackHammering)
{
a.position.Y += a.jackHammerSpeed;
}
a.jackHammerTimer++;
// After jackHammerThreshold calls the ant returns to action 0. A fall faster than 10 instead turns
// it into action 4 and marks it falling.
if (a.jackHammerTimer > a.jackHammerThreshold)
{
a.isJackHammering = false;
if (a.FXjackHammerInstance.State == SoundState.Playing)
{
a.FXjackHammerInstance.Stop();
}
a.jackHammerTimer = 0;
a.action = 0;
a.color = Color.White;
a.action = 0;
}else{
if (a.fallSpeed > 10 && a.action != 1)
{
if (a.FXjackHammerInstance.State == SoundState.Playing)
{
a.FXjackHammerInstance.Stop();
}
a.isJackHammering = false;
a.jackHammerTimer = 0;
a.action = 0;
a.color = Color.White;
a.isFalling = true;
a.action = 4;
a.frame = 1;
}
}
}else{
// Action 4 ping-pongs its frame between 1 and 4. fallSpeed is cleared unless the ant is landing.
if (a.action == 4)
{
a.origin = new Vector2(136, 160);
a.speed = 0;
if (!a.landing) a.fallSpeed = 0f;
a.flyingFrameTimer++;
if (a.flyingFrameTimer > a.flyingFrameThreshold)
{
a.flyingFrameTimer = 0;
if (a.flyingFrameDirection == 1)
{
if (a.flyingFrame < 4) a.flyingFrame++;
if (a.flyingFrame >= 4) a.flyingFrameDirection = 2;
}else{
if (a.flyingFrameDirection == 2)
{
if (a.flyingFrame > 1) a.flyingFrame--;
if (a.flyingFrame <= 1) a.flyingFrameDirection = 1;
}
}
}
// Each flyer sinks 0.1 pixels per frame for each ant on its rope.
a.flyingWeight = a.antsOnRope * 0.1f;
a.position.Y += a.flyingWeight;
if (!a.hasDeployedRope)
{
// Until the rope is deployed, the ant eases toward targetHeight. It deploys when the head probe
// meets terrain or it rises above Y -50, and then restores the last position.
a.position.Y = MathHelper.SmoothStep(a.position.Y, a.targetHeight, 0.1f);
if (DetectSingleCollision(new Rectangle((int)a.position.X - 20, (int)a.position.Y - 50, 40, 10), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
a.isFalling = false;
a.fallSpeed = 0f;
a.hasDeployedRope = true;
a.position = a.lastPosition;
}else{
if (a.position.Y < -50)
{
a.isFalling = false;
a.fallSpeed = 0f;
a.hasDeployedRope = true;
a.position = a.lastPosition;
}
}
}
// While landing, the ant falls at 1 per call. When a 10 by 10 probe at its position hits terrain,
// all flyer fields reset and it walks again as action 0.
if (a.landing)
{
a.hasDeployedRope = true;
a.fallSpeed = 1;
a.isFalling = true;
if (DetectSingleCollision(new Rectangle((int)a.position.X - 20, (int)a.position.Y, 10, 10), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
createMorph(a.position);
a.action = 0;
a.frame = 1;
a.frameTimer = 0;
if (a.isFlyingRope) a.isFlyingRope = false;
if (a.hasDeployedRope) a.hasDeployedRope = false;
if (a.floatHeight > 0) a.floatHeight = 0;
if (a.isClimbing) a.isClimbing = false;
a.targetHeight = 0;
a.antsOnRope = 0;
a.flyingWeight = 0;
}
}
}else{
// Action 6 aims at birds. A gunnerTargetIndex of 0 means no target. Without a target, rotation
// eases into the band from -0.32 to -0.28. The first bird in list order that is within
// gunFiringRange and at most 100 pixels below the ant becomes the target.
if (a.action == 6)
{
a.speed = 0;
a.origin = new Vector2(161, 312);
a.isFiring = false;
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
a.isFalling = false;
a.fallSpeed = 0f;
}
foreach (Bird bird in myBirdList)
{
if (a.gunnerTargetIndex == 0)
{
if (a.rotation > -0.28f)
{
a.rotation -= 0.01f;
}else{
if (a.rotation < -0.32f)
{
a.rotation += 0.01f;
}
}
if (a.position.Y > bird.position.Y - 100)
{
if (Vector2.Distance(a.position, bird.position) < a.gunFiringRange)
{
a.gunnerTargetIndex = bird.index;
a.gunnerHasTarget = true;
}
}
}else{
if (a.gunnerTargetIndex == bird.index)
{
if (a.position.Y > bird.position.Y - 100)
{
Vector2 change = bird.position - a.position;
float angle = (float)Math.Atan2(change.Y, change.X);
// Each call turns by gunRotationSpeed times the wrapped angle difference, clamped to the range
// -0.9 to 0. The gun fires when within 0.8 radians of the target, once every gunFireSpeed calls,
// with the bullet spawning 65 pixels above the feet.
float value = MathHelper.WrapAngle(angle - a.rotation) * a.gunRotationSpeed;
a.rotation = MathHelper.WrapAngle(a.rotation + value);
if (a.rotation < -0.9f) a.rotation = -0.9f;
if (a.rotation > 0) a.rotation = 0; 
if (a.rotation < angle + 0.8f && a.rotation > angle - 0.8f)
{
if (a.gunFiringOffset < 0) a.gunFiringOffset++;
a.gunTimer++;
if (a.gunTimer > a.gunFireSpeed)
{
a.gunMuzzleFrame++;
if (a.gunMuzzleFrame > 19) a.gunMuzzleFrame = 1;
a.isFiring = true;
a.gunFiringOffset = -5;
a.gunTimer = 0;
createBullet(new Vector2(a.position.X, a.position.Y - 65), a.rotation);
}
}
}else{
// The target is dropped once the bird is more than 100 pixels below the ant.
a.gunnerTargetIndex = 0;
a.gunnerHasTarget = false;
}
}
}
}
}else{
// Action 7 steps each shield colour channel 1 per call toward shieldDefaultColor. Alpha climbs to
// 155, and at that point the shield turns active. After the first pass, shieldFrame loops from 40
// to 69.
if (a.action == 7)
{
a.speed = 0;
a.direction = 1;
a.rotation = 0;
a.origin = new Vector2(68, 167);
if (a.shieldColor.R < a.shieldDefaultColor.R) a.shieldColor.R += 1;
if (a.shieldColor.R > a.shieldDefaultColor.R) a.shieldColor.R -= 1;
if (a.shieldColor.G < a.shieldDefaultColor.G) a.shieldColor.G += 1;
if (a.shieldColor.G > a.shieldDefaultColor.G) a.shieldColor.G -= 1;
if (a.shieldColor.B < a.shieldDefaultColor.B) a.shieldColor.B += 1;
if (a.shieldColor.B > a.shieldDefaultColor.B) a.shieldColor.B -= 1;
if (a.shieldColor.A < 155) a.shieldColor.A += 1;
if (a.shieldColor.A >= 155) a.shieldActive = true;
a.shieldFrameTimer++;
if (a.shieldFrameTimer > a.shieldFrameThreshold)
{
a.shieldFrameTimer = 0;
a.shieldFrame++;
if (a.shieldFrame > 69) a.shieldFrame = 40; 
}
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
a.position.Y -= 0;
a.shieldAntGroundHeight = (int)a.position.Y;
}else{
// In the air the offset eases up to shieldAntFloatHeight. It then eases back down until it drops
// below 10.01, and the cycle repeats.
if (a.shieldAntFloatDirection == 1)
{
a.shieldAntOffset = MathHelper.SmoothStep(a.shieldAntOffset, a.shieldAntFloatHeight, 0.01f);
if (a.shieldAntOffset > a.shieldAntFloatHeight - 0.01f) a.shieldAntFloatDirection = 2;
}
if (a.shieldAntFloatDirection == 2)
{
a.shieldAntOffset = MathHelper.SmoothStep(a.shieldAntOffset, 0, 0.01f);
if (a.shieldAntOffset < 10.01f) a.shieldAntFloatDirection = 1;
}
}
}else{
// Action 8 runs a fixed sequence. It loads after more than 80 calls, animates to frame 5 and eases
// mortarAngle from 1.6 toward mortarFireAngle. It fires once when within 0.1 radians, and resets
// to action 0 after 120 more calls.
if (a.action == 8)
{
a.scale = 0.4f;
a.speed = 0;
a.origin = new Vector2(76, 190);
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
a.isFalling = false;
a.fallSpeed = 0f;
}
if (!a.mortarLoaded)
{
a.mortarFired = false;
a.mortarFireTimer = 0;
a.mortarAngle = 1.6f;
a.mortarFrameTimer++;
if (a.mortarFrameTimer > 80)
{
createPositionalSound(FXmortarLoad, player.cameraPosition, a.position);
createPositionalSound(FXmortarFlip, player.cameraPosition, a.position);
a.mortarFrameTimer = 0;
a.mortarFrame = 2;
a.mortarLoaded = true;
}
}
if (a.mortarLoaded && !a.mortarFired)
{
a.mortarFrameTimer++;
if (a.mortarFrameTimer > 5)
{
if (a.mortarFrame < 5) a.mortarFrame++;
a.mortarFrameTimer = 0;
}
a.mortarAngle = MathHelper.SmoothStep(a.mortarAngle, a.mortarFireAngle, 0.1f);
if (a.mortarAngle > a.mortarFireAngle - 0.1f && a.mortarAngle < a.mortarFireAngle + 0.1f)
{
createMortar(a.position, a.mortarAngle, a.mortarFirePower, 1);
a.mortarFired = true;
}
}
if (a.mortarFired)
{
a.mortarFireTimer++;
if (a.mortarFireTimer > 120)
{
a.action = 0;
a.frame = 1;
a.frameTimer = 0;
a.mortarFrame = 0;
a.mortarFireTimer = 0;
a.mortarFrameTimer = 0;
a.mortarLoaded = false;
a.mortarFired = false;
}
}
}else{
// Action 9 counts 60 calls as one tick, with a click each tick. After targetSuicideTimer ticks,
// the frame advances to 3 and isBlowingUp is set. The blast follows 60 calls later.
if (a.action == 9)
{
a.origin = new Vector2(85, 180);
a.speed = 0;
a.rotation = 0;
if (!a.isBlowingUp)
{
a.suicideTimerSplits++;
if (a.suicideTimerSplits >= 60)
{
FXclick.Play();
a.suicideTimerSeconds++;
a.suicideTimerSplits = 0;
}
if (a.suicideTimerSeconds >= a.targetSuicideTimer)
{
a.suicideFrameTimer++;
if (a.suicideFrameTimer > a.suicideFrameThreshold)
{
a.suicideFrameTimer = 0;
if (a.suicideFrame < 3) a.suicideFrame++;
else
{
a.isBlowingUp = true;
}
}
}
}else{
a.suicidePauseTimer++;
if (a.suicidePauseTimer > 60)
{
foreach (Worm worm in myWormList)
{
float length = Vector2.Distance(a.position, worm.position);
if (length < a.suicideBlastRadius)
{
// Simplifies to (radius - distance) / radius. For example, radius 200 and distance 50 give 0.75,
// so the worm loses (int)17.25 = 17 health, and a worm at distance 0 loses 23.
float power = ((a.suicideBlastRadius - length) / (a.suicideBlastRadius / 2)) / 2;
worm.health -= (int)(power * 23);
}
}
createPositionalSound(SPEECHdie, player.cameraPosition, a.position);
createExplosion(new Vector2(a.position.X, a.position.Y - 50), 2f);
suicideCircle._center = new Vector2(a.position.X, a.position.Y - 50);
for (int i = 0; i < 10; i++)
{
createDust(a.position, 4, TEXcollisionAnt);
}
DeformTerrain(suicideCircle);
DeformSolidTerrain(suicideCircle);
// The exploding ant is queued for removal like any dead ant.
myAntDeleteList.Add(a);
}
}
}else{
// A parachuting ant falls at a fixed 1 per call. Its scale grows 0.005 per call up to 0.4, and its
// sway eases toward 0.5 and -0.5, flipping past 0.45. The probe spans 50 pixels above the feet to
// 100 below; when it meets terrain, the ant walks and is placed 100 pixels lower.
if (a.action == (int)GameConstants.ANT_ACTIONS.PARACHUTE)
{
a.isFalling = true;
a.fallSpeed = 1;
a.origin = new Vector2(161 , 100);
if (a.scale < 0.4f) a.scale += 0.005f;
if (a.scale > 0.4f) a.scale = 0.4f;
if (a.parachuteSwayDirection == 1)
{
a.parachuteSway = MathHelper.SmoothStep(a.parachuteSway, 0.5f, 0.04f);
if (a.parachuteSway > 0.45f) a.parachuteSwayDirection = 2;
}
if (a.parachuteSwayDirection == 2)
{
a.parachuteSway = MathHelper.SmoothStep(a.parachuteSway, -0.5f, 0.04f);
if (a.parachuteSway < -0.45f) a.parachuteSwayDirection = 1;
}
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2 + 5, (int)a.position.Y - 50, a.width - 10, 150), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
a.scale = 0.4f;
a.action = 0;
a.position.Y += 100;
}
}else{
if (a.action == 98)
{
a.speed = 0;
a.fallSpeed = 0f;
a.isFalling = false;
a.origin = new Vector2(119, 51);
// color.A is a byte, so the fade from 255 takes 255 calls before the ant is deleted at 0.
a.color.A -= 1;
if (a.color.A <= 0) myAntDeleteList.Add(a);
}else{
// Action 97 stands still and cycles frames 1 to 9 every bridgeFrameThreshold calls.
if (a.action == 97)
{
a.scale = 0.4f;
a.speed = 0;
a.origin = new Vector2(76, 190);
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
a.isFalling = false;
a.fallSpeed = 0f;
}
a.frameTimer++;
if (a.frameTimer > a.bridgeFrameThreshold)
{
a.frameTimer = 0;
a.frame++;
if (a.frame >= 10) a.frame = 1;
}
}else{
if (a.action == 96)
{
a.scale = 0.4f;
a.speed = 0;
a.origin = new Vector2(183, 190);
a.catapultArmOrigin = new Vector2(220 , 220);
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
a.isFalling = false;
a.fallSpeed = 0f;
}
if (!a.catapultFired)
{
// The ant waits catapultWaitThreshold calls, then launches from 100 pixels above catapultPosition.
// The launch vector is straight up, rotated by the target rotation less 1.5 (direction 1) or less
// 4.5 (direction 2, which also starts 80 pixels lower), then scaled by catapultPower / 50; for
// example, power 500 gives a length of 10.
a.catapultRotation = a.catapultTargetRotation;
a.catapultWaitTimer++;
if (a.catapultWaitTimer > a.catapultWaitThreshold)
{
createPositionalSound(FXcatapultLaunch, player.cameraPosition, a.position);
a.catapultFired = true;
a.position = new Vector2(a.catapultPosition.X, a.catapultPosition.Y - 100);
Vector2 verticalLaunch = new Vector2(0, -1f);
Matrix directionMatrix = Matrix.CreateRotationZ(a.catapultTargetRotation);
if (a.direction == 1) directionMatrix = Matrix.CreateRotationZ(a.catapultTargetRotation - 1.5f);
if (a.direction == 2)
{
a.position.Y += 80;
directionMatrix = Matrix.CreateRotationZ(a.catapultTargetRotation - 4.5f);
}
a.catapultLaunchDirection = Vector2.Transform(verticalLaunch, directionMatrix);
a.catapultLaunchDirection *= (a.catapultPower / 50);
}
}
if (a.catapultFired)
{
a.catapultFrameTimer++;
if (a.catapultFrameTimer > a.catapultFrameThreshold)
{
a.catapultFrameTimer = 0;
if (a.catapultFrame < 3) a.catapultFrame++;
}
if (DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 30, a.width, 30), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
createDust(a.position, 3, TEXcollisionAnt);
createPositionalSound(FXcatapultImpact, player.cameraPosition, a.position);
a.action = 0;
a.frame = 1;
a.fallSpeed = 0f;
}
// Velocity is added before and after the gravity step of catapultGravity / 5, so the ant moves
// twice per call. Rotation is set so the sprite faces along the current velocity.
a.position +=  a.catapultLaunchDirection;
a.catapultLaunchDirection +=  a.catapultGravity / 5;
a.position +=  a.catapultLaunchDirection;
a.rotation = (float)Math.Atan2(a.catapultLaunchDirection.X, -a.catapultLaunchDirection.Y);
}
}else{
if (!a.isSelected)
{
// Walking frames cycle 1 to 16 for an unselected, non-climbing ant.
if (a.action == 0 && !a.isClimbing)
{
a.frameTimer++;
if (a.frameTimer > a.frameThreshold)
{
a.frameTimer = 0;
a.frame++;
if (a.frame > 16) a.frame = 1;
}
}
}
if (!a.isClimbing)
{
a.speed = 0.8f;
a.rotation = 0;
a.width = 50;
a.origin = new Vector2(57, 190);
}else{
// A climber animates only while fallSpeed is at most 2; any faster and it lets go.
if (a.fallSpeed <= 2f)
{
a.origin = new Vector2(57, 190);
a.climbingFrameTimer++;
if (a.climbingFrameTimer > a.climbingFrameThreshold)
{
a.climbingFrameTimer = 0;
a.climbingFrame++;
if (a.climbingFrame > 3) a.climbingFrame = 1;
}
}
if (a.fallSpeed > 2f)
{
a.isClimbing = false;
a.action = 0;
}
a.speed = 0;
}
// Checks every flyer's rope. An ant is on a rope when its X is between flyer X - 4 and X + 2, and
// its Y is from the flyer down to 130 pixels below. isClimbing makes sure each ant adds to
// antsOnRope only once, and each call pulls the ant up 1 pixel.
foreach(Ant ant in myAntList)
{
if (ant.action == 4)
{
// A flyer whose head hits terrain drops its rope and releases its count.
if (ant.hasDeployedRope)
{
if (DetectSingleCollision(new Rectangle((int)ant.position.X - 20, (int)ant.position.Y - 50, 40, 40), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) != 0)
{
ant.isFlyingRope = false;
ant.antsOnRope = 0;
ant.flyingWeight = 0;
}
}
if (a.position.X < ant.position.X + 2 && a.position.X > ant.position.X - 4 && a.position.Y < ant.position.Y + 130 && a.position.Y > ant.position.Y)
{
if (!a.isClimbing)
{
a.climbingIndex = ant.index;
ant.antsOnRope++;
a.isClimbing = true;
}
a.isFalling = false;
a.fallSpeed = 0;
a.position.Y -= 1;
}else{
// Leaving the band of the flyer it was climbing gives the ant an upward hop (fallSpeed -5) and
// removes it from that rope's count.
if (a.climbingIndex == ant.index)
{
if (a.isClimbing)
{
SPEECHexert.Play();
a.fallSpeed = -5;
a.isClimbing = false;
ant.antsOnRope--;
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
}
}
}
}
// Stored for the snap-back used by action 3 and action 4 on the next call.
a.lastPosition = a.position;
}
}
}
foreach(Ant a in myAntDeleteList)
{
// Every removed ant counts as killed, including ants that drowned or exploded.
player.antsKilled++;
foreach (Worm worm in myWormList)
{
if (!worm.isDead)
{
// Live worms aiming at the removed ant drop back to action 0 with no target.
if (worm.antShootIndex == a.index)
{
worm.antShootIndex = 0;
worm.action = 0;
worm.frame = 1;
}
}
}
// Clears the player's selection when the removed ant was the selected one.
if (a.index == player.antSelectedIndex)
{
player.antSelectedIndex = 0;
player.antSelected = false;
player.angleSelected = false;
}
myAntList.Remove(a);
}
// Emptied so the next call starts with no pending removals.
myAntDeleteList.Clear();
}
}
}
