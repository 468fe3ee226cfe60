using Microsoft.Xna.Framework;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// One menu button. It rests at 0.4 scale in white and grows toward 0.8 in yellow while
    /// selected.
    /// </summary>
    public class MenuItem
    {
        public string name;
        /// <summary>
        /// The menu this item belongs to.
        /// </summary>
        public int menuIndex;
        /// <summary>
        /// The item's place within its menu, from 1.
        /// </summary>
        public int menuItem;
        /// <summary>
        /// The TEXmenuItem index and the action the item triggers.
        /// </summary>
        public int type;

        public Vector2 position;
        public Vector2 origin = new Vector2(250, 60);
        public float rotation = 0;
        public float scale = 0.4f;
        public Color color = Color.White;

        public bool isSelected = false;
    }
}
