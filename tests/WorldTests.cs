using System.Collections.Generic;
using AdamantAntsXBOX;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    public class WorldTests
    {
        /// <summary>
        /// Starts a level from the title the way the mission select does it.
        /// </summary>
        static void StartLevel(GameRun run, int level)
        {
            run.ToTitle();
            run.Player.levelComplete = false;
            run.Player.levelFailed = false;
            run.Call("clearLists");
            run.Call("resetVariables");
            run.Menu.menuOpen = false;
            run.Menu.menuPosition = 2;
            run.Player.gameState = GameState.Gameplay;
            run.Player.currentLevel = level;
            // The same throws each run, so the level plays the same way.
            run.Set("randomizer", new System.Random(1));
            run.Call("createLevel", level);
        }

        /// <summary>
        /// Keeps an ant standing unhurt at a place for the next frame.
        /// </summary>
        static void Hold(Ant ant, Vector2 position)
        {
            ant.position = position;
            ant.health = 100;
            ant.action = 0;
            ant.fallSpeed = 0;
            ant.isFalling = false;
        }

        static List<T> List<T>(GameRun run, string name)
        {
            return run.Get<List<T>>(name);
        }

        [Fact]
        public void EnemiesActHurtAntsAndCanBeKilled()
        {
            using (GameRun run = new GameRun())
            {
                StartLevel(run, 5);
                // The level is not to fail for the ants the enemies kill here.
                run.Player.antsToSurvive = 0;
                List<Ant> ants = List<Ant>(run, "myAntList");
                List<Worm> worms = List<Worm>(run, "myWormList");
                List<Bird> birds = List<Bird>(run, "myBirdList");
                run.Until(() => ants.Count >= 3 && ants.TrueForAll(a => a.action == 0) && worms[0].action == 0, 3000);

                // The worm sends targets, locks on an ant and burns it with flame bullets.
                run.Until(() => List<Target>(run, "myTargetList").Count > 0, 3000);
                Ant victim = ants[0];
                victim.position = new Vector2(worms[0].position.X + 100, worms[0].position.Y);
                run.Until(() => { victim.position.X = worms[0].position.X + 100; return victim.health < 100; }, 3000);
                Assert.NotEmpty(List<WormBullet>(run, "myWormBulletList"));

                // A bird diving onto an ant hurts it.
                Ant bitten = ants[1];
                int health = bitten.health;
                run.Call("createBird", new Vector2(bitten.position.X, bitten.position.Y - 150), 1, 0);
                Bird diver = birds[birds.Count - 1];
                diver.position.X = bitten.position.X;
                diver.isAttacking = true;
                diver.rotation = -MathHelper.PiOver2;
                run.Until(() => !birds.Contains(diver), 300);
                Assert.True(bitten.health < health || !ants.Contains(bitten));

                // A gunner shoots down a bird hovering in line with its muzzle at its steepest aim.
                Ant gunner = ants.Find(a => a.action == 0 && a != bitten && a != victim);
                gunner.action = 6;
                run.Call("createBird", new Vector2(gunner.position.X + 186, gunner.position.Y - 300), 1, 0);
                Bird target = birds[birds.Count - 1];
                target.position = new Vector2(gunner.position.X + 186, gunner.position.Y - 300);
                target.attackDistance = 0;
                target.speed = 0;
                int birdsKilled = run.Player.birdsKilled;
                run.Until(() => !birds.Contains(target), 1200);
                Assert.Equal(birdsKilled + 1, run.Player.birdsKilled);

                // A mortar ant fires a shell that lands; an airstrike drops its bombs and leaves.
                Ant mortarAnt = ants.Find(a => a.action == 0);
                mortarAnt.action = 8;
                mortarAnt.mortarFireAngle = 2f;
                mortarAnt.mortarFirePower = 250;
                List<Mortar> mortars = List<Mortar>(run, "myMortarList");
                run.Until(() => mortars.Count > 0, 600);
                run.Until(() => mortars.Count == 0, 600);
                // One that misses the map is gone once it falls into the water.
                run.Call("createMortar", new Vector2(run.Player.mapWidth + 500, 300), 0f, 80, 1);
                run.Until(() => mortars.Count == 0, 600);
                run.Call("createAirstrike", worms[0].position, 5);
                List<Airstrike> strikes = List<Airstrike>(run, "myAirstrikeList");
                run.Until(() => mortars.Count > 0, 600);
                run.Until(() => strikes.Count == 0 && mortars.Count == 0, 3000);

                // Atom bombs fall until the worm dies; it is then counted and removed.
                Worm worm = worms[0];
                AtomBomb bomb = run.Get<AtomBomb>("atomBomb");
                run.Until(() =>
                {
                    if (!bomb.isDropped && !worm.isDead)
                        run.Call("createAtomBomb", worm.position);
                    return worm.isDead;
                }, 3000);
                // Its death animation runs to the last frame; the fade is skipped to its last step.
                run.Until(() => worm.deathFrame >= 8, 300);
                worm.color.A = 1;
                run.Frames(1);
                Assert.DoesNotContain(worm, worms);
                Assert.True(run.Player.wormsKilled >= 1);
            }
        }

        [Theory]
        [InlineData(7, 0)]
        [InlineData(11, 2)]
        public void AntsCaptureFlagsWormsRetakeThemCapturesCallReinforcements(int level, int reinforcements)
        {
            using (GameRun run = new GameRun())
            {
                StartLevel(run, level);
                List<Ant> ants = List<Ant>(run, "myAntList");
                List<Worm> worms = List<Worm>(run, "myWormList");
                List<Flag> flags = List<Flag>(run, "myFlagList");
                List<Helicopter> helicopters = List<Helicopter>(run, "myHelicopterList");
                run.Until(() => ants.Count > 0 && worms.Count > 0, 1200);
                Ant ant = ants[0];
                Flag flag = flags[1];
                Worm guard = worms[0];

                // A worm within 200 keeps the ant from taking the flag.
                for (int i = 0; i < 300; i++)
                {
                    Hold(ant, flag.position);
                    guard.position = new Vector2(flag.position.X + 150, flag.position.Y);
                    run.Frames(1);
                }
                Assert.Equal(2, flag.type);

                // With the worms sent away, the ant captures it.
                run.Until(() =>
                {
                    Hold(ant, flag.position);
                    foreach (Worm w in worms)
                        if (Vector2.Distance(w.position, flag.position) < 300)
                            w.position.X = flag.position.X + (flag.position.X > 1000 ? -400 : 400);
                    return flag.type == 1;
                }, 600);
                run.Frames(1);
                Assert.Equal(1, run.Player.flagsCollected);
                Assert.Contains(List<Message>(run, "myMessageList"), m => m.message == "Flag 1 Of " + flags.Count + " Captured!");
                // Reinforcements fly in from Y -300 to each flag still held by the worms.
                Assert.Equal(reinforcements, helicopters.FindAll(h => !h.belongsToAnts && h.startPosition.Y == -300).Count);

                // A worm reaching the flag takes it back.
                Worm taker = worms.Find(w => !w.isDead);
                run.Until(() => { taker.position = flag.position; return flag.type == 2; }, 60);
                Assert.Contains(List<Message>(run, "myMessageList"), m => m.message == "The Enemy Has Captured A Flag!");
            }
        }

        [Fact]
        public void DayWeatherAndEffectsFollowTheSettings()
        {
            using (GameRun run = new GameRun())
            {
                run.ToTitle();
                run.PointAt("CLICK HERE TO START");
                run.Press(Buttons.Start);
                run.Until(() => run.Menu.currentMenu == 1);
                GameSettings settings = run.Get<GameSettings>("gameSettings");
                settings.bloomEnabled = false;
                run.Choose("NEW GAME");
                run.Until(() => run.Player.gameState == GameState.Gameplay);
                run.Choose("CONTINUE");
                run.Until(() => !run.Menu.menuOpen);
                Assert.False(run.Get<BloomComponent>("bloom").Visible);

                // Day turns to night and back; a new day starts when the sun wraps.
                Sky sun = run.Get<Sky>("sun");
                sun.position.Y = 2;
                run.Until(() => sun.currentCycle == "Night", 120);
                sun.position.Y = 751;
                run.Until(() => sun.currentCycle == "Day", 120);
                int day = run.Player.currentDay;
                sun.position.Y = -499;
                run.Until(() => run.Player.currentDay == day + 1, 120);

                // Clouds come only with weather effects on.
                Weather weather = run.Get<Weather>("weather");
                List<Cloud> clouds = List<Cloud>(run, "myCloudList");
                weather.cloudCover = 5;
                weather.cloudChance = 11;
                settings.weatherEffectsEnabled = false;
                clouds.Clear();
                run.Frames(200);
                Assert.Empty(clouds);
                settings.weatherEffectsEnabled = true;
                run.Until(() => clouds.Count > 0, 600);

                // A storm brings storm clouds, rain and lightning.
                weather.isCloudy = true;
                weather.rainInitializationTimer = weather.rainInitializationThreshold;
                weather.chanceOfThunderInRain = 11;
                run.Until(() => List<Rain>(run, "myRainList").Count > 0, 600);
                run.Until(() => clouds.Exists(c => c.isStormCloud), 3000);
                run.Until(() => List<Lightning>(run, "myLightningList").Count > 0, 3000);

                // Smoke trails and after effects follow their settings.
                List<SmokeTrail> smoke = List<SmokeTrail>(run, "mySmokeTrailList");
                List<AfterEffect> afterEffects = List<AfterEffect>(run, "myAfterEffectList");
                settings.smokeTrailsEnabled = false;
                settings.afterEffectsEnabled = false;
                run.Until(() => smoke.Count == 0, 1200);
                run.Call("createMortar", new Vector2(500, -200), 2f, 80, 1);
                run.Call("createBullet", new Vector2(500, 300), -1f);
                run.Frames(20);
                Assert.Empty(smoke);
                Assert.Empty(afterEffects);
                settings.smokeTrailsEnabled = true;
                settings.afterEffectsEnabled = true;
                run.Call("createMortar", new Vector2(500, -200), 2f, 80, 1);
                run.Call("createBullet", new Vector2(500, 300), -1f);
                run.Until(() => smoke.Count > 0 && afterEffects.Count > 0, 20);
            }
        }
    }
}
