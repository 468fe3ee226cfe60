/*
 * Runs the per-frame logic for capture flags, and spawns and animates body-part debris and
 * parachuting ants. updateFlags recounts captured flags, animates each flag and drops it onto
 * terrain, and switches flag ownership between ants and worms by distance. A capture also sends
 * helicopters to the flags still available. Removals are queued in separate delete lists and
 * applied after the loop, because removing items from a list during foreach throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Video;
using System.Xml.Serialization;


namespace AdamantAntsXBOX
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
		#region Flags

		public void updateFlags()
		{
			// The count is rebuilt from zero on every call, counting NOT_USED flags as captured.
			// The completion check sits inside the loop, so an empty flag list never completes the
			// level.
			player.flagsCollected = 0;
			
            foreach(Flag tempFlag in myFlagList)
            {
				if (tempFlag.type == (int)GameConstants.FLAG_PROPERTIES.NOT_USED)player.flagsCollected ++;
				
				if (player.levelComplete==false)
				{
					if (player.flagsCollected >=myFlagList.Count)
					{
						player.levelComplete = true;
						player.levelFailTimer = 0;
					}
				}
			}
			
            foreach(Flag tempFlag in myFlagList)
            {
				tempFlag.frameTimer ++;
				// fallThreshold also sets the animation delay: with a threshold of 3, the frame
				// advances every 4th call and cycles through 1 to 5.
				if (tempFlag.frameTimer >tempFlag.fallThreshold)
				{
					tempFlag.frameTimer = 0;
					tempFlag.frame ++;
					if (tempFlag.frame > 5)tempFlag.frame = 1;
				}
				
				// The probe is an 8x90 box starting 34 left of and 100 above the flag's position;
				// any terrain hit stops the fall. fallTimer is not reset on contact, so once it
				// has passed the threshold, a flag that loses ground falls at once.
				if (DetectSingleCollision (new Rectangle((int)tempFlag.position.X-34, (int)tempFlag.position.Y-100, 8, 90), new Rectangle(0, 0, TEXcurrentTerrain.Width, TEXcurrentTerrain.Height), COLterrainData)!=0)
				{
					tempFlag.isFalling = false;
					tempFlag.fallSpeed = 0;
				}
				else
				{
					tempFlag.fallTimer ++;
					if (tempFlag.fallTimer > tempFlag.fallThreshold) tempFlag.isFalling = true;
					
				}
				
				if (tempFlag.isFalling == true)
				{
					tempFlag.position.Y += tempFlag.fallSpeed;
					// Speed grows by gravity until it reaches at least 10, and can overshoot 10 by
					// less than one gravity step.
					if (tempFlag.fallSpeed < 10) tempFlag.fallSpeed += tempFlag.gravity;
				}
				
				if (tempFlag.type == (int)GameConstants.FLAG_PROPERTIES.FLAG_AVAILABLE)
				{
					foreach (Worm tempWorm in myWormList)
					{
						// Any worm within 200 holds the timer at zero, so ants can capture only
						// after worms have stayed away for more than switchTeamThreshold frames.
						if (Vector2.Distance(tempFlag.position, tempWorm.position) < 200)
						{
							tempFlag.switchTeamTimer = 0;
						}
					}
					
					tempFlag.switchTeamTimer ++;
					foreach (Ant tempAnt in myAntList)
					{
						if (tempFlag.switchTeamTimer > tempFlag.switchTeamThreshold)
						{
							if (Vector2.Distance(tempFlag.position, tempAnt.position) < 50)
							{
								player.reinforcements = true;
								// Resetting the timer makes every other ant in range fail the
								// threshold check, so one capture happens per flag per frame. The
								// message number uses flagsCollected counted before this capture.
								tempFlag.switchTeamTimer = 0;
								createMessage ("Flag " + (player.flagsCollected+1) + " Of " + myFlagList.Count + " Captured!", 200);
								tempFlag.type = (int)GameConstants.FLAG_PROPERTIES.NOT_USED;
								FXflagCapture.Play();
							}
						}
					}
				}
				else if (tempFlag.type == (int)GameConstants.FLAG_PROPERTIES.NOT_USED)
				{
					foreach (Worm tempWorm in myWormList)
					{
						// The first worm in range retakes the flag; the loop stops there.
						if (Vector2.Distance(tempFlag.position, tempWorm.position) < 50)
						{
							createMessage ("The Enemy Has Captured A Flag!", 200);
							tempFlag.type = (int)GameConstants.FLAG_PROPERTIES.FLAG_AVAILABLE;
							FXflagLose.Play();
							break;
						}
					}
				}
			}
				
			if (player.reinforcements==true)
			{
				foreach(Flag tempFlag in myFlagList)
				{
					if (tempFlag.type == (int)GameConstants.FLAG_PROPERTIES.FLAG_AVAILABLE)
					{
						// Helicopters are sent only on levels 11 and 12, one per flag still
						// available. The flag is then cleared, so this runs once per capture
						// frame.
						if (player.currentLevel==11)createHelicopter (new Vector2(tempFlag.position.X-200, -300), new Vector2(tempFlag.position.X, tempFlag.position.Y-120), new Vector2(tempFlag.position.X+500, -300), false, 1);
						if (player.currentLevel==12)createHelicopter (new Vector2(tempFlag.position.X-200, -300), new Vector2(tempFlag.position.X, tempFlag.position.Y-200), new Vector2(tempFlag.position.X+500, -300), false, 2);
					}
				}
				player.reinforcements = false;
			}


						
			if (myFlagDeleteList.Count > 0)
			{
				foreach(Flag tempFlag in myFlagDeleteList)
				{
					myFlagList.Remove(tempFlag);
				}
				myFlagDeleteList.Clear();
			}
		}

		#endregion
		
		#region Body Parts

		public void createBodyParts(Vector2 position)
		{
			// Creates six pieces, whose types are 1 to 6.
			for (int loop=1; loop <=6; loop ++)
			{
				bodyParts = new BodyParts();
				bodyParts.position = position;
				// Next excludes its upper bound, so rotation speed falls in -0.2 to 0.18, X speed
				// in -2.5 to 2.495, and Y speed in -6 to -2.01, which is upward.
				bodyParts.rotationSpeed = (float)randomizer.Next (-10,10)/50;
				bodyParts.speed.X = (float)randomizer.Next (-500,500)/200;
				bodyParts.speed.Y = (float)randomizer.Next (-600, -200)/100;
				bodyParts.type = loop;
				myBodyPartsList.Add(bodyParts);
			}
		}

		public void updateBodyParts()
		{
            foreach (BodyParts tempBodyPart in myBodyPartsList)
            {
				tempBodyPart.rotation += tempBodyPart.rotationSpeed;
				tempBodyPart.position.X +=tempBodyPart.speed.X;
				tempBodyPart.position.Y +=tempBodyPart.speed.Y;
                // Horizontal speed decays toward ±1, not to zero, while vertical speed accelerates
                // downward up to about 15.
                if (tempBodyPart.speed.X > 1)tempBodyPart.speed.X -= 0.01f;
                if (tempBodyPart.speed.X < -1)tempBodyPart.speed.X += 0.01f;
                if (tempBodyPart.speed.Y < 15)tempBodyPart.speed.Y += 0.04f;
				tempBodyPart.lifeTimer ++;
				if (tempBodyPart.lifeTimer > tempBodyPart.lifeThreshold)
				{
					// After lifeThreshold, alpha drops by one per frame, so a fully opaque piece
					// is removed after 255 more frames.
					tempBodyPart.color.A -=1;
					if (tempBodyPart.color.A <=0)myBodyPartsDeleteList.Add(tempBodyPart);
				}
			}
			if (myBodyPartsDeleteList.Count > 0)
			{
				foreach(BodyParts tempBodyPart in myBodyPartsDeleteList)
				{
					myBodyPartsList.Remove(tempBodyPart);
				}
				myBodyPartsDeleteList.Clear();
			}
		}

		#endregion
		
		#region Ants
		
		public void createAnts(Vector2 position)
		{
			// Ants arrive one at a time, each after antSpawnSpeed+1 calls, until antSpawnTarget is
			// reached.
			if (player.antsSpawned <player.antSpawnTarget)
			{
				player.antSpawnTimer ++;
				if (player.antSpawnTimer > player.antSpawnSpeed)
				{

					ant = new Ant();
                    ant.index = randomizer.Next(1, 100000);
					ant.action = (int)GameConstants.ANT_ACTIONS.PARACHUTE;
					ant.origin = new Vector2(161,100);
					ant.scale = .2f;
					ant.parachuteSway = (float)randomizer.Next(-10, 10)/100;
					// Next(1, 3) returns 1 or 2.
					ant.parachuteSwayDirection = randomizer.Next(1, 3);
					ant.position = position;
					// Each ant owns its own looping sound instance.
					ant.FXjackHammerInstance = FXjackHammer.CreateInstance();
					ant.FXjackHammerInstance.IsLooped = true;
					
					myAntList.Add(ant);
					player.antSpawnTimer = 0;
					player.antsSpawned ++;
				}
			}
		}

		#endregion
    }
}
