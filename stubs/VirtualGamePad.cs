// Stand-in for the Xbox 360 controller these machines lack. It is a virtual game controller made
// with SDL's virtual joystick in the SDL library MonoGame loaded, so MonoGame's GamePad reports a
// connected pad. A real pad still works beside it. The keyboard feeds it once a frame:
//   arrows = left stick           I/J/K/L = D-pad up/left/down/right   Z/C = right stick left/right
//   Enter = A   Backspace = B   X = X   Y = Y   Tab = Start
//   1/2 = left/right shoulder     3/4 = left/right trigger
// Escape, Space, Q and W are not mapped; they stay the game's own keys. Tests without a keyboard
// hold buttons through VirtualGamePad.Held.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// A virtual game controller fed from the keyboard and from <see cref="Held"/>.
    /// </summary>
    public static unsafe class VirtualGamePad
    {
        // SDL_GameControllerButton order, which SDL's automatic mapping of a virtual game controller follows.
        static readonly Buttons[] sdlButtons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight
        };

        static readonly (Keys key, Buttons button)[] keyMap =
        {
            (Keys.Up, Buttons.LeftThumbstickUp), (Keys.Down, Buttons.LeftThumbstickDown),
            (Keys.Left, Buttons.LeftThumbstickLeft), (Keys.Right, Buttons.LeftThumbstickRight),
            (Keys.I, Buttons.DPadUp), (Keys.J, Buttons.DPadLeft), (Keys.K, Buttons.DPadDown), (Keys.L, Buttons.DPadRight),
            (Keys.Z, Buttons.RightThumbstickLeft), (Keys.C, Buttons.RightThumbstickRight),
            (Keys.Enter, Buttons.A), (Keys.Back, Buttons.B), (Keys.X, Buttons.X), (Keys.Y, Buttons.Y),
            (Keys.Tab, Buttons.Start), (Keys.D1, Buttons.LeftShoulder), (Keys.D2, Buttons.RightShoulder),
            (Keys.D3, Buttons.LeftTrigger), (Keys.D4, Buttons.RightTrigger)
        };

        static IntPtr joystick;
        static delegate* unmanaged<IntPtr, int, short, int> setAxis;
        static delegate* unmanaged<IntPtr, int, byte, int> setButton;
        static delegate* unmanaged<void> joystickUpdate;

        /// <summary>
        /// Buttons, stick directions and triggers held by code (tests) in addition to the keyboard.
        /// </summary>
        public static Buttons Held { get; set; }

        /// <summary>
        /// Whether the virtual controller is attached.
        /// </summary>
        public static bool IsAttached { get { return joystick != IntPtr.Zero; } }

        /// <summary>
        /// Attaches the virtual controller unless it already is. Does nothing when MonoGame has not
        /// started SDL's game controllers or SDL refuses; returns whether it is attached.
        /// </summary>
        public static bool Start()
        {
            if (joystick != IntPtr.Zero)
                return true;
            IntPtr sdl = LoadedSdl();
            if (sdl == IntPtr.Zero
                || !NativeLibrary.TryGetExport(sdl, "SDL_WasInit", out IntPtr wasInit)
                || !NativeLibrary.TryGetExport(sdl, "SDL_JoystickAttachVirtual", out IntPtr attach)
                || !NativeLibrary.TryGetExport(sdl, "SDL_JoystickOpen", out IntPtr open)
                || !NativeLibrary.TryGetExport(sdl, "SDL_JoystickSetVirtualAxis", out IntPtr axis)
                || !NativeLibrary.TryGetExport(sdl, "SDL_JoystickSetVirtualButton", out IntPtr button)
                || !NativeLibrary.TryGetExport(sdl, "SDL_JoystickUpdate", out IntPtr update))
                return false;
            const uint SDL_INIT_GAMECONTROLLER = 0x2000;
            if ((((delegate* unmanaged<uint, uint>)wasInit)(SDL_INIT_GAMECONTROLLER) & SDL_INIT_GAMECONTROLLER) == 0)
                return false;

            const int SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;
            int device = ((delegate* unmanaged<int, int, int, int, int>)attach)(SDL_JOYSTICK_TYPE_GAMECONTROLLER, 6, sdlButtons.Length, 0);
            if (device < 0)
                return false;
            joystick = ((delegate* unmanaged<int, IntPtr>)open)(device);
            if (joystick == IntPtr.Zero)
                return false;
            setAxis = (delegate* unmanaged<IntPtr, int, short, int>)axis;
            setButton = (delegate* unmanaged<IntPtr, int, byte, int>)button;
            joystickUpdate = (delegate* unmanaged<void>)update;

            // MonoGame registers pads only when its event loop sees SDL_JOYDEVICEADDED, which
            // Game.RunOneFrame never pumps; register it now (the later event finds it already there).
            try
            {
                typeof(GamePad).Assembly.GetType("Microsoft.Xna.Framework.Input.Joystick")
                    ?.GetMethod("AddDevices", BindingFlags.Static | BindingFlags.NonPublic)?.Invoke(null, null);
            }
            catch (Exception)
            {
            }
            Update();
            return true;
        }

        /// <summary>
        /// Forgets the controller when the game closes (SDL_Quit then removes it), so a new game attaches a new one.
        /// </summary>
        public static void Stop()
        {
            joystick = IntPtr.Zero;
        }

        /// <summary>
        /// Sets the controller from the keyboard and <see cref="Held"/>. GamePad.GetState reads the
        /// new state at once.
        /// </summary>
        public static void Update()
        {
            if (joystick == IntPtr.Zero)
                return;
            Buttons held = Held;
            KeyboardState keyboard = Keyboard.GetState();
            foreach (var (key, button) in keyMap)
                if (keyboard.IsKeyDown(key))
                    held |= button;

            for (int i = 0; i < sdlButtons.Length; i++)
                setButton(joystick, i, (held & sdlButtons[i]) != 0 ? (byte)1 : (byte)0);
            // SDL_GameControllerAxis order; SDL's stick Y grows downward; triggers rest at the minimum.
            setAxis(joystick, 0, Axis(held, Buttons.LeftThumbstickLeft, Buttons.LeftThumbstickRight));
            setAxis(joystick, 1, Axis(held, Buttons.LeftThumbstickUp, Buttons.LeftThumbstickDown));
            setAxis(joystick, 2, Axis(held, Buttons.RightThumbstickLeft, Buttons.RightThumbstickRight));
            setAxis(joystick, 3, Axis(held, Buttons.RightThumbstickUp, Buttons.RightThumbstickDown));
            setAxis(joystick, 4, (held & Buttons.LeftTrigger) != 0 ? short.MaxValue : short.MinValue);
            setAxis(joystick, 5, (held & Buttons.RightTrigger) != 0 ? short.MaxValue : short.MinValue);
            joystickUpdate();
        }

        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        // The SDL MonoGame loaded, by the name MonoGame loads it by; on Linux never a second copy.
        static IntPtr LoadedSdl()
        {
            try
            {
                const int RTLD_LAZY = 1, RTLD_NOLOAD = 4;
                if (OperatingSystem.IsLinux())
                    return dlopen("libSDL2-2.0.so.0", RTLD_LAZY | RTLD_NOLOAD);
                NativeLibrary.TryLoad(OperatingSystem.IsWindows() ? "SDL2.dll" : "libSDL2-2.0.0.dylib", out IntPtr sdl);
                return sdl;
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }
        }

        static short Axis(Buttons held, Buttons negative, Buttons positive)
        {
            bool down = (held & negative) != 0, up = (held & positive) != 0;
            return down == up ? (short)0 : down ? short.MinValue : short.MaxValue;
        }
    }
}
