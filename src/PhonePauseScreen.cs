using System;
using GameStateManagement;

namespace Wall_Jumper
{
    /// <summary>
    /// Drawn over the faded game: Resume goes back to play, Quit to the main menu.
    /// </summary>
    class PhonePauseScreen : PhoneMenuScreen
    {
        public PhonePauseScreen()
            : base("Paused")
        {
            Button resumeButton = new Button("Resume");
            resumeButton.Tapped += resumeButton_Tapped;
            MenuButtons.Add(resumeButton);

            Button quitButton = new Button("Quit");
            quitButton.Tapped += quitButton_Tapped;
            MenuButtons.Add(quitButton);
        }

        void resumeButton_Tapped(object sender, EventArgs e)
        {
            ExitScreen();
        }

        void quitButton_Tapped(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, null,
                    new BackgroundScreen(),
                    new PhoneMainMenuScreen());
        }

        /// <summary>
        /// Back on the pause screen resumes.
        /// </summary>
        protected override void OnCancel()
        {
            ExitScreen();

            base.OnCancel();
        }
    }
}
