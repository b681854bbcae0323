/*
 * Shows a page of text over a background image and adds the intro screen when a go-back input
 * arrives. LoadContent builds a TextBox holding Strings.Grazie inside the title-safe area. Update
 * advances that box each frame, and Draw paints the background and then the text inside a single
 * sprite batch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace AstroMatchLite
{
    public class ScreenGrazie : Screen
    {
        #region Fields

        Texture2D textureBack0;

        TextBox testo1;
        Rectangle rectTesto;
        #endregion

        public ScreenGrazie()
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #region Base Methods
        public override void LoadContent()
        {
            base.LoadContent();
            textureBack0 = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + @"HelpScreen");

            // The box starts at the title-safe corner and spans the full safe width but only 88
            // percent of the safe height: with a SafeHeight of 720, the cast truncates 633.6 to
            // 633 pixels.
            rectTesto = new Rectangle(AstroMatchLite.GraphicsDevice.Viewport.TitleSafeArea.X, AstroMatchLite.GraphicsDevice.Viewport.TitleSafeArea.Y,
                                                              AstroMatchLite.SafeWidth, (int)(AstroMatchLite.SafeHeight * 0.88));
            testo1 = new TextBox(rectTesto, FontManager.fonts[(int)FontType.AlternateGothicNo3_80], Strings.Grazie, Color.Black, ControllingPlayer);
        }
        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);
            if (InputManager.IsMenuGoBack(ControllingPlayer, out activePlayer))
            {
                // Adds a new ScreenIntro for the controlling player through the shared screen
                // manager.
                AstroMatchLite.TheScreenManager.AddScreen(new ScreenIntro(), ControllingPlayer);
            }
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            try
            {
                testo1.Update(gameTime);
            }
            catch 
            {
            }
        }
        public override void Draw(GameTime gameTime)
        {
            AstroMatchLite.RelativeSpriteBatch.Begin();
            // Background and text share one Begin/End pair, and the text is drawn second, so it
            // lands on top of the image.
            AstroMatchLite.RelativeSpriteBatch.Draw(textureBack0, Vector2.Zero, Color.White);
            testo1.Draw(AstroMatchLite.RelativeSpriteBatch);
            AstroMatchLite.RelativeSpriteBatch.End();
            base.Draw(gameTime);
        }
        #endregion
    }
}
