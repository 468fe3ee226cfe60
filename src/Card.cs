/*
 * Holds one card's state: its start, current and target positions, its identity numbers, its size
 * and tint, a set of charge counters, an availability flag and a value. Fields start at fixed
 * defaults, such as a start point of (100, 600), a 50 by 75 size and a value of 100.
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
    public class Card
    {
        public Vector2 startPosition = new Vector2(100, 600);
        public Vector2 position;
        public Vector2 targetPosition;
        public float rotation;

        public string name;
        public int type;
        public int referenceNumber;
        public int width = 50;
        public int height = 75;

        public Vector2 origin = new Vector2(50, 50);
        public float scale = 1;
        public Color color = Color.White;

        public bool isCharged = false;
        public int chargeTimer = 0;
        public int chargeSpeed = 10;
        public int chargeProgress = 0;

        public bool isAvailable = true;
        public int value = 100;
	}
}
