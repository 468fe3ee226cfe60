using System;
using System.Reflection;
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

        public readonly Game1 Game = new Game1();

        public GameRun()
        {
            VirtualGamePad.Held = 0;
            // One Update and one Draw a frame, however busy the machine is.
            Game.IsFixedTimeStep = false;
            Game.RunOneFrame();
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
            return typeof(Game1).GetMethod(method, Members).Invoke(Game, args);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                VirtualGamePad.Update();
                Game.RunOneFrame();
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
            Game.Dispose();
        }
    }
}
