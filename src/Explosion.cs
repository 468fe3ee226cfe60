/*
 * Holds one explosion sprite's drawing state with a frame counter and its timing fields. The tint
 * starts as white with alpha 230 of 255, the pivot is (125, 125) and frame starts at 10.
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
    public class Explosion
    {
        public Vector2 position;
        public Vector2 origin = new Vector2(125,125);
        public float rotation;
        public float scale = 1;
        public Color color = new Color(255,255,255,230);

        public int frame = 10;
        public int frameTimer = 0;
        public int frameThreshold = 0;
	}
}
