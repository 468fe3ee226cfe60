/*
 * Holds one firework sprite with distance and range integers and frame fields. Frame starts at 2
 * with a threshold of 1, while the pivot, angle and scale have no defaults, so scale stays 0 until
 * it is set.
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
    public class Firework
    {
        public Vector2 position;
        public Vector2 origin;
        public float rotation;
        public float scale;
        public Color color = Color.White;
        public int distance;
        public int range;

        public int frame = 2;
        public int frameTimer = 0;
        public int frameThreshold = 1;
	}
}
