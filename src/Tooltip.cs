/*
 * Holds one tooltip's text, where it is drawn and its pivot, plus a counter that starts at 0 with
 * a threshold of 5.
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
    public class Tooltip
    {
        public Vector2 position;
        public Vector2 origin;
        public string tooltipText;

		public int timer = 0;
		public int threshold = 5;
	}
}
