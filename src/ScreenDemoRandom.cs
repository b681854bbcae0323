/*
 * Shows a full-screen background image for two seconds, then starts a randomly chosen game level
 * through the loading screen. Update adds each frame's elapsed time to a running total, and once
 * that total reaches two seconds it hands a new ScreenGameLevel to LoadingScreen.Load. Draw clears
 * the device to black and paints the background image at the origin.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace AstroMatchLite
{
    class ScreenDemoRandom : Screen
    {
        #region Method of base
        public override void LoadContent()
        {
            base.LoadContent();
            // The asset name joins the Textures folder, the p43 prefix, the DemoRandom name and
            // the Lingua suffix, so the loaded image depends on those two values.
            textureBack = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + @"DemoRandom" + AstroMatchLite.Lingua);
        }
        public override void UnloadContent()
        {
            textureBack = null;
            base.UnloadContent();
        }
        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // The total keeps growing after the load is triggered, so the two-second test stays
            // true on every later frame.
            elapsed += gameTime.ElapsedGameTime;
            // The fine flag makes the load happen once, since Update keeps running while the
            // level loads.
            if ((elapsed.TotalSeconds >= 2) && (!fine))
            {
                fine = true;
                // Next excludes its upper bound, so lvl always lies between 1 and 10 inclusive.
                int lvl = AstroMatchLite.rnd.Next(1, 11);
                LoadingScreen.Load(true, ControllingPlayer, new ScreenGameLevel(lvl, 3));
            }
        }
        public override void Draw(GameTime gameTime)
        {
            Microsoft.Xna.Framework.Graphics.GraphicsDevice device = AstroMatchLite.GraphicsDevice;
            device.Clear(Color.Black);

            AstroMatchLite.RelativeSpriteBatch.Begin();
            AstroMatchLite.RelativeSpriteBatch.Draw(textureBack, Vector2.Zero);
            AstroMatchLite.RelativeSpriteBatch.End();

            base.Draw(gameTime);
        }
        #endregion

        #region Fields

        TimeSpan elapsed = TimeSpan.Zero;
        bool fine;
        
        Texture2D textureBack;

        #endregion

        #region Initialization
        public ScreenDemoRandom()
        {

        }
        #endregion
    }
}
