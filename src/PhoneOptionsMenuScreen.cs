using System;
using Microsoft.Xna.Framework;
using GameStateManagement;

#if WINDOWS_PHONE
using Microsoft.Phone.Tasks;
#endif

namespace Wall_Jumper
{
    /// <summary>
    /// PhoneMenu options screen which contains options such as Sound and Instructions, and also extra info.
    /// </summary>
    class PhoneOptionsMenuScreen : PhoneMenuScreen
    {
        /// <summary>
        /// Constructor initializes elements in the options menu.
        /// </summary>
        public PhoneOptionsMenuScreen()
            : base("Options")
        {
            // Create toggle for sound
            BooleanButton soundButton = new BooleanButton("Sound", soundOn);
            soundButton.Tapped += soundButton_Tapped;
            MenuButtons.Add(soundButton);

            // Create button for the instructions
            Button tutButton = new Button("Instructions");
            tutButton.Tapped += tutButton_Tapped;
            MenuButtons.Add(tutButton);


            // Create back button to close pop-up
            Button backButton = new Button("Back");
            backButton.Tapped += backButton_Tapped;
            MenuButtons.Add(backButton);

            AddExtraInformation("SFX Courtesy Of: Jane Doe's as3sfxr (www.sfx-tools.example/as3sfxr/)");
        }


        

        /// <summary>
        /// Event handler for when the Sound button is selected.
        /// </summary>
        void soundButton_Tapped(object sender, EventArgs e)
        {
            soundOn = !soundOn;
            
        }

        void tutButton_Tapped(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, null,
                    new InstructionsScreen(),
                    new InstructionsScreenButtons());
        }

        /// <summary>
        /// Event handler for when the Back button is selected.
        /// </summary>
        void backButton_Tapped(object sender, EventArgs e)
        {
            LoadingScreen.Load(ScreenManager, false, null,
                    new BackgroundScreen(),
                    new PhoneMainMenuScreen());
        }

        /// <summary>
        /// Event handler for when the user selects ESC.
        /// </summary>
        protected override void OnCancel()
        {
            ExitScreen();

            LoadingScreen.Load(ScreenManager, false, null,
                    new BackgroundScreen(),
                    new PhoneMainMenuScreen());

            base.OnCancel();
        }

        

    }
}
