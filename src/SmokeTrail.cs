/*
 * Holds the state of one smoke puff as public fields. Spin and colour are not initialized, and
 * lifeThreshold sets a short default lifetime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace AdamantAntsXBOX
{
    public class SmokeTrail
    {
        public Vector2 position;
        public float rotation;
        public Vector2 origin = new Vector2(50, 50);

        public float scale = 0.5f;
        /// <summary>
        /// Has no initializer, so it starts as the all-zero Color struct, which is transparent
        /// black.
        /// </summary>
        public Color color;
        public int lifeTimer = 0;
        /// <summary>
        /// 20, a fifth of Feather's limit of 100.
        /// </summary>
        public int lifeThreshold = 20;
        public float rotationSpeed;
    }
}
