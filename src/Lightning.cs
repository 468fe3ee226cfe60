using Microsoft.Xna.Framework;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// One lightning strike. TEXlightning only holds frames 4 to 12, so frame starts at 4.
    /// </summary>
    public class Lightning
    {
        public Vector2 position;
        public Vector2 origin;
        public float rotation;
        public float scale;
        public Color color = Color.White;

        public int frame = 4;
    }
}
