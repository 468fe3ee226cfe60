using Microsoft.Xna.Framework;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// A jet that flies in from startLocation, drops bombDropTarget bombs around dropLocation, then
    /// climbs toward exitLocation.
    /// </summary>
    public class Airstrike
    {
        public Vector2 position;
        public Vector2 startLocation = new Vector2(-1000, -100);
        public Vector2 dropLocation;
        public Vector2 exitLocation = new Vector2(5000, -600);

        public float rotation = 0;
        public Vector2 origin = new Vector2(150, 50);
        public float scale = 1;
        public Color color = Color.White;

        /// <summary>
        /// Pixels moved to the right per frame.
        /// </summary>
        public float speed = 10;

        public bool flownBy = false;

        public int bombDropTarget;
        public int bombsDropped = 0;
        /// <summary>
        /// Frames between bombs.
        /// </summary>
        public int dropRate = 10;
        public int dropTimer = 0;
        public bool targetBombed = false;
    }
}
