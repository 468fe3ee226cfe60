using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using AdamantAntsXBOX;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

// One game at a time: MonoGame keeps a single window and device per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the game as the program does, one frame at a time with RunOneFrame, reading and
    /// setting its private state by name. Pad input goes through the virtual pad stand-in.
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Every game of the test run lives on this one thread, as the program's runs on its main thread.
        static readonly BlockingCollection<Action> gameThreadWork = new BlockingCollection<Action>();

        static GameRun()
        {
            Thread gameThread = new Thread(() =>
            {
                foreach (Action action in gameThreadWork.GetConsumingEnumerable())
                    action();
            });
            gameThread.IsBackground = true;
            gameThread.Start();
        }

        static void OnGameThread(Action action)
        {
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                gameThreadWork.Add(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                error.Throw();
        }

        public Game1 Game;

        public GameRun()
        {
            VirtualGamePad.Held = 0;
            OnGameThread(() =>
            {
                Game = new Game1();
                // One Update and one Draw a frame, however busy the machine is.
                Game.IsFixedTimeStep = false;
                Game.RunOneFrame();
            });
        }

        public Player Player { get { return Get<Player>("player"); } }
        public Menu Menu { get { return Get<Menu>("menu"); } }

        public T Get<T>(string field)
        {
            return (T)typeof(Game1).GetField(field, Members).GetValue(Game);
        }

        public void Set(string field, object value)
        {
            typeof(Game1).GetField(field, Members).SetValue(Game, value);
        }

        public object Call(string method, params object[] args)
        {
            object result = null;
            OnGameThread(() => result = typeof(Game1).GetMethod(method, Members).Invoke(Game, args));
            return result;
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                OnGameThread(() =>
                {
                    VirtualGamePad.Update();
                    Game.RunOneFrame();
                });
            }
        }

        /// <summary>
        /// Runs frames until the condition holds; fails after the given number.
        /// </summary>
        public void Until(Func<bool> condition, int maxFrames = 1200)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
                Frames(1);
            Assert.True(condition(), "condition not reached in " + maxFrames + " frames");
        }

        /// <summary>
        /// Holds the buttons for one frame, then lets go for one.
        /// </summary>
        public void Press(Buttons buttons)
        {
            VirtualGamePad.Held = buttons;
            Frames(1);
            VirtualGamePad.Held = 0;
            Frames(1);
        }

        public System.Collections.Generic.List<MenuItem> MenuItems
        {
            get { return Get<System.Collections.Generic.List<MenuItem>>("myMenuItemList"); }
        }

        /// <summary>
        /// Waits for the current menu to settle, then puts the cursor in the hover box of its
        /// item with the given name until that item is selected.
        /// </summary>
        public void PointAt(string name)
        {
            Until(() => Menu.menuPosition == 1);
            Frames(60);
            MenuItem item = MenuItems.Find(i => i.menuIndex == Menu.currentMenu && i.name == name);
            if (Menu.menuOpen)
                Player.mousePosition = new Vector2(item.position.X, Menu.menuHeight + item.position.Y);
            else
                Player.mousePosition = new Vector2(item.position.X - 25, Menu.menuHeight + item.position.Y - 50);
            Until(() => item.isSelected, 10);
        }

        /// <summary>
        /// Points at the item and presses A on it.
        /// </summary>
        public void Choose(string name)
        {
            PointAt(name);
            Press(Buttons.A);
        }

        /// <summary>
        /// From the start: skips both videos and waits for the title screen's content to load.
        /// </summary>
        public void ToTitle()
        {
            Until(() => Player.gameState == 99 && Player.endKeyTimer > 60);
            Press(Buttons.Start);
            Until(() => Player.gameState == 0 && Player.endKeyTimer > 60);
            Press(Buttons.A);
            Until(() => Player.gameState == 3 && Menu.currentMenu == 13);
        }

        public void Dispose()
        {
            VirtualGamePad.Held = 0;
            OnGameThread(Game.Dispose);
        }
    }
}
