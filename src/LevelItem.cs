/*
 * Holds one entry of a level list: its number, an unlock flag that starts false, a best score
 * starting at 0, a highlight flag, and a screen position and tint.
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
    public class LevelItem
    {
        public int levelNumber;
        public bool levelIsUnlocked = false;
        public int bestScore = 0;
        public bool levelIsHighlighted = false;
        public Vector2 position;
        public Color color;
	}
}
