/*
 * Holds one cloud sprite's drawing state together with a speed, an int type and a storm-cloud flag
 * that starts false; the pivot defaults to (250, 200).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AdamantAntsXBOX
{
    public class Cloud
    {
		public Vector2 position;
		public Vector2 origin = new Vector2(250, 200);
		public float rotation;
		public float scale;
		public Color color;
		public float speed;
		public int type;
		public bool isStormCloud = false;
	}
}
