/*
 * Extends SpriteBatch so screens can Begin and End it as usual while some Draw overloads use a
 * blend state of their own. A static flag records whether a batch is open. The rectangle Draw
 * overloads close that batch, draw one sprite in a private batch with the given blend, and then
 * reopen the outer batch. Callers can therefore mix these overloads with ordinary draws between
 * Begin and End.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AstroMatchLite
{
    public class RelativeSpriteBatch : SpriteBatch
    {
        private const int fullHeight = 720;
        private const int fullWidth = 1280;
        /// <summary>
        /// Static, so it is shared by every instance. Each Begin overload sets it and End clears
        /// it, and the rectangle Draw overloads read it to decide whether to close and reopen a
        /// batch.
        /// </summary>
        static bool active;
        public RelativeSpriteBatch(GraphicsDevice graphicsDevice)
            : base(graphicsDevice)
        {
            active = false;
            Resize();
        }
        #region Overload

        public void Begin(BlendState modo, SpriteSortMode sort)
        {
            active = true;
            base.Begin(sort, modo);
        }

        public void Begin(BlendState blendMode, SpriteSortMode sortMode, Matrix transformMatrix)
        {
            active = true;
            base.Begin(sortMode, blendMode, null, null, null, null, transformMatrix);
        }

        public void Begin(BlendState modo)
        {
            active = true;
            base.Begin(SpriteSortMode.Deferred, modo);
        }

        /// <summary>
        /// Defaults to Deferred sorting with NonPremultiplied blending, the same settings the
        /// rectangle Draw overloads use when they reopen a batch.
        /// </summary>
        public new void Begin()
        {
            active = true;
            base.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
        }

        public new void End()
        {
            active = false;
            base.End();
        }

        public void Resize()
        {
        }

        /// <summary>
        /// Alternative Draw() function that doesn't need a Source Rectangle
        /// </summary>
        /// <param name="texture">The texture</param>
        /// <param name="position">Where to draw it at?</param> 
        /// <param name="color">Color</param> 
        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            // A null texture is skipped silently instead of being passed to SpriteBatch.Draw.
            if (texture != null)
                base.Draw(texture, position, null, color);
        }
        public void Draw(Texture2D texture, Vector2 position, Rectangle source, Color color)
        {
            base.Draw(texture, position, source, color, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }
        public void Draw(Texture2D texture, Vector2 position, Rectangle source, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effect, float layerDept)
        {
            base.Draw(texture, position, source, color, rotation, origin, scale, effect, layerDept);
        }
        #endregion //Overload
        internal void Draw(Texture2D texture, Rectangle rect, float rotation, Color color, BlendState blend)
        {
            // Moves the rectangle to its centre, because the origin below is the texture's centre
            // (in texels) and rotation must spin the sprite in place.
            rect.X = rect.X + (rect.Width / 2);
            rect.Y = rect.Y + (rect.Height / 2);
            // SpriteBatch rejects a second Begin while a batch is open, so the open batch must end
            // first. Ending it also flushes the sprites queued so far, so they land beneath this
            // one.
            if (active)
                base.End();
            base.Begin(SpriteSortMode.Deferred, blend);
            base.Draw(texture, rect, null, color, rotation, new Vector2(texture.Width / 2, texture.Height / 2), SpriteEffects.None, 0);
            base.End();
            // Reopens with Deferred and NonPremultiplied whatever settings the caller's Begin
            // used. Later draws then continue in an open batch, and the caller's final End still
            // has a batch to close.
            if (active)
                base.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
        }
        public void Draw(Texture2D texture, Rectangle rect, Color color, BlendState blend)
        {
            if (active)
                base.End();
            base.Begin(SpriteSortMode.Deferred, blend);
            base.Draw(texture, rect, color);
            base.End();
            if (active)
                base.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
        }
        public void Draw(Texture2D texture, Vector2 position)
        {
            base.Draw(texture, position, Color.White);
        }
    }
}
