using System;

namespace GameStateManagement
{
    /// <summary>
    /// Creates screens by their type, so the screen manager can rebuild its stack when restoring
    /// state.
    /// </summary>
    public interface IScreenFactory
    {
        GameScreen CreateScreen(Type screenType);
    }
}
