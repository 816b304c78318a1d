// Stand-in for the Xbox 360 controller: an SDL virtual game controller, which MonoGame's GamePad
// reads as a connected pad at PlayerIndex.One. It is set every frame from the keyboard (A, B, X,
// Y; Enter is Start, Escape is Back, the arrows are the left stick and D-pad, Space the right
// trigger, Q and E the shoulders) and from Held, through which tests press its buttons.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Input
{
    public class VirtualGamePad : GameComponent
    {
        const string Sdl = "libSDL2-2.0.so.0";
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Sdl)] static extern void SDL_JoystickUpdate();

        // SDL's game controller order of buttons and axes.
        static readonly Buttons[] ButtonOrder = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start, Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };
        static readonly (Keys, Buttons)[] KeyMap = { (Keys.A, Buttons.A), (Keys.B, Buttons.B), (Keys.X, Buttons.X), (Keys.Y, Buttons.Y), (Keys.Enter, Buttons.Start), (Keys.Escape, Buttons.Back), (Keys.Space, Buttons.RightTrigger), (Keys.Q, Buttons.LeftShoulder), (Keys.E, Buttons.RightShoulder), (Keys.Left, Buttons.LeftThumbstickLeft | Buttons.DPadLeft), (Keys.Right, Buttons.LeftThumbstickRight | Buttons.DPadRight), (Keys.Up, Buttons.LeftThumbstickUp | Buttons.DPadUp), (Keys.Down, Buttons.LeftThumbstickDown | Buttons.DPadDown) };

        readonly IntPtr joystick;

        public Buttons Held;

        // Attached as the game is put together, so that the game's first frame finds the pad.
        public VirtualGamePad(Game game) : base(game)
        {
            joystick = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
        }

        public override void Update(GameTime gameTime)
        {
            Buttons down = Held;
            KeyboardState keyboard = Keyboard.GetState();
            foreach ((Keys key, Buttons buttons) in KeyMap)
                if (keyboard.IsKeyDown(key))
                    down |= buttons;

            for (int b = 0; b < ButtonOrder.Length; b++)
                SDL_JoystickSetVirtualButton(joystick, b, (byte)((down & ButtonOrder[b]) != 0 ? 1 : 0));
            SDL_JoystickSetVirtualAxis(joystick, 0, Axis(down, Buttons.LeftThumbstickLeft, Buttons.LeftThumbstickRight));
            SDL_JoystickSetVirtualAxis(joystick, 1, Axis(down, Buttons.LeftThumbstickUp, Buttons.LeftThumbstickDown));
            // SDL reads a trigger's whole axis, from its lowest value up, as released to pressed.
            SDL_JoystickSetVirtualAxis(joystick, 4, (down & Buttons.LeftTrigger) != 0 ? short.MaxValue : short.MinValue);
            SDL_JoystickSetVirtualAxis(joystick, 5, (down & Buttons.RightTrigger) != 0 ? short.MaxValue : short.MinValue);
            SDL_JoystickUpdate();
        }

        static short Axis(Buttons down, Buttons negative, Buttons positive)
        {
            return (short)(((down & positive) != 0 ? short.MaxValue : 0) - ((down & negative) != 0 ? short.MaxValue : 0));
        }
    }
}
