/*
 * Holds one target as plain public fields: a position, rotation, index, a size of 5 and an integer
 * speed of 8.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AdamantAntsXBOX
{
     public class Target
    {
        public Vector2 position;
        public float rotation;
        public int index;

        public int boundingSize = 5;

        public int speed = 8;
    }
}
