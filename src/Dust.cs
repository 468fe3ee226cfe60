/*
 * Holds one dust particle: its drawing state plus a per-axis speed vector and a rotation speed. It
 * starts at scale 1, tinted white, and pivots at (50, 50).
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
    public class Dust
    {
        public Vector2 position;
        public Vector2 origin = new Vector2(50, 50);
        public float rotation;
        public float scale = 1;
        public Color color = Color.White;
        public Vector2 speed;
        public float rotationSpeed;
	}
}
