/*
 * Holds one morph sprite's drawing state and a frame counter. It starts tinted white at full size,
 * unrotated, with frame 10 and a pivot at (100, 150).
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
    public class Morph
    {
        public Vector2 position;
        public Vector2 origin = new Vector2(100,150);
        public float rotation = 0;
        public float scale = 1;
        public Color color = Color.White;

        public int frame = 10;
	}
}
