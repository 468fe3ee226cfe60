/*
 * Holds the state of one bird as public fields, covering position, attack, health, icon and
 * animation. Any fields without an initializer start at zero, false or null. The class is a
 * reference type, so every holder of one Bird shares and changes the same state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AdamantAntsXBOX
{
    public class Bird
    {
        /// <summary>
        /// A reference type, so it is null until it is assigned.
        /// </summary>
        public SoundEffectInstance FXdiveInstance;

        public bool isBlinking = false;
        public bool isMiniBird = false;

        /// <summary>
        /// Width, height, scale, speed and type have no initializer, so they all start at 0.
        /// </summary>
        public int width;
        public int height;

        public Vector2 position;
        public float rotation;
        public Vector2 origin = new Vector2(113, 127);

        public float scale;
        public int type;

        /// <summary>
        /// Starts at 23, the same as Worm.health.
        /// </summary>
        public int health = 23;

        public float speed;
        public Color color = Color.White;

        public bool isAttacking = false;
        public float attackSpeed;
        public int attackDistance;
        public Vector2 targetPosition;
        public Rectangle boundingBox;
        public int index;
        /// <summary>
        /// A tenth of AtomBomb.blastRadius (500).
        /// </summary>
        public int attackBlastRadius = 50;

        public int smokeTrailTimer = 0;

        public bool exclamation = false;
        public int exclamationTimer = 0;
        /// <summary>
        /// iconDirection starts at 1, which is a sign rather than a size.
        /// </summary>
        public float iconScale = 0.2f;
        public int iconDirection = 1;

        public bool targetedByGuns = false;

        /// <summary>
        /// Frame numbering starts at 1, not 0; deathFrame in Worm starts at 1 as well.
        /// </summary>
        public int frame = 1;
        public int frameTimer = 0;
        public int frameSpeed = 5;

        /// <summary>
        /// Starts at +1, the same as Bird.iconDirection.
        /// </summary>
        public int frameDirection = 1;

    }
}
