/*
 * Holds the state of one raindrop as public fields, with a fixed pivot, tilt, scale and starting
 * speed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AdamantAntsXBOX
{
    public class Rain
    {
        public Vector2 position;

        public Vector2 origin = new Vector2(10, 10);
        public float rotation = 0.1f;
        public float scale = 1.0f;
        public Color color = Color.White;
        public float speed = 2;
        /// <summary>
        /// Negative while speed starts at a positive 2, so the two have opposite signs.
        /// </summary>
        public float acceleration = -0.001f;

        /// <summary>
        /// Has no initializer, so it starts at 0.
        /// </summary>
        public int resetHeight;

    }
}
