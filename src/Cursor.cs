/*
 * Draws one texture at a settable position through RelativeSpriteBatch, tinted white. The texture
 * is either passed to the constructor or loaded later by LoadContent from an asset name. Update
 * and Draw are virtual, so derived cursors can move or restyle it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AstroMatchLite
{
    public class Cursor
    {
        protected Texture2D cursorTexture;
        string asset;

        protected Vector2 position = new Vector2();

        public Cursor(string nomeAsset)
        {
            asset = nomeAsset;
        }
        public Cursor(Texture2D Asset)
        {
            cursorTexture = Asset;
        }
        public void LoadContent()
        {
            // The asset name is prefixed with Textures/ and AstroMatchLite.p43 before loading.
            cursorTexture = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + asset);
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(RelativeSpriteBatch relativeSpriteBatch)
        {
            relativeSpriteBatch.Draw(cursorTexture, position);
        }


        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
    }
}
