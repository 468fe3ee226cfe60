using Microsoft.Xna.Framework;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// A cloud drifting left across the menu sky.
    /// </summary>
    public class MenuCloud
    {
        public Vector2 position;
        public Vector2 origin = new Vector2(250, 200);
        public float scale;
        public Color color = Color.White;
        public int speed;
        public int type;
    }
}
