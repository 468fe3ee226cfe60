using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace AdamantAntsXBOX
{
    /// <summary>
    /// State for one ant. action selects what it is doing: 0 walk, 1 fall, 2 pickaxe, 3
    /// jackhammer, 4 fly, 5 rope, 6 machine gun, 7 shield, 8 mortar, 9 suicide, 12 traffic, 96
    /// catapult, 97 bomb, 98 crushed, 99 parachute. Data only, like Worm.
    /// </summary>
    public class Ant
    {
        public SoundEffectInstance FXjackHammerInstance;

        public int index;
        public int action;
        public bool isSelected = false;

        public Vector2 position;
        /// <summary>
        /// Saved after every move, so the jackhammer and flying code can step back.
        /// </summary>
        public Vector2 lastPosition;
        public Vector2 origin;
        public float rotation = 0;
        public float scale;
        public Color color = Color.White;

        /// <summary>
        /// 1 faces right, 2 faces left.
        /// </summary>
        public int direction = 1;
        public float speed = 0;
        /// <summary>
        /// Width of the terrain probes; it is read before the walking code first sets it.
        /// </summary>
        public int width = 50;

        public int health = 100;
        public int healthTimer = 0;
        /// <summary>
        /// Frames near a worm bullet for each point of health lost.
        /// </summary>
        public int healthThreshold = 10;

        // walking, pickaxe, jackhammer and bomb frames
        public int frame = 1;
        public int frameTimer = 0;
        public int frameThreshold = 2;
        public int frameDirection = 1;
        public int bridgeFrameThreshold = 5;

        // falling
        public bool isFalling = false;
        public float fallSpeed = 0;
        public int fallTimer = 0;
        public int fallThreshold = 5;
        /// <summary>
        /// Landing faster than this crushes the ant.
        /// </summary>
        public int fallToDeathSpeed = 9;
        public int maximumFallSpeed = 15;
        public float gravity = 0.2f;

        // parachute
        public float parachuteSway;
        public int parachuteSwayDirection;

        // selection icon and aim
        public float iconScale = 0.4f;
        public int iconDirection = 1;
        public float anglePower;
        public float angleRotation;

        public bool canBuild = false;

        // pickaxe
        public float digAngle;
        public int digTimer = 0;
        public int digThreshold = 500;
        public int digAbortTimer = 0;
        public int digAbortThreshold = 10;
        public int dustTimer = 0;
        public int dustThreshold = 10;

        // jackhammer
        public bool isJackHammering = false;
        public int jackHammerTimer = 0;
        public int jackHammerThreshold = 300;
        public int jackHammerAbortTimer = 0;
        public int jackHammerAbortThreshold = 30;
        public int jackHammerFrameTimer = 0;
        public int jackHammerFrameThreshold = 1;
        /// <summary>
        /// Pixels sunk per frame; it must beat the 0.6 lift grounded ants get.
        /// </summary>
        public float jackHammerSpeed = 1;
        public int deformCircleTimer = 0;
        public int deformCircleSpeed = 5;

        // traffic
        public int trafficFrame = 1;
        public int trafficFrameTimer = 0;
        public int trafficFrameThreshold = 5;
        public int trafficFrameDirection = 1;

        // rope (action 5)
        public float ropeRotation = 0;
        public float ropeScale = 1;

        // flying and rope climbing
        public bool landing = false;
        public int flyingFrame = 1;
        public int flyingFrameTimer = 0;
        public int flyingFrameThreshold = 2;
        public int flyingFrameDirection = 1;
        public int floatHeight = 0;
        public int targetHeight;
        /// <summary>
        /// How far above its take-off point a flying ant rises.
        /// </summary>
        public int targetHeightSetting = 300;
        public bool isFlyingRope = false;
        public bool hasDeployedRope = false;
        public int antsOnRope = 0;
        public float flyingWeight = 0;

        public bool isClimbing = false;
        /// <summary>
        /// The index of the flying ant whose rope this ant is on.
        /// </summary>
        public int climbingIndex;
        public int climbingFrame = 1;
        public int climbingFrameTimer = 0;
        public int climbingFrameThreshold = 5;

        // machine gun
        public bool isFiring = false;
        /// <summary>
        /// The barrel frame in TEXmachineGun; index 0 is the base.
        /// </summary>
        public int gunFrame = 1;
        public int gunMuzzleFrame = 1;
        public int gunFiringOffset = 0;
        public int gunFiringRange = 500;
        public float gunRotationSpeed = 0.1f;
        public int gunTimer = 0;
        public int gunFireSpeed = 10;
        public bool gunnerHasTarget = false;
        /// <summary>
        /// The targeted bird's index; 0 means no target.
        /// </summary>
        public int gunnerTargetIndex = 0;

        // shield
        public bool shieldActive = false;
        /// <summary>
        /// TEXshield only holds frames 40 to 70.
        /// </summary>
        public int shieldFrame = 40;
        public int shieldFrameTimer = 0;
        public int shieldFrameThreshold = 1;
        public float shieldScale = 0.5f;
        public int shieldRadius = 80;
        public Color shieldColor = Color.White;
        public Color shieldDefaultColor = Color.White;
        public Color shieldStrikeColor = Color.Red;
        public float shieldAntOffset = 0;
        public float shieldAntFloatHeight = 20;
        public int shieldAntFloatDirection = 1;
        public int shieldAntGroundHeight;

        // mortar
        public int mortarFrame = 1;
        public int mortarFrameTimer = 0;
        public int mortarFireTimer = 0;
        public int mortarActionTimer = 0;
        public int mortarsFired = 0;
        public bool mortarLoaded = false;
        public bool mortarFired = false;
        public float mortarAngle = 1.6f;
        public float mortarFireAngle;
        public int mortarFirePower;

        // catapult
        public Vector2 catapultPosition;
        public Vector2 catapultArmOrigin;
        public float catapultRotation;
        public float catapultTargetRotation;
        public bool catapultFired = false;
        public int catapultFrame = 1;
        public int catapultFrameTimer = 0;
        public int catapultFrameThreshold = 5;
        public int catapultWaitTimer = 0;
        public int catapultWaitThreshold = 60;
        public Vector2 catapultLaunchDirection;
        /// <summary>
        /// Launch speed is catapultPower / 50 per step.
        /// </summary>
        public float catapultPower = 500;
        public Vector2 catapultGravity = new Vector2(0, 1);

        // suicide
        public bool isBlowingUp = false;
        public int suicideTimerSplits = 0;
        public int suicideTimerSeconds = 0;
        /// <summary>
        /// Fuse length in seconds.
        /// </summary>
        public int targetSuicideTimer = 3;
        public int suicideFrame = 1;
        public int suicideFrameTimer = 0;
        public int suicideFrameThreshold = 10;
        public int suicidePauseTimer = 0;
        public int suicideBlastRadius = 200;
    }
}
