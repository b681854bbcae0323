/*
 * Declares a callback type receiving the sending HighscoreComponent and a Highscore named
 * highestScore.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace AstroMatchLite
{
    public delegate void HighscoresChanged(HighscoreComponent sender, Highscore highestScore);
}
