/*
 * Holds the state of one atom bomb as plain public fields. Position and dropLocation both start at
 * (0, 0), and isDropped starts false until some holder sets them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AdamantAntsXBOX
{
    public class AtomBomb
    {
        public Vector2 position;
        public Vector2 dropLocation;
        public bool isDropped = false;

        public Vector2 origin = new Vector2(57, 102);
        public float rotation = 0;

        public float scale = 1;
        public Color color = Color.White;
        public float speed = 5;
        /// <summary>
        /// The speed of 5 and the acceleration of 0.01 are separate floats, so the speed can change
        /// without resetting the acceleration.
        /// </summary>
        public float acceleration = 0.01f;

        /// <summary>
        /// 500 is ten times the 50 in Bird.attackBlastRadius.
        /// </summary>
        public int blastRadius = 500;

        public int launchTimer = 0;
        /// <summary>
        /// The launch pair and the drop pair each start at 0 with a threshold of 200, and each pair
        /// is kept separately.
        /// </summary>
        public int launchThreshold = 200;

        public int dropTimer = 0;
        public int dropThreshold = 200;
    }
}
