/*
 * Holds one sun collectible: its drawing state, a value of 50, a collected flag, and a drop
 * distance and drop speed with an angle. It also holds a collect speed with an acceleration toward
 * a HUD point of (-200, 100), and a duration counter with a threshold of 500.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AdamantAntsXBOX
{
    public class SunCollectible
    {
		public Vector2 position;
		public Vector2 origin = new Vector2(60,60);
		public float rotation = 0;
		public float scale = 0.5f;
		public Color color = Color.White;

		public int value = 50;

		public bool isCollected = false;
		public int targetDropDistance;

		public float dropSpeed = 2.0f;
		public float angle;

		public float collectSpeed = 5.0f;
		public float collectAcceleration = 0.3f;
		public Vector2 targetHUDposition = new Vector2(-200,100);

		public int durationTimer = 0;
		public int durationThreshold = 500;
	}
}
