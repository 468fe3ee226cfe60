/*
 * Loads every texture the game draws through the XNA content manager into Game1's texture fields
 * and 1-based or offset-indexed arrays, then moves the game on to its opening state. Frame
 * sequences come from loops that build asset names by appending the loop counter to a fixed
 * prefix; single assets are loaded one call at a time. Each Content.Load throws if its asset is
 * missing, which ends the method before the menu flags and game state at its end are changed. The
 * arrays must already exist and be long enough for the highest index each loop or assignment uses.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Synchronous load of all textures. The menu loading flags and the switch to the opening
        /// state come last, so they only happen once every load before them has succeeded.
        /// </summary>
        public void loadContent()
        {
            // One counter shared by all the frame loops. Each loop resets it to its own start
            // value.
            int a;

            // Fills explosion frames 10 through 85, which is 76 frames, so TEXexplosion needs a
            // length of at least 86 and slots 0 to 9 stay null. For a = 10 the asset name is
            // "Explosion50010", and for a = 85 it is "Explosion50085".
            for (a = 10; a <= 85; a++) TEXexplosion[a] = Content.Load<Texture2D>("Textures\\Particles\\Explosion\\Explosion500" + a);
            
            TEXrestartLevel = Content.Load<Texture2D>("Textures\\HUD\\RestartLevel");
            TEXmenuLevel = Content.Load<Texture2D>("Textures\\HUD\\MenuButton");

            TEXunavailable = Content.Load<Texture2D>("Textures\\Cards\\Unavailable");

            // Slot 0 is never loaded. Slots 4, 8, 11 and 12 all point at the same "None" asset.
            // ContentManager caches by asset name, so those slots end up sharing one texture
            // instance.
            TEXupgrade[1] = Content.Load<Texture2D>("Textures\\Upgrade\\Traffic");
            TEXupgrade[2] = Content.Load<Texture2D>("Textures\\Upgrade\\Shield");
            TEXupgrade[3] = Content.Load<Texture2D>("Textures\\Upgrade\\Flying");
            TEXupgrade[4] = Content.Load<Texture2D>("Textures\\Upgrade\\None");
            TEXupgrade[5] = Content.Load<Texture2D>("Textures\\Upgrade\\Suicide");
            TEXupgrade[6] = Content.Load<Texture2D>("Textures\\Upgrade\\MachineGun");
            TEXupgrade[7] = Content.Load<Texture2D>("Textures\\Upgrade\\Mortar");
            TEXupgrade[8] = Content.Load<Texture2D>("Textures\\Upgrade\\None");
            TEXupgrade[9] = Content.Load<Texture2D>("Textures\\Upgrade\\aBomb");
            TEXupgrade[10] = Content.Load<Texture2D>("Textures\\Upgrade\\Airstrike");
            TEXupgrade[11] = Content.Load<Texture2D>("Textures\\Upgrade\\None");
            TEXupgrade[12] = Content.Load<Texture2D>("Textures\\Upgrade\\None");

            TEXmenuAnts = Content.Load<Texture2D>("Menu\\MenuAnts");
            TEXmenuBird = Content.Load<Texture2D>("Menu\\BirdMenu");
            
            TEXfire = Content.Load<Texture2D>("Textures\\Particles\\Fire");
            TEXautoHideOff = Content.Load<Texture2D>("Textures\\HUD\\AutoHideOff");
            TEXautoHideOn = Content.Load<Texture2D>("Textures\\HUD\\AutoHideOn");
            // Lightning frames occupy slots 4 through 12. The counter is appended after a literal
            // "0", so a = 4 gives "Lightning04" and a = 10 gives "Lightning010".
            for (a = 4; a <= 12; a++) TEXlightning[a] = Content.Load<Texture2D>("Textures\\Particles\\Lightning\\Lightning0" + a);
            TEXbackground[1] = Content.Load<Texture2D>("Textures\\Scenario\\Background1");
            // Level preview images fill slots 1 through 12, named like "Level1View" up to
            // "Level12View".
            for (a = 1; a <= 12; a++) TEXlevelView[a] = Content.Load<Texture2D>("Textures\\Levels\\Level" + a + "View");
            for (a = 1; a <= 3; a++) TEXfeather[a] = Content.Load<Texture2D>("Textures\\Birds\\bird" + a + "feather");
            TEXaaBullet = Content.Load<Texture2D>("Textures\\Weapons\\Laser");
            TEXhealthBar = Content.Load<Texture2D>("Textures\\HUD\\HealthBar");
            TEXsmoke = Content.Load<Texture2D>("Textures\\Particles\\Smoke");
            TEXplanet = Content.Load<Texture2D>("Textures\\Scenario\\Planet");
            TEXsunPickup = Content.Load<Texture2D>("Textures\\Scenario\\SunPickup");
            TEXrainDrop = Content.Load<Texture2D>("Textures\\Particles\\RainDrop");
            // Morph frames fill slots 10 through 50, which is 41 frames. Names come out as
            // "Morph0010" through "Morph0050", and TEXmorph needs a length of at least 51.
            for (a = 10; a <= 50; a++) TEXmorph[a] = Content.Load<Texture2D>("Textures\\Morph\\Morph00" + a);

            TEXjet = Content.Load<Texture2D>("Textures\\Ants\\Jet");
            TEXmortarBomb = Content.Load<Texture2D>("Textures\\Weapons\\Mortar");
            // Mortar frames go in slots 1 to 5, with slot 0 left empty. The stand and barrel are
            // separate textures.
            TEXmortar[1] = Content.Load<Texture2D>("Textures\\Ants\\Mortar\\1");
            TEXmortar[2] = Content.Load<Texture2D>("Textures\\Ants\\Mortar\\2");
            TEXmortar[3] = Content.Load<Texture2D>("Textures\\Ants\\Mortar\\3");
            TEXmortar[4] = Content.Load<Texture2D>("Textures\\Ants\\Mortar\\4");
            TEXmortar[5] = Content.Load<Texture2D>("Textures\\Ants\\Mortar\\5");
            TEXmortarStand = Content.Load<Texture2D>("Textures\\Ants\\Mortar\\Stand");
            TEXmortarBarrel = Content.Load<Texture2D>("Textures\\Ants\\Mortar\\Gun");
            TEXatomicBomb = Content.Load<Texture2D>("Textures\\Ants\\Atomic-Bomb");
            TEXairstrikeBomb = Content.Load<Texture2D>("Textures\\Ants\\Bomb");

            TEXtracerGlow = Content.Load<Texture2D>("Textures\\Particles\\TracerGlow");

            // Card textures use slots 1 through 11, so TEXcard needs a length of at least 12.
            TEXcard[1] = Content.Load<Texture2D>("Textures\\Cards\\Pick-Axe");
            TEXcard[2] = Content.Load<Texture2D>("Textures\\Cards\\Jack-Hammer");
            TEXcard[3] = Content.Load<Texture2D>("Textures\\Cards\\Traffic");
            TEXcard[4] = Content.Load<Texture2D>("Textures\\Cards\\Force");
            TEXcard[5] = Content.Load<Texture2D>("Textures\\Cards\\Ladder");
            TEXcard[6] = Content.Load<Texture2D>("Textures\\Cards\\Suicide");
            TEXcard[7] = Content.Load<Texture2D>("Textures\\Cards\\Machine-Gun");
            TEXcard[8] = Content.Load<Texture2D>("Textures\\Cards\\Mortar");
            TEXcard[9] = Content.Load<Texture2D>("Textures\\Cards\\Atom-Bomb");
            TEXcard[10] = Content.Load<Texture2D>("Textures\\Cards\\Jet");
            TEXcard[11] = Content.Load<Texture2D>("Textures\\Cards\\Cancel");
        
            TEXdialog = Content.Load<Texture2D>("Textures\\HUD\\DialogBox");
            TEXhudBar = Content.Load<Texture2D>("Textures\\HUD\\HUDbar");
            
            // A single loop fills slots 1 to 5 of both the ant and worm flag arrays. Both arrays
            // must hold at least 6 entries.
            for (a = 1; a <= 5; a++)
            {
                TEXantFlag[a] = Content.Load<Texture2D>("Textures\\Flags\\Ant-flag-" + a);
                TEXwormFlag[a] = Content.Load<Texture2D>("Textures\\Flags\\Worm-flag-" + a);
            }

            // Each pass loads frame a of six three-frame animations. All six arrays must therefore
            // have a length of at least 4, and slot 0 of each stays null.
            for (a = 1; a <= 3; a++)
            {
                TEXbird1[a] = Content.Load<Texture2D>("Textures\\Birds\\bird1-" + a);
                TEXbird2[a] = Content.Load<Texture2D>("Textures\\Birds\\bird2-" + a);
                TEXbird3[a] = Content.Load<Texture2D>("Textures\\Birds\\bird3-" + a);
                TEXsuicide[a] = Content.Load<Texture2D>("Textures\\Ants\\Suicide\\" + a);
                TEXtraffic[a] = Content.Load<Texture2D>("Textures\\Ants\\Traffic\\" + a);
                TEXclimbingAnt[a] = Content.Load<Texture2D>("Textures\\Ants\\Climb\\" + a);
            }

            TEXbirdBlinkBlue = Content.Load<Texture2D>("Textures\\Birds\\Blue-Blink");
            TEXbirdBlinkGreen = Content.Load<Texture2D>("Textures\\Birds\\Green-Blink");

            // Flying-ant frames use slots 1 to 4, so this array needs one more slot than the
            // three-frame arrays above.
            for (a = 1; a <= 4; a++) TEXflying[a] = Content.Load<Texture2D>("Textures\\Ants\\Flying\\" + a);

            TEXquestion = Content.Load<Texture2D>("Textures\\HUD\\Question");
            TEXexclamation = Content.Load<Texture2D>("Textures\\HUD\\Exclamation");
            // Worm angel frames fill slots 1 through 5.
            for (a = 1; a <= 5; a++) TEXangel[a] = Content.Load<Texture2D>("Textures\\Worms\\Angel\\" + a);

            // Body-part textures fill slots 1 to 6, one asset per part.
            TEXbodyParts[1] = Content.Load<Texture2D>("Textures\\Ants\\BodyParts\\Abdomen");
            TEXbodyParts[2] = Content.Load<Texture2D>("Textures\\Ants\\BodyParts\\Butt");
            TEXbodyParts[3] = Content.Load<Texture2D>("Textures\\Ants\\BodyParts\\Head");
            TEXbodyParts[4] = Content.Load<Texture2D>("Textures\\Ants\\BodyParts\\Left-Arm");
            TEXbodyParts[5] = Content.Load<Texture2D>("Textures\\Ants\\BodyParts\\Leg");
            TEXbodyParts[6] = Content.Load<Texture2D>("Textures\\Ants\\BodyParts\\Right-Arm");

            for (a = 1; a <= 3; a++) TEXwormWalk[a] = Content.Load<Texture2D>("Textures\\Worms\\Walk\\" + a);
            TEXwormParachute = Content.Load<Texture2D>("Textures\\Worms\\Parachute");
            // The worm death animation has eight frames, in slots 1 through 8.
            for (a = 1; a <= 8; a++) TEXwormDie[a] = Content.Load<Texture2D>("Textures\\Worms\\Death\\" + a);
            TEXwormGun = Content.Load<Texture2D>("Textures\\Worms\\Shoot\\Gun");
            TEXworm = Content.Load<Texture2D>("Textures\\Worms\\Shoot\\Worm");

            // The ant helicopter body uses three frames in slots 1 to 3. Its blades are a separate
            // two-frame array.
            TEXhelicopter[1] = Content.Load<Texture2D>("Textures\\Ants\\Helicopter\\1");
            TEXhelicopter[2] = Content.Load<Texture2D>("Textures\\Ants\\Helicopter\\2");
            TEXhelicopter[3] = Content.Load<Texture2D>("Textures\\Ants\\Helicopter\\3");
            TEXhelicopterBlades[1] = Content.Load<Texture2D>("Textures\\Ants\\Helicopter\\Blade-1");
            TEXhelicopterBlades[2] = Content.Load<Texture2D>("Textures\\Ants\\Helicopter\\Blade-2");
            // The worm helicopter has its own three-frame array and reuses no ant helicopter
            // texture.
            TEXhelicopter2[1] = Content.Load<Texture2D>("Textures\\Worms\\Helicopter\\Worm-Heli-1");
            TEXhelicopter2[2] = Content.Load<Texture2D>("Textures\\Worms\\Helicopter\\Worm-Heli-2");
            TEXhelicopter2[3] = Content.Load<Texture2D>("Textures\\Worms\\Helicopter\\Worm-Heli-3");

            TEXparachute = Content.Load<Texture2D>("Textures\\Ants\\Parachute\\1");

            


            // These flags are cleared only after the last texture has loaded. If any load throws,
            // they keep their previous values.
            menu.loadingContent = false;
            menu.loadingText = false;

            // Moves the player's state to Opening once all content is in memory, so the opening
            // state never runs with unloaded textures.
            player.gameState     = GameState.Opening;

           
      }
    }
}
