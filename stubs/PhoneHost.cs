// Stand-in for the phone that hosts the game, which these machines lack. It starts the game as
// the phone would, turns the left mouse button into touches and the Backspace key into the
// phone's Back button, and raises the application service's events when the window loses or
// regains the focus.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Wall_Jumper;

namespace PhoneStandIn
{
    public class PhoneHost : GameComponent
    {
        const string SdlLibrary = "libSDL2-2.0.so.0";

        [DllImport(SdlLibrary)]
        static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

        [DllImport(SdlLibrary)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(SdlLibrary)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        const int SdlJoystickTypeGameController = 1;
        const int SdlControllerButtonBack = 4;

        // MonoGame's own way to feed touches: internal static AddEvent(int, TouchLocationState, Vector2).
        static readonly MethodInfo addTouchEvent = typeof(TouchPanel).GetMethod("AddEvent",
            BindingFlags.NonPublic | BindingFlags.Static, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

        IntPtr joystick;
        bool mouseWasDown;
        bool deactivated;

        static void Main()
        {
            using (GameStateManagementGame game = new GameStateManagementGame())
            {
                PhoneHost host = new PhoneHost(game);
                game.Run();
                host.Exit();
            }
        }

        /// <summary>
        /// Joins the stand-in to the game and raises Launching, or Activated after a deactivated
        /// exit.
        /// </summary>
        public PhoneHost(Game game)
            : base(game)
        {
            // Touches and Back are fed in before the screen manager reads input.
            UpdateOrder = -1;
            game.Components.Add(this);

            game.Activated += WindowActivated;
            game.Deactivated += WindowDeactivated;

            PhoneApplicationService.Current.Start();
        }

        /// <summary>
        /// After the game has run: a normal exit leaves no state behind, a deactivated one does.
        /// </summary>
        public void Exit()
        {
            if (!deactivated)
            {
                PhoneApplicationService.Current.DeleteStateFile();
            }
        }

        void WindowDeactivated(object sender, EventArgs e)
        {
            if (!deactivated)
            {
                deactivated = true;
                PhoneApplicationService.Current.RaiseDeactivated();
            }
        }

        void WindowActivated(object sender, EventArgs e)
        {
            if (deactivated)
            {
                deactivated = false;
                PhoneApplicationService.Current.RaiseActivated(true);
            }
        }

        public override void Initialize()
        {
            // The window exists now, and with it SDL: a virtual game controller carries Back.
            joystick = SDL_JoystickOpen(SDL_JoystickAttachVirtual(SdlJoystickTypeGameController, 6, 15, 0));

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            bool mouseDown = mouse.LeftButton == ButtonState.Pressed;

            if (mouseDown || mouseWasDown)
            {
                TouchLocationState state = !mouseDown ? TouchLocationState.Released :
                    mouseWasDown ? TouchLocationState.Moved : TouchLocationState.Pressed;
                addTouchEvent.Invoke(null, new object[] { 0, state, new Vector2(mouse.X, mouse.Y) });
            }

            mouseWasDown = mouseDown;

            SDL_JoystickSetVirtualButton(joystick, SdlControllerButtonBack, (byte)(Keyboard.GetState().IsKeyDown(Keys.Back) ? 1 : 0));

            base.Update(gameTime);
        }
    }
}
