using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// <summary>
    /// A set of game pad buttons and keys that trigger one action.
    /// </summary>
    public class InputAction
    {
        readonly Buttons[] buttons;
        readonly Keys[] keys;
        readonly bool newPressOnly;

        /// <summary>
        /// With newPressOnly the action fires only on the frame the button or key goes down.
        /// Either array may be null.
        /// </summary>
        public InputAction(Buttons[] buttons, Keys[] keys, bool newPressOnly)
        {
            this.buttons = buttons ?? new Buttons[0];
            this.keys = keys ?? new Keys[0];
            this.newPressOnly = newPressOnly;
        }

        /// <summary>
        /// Whether the action fired for controllingPlayer, or for any player when that is null;
        /// player tells who fired it.
        /// </summary>
        public bool Evaluate(InputState state, PlayerIndex? controllingPlayer, out PlayerIndex player)
        {
            if (controllingPlayer.HasValue)
            {
                player = controllingPlayer.Value;
                return Fired(state, (int)player);
            }

            for (int i = 0; i < InputState.MaxInputs; i++)
            {
                if (Fired(state, i))
                {
                    player = (PlayerIndex)i;
                    return true;
                }
            }

            player = PlayerIndex.One;
            return false;
        }

        bool Fired(InputState state, int index)
        {
            foreach (Buttons button in buttons)
            {
                if (state.CurrentGamePadStates[index].IsButtonDown(button) &&
                    !(newPressOnly && state.LastGamePadStates[index].IsButtonDown(button)))
                {
                    return true;
                }
            }

            foreach (Keys key in keys)
            {
                if (state.CurrentKeyboardStates[index].IsKeyDown(key) &&
                    !(newPressOnly && state.LastKeyboardStates[index].IsKeyDown(key)))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
