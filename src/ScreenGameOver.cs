#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace AstroMatchLite
{
    /// <summary>
    /// A popup screen shown when the game is over.
    /// </summary>
    public class ScreenGameOver : Screen
    {
        #region Fields

        // Event raised when the user selects ok.
        public event EventHandler<PlayerIndexEventArgs> Accepted;


        // Event raised when the user cancels the message box.
        public event EventHandler<PlayerIndexEventArgs> Cancelled;


        Texture2D sfondo;
        #endregion

        #region Initialization


        public ScreenGameOver()
        {
            // As a popup, screens beneath it keep drawing instead of transitioning off.
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        /// <summary>
        /// Loads the game over image for this screen.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
            sfondo = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "GameOver" + AstroMatchLite.Lingua);
        }


        /// <summary>
        /// Unloads graphics content for this screen.
        /// </summary>
        public override void UnloadContent()
        {
            sfondo = null;
            base.UnloadContent();
        }


        #endregion

        #region Handle Input

        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);

            // B or Escape cancels; the event is raised before the screen starts exiting.
            if (InputManager.IsButtonPressedB(ControllingPlayer, out activePlayer) ||
                InputManager.IsEscapeKeyPressed())
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(activePlayer));

                ExitScreen();
            }

            // Both checks run in the same frame, so pressing cancel and confirm together raises
            // both events.
            if (InputManager.IsButtonPressedA(ControllingPlayer, out activePlayer) ||
                InputManager.IsKeyPressed(ControllingPlayer, Keys.Enter, out activePlayer) ||
                InputManager.IsKeyPressed(ControllingPlayer, Keys.A, out activePlayer))
            {
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(activePlayer));

                ExitScreen();
            }
        }


        #endregion

        #region Update and Draw
        
        /// <summary>
        /// Draws the game over popup.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            AstroMatchLite.TheScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            AstroMatchLite.RelativeSpriteBatch.Begin();
            AstroMatchLite.RelativeSpriteBatch.Draw(sfondo, Vector2.Zero, Color.White);
            AstroMatchLite.RelativeSpriteBatch.End();

            base.Draw(gameTime);

        }

        #endregion
    }
}
