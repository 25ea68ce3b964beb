using System;
using Microsoft.Xna.Framework;
using GameStateManagement;

namespace Wall_Jumper
{
    /// <summary>
    /// The first menu: Play, High Scores and Options. Back leaves the game.
    /// </summary>
    class PhoneMainMenuScreen : PhoneMenuScreen
    {
        public PhoneMainMenuScreen()
            : base("Main Menu")
        {
            Button playButton = new Button("Play");
            playButton.Tapped += playButton_Tapped;
            MenuButtons.Add(playButton);

            Button highScoresButton = new Button("High Scores");
            highScoresButton.Tapped += highScoresButton_Tapped;
            MenuButtons.Add(highScoresButton);

            Button optionsButton = new Button("Options");
            optionsButton.Tapped += optionsButton_Tapped;
            MenuButtons.Add(optionsButton);
        }

        void playButton_Tapped(object sender, EventArgs e)
        {
            // The gameplay screen reads its ControllingPlayer, so one is given.
            LoadingScreen.Load(ScreenManager, true, PlayerIndex.One, new GameplayScreen());
        }

        void highScoresButton_Tapped(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, null,
                    new BackgroundScreen(),
                    new PhoneHighScoresMenuScreen());
        }

        void optionsButton_Tapped(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, null,
                    new BackgroundScreen(),
                    new PhoneOptionsMenuScreen());
        }

        /// <summary>
        /// Back on the main menu exits the game.
        /// </summary>
        protected override void OnCancel()
        {
            ScreenManager.Game.Exit();

            base.OnCancel();
        }
    }
}
