/*
 * Holds a background texture and a screen position, and draws the texture there untinted through
 * the game's RelativeSpriteBatch. Width and Height report the size of whichever texture is
 * currently assigned.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AstroMatchLite
{
    public class Fondo
    {
        Vector2 position2D;

        Texture2D fondo;
         
        public int Width
        {
            get { return fondo.Width; }
        }

        public int Height
        {
            get { return fondo.Height; }
        }

        public Fondo(Texture2D Sfondo)
        {
            fondo = Sfondo;
        }
        public Texture2D Sfondo
        {
            get { return fondo; }
            set { fondo = value; }
        }

        public Vector2 Position
        {
            get { return this.position2D; }
            set { this.position2D = value; }
        }

        public void Draw(RelativeSpriteBatch spriteBatch)
        {
            // Draws at Position with no scaling; Begin and End are left to the caller.
            spriteBatch.Draw(fondo, Position, Color.White);
        }
    }
}
