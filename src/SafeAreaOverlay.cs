/*
 * Covers the parts of the viewport outside its title-safe area with half-transparent red, as a
 * game component drawn after others. It builds a 1x1 white texture once in LoadContent and
 * stretches it over four edge rectangles each frame. It draws with its own SpriteBatch, which
 * UnloadContent disposes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AstroMatchLite
{
    public class SafeAreaOverlay : Microsoft.Xna.Framework.DrawableGameComponent
    {
        private SpriteBatch spriteBatch;
        private Texture2D dummyTexture; 
        
        public SafeAreaOverlay(Game game)
            : base(game)
        {
            // Components draw in ascending DrawOrder, so a high value puts the overlay on top of
            // components with lower orders.
            DrawOrder = 1000; 
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            dummyTexture = new Texture2D(GraphicsDevice, 1, 1);
            // A single white texel, tinted by the draw colour, can fill any rectangle in any
            // colour.
            dummyTexture.SetData(new Color[] {Color.White});
        }

        protected override void UnloadContent()
        {
            spriteBatch.Dispose();
            dummyTexture.Dispose();
        }

        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = GraphicsDevice.Viewport;
            Rectangle safeArea = viewport.TitleSafeArea;

            // Find the boundaries of the full rendering area.
            int viewportRight = viewport.X + viewport.Width;
            int viewportBottom = viewport.Y + viewport.Height;

            // Calculate the edges of the screen.
            Rectangle screenLeft = new Rectangle(viewport.X,
                                                 viewport.Y,
                                                 safeArea.Left - viewport.X,
                                                 viewport.Height);

            // The left and right strips span the full viewport height, while top and bottom span
            // only the safe-area width, so each corner is covered once. Example: a 1280x720
            // viewport at 0,0 with safe area 64,36,1152,648 gives left 0,0,64,720, right
            // 1216,0,64,720, top 64,0,1152,36 and bottom 64,684,1152,36.
            Rectangle screenRight = new Rectangle(safeArea.Right,
                                                  viewport.Y,
                                                  viewportRight - safeArea.Right,
                                                  viewport.Height);

            Rectangle screenTop = new Rectangle(safeArea.Left,
                                                viewport.Y,
                                                safeArea.Width,
                                                safeArea.Top - viewport.Y);

            Rectangle screenBottom = new Rectangle(safeArea.Left,
                                                   safeArea.Bottom,
                                                   safeArea.Width,
                                                   viewportBottom - safeArea.Bottom);


            // Fill the edges with a semi-transparent red overlay.
            Color overlayColor = new Color(Color.Red, 0.5f);

            spriteBatch.Begin();
            spriteBatch.Draw(dummyTexture, screenLeft, overlayColor);
            spriteBatch.Draw(dummyTexture, screenRight, overlayColor);
            spriteBatch.Draw(dummyTexture, screenTop, overlayColor);
            spriteBatch.Draw(dummyTexture, screenBottom, overlayColor);
            spriteBatch.End();
        }
    }
}
