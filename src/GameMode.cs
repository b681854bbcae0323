/*
 * Lists the game modes; None comes first, so it is the default zero value.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace AstroMatchLite
{
    public enum GameMode { None, SinglePlayerMarina, MultiPlayerMarina, SinglePlayerTradizionale, MultiPlayerTradizionale }
}
