/*
 * Holds the state of one feather particle as public fields. Motion and spin start at zero until
 * they are set, while the pivot, scale and lifetime limit have fixed defaults.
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
    public class Feather
    {
        public Vector2 position;
        public float rotation;
        /// <summary>
        /// Both rotationSpeed and speed (a Vector2) start at zero.
        /// </summary>
        public float rotationSpeed;
        public Vector2 speed;
        public int type;

        public Vector2 origin = new Vector2(34, 51);

        /// <summary>
        /// 0.4 matches the default Worm.scale.
        /// </summary>
        public float scale = 0.4f;
        public Color color = Color.White;
        public int lifeTimer = 0;
        /// <summary>
        /// lifeTimer starts at 0 against a limit of 100, five times SmokeTrail's limit of 20.
        /// </summary>
        public int lifeThreshold = 100;
    }
}
