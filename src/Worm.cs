/*
 * Holds the full state of one worm as public fields: movement and falling, animation, death
 * animation, health, targeting, stabbing, shooting with reload, and parachute sway. Each behaviour
 * has its own timer and threshold pair, so the pairs do not interfere with one another. Fields
 * without an initializer start at zero, false or null, including position, origin and speed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AdamantAntsXBOX
{
    public class Worm
    {
        /// <summary>
        /// A reference type, so it is null until it is assigned.
        /// </summary>
        public SoundEffectInstance FXfireInstance;

        public int index;

        public Vector2 position;
        /// <summary>
        /// Has no initializer, so it starts at (0, 0), unlike the fixed pivots in the other
        /// classes.
        /// </summary>
        public Vector2 origin;
        public float rotation;
        public float speed;
        /// <summary>
        /// fallSpeed starts at 0 and isFalling starts false.
        /// </summary>
        public float fallSpeed;
        public bool isFalling;

        public bool isGhost = false;
        public float scale = 0.4f;
        public Color color = Color.White;

        public int frame;
        public int frameTimer = 0;
        /// <summary>
        /// frame has no initializer, so it starts at 0, while deathFrame starts at 1.
        /// </summary>
        public int frameThreshold = 5;

        public int type;

        public int action;
        public bool hasLanded = false;
        public bool isDead = false;

        public int deathFrameTimer = 0;
        public int deathFrameThreshold = 8;
        public int deathFrame = 1;

        public int frameDirection = 1;
        public int direction = 1;

        public int damage;
        /// <summary>
        /// damage starts at 0 and health at 23.
        /// </summary>
        public int health = 23;

        public int targetTimer = 0;
        public int targetThreshold = 300;
        public int targetUpdateTimer = 0;
        /// <summary>
        /// Targeting has two pairs: 0 against 300, and 0 against 250.
        /// </summary>
        public int targetUpdateSpeed = 250;

        /// <summary>
        /// Width and height are ints, 20 by 50.
        /// </summary>
        public int width = 20;
        public int height = 50;
        public int fallTimer = 0;
        public int fallThreshold = 5;
        public int fallToDeathSpeed = 9;
        /// <summary>
        /// fallToDeathSpeed (9) is below the cap of 15.
        /// </summary>
        public int maximumFallSpeed = 15;

        /// <summary>
        /// A float, while the speed limits above are ints.
        /// </summary>
        public float gravity = 0.2f;

        public int stabTimer = 0;
        public int stabThreshold = 10;
        /// <summary>
        /// value, antStabIndex and antShootIndex have no initializer, so each starts at 0.
        /// </summary>
        public int value;
        public int stabCeaseTimer = 0;
        public int stabCeaseThreshold = 10;
        public int antStabIndex;

        public int shootTimer = 0;
        public int shootThreshold = 150;
        public int shootCeaseTimer = 0;
        public int shootCeaseThreshold = 200;
        public int antShootIndex;
        public float shootRotation;
        /// <summary>
        /// gunOrigin and shootRotation start at zero.
        /// </summary>
        public Vector2 gunOrigin;

        public bool reloading = false;
        public int reloadTimer = 0;
        /// <summary>
        /// reloading starts false, with a threshold of 180.
        /// </summary>
        public int reloadThreshold = 180;

        public int parachuteSwayDirection = 1;
        /// <summary>
        /// Sway starts at -0.3 with a direction of +1.
        /// </summary>
        public float parachuteSway = -0.3f;
    }
}
