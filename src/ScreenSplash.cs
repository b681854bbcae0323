/*
 * Shows a full-screen background for the splash and then hands over to the intro screen. The
 * elapsed time counts only while the screen is active. After more than three seconds it refreshes
 * the game's trial flag and loads ScreenIntro through LoadingScreen exactly once. The fine flag
 * blocks a second load during the two-second transition off.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;


namespace AstroMatchLite
{
    public class ScreenSplash : Screen
    {
        public ScreenSplash()
        {
            TransitionOnTime = TimeSpan.FromSeconds(2.0);
            TransitionOffTime = TimeSpan.FromSeconds(2.0);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            // The texture name takes the 4:3 prefix, so the 800x600 mode loads its own asset.
            sfondo = AstroMatchLite.Content.Load<Texture2D>(@"Textures/" + AstroMatchLite.p43 + "dft");
        }

        public override void UnloadContent()
        {
            sfondo = null;
            base.UnloadContent();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            if (this.IsActive)
            {
                conta += gameTime.ElapsedGameTime;
                // For example, at 60 frames a second the intro load fires on the first frame after
                // three seconds of active time.
                if ((conta.TotalSeconds > 3) && (!fine))
                {
                    fine = true;
                    AstroMatchLite.LastTrialMode = Guide.IsTrialMode;
                    LoadingScreen.Load(false, null, new ScreenIntro());
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // The screen is cleared to black first, so any area the texture does not cover stays
            // black.
            AstroMatchLite.GraphicsDevice.Clear(Color.Black);
            AstroMatchLite.RelativeSpriteBatch.Begin();
            AstroMatchLite.RelativeSpriteBatch.Draw(sfondo, Vector2.Zero, Color.White);
            AstroMatchLite.RelativeSpriteBatch.End();
            base.Draw(gameTime);
        }

        private Texture2D sfondo;
        private bool fine;
        private TimeSpan conta = TimeSpan.Zero;
    }

}
