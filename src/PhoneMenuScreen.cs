using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;
using Wall_Jumper;
using Microsoft.Xna.Framework.Input.Touch;

namespace Wall_Jumper
{
    /// <summary>
    /// Base screen for the phone menus. It lays out buttons, fades them with the screen's
    /// transition, and draws a title plus a line of extra text at the bottom.
    /// </summary>
    class PhoneMenuScreen : GameScreen
    {
        /// <summary>
        /// Left over from the MenuScreen class.  The menu titles for all screens
        /// use this variable.
        /// </summary>
        public string menuTitle;

        #region variables

        /// <summary>
        /// each menu screen can have its own set of buttons.
        /// </summary>
        public List<Button> menuButtons = new List<Button>();           // List of all the buttons
        protected IList<Button> MenuButtons                             // this is the public button list
        {
            get { return menuButtons; }
        }
        
        /// <summary>
        /// Input button you can press to back out of an option.  Essentially the 'back' option.
        /// </summary>
        InputAction menuCancel;

        /// <summary>
        /// Static, so every menu screen reads and writes the same sound setting.
        /// </summary>
        public static bool soundOn = true;                                  // Whether ot not the sound is on, used in the options menu

        /// <summary>
        /// Static, so all screens share one saver instance.
        /// </summary>
        public static DataSaver<string> gameSave = new DataSaver<string>();             // This should be an instance of the dataSaver

        public static string saveFileName = "highscoresSave";                          // string for saving the highscores

        public string extraInformation = "";                                            // This is any extra information the screen needs to draw
        #endregion
        #region constructor
        public PhoneMenuScreen(string title)
        {
            // creates the screen with the given title
            menuTitle = title;

            // Half a second each way. Update and Draw use the resulting TransitionAlpha and
            // TransitionPosition for the fade and title slide.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // hook up menu event handlers
            menuCancel = new InputAction(
                new Buttons[] { Buttons.Back },
                null,
                true);

            // enable tapping on buttons.
            EnabledGestures = GestureType.Tap;
        }
        #endregion
        #region activate
        public override void Activate(bool instancePreserved)
        {
            // Set the location of each of the buttons on the screen.
            float y = 140f;
            // Default buttons are centred on this x by subtracting half their width.
            float x = ScreenManager.GraphicsDevice.Viewport.Bounds.Center.X;
            for (int i = 0; i < MenuButtons.Count; i++)
            {
                Button b = MenuButtons[i];
                // Only buttons left at (0,0) are placed here; any other position is kept.
                if (b.Position == Vector2.Zero) // this means we wanted it default... so this one is the first one we want defaulted.
                {
                    b.Position = new Vector2(x - b.Size.X / 2, y+50);

                }              
                // The slot advances for every button, including ones placed by hand. With 40-pixel
                // buttons the first default lands at y 190 and the next at y 250.
                y += b.Size.Y * 1.5f;

            }

            base.Activate(instancePreserved);
        }
        #endregion
        #region Update
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // set the alpha of all the menu options to the value of the menu screen.
            foreach (Button b in menuButtons)
            {
                // Buttons take the screen's fade alpha, so they fade in and out with the title.
                b.Alpha = TransitionAlpha;
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion
        #region input
        /// <summary>
        /// Called when the back button is pressed.
        /// </summary>
        protected virtual void OnCancel()
        {
            // The child menus might modify this.
        }

        /// <summary>
        /// Responds to user input, cancelling the menu or tapping its buttons.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            // the defaut 'back' button behavior
            PlayerIndex playerIndex;

            // Gives derived screens a hook for the Back key; the base OnCancel does nothing.
            if (menuCancel.Evaluate(input, ControllingPlayer, out playerIndex))
            {
                OnCancel();
            }

            // Handle any taps on buttons, so we check the buttons in each item of the menu.
            foreach (GestureSample gesture in input.Gestures)
            {
                if (gesture.GestureType == GestureType.Tap)
                {
                    foreach (Button menu in menuButtons)
                    {
                        // Once a button reports it handled the tap, later buttons in the list are
                        // not offered that tap.
                        if (menu.HandleTap(gesture.Position))
                        {
                            break;
                        }
                    }
                }
            }

            base.HandleInput(gameTime, input);
        }

        #endregion
        /// <summary>
        /// Adds text to the extra information drawn at the bottom of the screen.
        /// </summary>
        public void AddExtraInformation(string extraInfo)
        {
            // Appends with no separator, so callers add their own spacing. Repeated calls keep
            // adding.
            extraInformation = extraInformation + extraInfo;
        }

        /// <summary>
        /// Draw the menu with all the buttons.
        /// </summary>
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
            // Half the measured size as origin centres the text on its position, and the scale
            // acts around that centre.
            Vector2 titleorigin = titleFont.MeasureString(menuTitle) / 2;
            Color titleColor = Color.Green * TransitionAlpha;
            float titleScale = 1.25f;
            titlePosition.Y -= transitionOffset * 100;

            // draw the title in the middle of the screen.
            sprite.DrawString(titleFont, menuTitle, titlePosition, titleColor, 0,
                titleorigin, titleScale, SpriteEffects.None, 0);

            // draw the extra information at the bottom of the screen
            Vector2 extraInfoPosition = new Vector2(titlePosition.X, graphics.Viewport.Height - 20);
            // Centred like the title, but drawn in plain yellow, so it does not fade with the
            // transition.
            Vector2 extraInfoOrigin = font.MeasureString(extraInformation) / 2;
            float extraInfoScale = .75f;

            sprite.DrawString(font, extraInformation, extraInfoPosition, Color.Yellow, 0,
                extraInfoOrigin, extraInfoScale, SpriteEffects.None, 0);

            sprite.End();

            base.Draw(gameTime);


        }
    }
}
