/*
 * Holds the sky's state: current and target sky colours, a terrain colour, a glow colour and glow
 * scale, a star alpha, a string naming the current cycle, its drawing state and two
 * timer-threshold pairs.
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
    public class Sky
    {
		public Color skyColor = new Color(0,0,255,255);
		public Color terrainColor = new Color(0,0,155,255);
		public Color targetSkyColor = new Color(249,233,40,255);
		public Color glowColor;
		public byte starAlpha = 255;
		public string currentCycle;

		public bool isActive = true;
		public float glowScale = 0;

		public Vector2 position = new Vector2(600,500);
		public Vector2 origin = new Vector2(200,200);
		public float rotation = 0;
		public float scale = 0.5f;
		public Color color = Color.White;

		public int skyColorTimer = 0;
		public int skyColorThreshold = 5;
		public int bodyColorTimer = 0;
		public int bodyColorThreshold = 10;

        /// <summary>
        /// The constructor overrides only the height of the default (600, 500) position and
        /// replaces the pivot; for example, Sky(300, pivot) starts at (600, 300).
        /// </summary>
        public Sky(int height, Vector2 setOrigin)
		{
            position.Y = height;
            origin = setOrigin;
		}
	}
}
