/*
 * Holds the menu's state: open and in-progress flags, a height starting at 1200, current and
 * target menu numbers, a size, loading-progress flags and a stored height. It also holds the
 * numbering of the pause menu's entries.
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
    public class Menu
    {
        public bool menuOpen = false;
        public bool gameInProgress = false;

        public float menuHeight = 1200;
        public int menuPosition = 1;
        public int targetMenu;
        public int currentMenu = 1;
        public int size;

        public bool loadTopReached = false;
        public bool loadBottomReached = false;
        public bool contentLoaded = false;
        public bool loadingContent = false;
        public bool loadingText = false;

        public float level2ItemHeight;

        /// <summary>
        /// The item numbers of the pause menu's entries.
        /// </summary>
        public enum menuItem
        {
            /// <summary>
            /// Numbering starts at 1, which matches the default of 1 for both menuPosition and
            /// currentMenu.
            /// </summary>
            Start = 1,
            Options = 2,
            Exit = 3
        }
	}
}
