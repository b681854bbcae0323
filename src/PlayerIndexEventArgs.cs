/*
 * Carries the index of the player whose input raised an event, read-only once constructed, for
 * screen event handlers.
 */
using System;
using Microsoft.Xna.Framework;

namespace AstroMatchLite
{
    public class PlayerIndexEventArgs : EventArgs
    {
        PlayerIndex playerIndex;

        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
