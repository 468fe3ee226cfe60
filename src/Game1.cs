#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace AdamantAntsXBOX
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        #region VARS

        ///=========================
        //System vars
        
        GraphicsDeviceManager graphics; //allows "hi-def" fullscreen mode

        SpriteBatch spriteBatch; //draws textures
       
        /// <summary>
        /// The previous frame's input states are compared with the current ones to catch a press
        /// only on the frame it begins, not on every frame it is held.
        /// </summary>
        MouseState lastMouseState; //detects when mouse has been moved

        KeyboardState lastKeyState; //detects when pc keyboard is used

        GamePadState lastPadState; //detects control pad for xbox version

        /// <summary>
        /// One shared Random instance; creating new ones in quick succession can give repeated
        /// sequences because they are seeded from the clock.
        /// </summary>
        Random randomizer = new Random(); //makes random numbers

        bool operationPending = false;

        //screen resolution
        int screenWidth = 1280;
        /// <summary>
        /// These two values set the preferred back buffer size in Initialize, so changing them
        /// changes the full-screen resolution.
        /// </summary>
        int screenHeight = 720;

        ///=========================
        //BLOOM
        
        //stuff used for bloom effects
        BloomComponent bloom;

       ///=========================
        //SYSTEM
       
        //xbox storage
        StorageDevice device;

        //options for hi-def camera control
        PlayerIndex controllingPlayer;
        /// <summary>
        /// The camera is built and added to Components in Initialize, so it is null until
        /// Initialize runs.
        /// </summary>
        Camera2D camera;

        //video and videoplayer for huey animation and intros
        Video VIDintro,
        VIDoutro,
        logo;
        /// <summary>
        /// The queen animation is three textures, shown as frames rather than played as a video.
        /// </summary>
        Texture2D[] TEXqueen = new Texture2D[3]; //this one is played when game is over
        Texture2D TEXhowtoplay; //this one is played when help/howtoplay is selected from menu
        /// <summary>
        /// One VideoPlayer is shared by the intro, logo and outro videos, so only one of them can
        /// play at a time.
        /// </summary>
        VideoPlayer videoPlayer = new VideoPlayer();

        ///==========================
        //Shaders and effects
        public Effect VFXgreyScale, //black and white effect
        VFXwaterReflect, //effect for ripple in water when ants and entities fall
        VFXunderwater; //effect for underwater shader
        /// <summary>
        /// The scene is drawn into this render target first, so greyscale, water and underwater
        /// shaders can be applied to the whole frame before it reaches the back buffer.
        /// </summary>
        RenderTarget2D renderTarget; //this is used for backbuffer effects
        /// <summary>
        /// Starts at zero so the water ripple does not move until the game raises it.
        /// </summary>
        float waterRippleTimer = 0; //ripple goes faster as you go deeper
        Texture2D TEXcurrentTerrain; //this is used for backbuffer effects
        float starSpinAngle; //spin angle of the menu items inside the stars

        //Level views
        Texture2D[] TEXlevelView = new Texture2D[13]; 

        ///==========================
        //SOUND

        Song[] songList = new Song[10]; //for background music

        //Spoken languages.
        SoundEffect
            SPEECHletsGo,
            SPEECHyippee,
            SPEECHdie,
            SPEECHexert;

        SoundEffect
            FXdive,//for phone mostly
            FXfire, //loop bg sound
            FXcatapultImpact, //loop bg sound when catapults hit ground
            FXclick; //sound "button makes when tapped"

        /// <summary>
        /// Each accent array has a fixed size, so any random pick of a speech line must use a range
        /// of zero up to that array's length.
        /// </summary>
        SoundEffect[] SPEECHafrican = new SoundEffect[21],
        SPEECHirish = new SoundEffect[7],
        SPEECHamerican = new SoundEffect[8],
        SPEECHindian = new SoundEffect[24],
        SPEECHgerman = new SoundEffect[5],
        SPEECHbritish = new SoundEffect[8],
        SPEECHaustralian = new SoundEffect[12];

        SoundEffect[] FXmusket = new SoundEffect[7];
        
        SoundEffect[] SPEECHpain = new SoundEffect[6];


        //FX SOUNDS
        SoundEffect 
                        FXexplosion,
                        FXjackHammer,
                        FXdig,
                        FXpickAxe,
                        FXimpact;

        /// <summary>
        /// An instance is kept so the looping jack hammer sound can be stopped or paused later; a
        /// plain SoundEffect.Play call cannot be stopped once started.
        /// </summary>
        SoundEffectInstance FXjackHammerInstance;

        SoundEffect[] FXlightning = new SoundEffect[5],
        FXwaterSplash = new SoundEffect[5];


        //rainambience and tracking instance
        SoundEffect FXrainAmbience;
        /// <summary>
        /// Kept so the rain loop can be stopped when the weather changes.
        /// </summary>
        SoundEffectInstance FXrainAmbienceInstance;

        //birds and tracking instance
        SoundEffect FXbirdAmbience;
        /// <summary>
        /// Kept so the bird loop can be stopped or replaced.
        /// </summary>
        SoundEffectInstance FXbirdAmbienceInstance;
        SoundEffect[] FXbirdNoise = new SoundEffect[5];

        //AA gun

        SoundEffect FXaaGun, //anit-aircraft-gun sound
            FXshieldCrackle,//sound for making shield appear for shielded ants
            FXshieldUp;//sound for making shield appear for shielded ants

        //Mortar Sounds
        SoundEffect FXmortarLaunch,
            FXmortarFlip,
            FXmortarLoad;

        SoundEffect FXflagCapture,//for new unit to spawn
            FXflagLose, //for existing unit to spawn
            FXunitConvert; //for unit turnign into another unit
        SoundEffect FXcatapultLaunch;//for catapults firing parts
        SoundEffect FXcard;//for card when powerup sun-collection is done
        SoundEffect FXtitleDrop; //for main title

        //for hud sound when sun is added
        SoundEffect FXhudBar, FXsunCollected;

        //for the bird - attacking only (flying in the background is a looping sound
        SoundEffect FXbirdAttack, FXbirdDie;

        //Huey stuff
        SoundEffect FXhuey; //helicopter sound for letting him jump in!!!
        /// <summary>
        /// Kept so the helicopter sound can be stopped when the huey leaves.
        /// </summary>
        SoundEffectInstance FXhueyInstance;

        SoundEffect
        FXhueyDoorSlide,
        FXhueyDoorClose,
        FXradio1;

        SoundEffect
            FXairstrikeFlyby;





        ///==========================
        //Graphics

        //backgrounds
        Texture2D TEXmenuSky, TEXmenuCliffs,TEXmenuAnts,TEXmenuBird;
        Texture2D[] TEXmenuClouds = new Texture2D[6],
        TEXmenuItem = new Texture2D[60],
        TEXbackground = new Texture2D[5],
        TEXlevelTerrain = new Texture2D[21];

        Texture2D TEXfadeH,
                        TEXrestartLevel,
                        TEXmenuLevel;
          Texture2D TEXmenuHand,
                 TEXfadeV;
              Texture2D TEXarrow;

        //explosion used in multiple cases, such as anti-air weapon, or fruitcake exploding, or when picked up
        Texture2D[] TEXexplosion = new Texture2D[89];
        Texture2D[] TEXlightning = new Texture2D[13];

        Texture2D[] TEXmuzzleFlash = new Texture2D[21];

        //HUD
        Texture2D TEXhealthBar,
        TEXsky,
               TEXplanet,
               TEXmoon,
               TEXsun;

        Texture2D TEXsunPickup,
        TEXglow,
        TEXtracerGlow,
        TEXloadItem,
        TEXjet,
        TEXtitleLogo,
        TEXautoHideOn,
        TEXautoHideOff,
        TEXaaBullet,
        TEXcollisionAnt,
        TEXshieldAnt;
        Texture2D[] TEXbodyParts = new Texture2D[7];

        //Ant textures   
        Texture2D[] TEXregularWalk = new Texture2D[17],
        TEXregularFall = new Texture2D[3],
        TEXjackHammerAction = new Texture2D[4],
        TEXjackHammerFall = new Texture2D[3],
        TEXpickAxeAction = new Texture2D[15],
        TEXmachineGun = new Texture2D[10],
        TEXshield = new Texture2D[121];

        //Helicopter        textures
        Texture2D[] TEXhelicopter = new Texture2D[4],
        TEXhelicopter2 = new Texture2D[4],
        TEXhelicopterBlades = new Texture2D[3],
        TEXhelicopterBlades2 = new Texture2D[3];
        Texture2D TEXparachute,
        TEXsquashedAnt;

        Texture2D[] TEXfeather = new Texture2D[4];

        //Suicide!
        Texture2D[] TEXsuicide = new Texture2D[4],
        TEXtraffic = new Texture2D[4],
        TEXflying = new Texture2D[5];
        Texture2D TEXairstrikeBomb;
            
        Texture2D[] TEXupgrade = new Texture2D[20],
        TEXcatapultAnt = new Texture2D[4],
        TEXangel = new Texture2D[6],
        TEXbuilder = new Texture2D[11],
        TEXmorph = new Texture2D[51],
        TEXwormWalk = new Texture2D[4],
        TEXwormDie = new Texture2D[9];

        //In-Level Objects textures
        Texture2D TEXcannon,
        TEXcannonStand,
        TEXcatapult,
        TEXcatapultArm,
        TEXmixer,
        TEXsand;
            

        Texture2D TEXworm;
        Texture2D TEXwormGun;
        Texture2D TEXwormParachute;
        Texture2D TEXmortarBarrel;
        Texture2D TEXmortarStand;
        Texture2D TEXmortarBomb;
        Texture2D TEXatomicBomb;

        Texture2D[] TEXcursor = new Texture2D[6], //mouse replacement cursor
        TEXantFlag = new Texture2D[6],
        TEXwormFlag = new Texture2D[6],
        TEXmortar = new Texture2D[6];

        Texture2D TEXrainDrop;
        Texture2D TEXrope;

        //Level Complete graphic
        Texture2D TEXsugar,
        TEXcurtain;

        //generic fade
        Texture2D TEXfade;

        //Card textures
        Texture2D[] TEXcloud = new Texture2D[5],
        TEXcard = new Texture2D[16],
        TEXclimbingAnt = new Texture2D[4];

        Texture2D TEXquestion,
            TEXexclamation;

        Texture2D[] TEXbird1 = new Texture2D[4],
        TEXbird2 = new Texture2D[4],
        TEXbird3 = new Texture2D[4];

        ///====================
        //visual effect textures
        Texture2D TEXdust,
        TEXfire,
        TEXsmoke,
        TEXspark;

        ///====================
        //scoring messages and tooltips
        Tooltip tooltip = new Tooltip();
        Texture2D TEXlogoScreen, TEXmenuScreen;
        Texture2D TEXmenuTitle; //grey version for start screen
        Texture2D TEXdialog;
        Texture2D TEXhudBar;
        Texture2D TEXstars;
        Texture2D TEXunavailable;
        Texture2D TEXbirdBlinkBlue,
        TEXbirdBlinkGreen;

        //Used to define collision and search area for ants
        Circle circle;
        Circle suicideCircle;
        Circle birdCircle;
        Circle atomCircle;

        //Used to get colour data of terrain for ants navigation
        Color colorA,
        colorB;

        /// <summary>
        /// Per-pixel colour arrays read from textures with GetData, used to test terrain pixels for
        /// ant movement; they must match the texture's width times height in length.
        /// </summary>
        Color[] COLantData,
        COLterrainData;
        /// <summary>
        /// A second copy of the terrain colours, so changes to the working array can be compared
        /// against or reset from it.
        /// </summary>
        Color[] COLbackupColor;

        //Fonts and text
        SpriteFont FONTuniversalFruitcake,
        FONTcard,
        FONTgrilledCheese,
        FONTmenu;
        int loadText;

        ///==========================
        //GAME OBJECTS
        //Menu
        Menu menu = new Menu();
        List<MenuItem> myMenuItemList = new List<MenuItem>();
        MenuItem menuItem;

        //Menu cliouds
        List<MenuCloud> myMenuCloudList = new List<MenuCloud>();
        List<MenuCloud> myMenuCloudDeleteList = new List<MenuCloud>();
        MenuCloud menuCloud;

        //Settings and outside stuff
        GameSettings gameSettings = new GameSettings();

        //player
        Player player = new Player();

        //Helicopter
        List<Helicopter> myHelicopterList = new List<Helicopter>();
        List<Helicopter> myHelicopterDeleteList = new List<Helicopter>();
        Helicopter helicopter;

        //Save Data
        SaveData saveData = new SaveData();

        //Upgrade card (gets picked up by ants)
        List<Card> myCardList = new List<Card>();
        Card card;

        //ants
        List<Ant> myAntList = new List<Ant>();
        /// <summary>
        /// The same pattern holds for each pair of lists below: mark objects for removal in the
        /// delete list, then remove them after the loop over the main list ends.
        /// </summary>
        List<Ant> myAntDeleteList = new List<Ant>();
        Ant ant;

        //weather and lieghting
        Weather weather = new Weather();
        /// <summary>
        /// The first number differs between moon and sun while both use a 150 by 150 size, so the
        /// two sky bodies are only told apart by that value.
        /// </summary>
        Sky moon = new Sky(1350, new Vector2(150, 150));
        Sky sun = new Sky(600, new Vector2(150, 150));

        //Clouds
        List<Cloud> myCloudList = new List<Cloud>();
        List<Cloud> myCloudDeleteList = new List<Cloud>();
        Cloud cloud;

        //Rain
        List<Rain> myRainList = new List<Rain>();
        List<Rain> myRainDeleteList = new List<Rain>();
        Rain rain;

        //Lightning        
        List<Lightning> myLightningList = new List<Lightning>();
        List<Lightning> myLightningDeleteList = new List<Lightning>();
        Lightning lightning;

        //Items level objects
        List<SunCollectible> mySunCollectibleList = new List<SunCollectible>();
        List<SunCollectible> mySunCollectibleDeleteList = new List<SunCollectible>();
        SunCollectible sunCollectible;

        //Explosion
        List<Explosion> myExplosionList = new List<Explosion>();
        List<Explosion> myExplosionDeleteList = new List<Explosion>();
        Explosion explosion;

        //Dust
        List<Dust> myDustList = new List<Dust>();
        List<Dust> myDustDeleteList = new List<Dust>();
        Dust dust;

        //Smoke
        List<SmokeTrail> mySmokeTrailList = new List<SmokeTrail>();
        List<SmokeTrail> mySmokeTrailDeleteList = new List<SmokeTrail>();
        SmokeTrail smokeTrail;

        //Anti aircraft gun
        List<AABullet> myAABulletList = new List<AABullet>();
        List<AABullet> myAABulletDeleteList = new List<AABullet>();
        AABullet aaBullet;

        //Mortar bomb
        List<Mortar> myMortarList = new List<Mortar>();
        List<Mortar> myMortarDeleteList = new List<Mortar>();
        Mortar mortar;

        //Airstrike
        List<Airstrike> myAirstrikeList = new List<Airstrike>();
        List<Airstrike> myAirstrikeDeleteList = new List<Airstrike>();
        Airstrike airstrike;

        List<AirstrikeBomb> myAirstrikeBombList = new List<AirstrikeBomb>();
        List<AirstrikeBomb> myAirstrikeBombDeleteList = new List<AirstrikeBomb>();
        AirstrikeBomb airstrikeBomb;

        //Atomic bomb
        AtomBomb atomBomb = new AtomBomb();

        //One part of a squashed ant
        List<BodyParts> myBodyPartsList = new List<BodyParts>();
        List<BodyParts> myBodyPartsDeleteList = new List<BodyParts>();
        BodyParts bodyParts;

        //All remaining body parts from squashed ant
        List<AfterEffect> myAfterEffectList = new List<AfterEffect>();
        List<AfterEffect> myAfterEffectDeleteList = new List<AfterEffect>();
        AfterEffect afterEffect;

        //Flag (captured mode)
        List<Flag> myFlagList = new List<Flag>();
        List<Flag> myFlagDeleteList = new List<Flag>();
        Flag flag;

        //Firework for level complete
        List<Firework> myFireworkList = new List<Firework>();
        List<Firework> myFireworkDeleteList = new List<Firework>();
        Firework firework;

        //Bird
        List<Bird> myBirdList = new List<Bird>();
        /// <summary>
        /// Birds created during an update go into this add list and each delete list holds objects
        /// to remove, so the main lists are not changed while they are being looped over.
        /// </summary>
        List<Bird> myBirdAddList = new List<Bird>();
        List<Bird> myBirdDeleteList = new List<Bird>();
        Bird bird;

        //One feather of a plucked bird
        List<Feather> myFeatherList = new List<Feather>();
        List<Feather> myFeatherDeleteList = new List<Feather>();
        Feather feather;

        //Worm
        List<Worm> myWormList = new List<Worm>();
        List<Worm> myWormDeleteList = new List<Worm>();
        Worm worm;

        //Bullet shot by worm
        List<WormBullet> myWormBulletList = new List<WormBullet>();
        List<WormBullet> myWormBulletDeleteList = new List<WormBullet>();
        WormBullet wormBullet;

        //Score message
        List<Message> myMessageList = new List<Message>();
        List<Message> myMessageDeleteList = new List<Message>();
        Message message;

        //Morph, either shrink or grow
        List<Morph> myMorphList = new List<Morph>();
        List<Morph> myMorphDeleteList = new List<Morph>();
        Morph morph;

        //Ghost, opposite morph
        List<Ghost> myGhostList = new List<Ghost>();
        List<Ghost> myGhostDeleteList = new List<Ghost>();
        Ghost ghost;

        //Target point (captured mode and airstrike)
        List<Target> myTargetList = new List<Target>();
        List<Target> myTargetDeleteList = new List<Target>();
        Target target;

        //Consumables
        List<LevelItem> myLevelItemList = new List<LevelItem>();
        LevelItem levelItem;

        #endregion

        public Game1()
        {
            // The GraphicsDeviceManager has to be created in the constructor; the framework looks
            // for it when the game starts running, before Initialize is called.
            graphics = new GraphicsDeviceManager(this);
            // All Content.Load paths are relative to this folder, so asset names must not repeat
            // the "Content" prefix.
            Content.RootDirectory = "Content";
        }



        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            ///========================
            //Graphics
             graphics.PreferMultiSampling = false;
                // The back buffer size only takes effect when the device is created or
                // ApplyChanges is called; the device already exists here, so ApplyChanges below
                // applies the 1280x720 full-screen mode.
                graphics.PreferredBackBufferWidth = screenWidth;
                graphics.PreferredBackBufferHeight = screenHeight;
                // Full-screen together with the 1280x720 back buffer gives the display mode the
                // game is laid out for.
                graphics.IsFullScreen = true;
                graphics.ApplyChanges();
                           

             ///========================
             //Camera object
                camera = new Camera2D(this, true);
                // Adding the camera to Components makes the framework call its Initialize, Update
                // and Draw along with the game, so it must not also be updated by hand.
                Components.Add(camera);

             ///========================
            //GamerServices
                Components.Add(new GamerServicesComponent(this));

             ///========================
            //Bloom
                bloom = new BloomComponent(this);
                Components.Add(bloom);
                // Picks the sixth entry of the bloom preset table; the index must stay within the
                // length of BloomSettings.PresetSettings or this throws at start-up.
                bloom.Settings = BloomSettings.PresetSettings[5];
                // Bloom is added as a drawable component but starts hidden, so nothing is bloomed
                // until the game sets Visible to true.
                bloom.Visible = false;
                // FinalResult shows the finished bloomed scene rather than one of the intermediate
                // blur buffers.
                bloom.ShowBuffer = BloomComponent.IntermediateBuffer.FinalResult;

            // Runs after the components are added so that Game.Initialize initializes the camera,
            // gamer services and bloom components too; adding components after this call would
            // leave them uninitialized here.
            base.Initialize();
        }


	}


}
