/*
 * Holds one string together with the position where it is drawn.
 */
using Microsoft.Xna.Framework;

namespace AstroMatchLite
{
    internal class TextLine
    {
        public Vector2 Position;
        public string Text;
        public TextLine(Vector2 thePosition, string theText)
        {
            Position = thePosition;
            Text = theText;
        }

    }
}
