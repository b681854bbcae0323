/*
 * Lists the game states; NeedToStart is zero, the default for new fields.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace AstroMatchLite
{
    public enum GameState { NeedToStart, Started, Starting, GameOver, GoNextScreen, Paused, Mischia, MischiaBonus, }
}
