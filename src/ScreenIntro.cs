/*
 * Shows the opening menu, whose two entries choose the SinglePlayerMarina or
 * SinglePlayerTradizionale game mode before going to ScreenMainMenu through LoadingScreen.
 * ProcessInput only records choices: back exits, Y opens help, up and down move the selection, and
 * accept sets pressedA. Update, while the screen is active and the Guide is hidden, checks sign-in
 * for the controlling player. It then either loads the next screen or clears pressedA so input is
 * taken again. Draw paints the background and a spinning cursor beside the selected entry.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace AstroMatchLite
{
    class ScreenIntro : Screen
    {
        Texture2D textureBack;
        Texture2D textureCursorAnim;
        Texture2D textureCursorBullet;
        Texture2D textureCursorArrow;

        /// <summary>
        /// Up and down wrap within 0 to menuItems-1, matching the two cases handled in Update and
        /// Draw.
        /// </summary>
        const int menuItems = 2;
        int menuSelection = 0;
        /// <summary>
        /// Seconds the screen has spent active with the Guide hidden; it is read only to spin the
        /// cursor.
        /// </summary>
        float menuTime = 0;

        /// <summary>
        /// Set by accept and kept until Update either moves on or finds no signed-in gamer. While
        /// it is set, ProcessInput ignores menu input after the base call.
        /// </summary>
        bool pressedA = false;

        bool signinOk = false;

        public ScreenIntro()
            : base()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (Guide.IsTrialMode)
            {
                AstroMatchLite.LastTrialMode = Guide.IsTrialMode;
            }
            AstroMatchLite.GameManager.GameMode = GameMode.SinglePlayerMarina;
            textureBack = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "IntroMenu" + AstroMatchLite.Lingua);

            textureCursorAnim = AstroMatchLite.Content.Load<Texture2D>("Textures/cursor_anim");
            textureCursorArrow = AstroMatchLite.Content.Load<Texture2D>("Textures/cursor_arrow");
            textureCursorBullet = AstroMatchLite.Content.Load<Texture2D>("Textures/cursor_bullet");
            AstroMatchLite.GameManager.PlayMusic("menu01");

            // Entering the intro clears the score, the per-screen points and the first five Bonus
            // entries, so a run started from here begins at zero.
            ScreenGame.PuntiSchermo = 0;
            AstroMatchLite.Punteggio = 0;
            for (int i = 0; i < 5; ++i) AstroMatchLite.Bonus[i] = 0;

            base.LoadContent();
        }

        public override void UnloadContent()
        {
            textureBack = null;
            textureCursorAnim = null;
            textureCursorBullet = null;
            textureCursorArrow = null;
            base.UnloadContent();
        }

        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);
            if (pressedA)
                return;

            // The checks run in this order and at most one fires per call, so back wins over
            // accept when both are pressed in the same frame.
            if (InputManager.IsMenuGoBack(null, out activePlayer))
            {
                // Exit the game.
                AstroMatchLite.TheScreenManager.Exit();
            }
            else if (InputManager.IsMenuAccept(null, out activePlayer))
            {
                // The accepting player becomes the controller, which Update then uses to look up
                // the signed-in gamer.
                ControllingPlayer = activePlayer;
                pressedA = true;
                AstroMatchLite.GameManager.PlayEffect("menu_select");
            }
            else if (InputManager.IsButtonPressedY(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.Y, out activePlayer))
            {
                AstroMatchLite.GameManager.PlayEffect("menu_select");
                // Help screen
                ScreenHelp helpScreen;
                // Only the position passed to ScreenHelp depends on Is4_3; the text and image
                // names are the same.
                if (!AstroMatchLite.Is4_3)
                {
                    helpScreen = new ScreenHelp(Strings.HelpScelta, "help01", new Vector2(800, 100));
                }
                else
                {
                    helpScreen = new ScreenHelp(Strings.HelpScelta, "help01", new Vector2(470, 70));
                }
                AstroMatchLite.TheScreenManager.AddScreen(helpScreen, ControllingPlayer);
            }
            else if (InputManager.IsMenuUp(null, out activePlayer))
            {
                // Wraps around: up from entry 0 goes to entry 1, the last one, and down from entry
                // 1 goes back to 0 through the modulo.
                menuSelection = menuSelection == 0 ? menuItems - 1 : menuSelection - 1;
                AstroMatchLite.GameManager.PlayEffect("menu_change");
            }
            else if (InputManager.IsMenuDown(null, out activePlayer))
            {
                menuSelection = (menuSelection + 1) % menuItems;
                AstroMatchLite.GameManager.PlayEffect("menu_change");
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Nothing advances while the screen is not active or the Guide overlay is open, so the
            // cursor stops spinning and a pending accept waits.
            if ((IsActive) && (!(Guide.IsVisible)))
            {
                menuTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (pressedA)
                {
                    if (ControllingPlayer != null)
                        // Se il Gamer dovesse perdere il segnale lo richiamo dopo che ha elaborato un evento col pulsante A
                        AstroMatchLite.ActiveGamer = Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer];
                    else
                        Guide.ShowSignIn(1, false);
                    // A signed-in gamer at the controlling index lets the flow continue. Otherwise
                    // the sign-in Guide opens with one pane, and pressedA is cleared below so the
                    // player can press accept again.
                    if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                    {
                        AstroMatchLite.ActiveGamer = Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer];
                        signinOk = true;
                    }
                    else
                        Guide.ShowSignIn(1, false);

                    if (signinOk)
                    {
                        // impostiamo lo stato della presenza di Xna per il gamer
                        if (ControllingPlayer != null)
                            if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                            {
                                Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceMode = GamerPresenceMode.SurvivalMode;
                                // recupero il Gamer attivo in caso fosse stato modificato cambiando schermata
                                AstroMatchLite.ActiveGamer = Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer];
                            }
                        // Both entries load ScreenMainMenu; they differ only in the game mode set
                        // before loading.
                        switch (menuSelection)
                        {
                            case 0:
                                AstroMatchLite.GameManager.GameMode = GameMode.SinglePlayerMarina;
                                LoadingScreen.Load(false,
                                                ControllingPlayer, new ScreenMainMenu());
                                break;
                            case 1: //giocatori singoli
                                AstroMatchLite.GameManager.GameMode = GameMode.SinglePlayerTradizionale;
                                LoadingScreen.Load(false,
                                                ControllingPlayer, new ScreenMainMenu());
                                break;
                        }
                    }
                    else
                    {
                        pressedA = false;
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            AstroMatchLite.GraphicsDevice.Clear(Color.Black);
            AstroMatchLite.RelativeSpriteBatch.Begin();
            AstroMatchLite.RelativeSpriteBatch.Draw(textureBack, Vector2.Zero, Color.White);
            AstroMatchLite.RelativeSpriteBatch.End();
            switch (menuSelection)
            {
                case 0:
                    if (!AstroMatchLite.Is4_3)
                        DrawCursor(355, 245);
                    else
                        DrawCursor(200, 200);
                    break;
                case 1:
                    if (!AstroMatchLite.Is4_3)
                        DrawCursor(355, 295);
                    else
                        DrawCursor(200, 243);
                    break;
            }
            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws three layers centred on x,y: a spinning animation, a bullet, and an arrow shifted
        /// 32 pixels right. Each layer uses a rectangle Draw overload, which ends the batch opened
        /// here, draws with NonPremultiplied in its own batch, and then reopens it.
        /// </summary>
        private void DrawCursor(int x, int y)
        {
            Rectangle rect = new Rectangle(0, 0, 0, 0);
            Vector2 pos = new Vector2(x, y);
            // The rotation in radians grows by 1.5 per second of menuTime, so one full turn takes
            // about 4.2 seconds (2π / 1.5).
            float rotazione = 1.5f * menuTime;
            AstroMatchLite.RelativeSpriteBatch.Begin();

            // Subtracting half the texture size centres the texture on pos. The rotating overload
            // then moves the rectangle back to its centre, so all three layers share one centre
            // point.
            rect.X = (int)pos.X - (textureCursorAnim.Width / 2) + 0;
            rect.Y = (int)pos.Y - (textureCursorAnim.Height / 2) + 0;
            rect.Width = textureCursorAnim.Width;
            rect.Height = textureCursorAnim.Height;
            AstroMatchLite.RelativeSpriteBatch.Draw(textureCursorAnim, rect, rotazione, Color.White, BlendState.NonPremultiplied);

            rect.X = (int)pos.X - (textureCursorBullet.Width / 2) + 0;
            rect.Y = (int)pos.Y - (textureCursorBullet.Height / 2) + 0;
            rect.Width = textureCursorBullet.Width;
            rect.Height = textureCursorBullet.Height;
            AstroMatchLite.RelativeSpriteBatch.Draw(textureCursorBullet, rect, Color.White, BlendState.NonPremultiplied);

            rect.X = (int)pos.X - (textureCursorArrow.Width / 2) + 32;
            rect.Y = (int)pos.Y - (textureCursorArrow.Height / 2) + 0;
            rect.Width = textureCursorArrow.Width;
            rect.Height = textureCursorArrow.Height;
            AstroMatchLite.RelativeSpriteBatch.Draw(textureCursorArrow, rect, Color.White, BlendState.NonPremultiplied);

            AstroMatchLite.RelativeSpriteBatch.End();
        }
    }
}
