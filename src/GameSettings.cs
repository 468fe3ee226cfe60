/*
 * Holds display, performance and audio options as public fields with initial values. The class is
 * public, has an implicit parameterless constructor and exposes only public fields, which is the
 * shape XmlSerializer, imported here, can handle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;



namespace AdamantAntsXBOX
{
    public class GameSettings
    {
        public int resolution = 1280;

        public bool weatherEffectsEnabled = true;

        public bool bloomEnabled = true;

        /// <summary>
        /// 0 is the starting level; it is an int rather than a bool, so it can hold more than two
        /// settings.
        /// </summary>
        public int multiSamplingLevel = 0;

        public bool verticalSyncEnabled = true;

        public bool fixedTimeStep = true;

        public int particleCount = 2; // 0=never, 1 = writen, 2= normal, 3=lots

        public bool smokeTrailsEnabled = true;

        /// <summary>
        /// The default of 3 is distinct from 0, which the trailing note marks as never.
        /// </summary>
        public int smokeTrailUpdateRate = 3; // never=0

        public bool windowedMode = false;

        public bool afterEffectsEnabled = true;

        public int afterEffectUpdateRate = 0; // 0=always.

        /// <summary>
        /// Music and sound are separate bools, so each can be switched off alone.
        /// </summary>
        public bool musicOn = true;
        
        public bool soundOn = true;
    }
}
