/*
 * Shows a popup pause image over the dimmed screens below and waits for a choice. A, Enter or the
 * A key closes the popup, while B, Escape or the B key loads the main menu through the loading
 * screen. Like the other screens, the background asset name carries the p43 prefix and the Lingua
 * suffix.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AstroMatchLite
{
    public class ScreenPause : Screen
    {
        #region Fields

        private Texture2D sfondo;

        #endregion

        #region Initialization

        public ScreenPause()
        {
            IsPopup = true;
            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #endregion

        #region Handle Input
        public override void LoadContent()
        {
            base.LoadContent();
            sfondo = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + @"GamePaused" + AstroMatchLite.Lingua);
        }
        public override void UnloadContent()
        {
            sfondo = null;
            base.UnloadContent();
        }
        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);
            if (InputManager.IsButtonPressedA(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer,Keys.Enter, out activePlayer)
                || InputManager.IsKeyPressed(ControllingPlayer, Keys.A, out activePlayer))
            {
                ExitScreen();
            }
            // Escape is checked without the ControllingPlayer argument that the other checks pass.
            if (InputManager.IsButtonPressedB(ControllingPlayer, out activePlayer) ||InputManager.IsEscapeKeyPressed()
                || InputManager.IsKeyPressed(ControllingPlayer, Keys.B, out activePlayer))
            {
                // Unlike the demo screen, this call passes false as the first argument of
                // LoadingScreen.Load.
                LoadingScreen.Load(false, ControllingPlayer, new ScreenMainMenu());
            }
        }
        #endregion
        public override void Draw(GameTime gameTime)
        {
            // Dims the screens below to two thirds of the transition alpha, then draws the pause
            // image over them in one sprite batch.
            AstroMatchLite.TheScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            AstroMatchLite.RelativeSpriteBatch.Begin();

            AstroMatchLite.RelativeSpriteBatch.Draw(sfondo, Vector2.Zero, Color.White);

            AstroMatchLite.RelativeSpriteBatch.End();
            base.Draw(gameTime);
        }

    }
}
