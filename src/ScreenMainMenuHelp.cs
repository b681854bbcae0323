/*
 * Shows a three-page help screen whose current page is the field p: page 0 is the controller
 * picture, page 1 the first help text and page 2 the second help text on another background. A, as
 * a button or key, moves forward and stops at page 2; B moves back, and on page 0 it loads the
 * main menu through the loading screen. Only the text box of the visible page is updated each
 * frame.
 */
namespace AstroMatchLite
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class ScreenMainMenuHelp : Screen
    {
        private Texture2D textureBack0;
        private Texture2D textureBack1;
        private Texture2D controller;
        private Rectangle controllerRect = new Rectangle();
        /// <summary>
        /// Current page, 0 to 2 in normal use; it becomes -1 after B is pressed on page 0.
        /// </summary>
        private int p;
        private Rectangle rectTesto = new Rectangle();
        private TextBox testo1;
        private TextBox testo2;

        public ScreenMainMenuHelp()
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            this.textureBack0 = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "HelpScreenBA");
            this.textureBack1 = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "HelpScreen");
            this.controller = AstroMatchLite.Content.Load<Texture2D>("Textures/controllerHelp");

            SpriteFont sfTesto = null;
            // On 4:3 the controller picture is drawn at its own size from the top-left corner;
            // widescreen stretches it into a fixed 900×675 box at (190, 23).
            if (AstroMatchLite.Is4_3)
            {
                this.controllerRect.X = 0;
                this.controllerRect.Y = 0;
                this.controllerRect.Width  = this.controller.Width;
                this.controllerRect.Height = this.controller.Height;
                sfTesto = FontManager.fonts[8];
            }
            else
            {
                this.controllerRect.X = 0xbe;
                this.controllerRect.Y = 0x17;
                this.controllerRect.Width = 0x384;
                this.controllerRect.Height = 0x2a3;
                sfTesto = FontManager.fonts[7];
            }

            // Both text boxes share the whole safe area.
            this.rectTesto = new Rectangle(AstroMatchLite.SafeLeft, AstroMatchLite.SafeTop, AstroMatchLite.SafeWidth, AstroMatchLite.SafeHeight);
            this.testo1 = new TextBox(rectTesto, sfTesto, Strings.HelpMenu1, Color.Black, this.ControllingPlayer); 
            this.testo2 = new TextBox(rectTesto, sfTesto, Strings.HelpMenu, Color.Black, this.ControllingPlayer);
        }

        public override void UnloadContent()
        {
            this.textureBack0 = null;
            this.controller = null;
            base.UnloadContent();
        }

        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);
            if (InputManager.IsButtonPressedA(this.ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(this.ControllingPlayer, Keys.A, out activePlayer))
            {
                // Pressing A on page 2 increments to 3 and is clamped back to 2, so forward
                // presses past the last page do nothing.
                this.p++;
                if (p > 2)
                {
                    this.p = 2;
                }
            }
            if (InputManager.IsButtonPressedB(this.ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(this.ControllingPlayer, Keys.B, out activePlayer))
            {
                // On page 0 the main menu load is requested and p still drops to -1, where neither
                // Update nor Draw matches a page and only the black clear is drawn.
                if (this.p == 0)
                {
                    LoadingScreen.Load(false, this.ControllingPlayer, new Screen[] { new ScreenMainMenu() });
                }
                this.p--;
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Exceptions thrown by a text box update are swallowed so the screen keeps running;
            // page 0 has no text box to update.
            try
            {
                if (this.p == 1)
                {
                    this.testo1.Update(gameTime);
                }
                else if (this.p == 2)
                {
                    this.testo2.Update(gameTime);
                }
            }
            catch (Exception)
            {
            }
        }

        public override void Draw(GameTime gameTime)
        {
            AstroMatchLite.GraphicsDevice.Clear(Color.Black);
            AstroMatchLite.RelativeSpriteBatch.Begin();
            // Pages 0 and 1 share the first background; page 2 uses the second.
            if (this.p == 0)
            {
                AstroMatchLite.RelativeSpriteBatch.Draw(this.textureBack0, Vector2.Zero);
                AstroMatchLite.RelativeSpriteBatch.Draw(this.controller, this.controllerRect, Color.White);
            }
            else if (this.p == 1)
            {
                AstroMatchLite.RelativeSpriteBatch.Draw(this.textureBack0, Vector2.Zero);
                this.testo1.Draw(AstroMatchLite.RelativeSpriteBatch);
            }
            else if (this.p == 2)
            {
                AstroMatchLite.RelativeSpriteBatch.Draw(this.textureBack1, Vector2.Zero);
                this.testo2.Draw(AstroMatchLite.RelativeSpriteBatch);
            }
            AstroMatchLite.RelativeSpriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
