/*
 * Fills Game1's fields with the sounds, fonts, videos, shaders, textures and songs loaded through
 * the ContentManager, and builds the render target, SpriteBatch, menu entries and circles that the
 * rest of the partial class works with. XNA calls this override once, after the graphics device
 * exists, which the render target and SpriteBatch need. Most asset arrays are filled from index 1,
 * so each must be declared one longer than its highest index. The last step starts the logo video,
 * so it plays only after all loading has finished.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            // Random.Next excludes its upper bound, so this yields a whole number from 1 to 6.
            loadText = randomizer.Next(1,7);
            // Each speech array is filled from index 1, leaving slot 0 unset; the loop bound is
            // the number of clips for that accent, so asset names run from Irish1 to Irish6.
            for (int i = 1; i <= 6; ++i)
            {
                SPEECHirish[i] = Content.Load<SoundEffect>("Speech\\Ants\\Irish" + i);
            }
            // Twenty clips, African1 to African20; SPEECHafrican needs at least 21 slots or this
            // throws IndexOutOfRangeException.
            for (int i = 1; i <= 20; ++i)
            {
                SPEECHafrican[i] = Content.Load<SoundEffect>("Speech\\Ants\\African" + i);
            }
            for (int i = 1; i <= 7; ++i)
            {
                SPEECHamerican[i] = Content.Load<SoundEffect>("Speech\\Ants\\American" + i);
            }
            for (int i = 1; i <= 4; ++i)
            {
                SPEECHgerman[i] = Content.Load<SoundEffect>("Speech\\Ants\\German" + i);
            }
            for (int i = 1; i <= 7; ++i)
            {
                SPEECHbritish[i] = Content.Load<SoundEffect>("Speech\\Ants\\British" + i);
            }
            for (int i = 1; i <= 11; ++i)
            {
                SPEECHaustralian[i] = Content.Load<SoundEffect>("Speech\\Ants\\Australian" + i);
            }
            // Twenty-three clips, Indian1 to Indian23, so SPEECHindian needs at least 24 slots.
            for (int i = 1; i <= 23; ++i)
            {
                SPEECHindian[i] = Content.Load<SoundEffect>("Speech\\Ants\\Indian" + i); 
            }

            FONTgrilledCheese = Content.Load<SpriteFont>("SpriteFonts\\GrilledCheese");
            FONTcard = Content.Load<SpriteFont>("SpriteFonts\\Cordia");
            FONTuniversalFruitcake = Content.Load<SpriteFont>("SpriteFonts\\UniversalFruitcake");
            FONTmenu = Content.Load<SpriteFont>("SpriteFonts\\Menu");

            // The logo video is the one played at the end of this method.
            logo = Content.Load<Video>("Menu\\Logo");
            VIDintro = Content.Load<Video>("Menu\\Introduction");
            VIDoutro = Content.Load<Video>("Menu\\Outro");

            // The ContentManager caches by asset name, so loading PostProcess twice returns one
            // Effect instance: VFXgreyScale and VFXunderwater share it, and parameters set through
            // either field are seen through the other.
            VFXgreyScale = this.Content.Load<Effect>("Shaders\\PostProcess");
            VFXwaterReflect = this.Content.Load<Effect>("Shaders\\WaterReflection7");
            VFXunderwater = this.Content.Load<Effect>("Shaders\\PostProcess");

            // The render target copies the back buffer's width, height and formats as they are at
            // this point, which is before updateVideoSettings runs further down; false means it
            // has no mipmaps.
            PresentationParameters pp = graphics.GraphicsDevice.PresentationParameters;
            renderTarget = new RenderTarget2D(graphics.GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, false,
                    pp.BackBufferFormat, pp.DepthStencilFormat);

            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // In each block the second argument stays the same and the third counts up from 1,
            // while the fourth differs for every entry and matches the TEXmenuItem slot loaded
            // below for that label; the last argument steps by 50 or 75 between neighbours.
            createMenuItem("NEW GAME", 1, 1, 1, -150);
            createMenuItem("LOAD GAME", 1, 2, 2, -100);
            createMenuItem("VIDEO", 1, 3, 3, -50);
            createMenuItem("AUDIO", 1, 4, 4, 0);
            createMenuItem("QUIT", 1, 5, 5, 50);
            // The BUY entry exists only on Xbox in trial mode; TEXmenuItem[6] is loaded either
            // way.
            if(player.IsXBOX && Guide.IsTrialMode) createMenuItem("BUY", 1, 6, 6, 100);

            createMenuItem("QUIT YES", 2, 1, 7, -150);
            createMenuItem("MAIN MENU", 2, 2, 8, -100);

            // The six video entries use a step of 75 in the last argument, from -150 to 225,
            // instead of the 50 used in the first block.
            createMenuItem("RESOLUTION", 3, 1, 9, -150);
            createMenuItem("ANTI-ALIASING", 3, 2, 10, -75);
            createMenuItem("BLOOM", 3, 3, 11, 0);
            createMenuItem("WEATHER", 3, 4, 12, 75);
            createMenuItem("SMOKE", 3, 5, 13, 150);
            createMenuItem("MAIN MENU", 3, 6, 14, 225);

            createMenuItem("CONTINUE", 11, 1, 60, 290);

            createMenuItem("SOUND FX", 4, 1, 15, -125);
            createMenuItem("MUSIC", 4, 2, 16, -50);
            createMenuItem("MAIN MENU", 4, 3, 17, 25);

            // This block and the next one use ids 50 to 55 with the same labels and offsets, so
            // each pair of screens can show the same options under separate ids.
            createMenuItem("RETRY LEVEL", 10, 1, 50, 290);
            createMenuItem("CONTINUE", 10, 2, 51, 340);
            createMenuItem("MAIN MENU", 10, 3, 52, 390);

            createMenuItem("RETRY LEVEL", 12, 1, 53, 290);
            createMenuItem("CONTINUE", 12, 2, 54, 340);
            createMenuItem("MAIN MENU", 12, 3, 55, 390);

            createMenuItem("CLICK HERE TO START", 13, 1, 56, 300);

            player.createTutorial();

            // Each circle is built once with a zero vector; circle and birdCircle both use 40,
            // while suicideCircle and atomCircle use 70 and 135.
            circle = new Circle(new Vector2(0,0), 40);
            suicideCircle = new Circle(new Vector2(0,0), 70);
            birdCircle = new Circle(new Vector2(0,0), 40);
            atomCircle = new Circle(new Vector2(0,0), 135);
            
            TEXfade = Content.Load<Texture2D>("Textures\\HUD\\Fade");
            TEXcurtain = Content.Load<Texture2D>("Textures\\HUD\\Curtain");

            TEXglow = Content.Load<Texture2D>("Textures\\Particles\\Glow");
            TEXmoon = Content.Load<Texture2D>("Textures\\Scenario\\Moon");
            TEXsun = Content.Load<Texture2D>("Textures\\Scenario\\Sun");
            TEXstars = Content.Load<Texture2D>("Textures\\Scenario\\Stars");

            // Cursor slots 1 to 4 hold numbered cursors and slot 5 holds the Direction image; slot
            // 0 is unset.
            TEXcursor[1] = Content.Load<Texture2D>("Textures\\Cursors\\Cursor1");
            TEXcursor[2] = Content.Load<Texture2D>("Textures\\Cursors\\Cursor2");
            TEXcursor[3] = Content.Load<Texture2D>("Textures\\Cursors\\Cursor3");
            TEXcursor[4] = Content.Load<Texture2D>("Textures\\Cursors\\Cursor4");
            TEXcursor[5] = Content.Load<Texture2D>("Textures\\Cursors\\Direction");

            // Slot 2 is not filled here, so code that picks a song by index 2 sees whatever that
            // slot already holds.
            songList[0] = Content.Load<Song>("Music\\BusyTown");
            songList[1] = Content.Load<Song>("Music\\FloydOnPatrol");
            songList[3] = Content.Load<Song>("Music\\CaptainHero");
            songList[4] = Content.Load<Song>("Music\\TroopTwerlinger");
            songList[5] = Content.Load<Song>("Music\\HustleAndBustle");

            // IsRepeating makes MediaPlayer loop the current song, and both volumes start at full
            // scale, 1.0.
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Volume = 1.0f;
            SoundEffect.MasterVolume = 1.0f;
            // updateVideoSettings runs after the songs are loaded and before the remaining
            // textures and sounds.
            updateVideoSettings();

            for (int i = 1; i <= 4; ++i)
            {
                TEXcloud[i] = Content.Load<Texture2D>("Textures\\Scenario\\Cloud" + i);
            }
            TEXsky = Content.Load<Texture2D>("Textures\\Scenario\\Sky");

            TEXtitleLogo = Content.Load<Texture2D>("Menu\\TitleLogo");
            TEXfadeH = Content.Load<Texture2D>("Menu\\FadeH");
            TEXmenuHand = Content.Load<Texture2D>("Menu\\Hand");
            TEXqueen[1] = Content.Load<Texture2D>("Textures\\Ants\\Queen\\Queen");
            TEXqueen[2] = Content.Load<Texture2D>("Textures\\Ants\\Queen\\Queen-2");
            TEXloadItem = Content.Load<Texture2D>("Menu\\LoadItem");
            TEXfadeV = Content.Load<Texture2D>("Menu\\FadeV");
            TEXarrow = Content.Load<Texture2D>("Menu\\Arrow");
            TEXmenuCliffs = Content.Load<Texture2D>("Menu\\Cliffs");
            TEXmenuSky = Content.Load<Texture2D>("Menu\\Sky");

            // Menu cloud names carry a hyphen, Cloud-1 to Cloud-4, unlike the scenario clouds
            // above.
            for (int i = 1; i <= 4; ++i)
            {
                TEXmenuClouds[i] = Content.Load<Texture2D>("Menu\\Cloud-"+i);
            }

            TEXhowtoplay = Content.Load<Texture2D>("Menu\\HowToPlayXbox");

            SPEECHletsGo = Content.Load<SoundEffect>("Speech\\LETSGO");
            SPEECHyippee = Content.Load<SoundEffect>("Speech\\YIPPEE");
            SPEECHdie = Content.Load<SoundEffect>("Speech\\DIE");
            SPEECHexert = Content.Load<SoundEffect>("Speech\\Exert");
            // Pain clips fill SPEECHpain[1] to SPEECHpain[5].
            for (int i = 1; i <= 5; ++i)
            {
                SPEECHpain[i] = Content.Load<SoundEffect>("Speech\\Pain" + i);
            }

            FXaaGun = Content.Load<SoundEffect>("Sound\\AAgun");
            FXhudBar = Content.Load<SoundEffect>("Sound\\HUDbar");
            FXtitleDrop = Content.Load<SoundEffect>("Sound\\Menus\\TitleDrop");
            FXclick = Content.Load<SoundEffect>("Sound\\Click");
            FXexplosion = Content.Load<SoundEffect>("Sound\\Explosion");
            FXjackHammer = Content.Load<SoundEffect>("Sound\\JackHammer");
            FXdive = Content.Load<SoundEffect>("Sound\\Birds\\BirdDive");
            FXfire = Content.Load<SoundEffect>("Sound\\Fire");
            FXcatapultImpact = Content.Load<SoundEffect>("Sound\\CatapultImpact");
            FXimpact = Content.Load<SoundEffect>("Sound\\Impact");
            FXcard = Content.Load<SoundEffect>("Sound\\Cards");
            FXpickAxe = Content.Load<SoundEffect>("Sound\\PickAxe");
            FXrainAmbience = Content.Load<SoundEffect>("Sound\\RainAmbience");
            // A SoundEffectInstance is needed to set IsLooped and Volume; a plain SoundEffect.Play
            // cannot be looped.
            FXrainAmbienceInstance = FXrainAmbience.CreateInstance();
            FXrainAmbienceInstance.IsLooped = true;

            FXbirdAmbience = Content.Load<SoundEffect>("Sound\\BirdAmbience");
            FXbirdAmbienceInstance = FXbirdAmbience.CreateInstance();
            FXbirdAmbienceInstance.IsLooped = true;
            // Bird ambience loops at 0.4 volume, quieter than the rain loop, which keeps the
            // default of 1.0.
            FXbirdAmbienceInstance.Volume = 0.4f;

            FXshieldCrackle = Content.Load<SoundEffect>("Sound\\ShieldCrackle");
            FXshieldUp = Content.Load<SoundEffect>("Sound\\ShieldsUp");
            FXmortarLaunch = Content.Load<SoundEffect>("Sound\\MortarLaunch");
            FXmortarFlip = Content.Load<SoundEffect>("Sound\\MortarFlip");
            FXmortarLoad = Content.Load<SoundEffect>("Sound\\MortarLoad");
            FXflagCapture = Content.Load<SoundEffect>("Sound\\CaptureFlag");
            FXflagLose = Content.Load<SoundEffect>("Sound\\LoseFlag");

            FXhuey = Content.Load<SoundEffect>("Sound\\Huey1");
            FXhueyInstance = FXhuey.CreateInstance();
            FXhueyInstance.IsLooped = true;
            // The helicopter loop starts at volume 0, so it is silent until something raises
            // Volume on this instance.
            FXhueyInstance.Volume = 0.0f;
            FXhueyDoorClose = Content.Load<SoundEffect>("Sound\\DoorClose");
            FXhueyDoorSlide = Content.Load<SoundEffect>("Sound\\DoorSlide");
            FXairstrikeFlyby = Content.Load<SoundEffect>("Sound\\Airstrike");

            FXcatapultLaunch = Content.Load<SoundEffect>("Sound\\Catapult");
            FXradio1 = Content.Load<SoundEffect>("Sound\\Radio1");

            FXunitConvert = Content.Load<SoundEffect>("Sound\\Convert");

            // Slots 2 and 3 both come from Bird2 assets, Bird2Fly and Bird2Fly2.
            FXbirdNoise[1] = Content.Load<SoundEffect>("Sound\\Birds\\Bird1Fly");
            FXbirdNoise[2] = Content.Load<SoundEffect>("Sound\\Birds\\Bird2Fly");
            FXbirdNoise[3] = Content.Load<SoundEffect>("Sound\\Birds\\Bird2Fly2");
            FXbirdNoise[4] = Content.Load<SoundEffect>("Sound\\Birds\\Bird3Fly");
            FXbirdAttack = Content.Load<SoundEffect>("Sound\\Birds\\BirdAttack");
            FXbirdDie = Content.Load<SoundEffect>("Sound\\Birds\\BirdNotice");

            FXwaterSplash[1] = Content.Load<SoundEffect>("Sound\\SplashHard01");
            FXwaterSplash[2] = Content.Load<SoundEffect>("Sound\\SplashHard02");

            FXsunCollected = Content.Load<SoundEffect>("Sound\\SunCollected");

            // Lightning clips fill FXlightning[1] to FXlightning[4].
            for (int i = 1; i <= 4; ++i)
            {
                FXlightning[i] = Content.Load<SoundEffect>("Sound\\Lightning" + i);
            }

            TEXmenuItem[1] = Content.Load<Texture2D>("Menu\\NewGame");
            TEXmenuItem[2] = Content.Load<Texture2D>("Menu\\LoadGame");
            TEXmenuItem[3] = Content.Load<Texture2D>("Menu\\VideoSettings");
            TEXmenuItem[4] = Content.Load<Texture2D>("Menu\\AudioSettings");
            TEXmenuItem[5] = Content.Load<Texture2D>("Menu\\QuitGame");
            TEXmenuItem[6] = Content.Load<Texture2D>("Menu\\BuyGame");

            // Item 7 reuses the QuitGame texture, and items 8, 14, 17, 52 and 55 reuse MainMenu,
            // so each menu keeps its own id while sharing art.
            TEXmenuItem[7] = Content.Load<Texture2D>("Menu\\QuitGame");
            TEXmenuItem[8] = Content.Load<Texture2D>("Menu\\MainMenu");

            TEXmenuItem[9] = Content.Load<Texture2D>("Menu\\Resolution");
            TEXmenuItem[10] = Content.Load<Texture2D>("Menu\\AntiAliasing");
            TEXmenuItem[11] = Content.Load<Texture2D>("Menu\\BloomFX");
            TEXmenuItem[12] = Content.Load<Texture2D>("Menu\\WeatherFX");
            TEXmenuItem[13] = Content.Load<Texture2D>("Menu\\SmokeFX");
            TEXmenuItem[14] = Content.Load<Texture2D>("Menu\\MainMenu");

            TEXmenuItem[15] = Content.Load<Texture2D>("Menu\\SoundFX");
            TEXmenuItem[16] = Content.Load<Texture2D>("Menu\\Music");
            TEXmenuItem[17] = Content.Load<Texture2D>("Menu\\MainMenu");

            // Slots 18 to 49 are left unset; the next slots in use are 50 to 56, matching the ids
            // passed to createMenuItem.
            TEXmenuItem[50] = Content.Load<Texture2D>("Menu\\RetryLevel");
            TEXmenuItem[51] = Content.Load<Texture2D>("Menu\\Continue");
            TEXmenuItem[52] = Content.Load<Texture2D>("Menu\\MainMenu");

            TEXmenuItem[53] = Content.Load<Texture2D>("Menu\\RetryLevel");
            TEXmenuItem[54] = Content.Load<Texture2D>("Menu\\Continue");
            TEXmenuItem[55] = Content.Load<Texture2D>("Menu\\MainMenu");

            TEXmenuItem[56] = Content.Load<Texture2D>("Menu\\StartButton");

            //Ants
            for (int i = 1; i <= 16; ++i)
            {
                TEXregularWalk[i] = Content.Load<Texture2D>("Textures\\Ants\\Regular\\Walk\\" + i);
            }
            for (int i = 1; i <= 2; ++i)
            {
                TEXregularFall[i] = Content.Load<Texture2D>("Textures\\Ants\\Regular\\Falling\\" + i);
            }
            //JackHammer
            for (int i = 1; i <= 3; ++i)
            {
                TEXjackHammerAction[i] = Content.Load<Texture2D>("Textures\\Ants\\JackHammer\\Action\\" + i);
            }
            for (int i = 1; i <= 2; ++i)
            {
                TEXjackHammerFall[i] = Content.Load<Texture2D>("Textures\\Ants\\JackHammer\\Falling\\" + i);
            }
            //PickAxe
            for (int i = 1; i <= 14; ++i)
            {
                TEXpickAxeAction[i] = Content.Load<Texture2D>("Textures\\Ants\\PickAxe\\Action\\" + i);
            }
            //MachineGun
            for (int i = 1; i <= 9; ++i)
            {
                TEXmachineGun[i] = Content.Load<Texture2D>("Textures\\Ants\\MachineGun\\" + i);
            }
            // Slot 0 of TEXmachineGun holds the Base image, apart from the nine frames in slots 1
            // to 9.
            TEXmachineGun[0] = Content.Load<Texture2D>("Textures\\Ants\\MachineGun\\Base");

            TEXshieldAnt = Content.Load<Texture2D>("Textures\\Ants\\Shield\\1");
            // The suffix is joined without padding, so i = 40 gives Shield0040 and i = 70 gives
            // Shield0070; TEXshield needs at least 71 slots, and slots 0 to 39 stay unset.
            for (int i = 40; i <= 70; ++i)
            {
                TEXshield[i] = Content.Load<Texture2D>("Textures\\Particles\\Shield\\Shield00" + i);
            }

            // With no padding the names change width: i = 1 gives MuzzleFlash001, while i = 10
            // gives MuzzleFlash0010, so the content names must follow that same pattern.
            for (int i = 1; i <= 20; ++i)
            {
                TEXmuzzleFlash[i] = Content.Load<Texture2D>("Textures\\Particles\\MuzzleFlash\\MuzzleFlash00" + i);
            }

            TEXsquashedAnt = Content.Load<Texture2D>("Textures\\Ants\\SquashedAnt\\SquashedAnt");

            // prePopulateClouds and createLevelItems run once all of the assets above have been
            // loaded.
            prePopulateClouds();

            createLevelItems();

            // The cursor starts 50 left of the horizontal centre and 70% of the way down; on a
            // 1280x720 screen that is X = 590 and Y = 504.
            player.mousePosition.X = screenWidth / 2 - 50;
            player.mousePosition.Y = screenHeight * 0.7f;

            // The logo plays once rather than looping, and starting it last means playback begins
            // only after loading is done.
            videoPlayer.IsLooped = false;
            videoPlayer.Play(logo);
        }
    }
}
