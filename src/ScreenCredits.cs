/*
 * Shows two text pages, credits and awards, each over its own background, and switches between
 * them with menu input. The field p picks the page: LoadContent builds both text boxes,
 * ProcessInput changes p, and Update and Draw touch only the box and background p selects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace AstroMatchLite
{
    internal class ScreenCredits : Screen
    {
        Texture2D textureBack0,textureBack1;
        TextBox testo1,testo2;
        /// <summary>
        /// 0 shows the credits page and 1 shows the awards page.
        /// </summary>
        int p = 0;
        Rectangle rectTesto;

        public ScreenCredits()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            textureBack0 = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "HelpScreenBA");
            textureBack1 = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "HelpScreen");
            // The text area is the safe area with 88% of its height, so a safe height of 600 gives
            // 528.
            rectTesto = new Rectangle(AstroMatchLite.SafeLeft, AstroMatchLite.SafeTop, AstroMatchLite.SafeWidth, (int)(AstroMatchLite.SafeHeight * 0.88));
            SpriteFont f = null;
            // 4:3 screens use font 8 and other screens use font 7.
            if (AstroMatchLite.Is4_3)
            {
                f = FontManager.fonts[8];
            }
            else
            {
                f = FontManager.fonts[7];
            }
            testo1 = new TextBox(rectTesto, f,Strings.Crediti, Color.Black, ControllingPlayer);
            testo2 = new TextBox(rectTesto, f, Strings.Riconoscimenti, Color.Black, ControllingPlayer);
        }

        public override void UnloadContent()
        {
            textureBack0 = null;
            textureBack1 = null;
            base.UnloadContent();
        }

        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);
            // Accept always moves to the awards page.
            if (InputManager.IsMenuAccept(ControllingPlayer, out activePlayer)) p = 1;
            // Going back from the credits page loads the main menu, while going back from the
            // awards page only returns to credits, because p is tested before it is reset.
            if (InputManager.IsMenuGoBack(ControllingPlayer, out activePlayer))
            {
                if (p == 0) LoadingScreen.Load(false, ControllingPlayer, new ScreenMainMenu());
                p = 0;
            }
            
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Only the visible box is updated, and any exception it throws is caught and ignored
            // so the frame goes on.
            try
            {
                if (p == 0) 
                    testo1.Update(gameTime);
                else
                    testo2.Update(gameTime);
            }
            catch(Exception e){}
        }

        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice graphics = AstroMatchLite.GraphicsDevice;
            // The screen is cleared before drawing the full background.
            graphics.Clear(Color.Black);
            AstroMatchLite.RelativeSpriteBatch.Begin();
            if (p == 0)
            {
                AstroMatchLite.RelativeSpriteBatch.Draw(textureBack0, Vector2.Zero);
                testo1.Draw(AstroMatchLite.RelativeSpriteBatch);
            }
            else
            {
                AstroMatchLite.RelativeSpriteBatch.Draw(textureBack1, Vector2.Zero);
                testo2.Draw(AstroMatchLite.RelativeSpriteBatch);
            }
            
            AstroMatchLite.RelativeSpriteBatch.End();
            base.Draw(gameTime);
        }

    }
}
