/*
 * Holds weather state as public fields. The flags start false and the timers start at zero, while
 * the chance and threshold values are fixed defaults.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AdamantAntsXBOX
{
    public class Weather
    {
        /// <summary>
        /// These have no initializer, so both start at 0.
        /// </summary>
        public int rainDuration;
        public int thunderDuration;

        /* CLOUDS */
        public int cloudCover = 1;
        /// <summary>
        /// cloudCover starts at 1 and cloudChance at 1200.
        /// </summary>
        public int cloudChance = 1200;

        /* RAIN */
        public int chanceOfRain = 5000;
        /// <summary>
        /// chanceOfRain is 5000 and chanceOfThunderInRain is 3000.
        /// </summary>
        public int chanceOfThunderInRain = 3000;

        /* WEATHER */
        public bool isCloudy = false;
        public bool isRaining = false;
        public bool isThunderstorm = false;

        /* RESET */
        public int rainInitializationTimer = 0;

        /// <summary>
        /// The timer starts at 0 against a threshold of 2000.
        /// </summary>
        public int rainInitializationThreshold = 2000;

        /* RAIN */
        public int rainTimer = 0;

        /* THUNDER */
        public int thunderTimer = 0;
        /// <summary>
        /// The alpha is 0, so this starts fully transparent white.
        /// </summary>
        public Color thunderCurtainColor = new Color(255, 255, 255, 0);
        /* DISPLAY */
        public float rainAmbienceVolume = 0;
    }
}
