using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace GameStateManagement
{
    /// <summary>
    /// Holds the stack of screens, updates and draws them, hands input to the top active one,
    /// and saves and restores the stack when the phone sends the game to the background.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// The file in isolated storage that holds the saved stack, one screen a line.
        /// </summary>
        const string StateFilename = "ScreenManagerState.txt";

        List<GameScreen> screens = new List<GameScreen>();
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        InputState input = new InputState();

        Texture2D blankTexture;

        bool isInitialized;

        #endregion

        #region Properties

        public SpriteBatch SpriteBatch { get; private set; }

        /// <summary>
        /// The font of the menus.
        /// </summary>
        public SpriteFont Font { get; private set; }

        /// <summary>
        /// The font of the menu titles.
        /// </summary>
        public SpriteFont TitleFont { get; private set; }

        #endregion

        #region Initialization

        public ScreenManager(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Game.Content.Load<SpriteFont>("Fonts/menufont");
            TitleFont = Game.Content.Load<SpriteFont>("Fonts/titlefont");

            blankTexture = new Texture2D(GraphicsDevice, 1, 1);
            blankTexture.SetData(new[] { Color.White });

            // Screens added before the graphics existed load their content now.
            isInitialized = true;
            foreach (GameScreen screen in screens)
            {
                screen.Activate(false);
            }
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
            {
                screen.Unload();
            }
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime)
        {
            // The touch panel reports the gestures that the top screen asks for.
            TouchPanel.EnabledGestures = screens.Count > 0 ? screens[screens.Count - 1].EnabledGestures : GestureType.None;

            input.Update();

            // Screens may add or remove screens while they update, so a copy is walked.
            screensToUpdate.Clear();
            screensToUpdate.AddRange(screens);

            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // From the top down: the first screen that is on takes the input and covers the rest.
            for (int i = screensToUpdate.Count - 1; i >= 0; i--)
            {
                GameScreen screen = screensToUpdate[i];

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(gameTime, input);
                        otherScreenHasFocus = true;
                    }

                    coveredByOtherScreen = true;
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState != ScreenState.Hidden)
                {
                    screen.Draw(gameTime);
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a screen on top, taking input from controllingPlayer (null for any player).
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            if (isInitialized)
            {
                screen.Activate(false);
            }

            screens.Add(screen);
        }

        /// <summary>
        /// Removes a screen at once; ExitScreen is the way to transition it off first.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            if (isInitialized)
            {
                screen.Unload();
            }

            screens.Remove(screen);
            screensToUpdate.Remove(screen);
        }

        /// <summary>
        /// A copy of the screens, bottom first.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Draws a black rectangle over the whole screen, for fading screens in and out.
        /// </summary>
        public void FadeBackBufferToBlack(float alpha)
        {
            SpriteBatch.Begin();
            SpriteBatch.Draw(blankTexture, GraphicsDevice.Viewport.Bounds, Color.Black * alpha);
            SpriteBatch.End();
        }

        /// <summary>
        /// Saves the stack to isolated storage and lets every screen save its own state.
        /// Screens that cannot be created again by their type are left out.
        /// </summary>
        public void Deactivate()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            using (StreamWriter writer = new StreamWriter(storage.CreateFile(StateFilename)))
            {
                foreach (GameScreen screen in screens)
                {
                    if (screen.GetType().GetConstructor(Type.EmptyTypes) != null)
                    {
                        writer.WriteLine(screen.GetType().AssemblyQualifiedName + "|" +
                            (screen.ControllingPlayer.HasValue ? ((int)screen.ControllingPlayer.Value).ToString() : ""));
                    }
                }
            }

            foreach (GameScreen screen in screens)
            {
                screen.Deactivate();
            }
        }

        /// <summary>
        /// Brings the screens back after the game returns from the background. A preserved
        /// instance still holds them; otherwise the saved stack is created again through the
        /// IScreenFactory service, and used up. Returns false when there is nothing to restore.
        /// </summary>
        public bool Activate(bool instancePreserved)
        {
            if (instancePreserved)
            {
                foreach (GameScreen screen in screens)
                {
                    screen.Activate(true);
                }

                return true;
            }

            string[] lines;
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!storage.FileExists(StateFilename))
                {
                    return false;
                }

                using (StreamReader reader = new StreamReader(storage.OpenFile(StateFilename, FileMode.Open)))
                {
                    lines = reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }

                storage.DeleteFile(StateFilename);
            }

            IScreenFactory screenFactory = (IScreenFactory)Game.Services.GetService(typeof(IScreenFactory));

            foreach (string line in lines)
            {
                string[] parts = line.TrimEnd('\r').Split('|');
                PlayerIndex? controllingPlayer = parts[1].Length > 0 ? (PlayerIndex?)int.Parse(parts[1]) : null;

                AddScreen(screenFactory.CreateScreen(Type.GetType(parts[0])), controllingPlayer);
            }

            return screens.Count > 0;
        }

        #endregion
    }
}
