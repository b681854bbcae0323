/*
 * Shows a fading-in loading image while every current screen transitions out, then replaces itself
 * with a queued set of screens. Load tells each screen in the manager to exit and then pushes a
 * new loading screen. Draw raises otherScreensAreGone once this screen is active and is the only
 * one left. The next Update removes this screen, adds each non-null queued screen under the same
 * controlling player, and resets the game's elapsed time.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AstroMatchLite
{
    internal class LoadingScreen : Screen
    {
        /// <summary>
        /// When false, Draw shows nothing, so the switch happens without the loading image.
        /// </summary>
        private bool loadingIsSlow;
        private bool otherScreensAreGone;

        private Texture2D aspetta;

        private Screen[] screensToLoad;

        public LoadingScreen(bool loadingIsSlow, Screen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
        }

        public static void Load(bool loadingIsSlow, PlayerIndex? controllingPlayer, params Screen[] screensToLoad)
        {
            foreach (Screen screen in AstroMatchLite.TheScreenManager.GetScreens())
            {
                screen.ExitScreen();
            }

            LoadingScreen loadingScreen = new LoadingScreen(loadingIsSlow, screensToLoad);
            AstroMatchLite.TheScreenManager.AddScreen(loadingScreen, controllingPlayer);
        }

        public override void LoadContent()
        {
           aspetta = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "Loading" + AstroMatchLite.Lingua);

            base.LoadContent();
        }

        public override void UnloadContent()
        {
            aspetta = null;
        }

        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The flag is only set in Draw, so the switch waits until a frame has been drawn with
            // this screen alone in the manager.
            if (otherScreensAreGone)
            {
                AstroMatchLite.TheScreenManager.RemoveScreen(this);

                foreach (Screen screen in screensToLoad)
                {
                    // Null entries in the queue are skipped rather than added.
                    if (screen != null)
                    {
                        AstroMatchLite.TheScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }

                // Stops the time spent adding the new screens from counting as one long frame in
                // the game loop.
                AstroMatchLite.TheScreenManager.Game.ResetElapsedTime();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // A count of 1 means the exiting screens have finished their transitions and left the
            // manager.
            if ((ScreenState == ScreenState.Active) && (AstroMatchLite.TheScreenManager.GetScreens().Length == 1))
            {
                otherScreensAreGone = true;
            }

            if (loadingIsSlow)
            {
                string loading = Strings.Loading;

                // TransitionAlpha fades the image in over the half-second TransitionOnTime.
                Color color = new Color((byte)255, (byte)255, (byte)255, TransitionAlpha);

                AstroMatchLite.RelativeSpriteBatch.Begin();
                AstroMatchLite.RelativeSpriteBatch.Draw(aspetta, Vector2.Zero, color);
                AstroMatchLite.RelativeSpriteBatch.End();
            }
        }
    }
}
