/*
 * Builds a screen from a Type through its parameterless constructor, returning null for
 * non-GameScreen types.
 */
using System;

namespace Wall_Jumper
{
    public class ScreenFactory : GameStateManagement.IScreenFactory
    {
        public GameStateManagement.GameScreen CreateScreen(Type screenType)
        {
            return Activator.CreateInstance(screenType) as GameStateManagement.GameScreen;
        }
    }

  }
