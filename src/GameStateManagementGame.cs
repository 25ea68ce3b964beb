#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Phone.Shell;
using GameStateManagement;
#endregion

namespace Wall_Jumper
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class GameStateManagementGame : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;
        ScreenFactory screenFactory;

        

        public GameStateManagementGame()
        {
            // Frame time below: 333333 ticks of 100 ns = 33.3 ms. ElapsedGameTime.Milliseconds is
            // then usually 33, so per-millisecond speeds in GameplayScreen and Item move about 33
            // times their value each frame.
            Content.RootDirectory = "Content";
           
            // Frame rate is 30 fps by default for Windows Phone.
            TargetElapsedTime = TimeSpan.FromTicks(333333);

            graphics = new GraphicsDeviceManager(this);

            graphics.IsFullScreen = true;
            // 800×480 landscape matches the 480 height and 400 midline that GameplayScreen uses.
            InitializeLandscapeGraphics();

            // Create a new instance of the screen factory and 
            // add it as a service, so that it'll be available for the
            // rest of the game
            screenFactory = new ScreenFactory();
            // This must be registered before the ScreenManager exists, because it re-creates
            // screens by type when restoring state.
            Services.AddService(typeof(IScreenFactory), screenFactory);

            // Create the screen manager component.
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            // On a fresh launch the starting screens are added. On resume they are added only if
            // the screen manager cannot restore its saved stack.
            PhoneApplicationService.Current.Launching += new EventHandler<LaunchingEventArgs>(GameLaunching);
            PhoneApplicationService.Current.Activated += new EventHandler<ActivatedEventArgs>(GameActivated);
            PhoneApplicationService.Current.Deactivated += new EventHandler<DeactivatedEventArgs>(GameDeactivated);

        }

        /// <summary>
        /// Adds the initial screen to the game.
        /// This method is used instead of LoadContent, because LoadContent won't
        /// be called after returning from dormant on Windows Phone.
        /// </summary>
        private void AddInitialScreens()
        {
            // Activate the first screens.
            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new PhoneMainMenuScreen(), null);
        }


        protected override void Draw(GameTime gameTime)
        {
            // Clears to black before the screen manager component draws its screens.
            graphics.GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }


        private void InitializePortraitGraphics()
        {
            graphics.PreferredBackBufferWidth = 480;
            graphics.PreferredBackBufferHeight = 800;
        }

        private void InitializeLandscapeGraphics()
        {
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 480;
        }

        // Code to execute when the game is launching
        private void GameLaunching(object sender, LaunchingEventArgs e)
        {
            AddInitialScreens();
        }

        // Code to execute when the game is activated (resumed)
        private void GameActivated(object sender, ActivatedEventArgs e)
        {
            // Try to deserialize the screen manager
            if (!screenManager.Activate(e.IsApplicationInstancePreserved))
            {
                // If the screen manager fails to deserialize, add the initial screens
                AddInitialScreens();
            }

        }

        // Code to execute when the game is deactivated (sent to background)
        private void GameDeactivated(object sender, DeactivatedEventArgs e)
        {
            screenManager.Deactivate();
        }


    }
}
