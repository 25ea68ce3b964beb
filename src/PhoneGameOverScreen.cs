using System;
using GameStateManagement;

namespace Wall_Jumper
{
    /// <summary>
    /// Shown over the faded game once the lives run out; leads back to the main menu.
    /// </summary>
    class PhoneGameOverScreen : PhoneMenuScreen
    {
        public PhoneGameOverScreen()
            : base("Game Over")
        {
            Button mainMenuButton = new Button("Main Menu");
            mainMenuButton.Tapped += mainMenuButton_Tapped;
            MenuButtons.Add(mainMenuButton);
        }

        void mainMenuButton_Tapped(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, null,
                    new BackgroundScreen(),
                    new PhoneMainMenuScreen());
        }

        protected override void OnCancel()
        {
            mainMenuButton_Tapped(this, EventArgs.Empty);

            base.OnCancel();
        }
    }
}
