/*
 * Shows a popup list of high scores: LoadContent fills a 20-slot buffer once and keeps the
 * returned count, and Draw writes a centered title followed by one row per score until the safe
 * area runs out. The menu back input closes the screen.
 */
namespace AstroMatchLite
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using System;

    internal class ScreenScores : Screen
    {
        private Texture2D textureBack;
        private SpriteFont font;

        private Highscore[] hs = new Highscore[20];
        private int qHS;

        public ScreenScores()
        {
            this.IsPopup = true;
            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
           this.textureBack = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "HelpScreen");
           this.font = FontManager.fonts[3];
           // qHS is used as the count of filled slots, so Draw only reads hs[0] to hs[qHS - 1].
           this.qHS = AstroMatchLite.TheHighscoreComponent.GetHighscores(hs);
        }

        public override void UnloadContent()
        {
            this.textureBack = null;
            this.font = null;
            this.hs = null;
            base.UnloadContent();
        }

        public override void ProcessInput(GameTime gamedTime)
        {
           if (InputManager.IsMenuGoBack(this.ControllingPlayer, out activePlayer))
           {
               this.ExitScreen();
           }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            AstroMatchLite.TheScreenManager.FadeBackBufferToBlack((this.TransitionAlpha * 2) / 3);
            AstroMatchLite.RelativeSpriteBatch.Begin();
            AstroMatchLite.RelativeSpriteBatch.Draw(this.textureBack, Vector2.Zero, Color.White);
            if (!AstroMatchLite.Is4_3)
            {
                // The title is centered on a 1280-wide layout using the width measured with
                // fonts[2], so a 300-pixel title starts at x 490; the 4:3 branch centers on 800.
                FontManager.DisplayString(Strings.HS, new Vector2((0x500 - FontManager.fonts[2].MeasureString(Strings.HS).X) / 2f, (float)AstroMatchLite.SafeTop), Color.Black, FontType.HoboStd36);
            }
            else
            {
                FontManager.DisplayString(Strings.HS, new Vector2((800f - FontManager.fonts[2].MeasureString(Strings.HS).X) / 2f, (float)AstroMatchLite.SafeTop), Color.Black, FontType.HoboStd36);
            }
            string str = "";
            if (qHS > 0)
            {
                for (int i = 0; i < qHS; i++)
                {
                    // Each row pads the gamer name to 20 characters, formats the score with group
                    // separators (0 shows as 0, 1234567 as 1,234,567) right-aligned in 16
                    // characters, then appends the message.
                    str = string.Format("{0,-20} {1}{2}", this.hs[i].Gamer, this.hs[i].Score.ToString("###,###,###,##0").PadLeft(0x10), hs[i].Message);
                    // Row i sits at SafeTop plus the title line spacing plus i row spacings;
                    // drawing stops once that passes SafeBottom minus one row, so with top 36,
                    // title 50, rows 40 and bottom 684, rows 0 to 13 are drawn.
                    if ((AstroMatchLite.SafeTop + FontManager.fonts[2].LineSpacing + (FontManager.fonts[6].LineSpacing * i)) > (AstroMatchLite.SafeBottom - FontManager.fonts[6].LineSpacing))
                    {
                        break;
                    }
                    FontManager.DisplayString(str, new Vector2((float)AstroMatchLite.SafeLeft, (float)(AstroMatchLite.SafeTop + FontManager.fonts[2].LineSpacing + (FontManager.fonts[6].LineSpacing * i))), Color.Black, FontType.CourierPS);
                }
            }
            AstroMatchLite.RelativeSpriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
