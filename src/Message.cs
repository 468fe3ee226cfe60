using Microsoft.Xna.Framework;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// One on-screen text message. It starts fully transparent and fades in, holds for threshold
    /// frames, then fades out.
    /// </summary>
    public class Message
    {
        public string message;

        /// <summary>
        /// Vertical position as a fraction of the screen height.
        /// </summary>
        public float offset;
        public float targetOffset;

        /// <summary>
        /// Alpha 0 so the message fades in by 2 per frame while timer is 0.
        /// </summary>
        public Color color = new Color(255, 255, 255, 0);

        public int timer = 0;
        public int threshold;
    }
}
