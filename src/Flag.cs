using Microsoft.Xna.Framework;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// A capture-mode flag. type is both the team and the state: 1 is held by the ants (drawn
    /// with TEXantFlag) and 2 by the worms (TEXwormFlag), which ants can capture.
    /// </summary>
    public class Flag
    {
        public Vector2 position;
        public Vector2 origin = new Vector2(50, 100);
        public float rotation = 0;
        public float scale = 1;
        public Color color = Color.White;

        public int type;

        public int frame = 1;
        public int frameTimer = 0;

        public bool isFalling = false;
        public float fallSpeed = 0;
        public float gravity = 0.2f;
        public int fallTimer = 0;
        /// <summary>
        /// Paces both the animation frames and the delay before falling.
        /// </summary>
        public int fallThreshold = 5;

        public int switchTeamTimer = 0;
        /// <summary>
        /// Frames with no worm within 200 before an ant can take the flag.
        /// </summary>
        public int switchTeamThreshold = 100;
    }
}
