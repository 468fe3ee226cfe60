using Microsoft.Xna.Framework;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// A circle used to carve craters out of the terrain. X, Y and Radius read _center and _radius,
    /// so moving _center moves the circle.
    /// </summary>
    public class Circle
    {
        public Vector2 _center;
        public float _radius;

        public Circle(Vector2 center, float radius)
        {
            _center = center;
            _radius = radius;
        }

        public float X
        {
            get { return _center.X; }
        }

        public float Y
        {
            get { return _center.Y; }
        }

        public float Radius
        {
            get { return _radius; }
        }

        /// <summary>
        /// True when the point is inside the circle or on its edge.
        /// </summary>
        public bool Contains(Point point)
        {
            float dx = point.X - _center.X;
            float dy = point.Y - _center.Y;
            return dx * dx + dy * dy <= _radius * _radius;
        }
    }
}
