/*
 * Holds the state of one ant bullet as public mutable fields with no behaviour; each new instance
 * starts from the initial values below.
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
    public class AABullet
    {
        public Vector2 position;
        public float rotation;
        /// <summary>
        /// The same pivot (50, 18) as WormBullet, but this bullet starts at scale 0.5 rather than
        /// 0.1.
        /// </summary>
        public Vector2 origin = new Vector2(50, 18);

        public float scale = 0.5f;
        public Color color = Color.White;
        /// <summary>
        /// A float, unlike WormBullet.speed, which is an int.
        /// </summary>
        public float speed = 20;

        public int afterEffectTimer = 0;
        public int distance = 0;
        /// <summary>
        /// Distance starts at 0 and range at 100, a quarter of the worm bullet's 400.
        /// </summary>
        public int range = 100;
    }
}
