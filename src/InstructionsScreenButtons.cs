using System;
using Microsoft.Xna.Framework;
using GameStateManagement;

namespace Wall_Jumper
{
    /// <summary>
    /// The title and Back button over InstructionsScreen; Back returns to the options.
    /// </summary>
    class InstructionsScreenButtons : PhoneMenuScreen
    {
        public InstructionsScreenButtons()
            : base("Instructions")
        {
            Button backButton = new Button("Back");
            // At the bottom, as on the high-score screen.
            backButton.Position = new Vector2(400 - backButton.Size.X / 2, 450 - backButton.Size.Y);
            backButton.Tapped += backButton_Tapped;
            MenuButtons.Add(backButton);
        }

        void backButton_Tapped(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, null,
                    new BackgroundScreen(),
                    new PhoneOptionsMenuScreen());
        }

        protected override void OnCancel()
        {
            backButton_Tapped(this, EventArgs.Empty);

            base.OnCancel();
        }
    }
}
