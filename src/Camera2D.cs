/*
 * Keeps a 2D camera's position, rotation and scale and, as a game component, rebuilds its view
 * matrix from them on every Update. Initialize sets the starting values, and until it runs scale
 * is still 0, so any matrix built before then collapses everything to a point. Transform is
 * overwritten on each Update, so a value assigned through its setter lasts only until the next
 * Update.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace AdamantAntsXBOX
{
    public class Camera2D : GameComponent
    {
        private Matrix transform;
        private Vector2 position;
        private float rotation;
        private float scale;

        private float speed;

        public float lastScale;

        private GraphicsDevice graphicsDevice;

        private bool manualcamera;

        public Matrix Transform
        {
            get { return transform; }
            set { transform = value; }
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public bool ManualCamera
        {
            get { return manualcamera; }
            set { manualcamera = value; }
        }

        public Camera2D(Game game, bool manualcamera) : base(game)
        {
            this.graphicsDevice = game.GraphicsDevice;
            this.manualcamera = manualcamera;
        }

        public override void Initialize()
        {
            position = new Vector2(640, 360);
            rotation = 0;
            scale = 1.0f;
            speed = 2.0f;

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Rotates by the negated angle, then scales, then moves by the screen centre (640,
            // 360) plus the scaled position. With Initialize's defaults, position (640, 360) and
            // scale 1, the translation comes to (1280, 720).
            transform = Matrix.CreateRotationZ(-rotation) * Matrix.CreateScale(new Vector3(scale, scale, scale)) * Matrix.CreateTranslation(new Vector3(640 + position.X*scale, 360 + position.Y*scale, 0));
            base.Update(gameTime);
        }
    }
}
