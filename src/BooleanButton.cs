using System;
using Microsoft.Xna.Framework;

namespace Wall_Jumper
{
    /// <summary>
    /// A button that flips an on/off option and shows its state in its label.
    /// </summary>
    class BooleanButton : Button
    {
        string option;      // Sting for the button
        bool value;     // true or false, for the sound option.

        /// <summary>
        /// Need the constructor so that we know what to pass it in, it shouldn't have an activate method.
        /// </summary>
        public BooleanButton(string option, bool value) : base(option) 
        {       // Base boolean button constructor
            this.option = option;
            this.value = value;

            // Sets the label at construction so the starting state is visible before any tap, for
            // example "Sound: On".
            GenerateText();
        }
        
        protected override void OnTapped() // on a tap, we want to update the boolean value and modify the string properly
        {
            // toggle the value of our option and regenerate the text.

            value = !value;
            // Toggled and relabelled before base.OnTapped, so anything that runs from there sees
            // the new value's text.
            GenerateText();

            base.OnTapped();
        }
        #region helper

        // Generate the proper string for  a boolean value
        private void GenerateText()
        {
            Text = String.Format("{0}: {1}", option, value ? "On" : "Off");
        }
        #endregion

    }
}
