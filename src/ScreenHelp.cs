/*
 * A popup help screen that shows a text beside an optional illustration. The constructor stores
 * the text, the texture name and its position; LoadContent loads the background, loads the
 * illustration only when a name is given, and builds a text box whose width ends where the
 * illustration begins. Pressing B closes the screen. Draw dims what lies behind before drawing its
 * own content.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace AstroMatchLite
{
    internal class ScreenHelp : Screen
    {
        Texture2D textureBack;
        Texture2D illustrazione;
        TextBox testo;
        String ilTesto;
        SpriteFont font;        
        string disegno;
        Vector2 posizioneDisegno;

        public ScreenHelp(string risorsa, string nomeTexture,Vector2 posizioneTexture)
        {
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            ilTesto = risorsa;
            disegno = nomeTexture;
            posizioneDisegno = posizioneTexture;
        }

        public override void LoadContent()
        {
            textureBack = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "HelpScreen");
            // With an empty name the illustration stays null and Draw skips it.
            if (disegno != "")
            {
                illustrazione = AstroMatchLite.Content.Load<Texture2D>("Textures/" + disegno);
            }
            if (AstroMatchLite.Is4_3 == false)
            {
                font = FontManager.fonts[7]; // Font seven
            }
            else
            {
                font = FontManager.fonts[8]; // Font Eight
            }
            
            // The box runs from the safe left edge to the illustration's x, so x 700 with a left
            // edge of 40 gives a width of 660, and it spans the full safe height.
            testo = new TextBox(
                new Rectangle(
                    AstroMatchLite.SafeLeft,
                    AstroMatchLite.SafeTop,
                    (int)posizioneDisegno.X - AstroMatchLite.SafeLeft,
                    AstroMatchLite.SafeBottom - AstroMatchLite.SafeTop),
                font, ilTesto, Color.Black, ControllingPlayer);
        }

        public override void UnloadContent()
        {
            textureBack = null;
            illustrazione = null;
            font = null;
            base.UnloadContent();
        }

        /// <summary>
        /// Only B closes the screen; this override does not call the base input handling.
        /// </summary>
        public override void ProcessInput(GameTime gamedTime)
        {
            if (InputManager.IsButtonPressedB(ControllingPlayer, out activePlayer))
            {
                ExitScreen();
            }
        }

       
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            try
            {
                testo.Update(gameTime);
            }
            catch (Exception e) {}
        }


        public override void Draw(GameTime gameTime)
        {
            // The dimming follows two thirds of the transition alpha, so it grows as the popup
            // fades in.
            AstroMatchLite.TheScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            AstroMatchLite.RelativeSpriteBatch.Begin();
            AstroMatchLite.RelativeSpriteBatch.Draw(textureBack, Vector2.Zero, Color.White);
            if (illustrazione != null)
            {
                // On 4:3 screens the illustration is drawn at 70% of its size, matching the
                // reduced layout.
                if (!AstroMatchLite.Is4_3) AstroMatchLite.RelativeSpriteBatch.Draw(illustrazione, posizioneDisegno, Color.White);
                else ((SpriteBatch)AstroMatchLite.RelativeSpriteBatch).Draw(illustrazione, new Rectangle((int)posizioneDisegno.X,(int)posizioneDisegno.Y,(int)( illustrazione.Width * (double)0.7),(int)(illustrazione.Height*(double)0.7)), Color.White);
            }
            testo.Draw(AstroMatchLite.RelativeSpriteBatch);
            AstroMatchLite.RelativeSpriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
