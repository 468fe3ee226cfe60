using Microsoft.Xna.Framework;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// One piece of a dead ant (type 1 to 6) that flies off, spins and fades out.
    /// </summary>
    public class BodyParts
    {
        public int type;

        public Vector2 position;
        public Vector2 speed;
        public float rotation = 0;
        public float rotationSpeed;

        public Vector2 origin = new Vector2(50, 50);
        /// <summary>
        /// The ant's own drawing scale.
        /// </summary>
        public float scale = 0.4f;
        public Color color = Color.White;

        public int lifeTimer = 0;
        /// <summary>
        /// After this many frames the alpha drops by 1 per frame.
        /// </summary>
        public int lifeThreshold = 100;
    }
}
