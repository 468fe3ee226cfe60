/*
 * Holds the state of one worm bullet as public fields. type, damage and distance start at 0, and
 * the remaining fields have fixed defaults.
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
    public class WormBullet
    {
        public Vector2 position;
        public float rotation;
        public int type;
        public int damage;
        public int distance;

        /// <summary>
        /// The same pivot as AABullet, but this bullet starts at scale 0.1 rather than 0.5.
        /// </summary>
        public Vector2 origin = new Vector2(50, 18);
        public float scale = 0.1f;
        public Color color = Color.White;
        /// <summary>
        /// An int of 2, whereas AABullet.speed is a float of 20.
        /// </summary>
        public int speed = 2;
        /// <summary>
        /// 400, four times AABullet.range.
        /// </summary>
        public int range = 400;

        public int afterEffectTimer = 0;
    }
}
