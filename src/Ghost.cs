using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// A dead worm's angel that floats upward, flickering through frames 1 to 4, and fades out.
    /// </summary>
    public class Ghost
    {
        public Vector2 position;
        public Vector2 origin;
        public float rotation = 0;
        public float scale;
        public Color color;
        public int direction;
        public Texture2D texture;

        public int frame = 1;
        public int frameTimer = 0;
        public int frameThreshold = 5;

        public int fadeTimer = 0;
        /// <summary>
        /// Alpha drops by 1 every fadeSpeed + 1 frames.
        /// </summary>
        public int fadeSpeed = 1;
    }
}
