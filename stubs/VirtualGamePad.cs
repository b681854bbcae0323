// Stand-in for the Xbox 360 controller: an SDL2 virtual game controller driven from the keyboard.
//
// Without a connected pad the game shows its NoGamepad warning and ignores the keyboard, so
// Attach plugs this pad in before Run; with no real pad present it becomes PlayerIndex.One.
// Keys the game reads itself (arrows, A, B, X, Y) mean the same on the pad; Enter still accepts
// in the menus and is also Start; Escape and F1 stay keyboard-only.
//
//   Arrow keys      D-pad                   (menus, board cursor)
//   I / J / K / L   left stick up / left / down / right (menus, board cursor)
//   A / B / X / Y   A / B / X / Y           (accept/swap, back, use bonus, help)
//   Q / E           left / right shoulder   (choose bonus)
//   Z / C           left / right trigger    (swap)
//   Enter           Start                   (pause)
//   Backspace       Back                    (pause)
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace AstroMatchLite
{
    public class VirtualGamePad : GameComponent
    {
        // The name MonoGame DesktopGL loads on Linux. It resolves to the copy MonoGame already
        // loaded (the one next to the game on x64, the system one where that does not fit), so
        // the pad lives in the same SDL instance MonoGame polls.
        private const string Sdl = "libSDL2-2.0.so.0";

        // SDL_JOYSTICK_TYPE_GAMECONTROLLER: SDL maps such a virtual joystick as a game controller
        // by itself, buttons in SDL_GameControllerButton order and axes in SDL_GameControllerAxis
        // order, so GamePad opens it and reports GamePadType.GamePad.
        private const int TypeGameController = 1;

        private static readonly Keys[] ButtonKeys =
        {
            Keys.A, Keys.B, Keys.X, Keys.Y,         // A, B, X, Y
            Keys.Back, Keys.None, Keys.Enter,       // Back, Guide, Start
            Keys.None, Keys.None,                   // left stick, right stick
            Keys.Q, Keys.E,                         // left shoulder, right shoulder
            Keys.Up, Keys.Down, Keys.Left, Keys.Right // D-pad up, down, left, right
        };

        private const int AxisCount = 6; // left X, left Y, right X, right Y, left trigger, right trigger

        [DllImport(Sdl)]
        private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

        [DllImport(Sdl)]
        private static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(Sdl)]
        private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [DllImport(Sdl)]
        private static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        [DllImport(Sdl)]
        private static extern void SDL_JoystickUpdate();

        [DllImport(Sdl)]
        private static extern IntPtr SDL_GetError();

        private readonly IntPtr joystick;

        private VirtualGamePad(Game game, IntPtr joystick)
            : base(game)
        {
            this.joystick = joystick;
            // Runs before InputManager, so the pad state it reads is the one of this frame.
            UpdateOrder = -1000;
        }

        /// <summary>
        /// Plugs the pad in. Call after the game is built (SDL is initialised then) and before Run;
        /// MonoGame picks the device up from SDL's added event on its first event loop.
        /// </summary>
        public static void Attach(Game game)
        {
            int index = SDL_JoystickAttachVirtual(TypeGameController, AxisCount, ButtonKeys.Length, 0);
            IntPtr joystick = index < 0 ? IntPtr.Zero : SDL_JoystickOpen(index);
            if (joystick == IntPtr.Zero)
            {
                Console.Error.WriteLine("VirtualGamePad: " + Marshal.PtrToStringUTF8(SDL_GetError()));
                return;
            }
            game.Components.Add(new VirtualGamePad(game, joystick));
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            for (int i = 0; i < ButtonKeys.Length; i++)
            {
                bool down = ButtonKeys[i] != Keys.None && keys.IsKeyDown(ButtonKeys[i]);
                SDL_JoystickSetVirtualButton(joystick, i, (byte)(down ? 1 : 0));
            }
            // SDL's Y axis points down; MonoGame turns it back to XNA's up.
            SDL_JoystickSetVirtualAxis(joystick, 0, Axis(keys, Keys.J, Keys.L));
            SDL_JoystickSetVirtualAxis(joystick, 1, Axis(keys, Keys.I, Keys.K));
            SDL_JoystickSetVirtualAxis(joystick, 4, Axis(keys, Keys.None, Keys.Z, short.MinValue));
            SDL_JoystickSetVirtualAxis(joystick, 5, Axis(keys, Keys.None, Keys.C, short.MinValue));
            // Pushes the values into the controller state now instead of at the next event poll.
            SDL_JoystickUpdate();
            base.Update(gameTime);
        }

        /// <summary>
        /// Full negative, full positive or rest. Triggers rest at the axis minimum, which the
        /// controller mapping reads as released.
        /// </summary>
        private static short Axis(KeyboardState keys, Keys negative, Keys positive, short rest = 0)
        {
            if (keys.IsKeyDown(positive))
            {
                return short.MaxValue;
            }
            if (negative != Keys.None && keys.IsKeyDown(negative))
            {
                return short.MinValue;
            }
            return rest;
        }
    }
}
