using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

namespace Wall_Jumper
{
    /// <summary>
    /// Shows the five saved high scores, with a Back button that returns to the main menu.
    /// </summary>
    class PhoneHighScoresMenuScreen : PhoneMenuScreen
    {
        public PhoneHighScoresMenuScreen() : base("High Scores") 
        {

            Button backButton = new Button("Back");
            // Centres the button on x 400 with its bottom edge at y 450. Activate keeps this
            // position because it is not (0,0).
            backButton.Position = new Vector2(400 - backButton.Size.X / 2, 450 - backButton.Size.Y);
            backButton.Tapped += new EventHandler<EventArgs>(backButton_Tapped);
            menuButtons.Add(backButton);

            menuCancel = new InputAction(
                new Buttons[] { Buttons.Back },
                null,
                true);

            // load the highscores
            string scoresAsString = gameSave.LoadMyData("highscoresSave");  // loads in a string

            char[] commaDelim = new char[] { ',' };             // splits commands at each comma

            // With no saved string, the five "0" defaults stay in place.
            if (scoresAsString != null)
            {
                // Draw reads entries 0 to 4, shown in stored order, each as text.
                highscores = scoresAsString.Split(commaDelim);      // splits the string and set the array equal to it.
            }
      
        }


        private void backButton_Tapped(object sender, EventArgs e)
        {
            // Create the Main Menu Screen
            LoadingScreen.Load(ScreenManager, false, null,
                new BackgroundScreen(),
                new PhoneMainMenuScreen());
        }

        protected override void OnCancel()
        {
            // Exits this screen first, then loads the main menu over a fresh background.
            ExitScreen();

            // create the main menu as the active screen.
            LoadingScreen.Load(ScreenManager, false, null,
                new BackgroundScreen(),
                new PhoneMainMenuScreen());

            base.OnCancel();
        }
        // this is to load the highscores

        private string[] highscores = { "0", "0", "0", "0", "0" };

        #region inputfunctions

        InputAction menuCancel;
        #endregion


        public override void Draw(GameTime gameTime)
        {

            // we should have all needed information here
            GraphicsDevice graphics = ScreenManager.GraphicsDevice;
            SpriteBatch sprite = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            SpriteFont titleFont = ScreenManager.TitleFont;

            sprite.Begin();

            // Draw each of the menu buttons
            foreach (Button b in menuButtons)
            {
                b.Draw(this);
            }

            // animate the transition to be a little outside the screen.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            // title
            Vector2 titlePosition = new Vector2(graphics.Viewport.Width / 2, 80);
            Vector2 titleorigin = titleFont.MeasureString(menuTitle) / 2;
            Color titleColor = Color.Green * TransitionAlpha;
            float titleScale = 1.25f;
            titlePosition.Y -= transitionOffset * 100;

            // draw the Highscores Menu Screen
            sprite.DrawString(titleFont, menuTitle, titlePosition, titleColor, 0,
                titleorigin, titleScale, SpriteEffects.None, 0);

            // Each row is centred on the screen and spaced 50 pixels apart, from y 160 to y 360,
            // for example "1. 0".
            Vector2 scorePosition = Vector2.Zero;
            string scoreStr = "";
            Vector2 scoreOrigin = Vector2.Zero;

            // draw each of the scores that we have been saving on the screen
            for (int i = 0; i < 5; i++)
            {
                scoreStr = (i + 1) + ". " + highscores[i];
                scorePosition = new Vector2(graphics.Viewport.Width / 2, 160 + (i * 50));
                scoreOrigin = font.MeasureString(scoreStr) / 2;

                sprite.DrawString(font, scoreStr, scorePosition, Color.White, 0,
                    scoreOrigin, 1.5f, SpriteEffects.None, 0);
            }

            // draw the extra information at the bottom of the screen
            Vector2 extraInfoPosition = new Vector2(titlePosition.X, graphics.Viewport.Height - 60);
            Vector2 extraInfoOrigin = font.MeasureString(extraInformation) / 2;
            float extraInfoScale = .75f;

            // Uses the title colour, so this text fades with the screen, unlike in the base menu.
            sprite.DrawString(font, extraInformation, extraInfoPosition, titleColor, 0,
                extraInfoOrigin, extraInfoScale, SpriteEffects.None, 0);

            sprite.End();

      
        }
    }
}
