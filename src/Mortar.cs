using Microsoft.Xna.Framework;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// A mortar shell in flight. Type 1 is a mortar ant's shell and type 2 an airstrike bomb.
    /// </summary>
    public class Mortar
    {
        public int type;

        public Vector2 position;
        public float rotation;
        public Vector2 direction;

        /// <summary>
        /// Added to direction as gravity / 10 on each of the two steps per frame.
        /// </summary>
        public Vector2 gravity = new Vector2(0, 1);

        /// <summary>
        /// Worms within this distance of the impact take up to 23 damage.
        /// </summary>
        public int blastRadius = 100;

        public Vector2 origin = new Vector2(10, 10);
        public float scale = 1;
        public Color color = Color.White;

        public int smokeTrailTimer = 0;
    }
}
