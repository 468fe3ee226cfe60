/*
 * Holds one helicopter's state: a sound-effect instance, its start, drop-off and exit points, its
 * drawing state, and a payload count measured against a delivered count. It also keeps hover and
 * blade animation counters, flags for the drop sequence and an ownership flag that starts true.
 * Every drop-sequence flag starts false, and the payload starts at 10 with none delivered.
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
    public class Helicopter
    {
		public SoundEffectInstance FXheliInstance;
        public Vector2 position;
		public Vector2 startPosition;
        public Vector2 dropOffPosition;
        public Vector2 exitPosition;
		public Vector2 origin = new Vector2(255,205);
		public float rotation = 0;
		public float scale = 0.4f;
		public Color color = Color.White;

        public int payLoad = 10;
        public int payLoadDelivered = 0;

		public bool active = true;

        // animation 
		public Vector2 hoverOffset = new Vector2(0,0);
		public Vector2 hoverOffsetTarget = new Vector2(0, 0);
		public int hoverTimer = 0;
		public int hoverThreshold = 50;

		public int frame = 1;
		public int frameTimer = 0;
		public int frameThreshold = 5;
		
		public int bladeDirection = 1;
		public float rearBladeRotation;
		public int bladeTimer = 0;
		public int bladeThreshold = 1;	

		// drop sequence
		public bool dropOffReached = false;
		public bool doorsOpen = false;
		public bool lastAntDropped = false;
		public bool dropComplete = false;

        // Assignment
        public bool belongsToAnts = true;
	}
}
