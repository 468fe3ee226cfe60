using System;
using Microsoft.Xna.Framework;

namespace AdamantAntsXBOX
{
public partial class Game1 : Microsoft.Xna.Framework.Game
{
/// <summary>
/// Per-frame ant update: checks fail conditions, advances each ant's current action, then removes
/// every ant queued in myAntDeleteList. Removal is deferred because myAntList is enumerated here,
/// including nested loops over it, and changing it mid-loop would throw.
/// </summary>
public void updateAnts()
{
bool condition;
condition = player.levelComplete || player.levelFailed;
if(!condition)
{
// The level fails at once when no ants and no helicopters remain, even before the survival timer
// runs out.
condition = myAntList.Count > 0 || myHelicopterList.Count > 0;
if(!condition)
{
player.levelFailed = true;
}
}
condition = player.levelComplete || player.levelFailed;
if(!condition)
{
// After 1800 frames (30 seconds at 60 frames per second) the level fails if fewer ants than
// antsToSurvive remain; before then losses never fail the level by this rule.
player.beginFailureCheckTimer++;
condition = player.beginFailureCheckTimer <= 1800;
if(!condition)
{
condition = myAntList.Count >= player.antsToSurvive;
if(!condition)
{
// The timer is reset so the check starts over if the failure flag is cleared later.
player.beginFailureCheckTimer = 0;
player.levelFailed = true;
}
}
}
foreach (Ant a in myAntList)
{
condition = a.health > 0;
if(!condition)
{
condition = !(a.FXjackHammerInstance.State == Microsoft.Xna.Framework.Audio.SoundState.Playing);
if(!condition) a.FXjackHammerInstance.Stop();
createPositionalSound(SPEECHpain[randomizer.Next(1, 6)], player.cameraPosition, a.position);
createBodyParts(a.position);
myAntDeleteList.Add(a);
}else{
// Ants below the water line (50 pixels above screenHeight * waterLine) drown and are queued for
// removal, so none of the action logic below runs for them that frame.
condition = !(a.position.Y > screenHeight * player.waterLine - 50);
if(!condition)
{
player.waterDisturbance += 0.1f;
// The jack hammer loop sound belongs to the ant, so it is stopped here; otherwise it would keep
// playing after the ant is gone.
condition = !(a.FXjackHammerInstance.State == Microsoft.Xna.Framework.Audio.SoundState.Playing);
if(!condition)
{
a.FXjackHammerInstance.Stop();
}
createPositionalSound(SPEECHpain[randomizer.Next(1, 6)], player.cameraPosition, a.position);
createPositionalSound(FXwaterSplash[randomizer.Next(1, 3)], player.cameraPosition, a.position);
myAntDeleteList.Add(a);
}else{
// Catapulted ants (action 96) skip ground handling entirely, because their flight is driven by
// catapultLaunchDirection further down.
condition = a.action == 96;
if(!condition)
{
// A strip 30 to 15 pixels above the feet is probed; no terrain there means the ant counts frames
// and only starts falling after fallThreshold, so small gaps don't trip it.
condition = !(DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2 + 5, (int)a.position.Y - 30, a.width - 10, 15), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0);
if(!condition)
{
a.fallTimer++;
condition = a.fallTimer <= a.fallThreshold;
if(!condition) a.isFalling = true;
}else{
a.fallTimer = 0;
// On landing, a fall faster than fallToDeathSpeed turns the ant into a corpse (action 98). Flying
// ants (action 4) are left out so hovering is never treated as a landing.
condition = !a.isFalling || a.action == 4;
if(!condition)
{
condition = !(a.fallSpeed > a.fallToDeathSpeed);
if(!condition)
{
createPositionalSound(SPEECHpain[randomizer.Next(1, 6)], player.cameraPosition, a.position);
for (int i = 0; i < 5; i++)
{
createDust(a.position, 3, TEXcollisionAnt);
}
createPositionalSound(FXimpact, player.cameraPosition, a.position);
a.action = 98;
}
condition = !(a.action == 1);
if(!condition) a.action = 0;
a.isFalling = false;
}
}
condition = !a.isFalling;
if(!condition)
{
// While falling, horizontal speed bleeds off by 0.05 per frame toward zero, in either direction.
condition = !(a.speed > 0);
if(!condition) a.speed -= 0.05f;
condition = !(a.speed < 0);
if(!condition) a.speed += 0.05f;
// Action 5 does not move down with fallSpeed, although fallSpeed still builds up below.
condition = a.action == 5;
if(!condition)
{
a.position.Y += a.fallSpeed;
}
condition = !(a.fallSpeed < a.maximumFallSpeed);
if(!condition) a.fallSpeed += a.gravity;
// Selected ants and ants in the explosion countdown (action 9) are never moved sideways here.
condition = a.isSelected || a.action == 9;
if(!condition)
{
condition = !(a.direction == 1);
if(!condition)
{
a.position.X += a.speed;
}
condition = !(a.direction == 2);
if(!condition)
{
a.position.X -= a.speed;
}
}
}else{
a.fallSpeed = 0;
condition = a.isSelected || a.action == 9;
if(!condition)
{
// When on ground, lifting the ant 0.6 pixels a frame keeps it from sinking into the terrain; the
// head probe below pushes it back down by 1 if it rises too far.
a.position.Y -= 0.6f;
condition = !(a.direction == 1);
if(!condition)
{
a.position.X += a.speed;
}
condition = !(a.direction == 2);
if(!condition)
{
a.position.X -= a.speed;
}
}
}
condition = a.isSelected;
if(!condition)
{
condition = DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2 + 10, (int)a.position.Y - 65, a.width - 20, 15), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
a.position.Y += 1;
}
}
condition = a.isSelected;
if(!condition)
{
// A wall at body height makes the ant turn around and step back 10 pixels, so it is clear of the
// wall on the next frame's probe.
condition = DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 50, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
condition = !(a.direction == 1);
if(!condition)
{
a.direction = 2;
a.position.X -= 10;
}else{
condition = !(a.direction == 2);
if(!condition)
{
a.direction = 1;
a.position.X += 10;
}
}
}
}
// A fallSpeed above 5 forces the falling state and action 1, but not for actions that handle their
// own vertical motion: 4, 1, 3, 9, 7 and 99.
condition = !(a.action != 4 && a.action != 1 && a.action != 3 && a.action != 9 && a.action != 7 && a.action != 99 && a.fallSpeed > 5);
if(!condition)
{
a.isFalling = true;
a.action = 1;
a.frame = 1;
}
}
// A blocker (action 12) pushes any other ant within 10 pixels to 10 pixels on its own side and
// turns it away. Ants with exactly equal X are not moved.
condition = !(a.action == 12);
if(!condition)
{
foreach (Ant an in myAntList)
{
condition = a.index == an.index;
if(!condition)
{
condition = !(Vector2.Distance(a.position, an.position) < 10);
if(!condition)
{
condition = !(a.position.X > an.position.X);
if(!condition)
{
an.position.X = a.position.X - 10;
an.direction = 2;
}
condition = !(a.position.X < an.position.X);
if(!condition)
{
an.position.X = a.position.X + 10;
an.direction = 1;
}
}
}
}
}
condition = !(a.action == 12);
if(!condition)
{
a.speed = 0;
a.rotation = 0;
a.origin = new Vector2(76, 220);
condition = DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2 + 3, (int)a.position.Y - 20, a.width - 6, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
a.isFalling = false;
a.fallSpeed = 0f;
}
a.trafficFrameTimer++;
condition = a.trafficFrameTimer <= a.trafficFrameThreshold;
if(!condition)
{
a.trafficFrameTimer = 0;
// The traffic animation ping-pongs through frames 1 to 3 rather than wrapping.
condition = !(a.trafficFrameDirection == 1);
if(!condition)
{
a.trafficFrame++;
condition = a.trafficFrame < 3;
if(!condition) a.trafficFrameDirection = 2;
}else{
condition = !(a.trafficFrameDirection == 2);
if(!condition)
{
a.trafficFrame--;
condition = a.trafficFrame > 1;
if(!condition) a.trafficFrameDirection = 1;
}
}
}
}else{
condition = !(a.action == 2);
if(!condition)
{
condition = a.isSelected;
if(!condition) a.speed = 0.4f;
a.rotation = 0;
a.origin = new Vector2(85, 190);
a.fallSpeed = 0;
a.isFalling = false;
a.frameTimer++;
condition = a.frameTimer <= a.frameThreshold;
if(!condition)
{
a.frameTimer = 0;
a.frame++;
// The pick axe sound plays once per animation cycle, on frame 7 of 14.
condition = !(a.frame == 7);
if(!condition) createPositionalSound(FXpickAxe, player.cameraPosition, a.position);
condition = a.frame <= 14;
if(!condition) a.frame = 1;
// The dig only moves on when the tall probe at body height finds terrain. With no terrain,
// digAbortTimer runs until the ant gives up and goes back to walking.
condition = !(DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2 - 5, (int)(a.position.Y - 65), a.width + 10, 65), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 1);
if(!condition)
{
// digAngle moves the ant downward each animation step, and the carved circle is placed just above
// the feet so the hole follows it.
a.position.Y += a.digAngle;
a.deformCircleTimer = 0;
circle._center = new Vector2(a.position.X, a.position.Y - circle._radius);
DeformTerrain(circle);
a.dustTimer++;
condition = a.dustTimer <= a.dustThreshold;
if(!condition)
{
a.dustTimer = 0;
condition = !(a.direction == 1);
if(!condition) createDust(a.position, 1, TEXcollisionAnt);
condition = !(a.direction == 2);
if(!condition) createDust(a.position, 2, TEXcollisionAnt);
}
}else{
a.digAbortTimer++;
condition = a.digAbortTimer <= a.digAbortThreshold;
if(!condition)
{
a.digAbortTimer = 0;
a.action = 0;
a.frame = 1;
}
}
}
a.digTimer++;
// Digging also ends after digThreshold frames, or once the ant starts falling faster than 4.
condition = a.digTimer <= a.digThreshold && !(a.fallSpeed > 4);
if(!condition)
{
a.digTimer = 0;
a.action = 0;
a.frame = 1;
}
}else{
condition = !(a.action == 3);
if(!condition)
{
condition = a.isSelected;
if(!condition) a.speed = 0f;
a.rotation = 0;
a.origin = new Vector2(85, 190);
a.jackHammerFrameTimer++;
condition = a.jackHammerFrameTimer <= a.jackHammerFrameThreshold;
if(!condition)
{
condition = !(a.frameDirection == 1);
if(!condition)
{
a.frame++;
condition = !(a.frame == 3);
if(!condition) a.frameDirection = 2;
}else{
condition = !(a.frameDirection == 2);
if(!condition)
{
a.frame--;
condition = !(a.frame == 1);
if(!condition) a.frameDirection = 1;
}
}
a.jackHammerFrameTimer = 0;
}
// Jack hammering needs ground directly under the feet. Without it the ant is put back to
// lastPosition, which stops it drifting, and it gives up after jackHammerAbortThreshold frames.
condition = !(DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 1);
if(!condition)
{
a.isJackHammering = true;
a.deformCircleTimer++;
// Terrain is carved only every deformCircleSpeed frames, which sets how fast the drill sinks
// through the terrain.
condition = a.deformCircleTimer <= a.deformCircleSpeed;
if(!condition)
{
a.deformCircleTimer = 0;
circle._center = new Vector2(a.position.X, a.position.Y - circle._radius - 10);
DeformTerrain(circle);
}
a.dustTimer++;
condition = a.dustTimer <= a.dustThreshold;
if(!condition)
{
a.dustTimer = 0;
createDust(a.position, 3, TEXcollisionAnt);
}
}else{
a.fallSpeed = 0;
a.isJackHammering = false;
a.position = a.lastPosition;
a.jackHammerAbortTimer++;
condition = a.jackHammerAbortTimer <= a.jackHammerAbortThreshold;
if(!condition)
{
a.jackHammerAbortTimer = 0;
a.action = 0;
a.frame = 1;
condition = !(a.FXjackHammerInstance.State == Microsoft.Xna.Framework.Audio.SoundState.Playing);
if(!condition)
{
a.FXjackHammerInstance.Stop();
}
}
}
condition = !a.isJackHammering;
if(!condition)
{
a.position.Y += a.jackHammerSpeed;
}
a.jackHammerTimer++;
condition = a.jackHammerTimer <= a.jackHammerThreshold;
if(!condition)
{
a.isJackHammering = false;
condition = !(a.FXjackHammerInstance.State == Microsoft.Xna.Framework.Audio.SoundState.Playing);
if(!condition)
{
a.FXjackHammerInstance.Stop();
}
a.jackHammerTimer = 0;
a.action = 0;
// action is set to 0 twice here; the second set has no extra effect.
a.color = Color.White;
a.action = 0;
}else{
// Falling faster than 10 while drilling stops the drill and switches the ant to flying (action 4)
// with isFalling set.
condition = !(a.fallSpeed > 10) || a.action == 1;
if(!condition)
{
condition = !(a.FXjackHammerInstance.State == Microsoft.Xna.Framework.Audio.SoundState.Playing);
if(!condition)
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
condition = !(a.action == 4);
if(!condition)
{
a.origin = new Vector2(136, 160);
a.speed = 0;
condition = a.landing;
if(!condition) a.fallSpeed = 0f;
a.flyingFrameTimer++;
condition = a.flyingFrameTimer <= a.flyingFrameThreshold;
if(!condition)
{
a.flyingFrameTimer = 0;
condition = !(a.flyingFrameDirection == 1);
if(!condition)
{
// The wing frame is clamped to the range 1 to 4 before the direction flips, so it ping-pongs
// without ever leaving that range.
condition = a.flyingFrame >= 4;
if(!condition) a.flyingFrame++;
condition = a.flyingFrame < 4;
if(!condition) a.flyingFrameDirection = 2;
}else{
condition = !(a.flyingFrameDirection == 2);
if(!condition)
{
condition = a.flyingFrame <= 1;
if(!condition) a.flyingFrame--;
condition = a.flyingFrame > 1;
if(!condition) a.flyingFrameDirection = 1;
}
}
}
// Each flyer sinks 0.1 pixels per frame for each ant on its rope.
a.flyingWeight = a.antsOnRope * 0.1f;
a.position.Y += a.flyingWeight;
// Until the rope is deployed, the flyer eases toward targetHeight. It stops and deploys at the
// first terrain above its head or at 50 pixels above the screen top, restoring lastPosition so it
// doesn't stay embedded.
condition = a.hasDeployedRope;
if(!condition)
{
a.position.Y = (float)MathHelper.SmoothStep(a.position.Y, a.targetHeight, 0.1f);
condition = DetectSingleCollision(new Rectangle((int)a.position.X - 20, (int)a.position.Y - 50, 40, 10), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
a.isFalling = false;
a.fallSpeed = 0f;
a.hasDeployedRope = true;
a.position = a.lastPosition;
}else{
condition = !(a.position.Y < -50);
if(!condition)
{
a.isFalling = false;
a.fallSpeed = 0f;
a.hasDeployedRope = true;
a.position = a.lastPosition;
}
}
}
// Landing forces a slow descent, and ground contact clears all rope state so the ant can walk
// again.
condition = !a.landing;
if(!condition)
{
a.hasDeployedRope = true;
a.fallSpeed = 1;
a.isFalling = true;
condition = DetectSingleCollision(new Rectangle((int)a.position.X - 20, (int)a.position.Y, 10, 10), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
createMorph(a.position);
a.action = 0;
a.frame = 1;
a.frameTimer = 0;
condition = !a.isFlyingRope;
if(!condition) a.isFlyingRope = false;
condition = !a.hasDeployedRope;
if(!condition) a.hasDeployedRope = false;
condition = a.floatHeight <= 0;
if(!condition) a.floatHeight = 0;
condition = !a.isClimbing;
if(!condition) a.isClimbing = false;
a.targetHeight = 0;
a.antsOnRope = 0;
a.flyingWeight = 0;
}
}
}else{
condition = !(a.action == 6);
if(!condition)
{
a.speed = 0;
a.origin = new Vector2(161, 312);
a.isFiring = false;
condition = DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
a.isFalling = false;
a.fallSpeed = 0f;
}
foreach (Bird bird in myBirdList)
{
condition = !(a.gunnerTargetIndex == 0);
if(!condition)
{
condition = !(a.rotation > -0.28f);
if(!condition)
{
a.rotation -= 0.01f;
}else{
condition = !(a.rotation < -0.32f);
if(!condition)
{
a.rotation += 0.01f;
}
}
condition = !(a.position.Y > bird.position.Y - 100);
if(!condition)
{
// Untargeted gunners idle near a rotation of -0.3 and lock onto the first bird in range that is at
// least 100 pixels above them. Index 0 means no target, so a bird with index 0 can never stay
// locked.
condition = !(Vector2.Distance(a.position, bird.position) < a.gunFiringRange);
if(!condition)
{
a.gunnerTargetIndex = bird.index;
a.gunnerHasTarget = true;
}
}
}else{
condition = !(a.gunnerTargetIndex == bird.index);
if(!condition)
{
condition = !(a.position.Y > bird.position.Y - 100);
if(!condition)
{
Vector2 change = bird.position - a.position;
float angle = (float)Math.Atan2(change.Y, change.X);
// The barrel turns a fraction gunRotationSpeed of the wrapped angle error each frame. It is then
// clamped to between -0.9 and 0 radians, so it only aims forward and upward.
float value = MathHelper.WrapAngle(angle - a.rotation) * a.gunRotationSpeed;
a.rotation = (float)MathHelper.WrapAngle(a.rotation + value);
condition = !(a.rotation < -0.9f);
if(!condition) a.rotation = -0.9f;
condition = !(a.rotation > 0);
if(!condition) a.rotation = 0; 
// The gun only fires within 0.8 radians of the bird. gunFiringOffset is a recoil kick set to -5
// that recovers by 1 per frame.
condition = !(a.rotation < angle + 0.8f && a.rotation > angle - 0.8f);
if(!condition)
{
condition = a.gunFiringOffset >= 0;
if(!condition) a.gunFiringOffset++;
a.gunTimer++;
condition = a.gunTimer <= a.gunFireSpeed;
if(!condition)
{
a.gunMuzzleFrame++;
condition = a.gunMuzzleFrame <= 19;
if(!condition) a.gunMuzzleFrame = 1;
a.isFiring = true;
a.gunFiringOffset = -5;
a.gunTimer = 0;
createBullet(new Vector2(a.position.X, a.position.Y - 65), a.rotation);
}
}
}else{
// The target is dropped once the bird is no longer 100 pixels above; it is not dropped for being
// out of range.
a.gunnerTargetIndex = 0;
a.gunnerHasTarget = false;
}
}
}
}
}else{
condition = !(a.action == 7);
if(!condition)
{
a.speed = 0;
a.direction = 1;
a.rotation = 0;
a.origin = new Vector2(68, 167);
// The shield colour steps 1 per channel per frame toward shieldDefaultColor. The shield only
// becomes active once alpha reaches 155.
condition = a.shieldColor.R >= a.shieldDefaultColor.R;
if(!condition) a.shieldColor.R += 1;
condition = a.shieldColor.R <= a.shieldDefaultColor.R;
if(!condition) a.shieldColor.R -= 1;
condition = a.shieldColor.G >= a.shieldDefaultColor.G;
if(!condition) a.shieldColor.G += 1;
condition = a.shieldColor.G <= a.shieldDefaultColor.G;
if(!condition) a.shieldColor.G -= 1;
condition = a.shieldColor.B >= a.shieldDefaultColor.B;
if(!condition) a.shieldColor.B += 1;
condition = a.shieldColor.B <= a.shieldDefaultColor.B;
if(!condition) a.shieldColor.B -= 1;
condition = a.shieldColor.A >= 155;
if(!condition) a.shieldColor.A += 1;
condition = a.shieldColor.A < 155;
if(!condition) a.shieldActive = true;
a.shieldFrameTimer++;
condition = a.shieldFrameTimer <= a.shieldFrameThreshold;
if(!condition)
{
a.shieldFrameTimer = 0;
a.shieldFrame++;
// After the first pass, the shield animation loops frames 40 to 69, so frames 1 to 39 act as a
// one-off intro.
condition = a.shieldFrame <= 69;
if(!condition) a.shieldFrame = 40; 
}
condition = DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
a.position.Y -= 0;
a.shieldAntGroundHeight = (int)a.position.Y;
}else{
condition = !(a.shieldAntFloatDirection == 1);
if(!condition)
{
// In the air, the shield ant bobs between an offset of about 10 and shieldAntFloatHeight.
a.shieldAntOffset = (float)MathHelper.SmoothStep(a.shieldAntOffset, a.shieldAntFloatHeight, 0.01f);
condition = !(a.shieldAntOffset > a.shieldAntFloatHeight - 0.01f);
if(!condition) a.shieldAntFloatDirection = 2;
}
condition = !(a.shieldAntFloatDirection == 2);
if(!condition)
{
a.shieldAntOffset = (float)MathHelper.SmoothStep(a.shieldAntOffset, 0, 0.01f);
condition = !(a.shieldAntOffset < 10.01f);
if(!condition) a.shieldAntFloatDirection = 1;
}
}
}else{
condition = !(a.action == 8);
if(!condition)
{
a.scale = 0.4f;
a.speed = 0;
a.origin = new Vector2(76, 190);
condition = DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
a.isFalling = false;
a.fallSpeed = 0f;
}
condition = a.mortarLoaded;
if(!condition)
{
a.mortarFired = false;
a.mortarFireTimer = 0;
a.mortarAngle = 1.6f;
a.mortarFrameTimer++;
condition = a.mortarFrameTimer <= 80;
if(!condition)
{
createPositionalSound(FXmortarLoad, player.cameraPosition, a.position);
createPositionalSound(FXmortarFlip, player.cameraPosition, a.position);
a.mortarFrameTimer = 0;
a.mortarFrame = 2;
a.mortarLoaded = true;
}
}
// A mortar takes 80 frames to load, then swings from 1.6 radians toward mortarFireAngle and fires
// once when within 0.1. It returns to walking 120 frames after firing.
condition = !a.mortarLoaded || a.mortarFired;
if(!condition)
{
a.mortarFrameTimer++;
condition = a.mortarFrameTimer <= 5;
if(!condition)
{
condition = a.mortarFrame >= 5;
if(!condition) a.mortarFrame++;
a.mortarFrameTimer = 0;
}
a.mortarAngle = (float)MathHelper.SmoothStep(a.mortarAngle, a.mortarFireAngle, 0.1f);
condition = !(a.mortarAngle > a.mortarFireAngle - 0.1f) || !(a.mortarAngle < a.mortarFireAngle + 0.1f);
if(!condition)
{
createMortar(a.position, a.mortarAngle, a.mortarFirePower, 1);
a.mortarFired = true;
}
}
condition = !a.mortarFired;
if(!condition)
{
a.mortarFireTimer++;
condition = a.mortarFireTimer <= 120;
if(!condition)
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
condition = !(a.action == 9);
if(!condition)
{
a.origin = new Vector2(85, 180);
a.speed = 0;
a.rotation = 0;
condition = a.isBlowingUp;
if(!condition)
{
// splits counts frames, so one tick lasts 60 frames (one second at 60 frames per second). The fuse
// burns until targetSuicideTimer seconds, then the wind-up frames run to 3.
a.suicideTimerSplits++;
condition = a.suicideTimerSplits < 60;
if(!condition)
{
FXclick.Play();
a.suicideTimerSeconds++;
a.suicideTimerSplits = 0;
}
condition = a.suicideTimerSeconds < a.targetSuicideTimer;
if(!condition)
{
a.suicideFrameTimer++;
condition = a.suicideFrameTimer <= a.suicideFrameThreshold;
if(!condition)
{
a.suicideFrameTimer = 0;
condition = a.suicideFrame >= 3;
if(!condition) a.suicideFrame++;
else
{
a.isBlowingUp = true;
}
}
}
}else{
a.suicidePauseTimer++;
// The blast comes 60 frames after the wind-up ends. Worm damage falls off linearly: power =
// (radius - d) / radius. For radius 200 and d = 50, power is 0.75, so damage is (int)17.25 = 17;
// at the centre it is 23.
condition = a.suicidePauseTimer <= 60;
if(!condition)
{
foreach (Worm worm in myWormList)
{
float length = Vector2.Distance(a.position, worm.position);
condition = !(length < a.suicideBlastRadius);
if(!condition)
{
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
myAntDeleteList.Add(a);
}
}
}else{
condition = !(a.action == 99);
if(!condition)
{
a.isFalling = true;
a.fallSpeed = 1;
a.origin = new Vector2(161 , 100);
condition = !(a.scale < 0.4f);
if(!condition) a.scale += 0.005f;
condition = !(a.scale > 0.4f);
if(!condition) a.scale = 0.4f;
condition = !(a.parachuteSwayDirection == 1);
if(!condition)
{
a.parachuteSway = (float)MathHelper.SmoothStep(a.parachuteSway, 0.5f, 0.04f);
condition = !(a.parachuteSway > 0.45f);
if(!condition) a.parachuteSwayDirection = 2;
}
condition = !(a.parachuteSwayDirection == 2);
if(!condition)
{
a.parachuteSway = (float)MathHelper.SmoothStep(a.parachuteSway, -0.5f, 0.04f);
condition = !(a.parachuteSway < -0.45f);
if(!condition) a.parachuteSwayDirection = 1;
}
// A parachutist lands when terrain appears anywhere in a 150-pixel tall box. It is then shifted
// down 100 pixels, which roughly cancels the early detection.
condition = DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2 + 5, (int)a.position.Y - 50, a.width - 10, 150), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
a.scale = 0.4f;
a.action = 0;
a.position.Y += 100;
}
}else{
condition = !(a.action == 98);
if(!condition)
{
a.speed = 0;
a.fallSpeed = 0f;
a.isFalling = false;
a.origin = new Vector2(119, 51);
// A corpse fades one alpha step per frame and is removed after about 255 frames.
a.color.A -= 1;
condition = a.color.A > 0;
if(!condition) myAntDeleteList.Add(a);
}else{
condition = !(a.action == 97);
if(!condition)
{
a.scale = 0.4f;
a.speed = 0;
a.origin = new Vector2(76, 190);
condition = DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
a.isFalling = false;
a.fallSpeed = 0f;
}
a.frameTimer++;
condition = a.frameTimer <= a.bridgeFrameThreshold;
if(!condition)
{
a.frameTimer = 0;
a.frame++;
condition = a.frame < 10;
if(!condition) a.frame = 1;
}
}else{
condition = !(a.action == 96);
if(!condition)
{
a.scale = 0.4f;
a.speed = 0;
a.origin = new Vector2(183, 190);
a.catapultArmOrigin = new Vector2(220 , 220);
condition = DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 20, a.width, 20), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
a.isFalling = false;
a.fallSpeed = 0f;
}
condition = a.catapultFired;
if(!condition)
{
a.catapultRotation = a.catapultTargetRotation;
a.catapultWaitTimer++;
condition = a.catapultWaitTimer <= a.catapultWaitThreshold;
if(!condition)
{
createPositionalSound(FXcatapultLaunch, player.cameraPosition, a.position);
a.catapultFired = true;
// On launch the ant is placed above the catapult. A direction of 2 lowers it 80 pixels and aims
// with a different angle offset.
a.position = new Vector2(a.catapultPosition.X, a.catapultPosition.Y - 100);
Vector2 verticalLaunch = new Vector2(0, -1f);
Matrix directionMatrix = Matrix.CreateRotationZ(a.catapultTargetRotation);
condition = !(a.direction == 1);
if(!condition) directionMatrix = Matrix.CreateRotationZ(a.catapultTargetRotation - 1.5f);
condition = !(a.direction == 2);
if(!condition)
{
a.position.Y += 80;
directionMatrix = Matrix.CreateRotationZ(a.catapultTargetRotation - 4.5f);
}
a.catapultLaunchDirection = Vector2.Transform(verticalLaunch, directionMatrix);
a.catapultLaunchDirection *= (a.catapultPower / 50);
}
}
condition = !a.catapultFired;
if(!condition)
{
a.catapultFrameTimer++;
condition = a.catapultFrameTimer <= a.catapultFrameThreshold;
if(!condition)
{
a.catapultFrameTimer = 0;
condition = a.catapultFrame >= 3;
if(!condition) a.catapultFrame++;
}
condition = DetectSingleCollision(new Rectangle((int)a.position.X - a.width / 2, (int)a.position.Y - 30, a.width, 30), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
createDust(a.position, 3, TEXcollisionAnt);
createPositionalSound(FXcatapultImpact, player.cameraPosition, a.position);
a.action = 0;
a.frame = 1;
a.fallSpeed = 0f;
}
// Position is advanced both before and after gravity is added, so each frame moves the ant by two
// velocity steps.
a.position +=  a.catapultLaunchDirection;
a.catapultLaunchDirection +=  a.catapultGravity / 5;
a.position +=  a.catapultLaunchDirection;
// The ant is rotated to face along its flight path.
a.rotation = (float)Math.Atan2((double)a.catapultLaunchDirection.X,(double)-a.catapultLaunchDirection.Y);
}
}else{
condition = a.isSelected;
if(!condition)
{
condition = a.action != 0 || a.isClimbing;
if(!condition)
{
a.frameTimer++;
condition = a.frameTimer <= a.frameThreshold;
if(!condition)
{
a.frameTimer = 0;
a.frame++;
condition = a.frame <= 16;
if(!condition) a.frame = 1;
}
}
}
// Climbing ants stand still; a fall faster than 2 knocks them off the rope.
condition = a.isClimbing;
if(!condition)
{
a.speed = 0.8f;
a.rotation = 0;
a.width = 50;
a.origin = new Vector2(57, 190);
}else{
condition = !(a.fallSpeed <= 2f);
if(!condition)
{
a.origin = new Vector2(57, 190);
a.climbingFrameTimer++;
condition = a.climbingFrameTimer <= a.climbingFrameThreshold;
if(!condition)
{
a.climbingFrameTimer = 0;
a.climbingFrame++;
condition = a.climbingFrame <= 3;
if(!condition) a.climbingFrame = 1;
}
}
condition = !(a.fallSpeed > 2f);
if(!condition)
{
a.isClimbing = false;
a.action = 0;
}
a.speed = 0;
}
foreach(Ant ant in myAntList)
{
condition = !(ant.action == 4);
if(!condition)
{
// A flyer whose head hits terrain drops its rope and releases its count.
condition = !ant.hasDeployedRope;
if(!condition)
{
condition = DetectSingleCollision(new Rectangle((int)ant.position.X - 20, (int)ant.position.Y - 50, 40, 40), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData) == 0;
if(!condition)
{
ant.isFlyingRope = false;
ant.antsOnRope = 0;
ant.flyingWeight = 0;
}
}
// An ant within a few pixels of a flyer's X, and up to 130 pixels below it, grabs the rope and
// climbs 1 pixel a frame. Leaving that band makes it jump off with fallSpeed -5, lowering the
// count on the rope it held.
condition = !(a.position.X < ant.position.X + 2 && a.position.X > ant.position.X - 4) || !(a.position.Y < ant.position.Y + 130 && a.position.Y > ant.position.Y);
if(!condition)
{
condition = a.isClimbing;
if(!condition)
{
a.climbingIndex = ant.index;
ant.antsOnRope++;
a.isClimbing = true;
}
a.isFalling = false;
a.fallSpeed = 0;
a.position.Y -= 1;
}else{
condition = !(a.climbingIndex == ant.index);
if(!condition)
{
condition = !a.isClimbing;
if(!condition)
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
// lastPosition is what the jack hammer and flyer branches restore on the next frame, so it must be
// saved after every move.
a.lastPosition = a.position;
}
}
}
foreach(Ant a in myAntDeleteList)
{
player.antsKilled++;
// Worms aiming at a removed ant go back to idle so they don't keep an index that no longer matches
// any ant.
foreach (Worm worm in myWormList)
{
condition = worm.isDead;
if(!condition)
{
condition = !(worm.antShootIndex == a.index);
if(!condition)
{
worm.antShootIndex = 0;
worm.action = 0;
worm.frame = 1;
}
}
}
// If the removed ant was selected, the selection is cleared so player input no longer points at a
// missing ant.
condition = !(a.index == player.antSelectedIndex);
if(!condition)
{
player.antSelectedIndex = 0;
player.antSelected = false;
player.angleSelected = false;
}
myAntList.Remove(a);
}
myAntDeleteList.Clear();
}
}
}
