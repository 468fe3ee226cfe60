/*
 * Holds one mutable store of game-session state: input and cursor, camera and screen shake, HUD
 * and menu, level progress and score tallies, spawn counts, saving, and tutorial text. Any holder
 * of the same Player reads and writes these fields directly. The only method, createTutorial,
 * fills the tutorial array and has to run before those entries are read, or they are still null.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;


namespace AdamantAntsXBOX
{
    public class Player
    {
        /*  INPUT HANDLING  */
        // Buttons
        public float menuButtonFactor;
        public float restartButtonFactor;
        public float hudButtonFactor;

        public int beginFailureCheckTimer = 0;


        // Cards
        public Color cardColor;
        public int cardProgress;
        public string currentCardString;

        // Level
        public int score;
        public float screenShakeAmount;
        public Vector2 screenShake;
        public Vector2 screenShakeSource;

        /// <summary>
        /// Starts false; the calculated tallies below start at zero.
        /// </summary>
        public bool calculationsComplete = false; 

        // Angle Selection
        public Vector2 angleStartingPosition;
        public float angleRotation;
        public float anglePower;
        public bool quickSelect = false;
        public int sequencedCardNumber = 1;
        public int singleCardNumber = 2;
        /// <summary>
        /// lastCard starts equal to singleCardNumber (2), not sequencedCardNumber (1).
        /// </summary>
        public int lastCard = 2;

        public int atomicBombDropTarget;
        public int airstrikeDropTarget;

        public int endKeyTimer = 0;

        // X-Box Gamepad
        public Vector2 padSpeed;

        // Mouse
        public float mouseWheel;
        public float lastMouseWheel;

        // Levels Completed

        public int availableCards = 0;

        public int scoreCalculated = 0;
        public int scoreBirds = 0;
        public int scoreWorms = 0;
        public int scoreSurvivalPercentage = 0;

        public bool reinforcements = false;
        /// <summary>
        /// levelToLoad starts at 1 while currentLevel starts at 12, so the two fields can differ.
        /// </summary>
        public int levelToLoad = 1;
        public float loadItemHeight = 0;

        public Color resetButtonColor = Color.Gray;
        public Color menuButtonColor = Color.Gray;

        // Version 1.5 //
        public int calculatedMinutes = 0;
        public int calculatedSeconds = 0;
        public int calculatedBirds = 0;
        public int calculatedWorms = 0;
        public int calculatedSun = 0;
        public int calculatedAnts = 0;
        /// <summary>
        /// Each calculated tally starts at 0, with calculationThreshold 2 and
        /// calculationPauseThreshold 50 as separate limits.
        /// </summary>
        public int calculatedScore = 0;
        public int calculatedSurvival = 0;
        public float calculatedPercentage = 0;
        public int calculationTimer = 0;
        public int calculationThreshold = 2;
        public int calculationPauseTimer = 0;
        public int calculationPauseThreshold = 50;

        public bool levelHasBirds = true;

        public int birdDiversity = 1;

        public int birdFrequencyTimer = 0;
        /// <summary>
        /// The timer starts at 0 against a frequency of 2000.
        /// </summary>
        public int birdFrequency = 2000;

        public int birdQuantity = 1;

        public bool lastAntDropped = false;

        public int elapsedSplits = 0;
        public int elapsedSeconds = 0;
        public int elapsedMinutes = 0;

        public int wormsKilled = 0;
        public int antsKilled = 0;
        public int birdsKilled = 0;

        public Vector2 cameraPosition;

        public Vector2 mousePosition;
        public Vector2 lastMousePosition;

        /// <summary>
        /// Starts true.
        /// </summary>
        public bool IsXBOX = true;

        public Vector2 cursorAbsolutePosition;
        public Vector2 lastCursorAbsolutePosition;

        public Vector2 cursorOrigin;

        public float sunDistortion;

        public float antsSurvivalPercentage;

        public bool levelComplete = false;
        public bool levelFailed = false;
        public int levelFailTimer = 0;

        /// <summary>
        /// A byte, so 255 is already its largest value.
        /// </summary>
        public byte textAlpha = 255;
        /// <summary>
        /// Color's four-argument constructor takes red, green, blue and alpha, so this is opaque
        /// black.
        /// </summary>
        public Color curtainColor = new Color(0, 0, 0, 255);

        public int currentLevel = 12;
        public bool debugging = false;

        //GAMESTATE//
        //0 = menu, 1 = instructions, 2 = game
        public int gameState = GameState.Intro;

        // Introduction Music
        public int introScreenNumber = 0;
        public int introScreenTimer = 0;
        public int introScreenSpeed = 150;
        public int introScreenFadeDirection = 1;
        /// <summary>
        /// Opaque white, by the same red, green, blue, alpha order.
        /// </summary>
        public Color introScreenCurtain = new Color(255, 255, 255, 255);

        // Loading //
        public float titlePosition = -500;
        public Vector2 titleShakeOffset = new Vector2(0, 0);
        /// <summary>
        /// The shake offset starts at (0, 0) with a maximum of 10.
        /// </summary>
        public float titleShakeMaxValue = 10;

        /// <summary>
        /// The alpha is 0, so this is fully transparent white despite the 255s.
        /// </summary>
        public Color menuTextAlpha = new Color(255, 255, 255, 0);
        public int menu = 1;
        public int menuItem = 0;
        public float menuItemScaleSelected = 1;
        public float menuItemScaleUnselected = 1;

        //Vibration//
        public int vibeDuration = 0;
        public float vibeLeft = 0;
        public float vibeRight = 0;

        // Save/Load
        public bool saving = false;
        public bool loading = false;
        public string containerName = "AdamantAnts2";
        /// <summary>
        /// Together with containerName, these give the storage names as plain strings.
        /// </summary>
        public string filename = "data.sav";

        //Gameplay//
        public int collectedSun = 0;
        /// <summary>
        /// collectedSun starts at 0, while the value per sun starts at 400.
        /// </summary>
        public int collectedSunValue = 400;

        public int missedSun = 0;

        public int currentDay = 1;

        public int gameplaySpeed = 60;

        public int currentCard = 1;

        public int aaAntAccuracy = 10;

        public int flagsCollected = 0;

        // Cards
        public bool anglePowerRequired = false;

        public bool cardSelected = false;
        public bool cardReadyToApply = false;

        public bool antSelected = false;
        public bool angleSelected = false;

        // Selection
        public int antSelectedIndex = 0;
        public int intendedAntAction = 0;

        //Applying
        public int antsToApply = 1;

        //Cursor/Game//
        public bool cursorSelection = false;
        public Color cursorColor = Color.White;

        public int cursorChangeTimer = 0;
        public int cursorChangeThreshold = 10;

        // Atombomb
        public bool atomicBombSelected = false;
        public bool airstrikeSelected = false;

        public bool atomicBombDropped = false;
        public bool airstrikeDropped = false;

        public bool newSunAdded = false;
        public int newSunDirection = 0;
        public float newSunScale = 0.5f;

        /// <summary>
        /// Starts at 2000, and HUDbarActive starts true.
        /// </summary>
        public float HUDbarPosition = 2000;
        public bool HUDbarActive = true;

        public int healthBarAlpha = 0;
        public bool HUDautoHide = false;
        public Vector2 HUDautoHideBarOffset = new Vector2(45, 35);

        public int scrollSensitivity = 15;
        public int scrollThreshold = 200;

        public Vector2 cursorAcceleration = new Vector2(0, 0);
        public int cursorType = 1;
        /// <summary>
        /// 15 on each axis, matching scrollSensitivity, while cursorAcceleration starts at (0, 0).
        /// </summary>
        public Vector2 cursorSpeed = new Vector2(15, 15);
        public float cursorScale = 0.6f;
        public int cursorScaleDirection = 1;

        // Background
        public int mapWidth = 4000;
        /// <summary>
        /// The map is 4000 by 690.
        /// </summary>
        public int mapHeight = 690;

        public Vector2 cloudOffset = new Vector2(0, 0);
        public float cloudSpeedRatio = 0.9f;

        public int backgroundType = 1;

        public Vector2 parallaxOffset = new Vector2(0, -100);
        public Vector2 parallaxOrigin = new Vector2(0, 0);

        public float parallaxSpeedRatio = 0.5f;

        public int parallaxScale = 1;

        /// <summary>
        /// 800f / 1000 is evaluated as a float, giving 0.8f; written with integer 800 it would give
        /// integer 0.
        /// </summary>
        public float waterLine = 800f / 1000;
        public float waterDisturbance = 0.1f;

        //Ants//
        public int antsSpawned = 0;
        public int antsFinished = 0;
        public int calculatedAntsFinished = 0; // For animation.  Other values used to process logic.
        /// <summary>
        /// antsToSurvive (5) starts at half of antSpawnTarget (10).
        /// </summary>
        public int antSpawnTarget = 10;

        public int antSpawnTimer = 0;
        public int antSpawnSpeed = 150;

        public bool collisionChecking = true;

        public int antsToSurvive = 5;

        //Worms//
        public int wormsSpawned = 0;
        public int wormSpawnTarget = 10;

        public int wormSpawnTimer = 0;
        /// <summary>
        /// The ant and worm spawn pairs both start with a timer of 0 and a speed of 150.
        /// </summary>
        public int wormSpawnSpeed = 150;

        public int bulletAccuracy = 10;

        //   Tutorial  //
        public bool tutorialEnabled = true;
        public int tutorialNumber = 1;
        public int tutorialTimer = 0;
        public int tutorialThreshold = 1000;
        /// <summary>
        /// The alpha is 0, so this starts fully transparent, like menuTextAlpha.
        /// </summary>
        public Color tutorialColor = new Color(255, 255, 255, 0);
        public int tutorialPosition = 0;
        public bool tutorialNext = false;
        public int tutorialStartTimer = 0;

        /// <summary>
        /// Ten slots, indices 0 to 9; string elements start null until createTutorial writes to
        /// them.
        /// </summary>
        public string[] tutorial = new string[10];


        /// <summary>
        /// Overwrites indices 1 to 8 on every call, so calling it again gives the same contents.
        /// Indices 4 to 8 become empty strings, while 0 and 9 are never written here and stay null.
        /// </summary>
        public void createTutorial()
        {
            tutorial[1] = "Capture Flags to Win. Collect Sun for Score.";
            tutorial[2] = "Hold X to Speed up game.";
            tutorial[3] = "Left and Right Triggers change ants direction!";
            tutorial[4] = "";
            tutorial[5] = "";
            tutorial[6] = "";
            tutorial[7] = "";
            tutorial[8] = "";
        }



    }
}
