/*
 * Runs the game's main menu: five entries chosen with wrapping up/down input, a spinning cursor
 * placed at fixed coordinates per entry, and shortcuts for help and a marketplace purchase.
 * LoadContent loads the textures, subscribes to gamer sign-out and asks the highscore component to
 * load; UnloadContent removes that subscription. While the screen is active, Update refreshes
 * highscores once a minute and advances the cursor animation time. It also loads ScreenGrazie once
 * trial mode has ended. ProcessInput writes menuSelection, and Draw reads it to pick the cursor
 * position for the 4:3 or the wide layout.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace AstroMatchLite
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    public class ScreenMainMenu : Screen
    {

        // Main menu items.
        const int menuItems = 5;
        /// <summary>
        /// Index of the highlighted entry, kept in 0..menuItems-1 by the wrapping in ProcessInput;
        /// Draw has a case for each of these values, so any other value would draw no cursor.
        /// </summary>
        int menuSelection = 0;
        /// <summary>
        /// Seconds accumulated only while the screen is active; DrawCursor turns it into the
        /// rotation angle of the animated cursor.
        /// </summary>
        float menuTime = 0;
        Texture2D textureCursorAnim;
        Texture2D textureCursorBullet;
        Texture2D textureCursorArrow;
        Texture2D textureBack;

        /// <summary>
        /// Banner drawn only while Guide reports trial mode, at a position chosen in LoadContent by
        /// layout.
        /// </summary>
        Texture2D buyNow;
        Vector2 buyPos;
        /// <summary>
        /// Constructor.
        /// </summary>
        public ScreenMainMenu()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5f);
            TransitionOffTime = TimeSpan.FromSeconds(0.5f);
            // Stores the trial state only when it is true, so Update can later see a change from
            // trial to full; when not in trial the stored flag keeps its prior value.
            if (Guide.IsTrialMode)
            {
                AstroMatchLite.LastTrialMode = Guide.IsTrialMode;
            }
        }

        /// <summary>
        /// True until the first active Update, which loads highscores and settings once and then
        /// clears it, enabling the one-minute refresh.
        /// </summary>
        bool ricarica = true;//ricarica i punteggi all'avvio del gioco

        /// <summary>
        /// Load graphics content for the menu.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            buyNow = AstroMatchLite.Content.Load<Texture2D>("Textures/buyNow");

            // The two screen layouts use fixed pixel positions for the banner, matching the cursor
            // coordinates in Draw.
            if (AstroMatchLite.Is4_3)
            {
                buyPos = new Vector2(475, 388);
            }
            else
            {
                buyPos = new Vector2(815, 470);
            }


            textureCursorAnim = AstroMatchLite.Content.Load<Texture2D>(@"Textures/cursor_anim");
            textureCursorArrow = AstroMatchLite.Content.Load<Texture2D>(@"Textures/cursor_arrow");
            textureCursorBullet = AstroMatchLite.Content.Load<Texture2D>(@"Textures/cursor_bullet");

            // The asset name joins the layout prefix, "MainMenu" and the language suffix, so each
            // layout and language pair needs its own background texture.
            textureBack = AstroMatchLite.Content.Load<Texture2D>(@"Textures/" + AstroMatchLite.p43 + "MainMenu" + AstroMatchLite.Lingua);


            // SignedOut is a static event; the matching removal in UnloadContent stops the handler
            // from running after this screen is gone.
            SignedInGamer.SignedOut += SignedInGamer_SignedOut;


            // ContaTempo is reset here so the periodic highscore refresh in Update counts from
            // this request.
            AstroMatchLite.TheHighscoreComponent.UserWantsToLoad = true;
            ContaTempo = TimeSpan.Zero;

            Settings.Load();
        }



        /// <summary>
        /// Reacts only when the gamer who signed out has the PlayerIndex stored in activePlayer by
        /// the last input query. It then queues the intro screen, zeroes the screen and total
        /// scores and five bonus slots, and exits the menu.
        /// </summary>
        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            if (e.Gamer.PlayerIndex == activePlayer)
            {
                AstroMatchLite.TheScreenManager.AddScreen(
                new ScreenIntro(), null);
                ScreenGame.PuntiSchermo = 0;
                AstroMatchLite.Punteggio = 0;
                // Clears exactly five bonus entries, so Bonus must hold at least five elements.
                for (int i = 0; i < 5; i++)
                {
                    AstroMatchLite.Bonus[i] = 0;
                }
                this.ExitScreen();
            }
        }

        /// <summary>
        /// Unload graphics content used by the menu.
        /// </summary>
        public override void UnloadContent()
        {
            textureCursorAnim = null;
            textureCursorArrow = null;
            textureCursorBullet = null;
            textureBack = null;
            // Must pair with the subscription in LoadContent.
            SignedInGamer.SignedOut -= SignedInGamer_SignedOut;
            base.UnloadContent();
        }

        /// <summary>
        /// Respond to user input, changing selecion or accepting the current menu option.
        /// </summary>
        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);

            // The IsMenuGoBack function lets the player go back to the intro screen with the mouse right-button, the
            // B-button, the O-Button, or the Escape key.
            if (InputManager.IsMenuGoBack(ControllingPlayer, out activePlayer))
            {
                // Every input branch returns, so at most one action runs per frame, with priority
                // in this order: back, help, buy, accept, then up and down.
                LoadingScreen.Load(false, ControllingPlayer, new ScreenIntro());
                return;
            }
            if (InputManager.IsButtonPressedY(ControllingPlayer, out activePlayer) ||
                InputManager.IsKeyPressed(ControllingPlayer, Keys.Y, out activePlayer) ||
                InputManager.IsKeyPressed(ControllingPlayer, Keys.F1, out activePlayer))
            {
                // Help is pushed with AddScreen over the menu instead of replacing it through
                // LoadingScreen, so the menu stays below it.
                AstroMatchLite.TheScreenManager.AddScreen(new ScreenMainMenuHelp(), ControllingPlayer);
                return;
            }

            if (InputManager.IsButtonPressedX(ControllingPlayer, out activePlayer) ||
                InputManager.IsKeyPressed(ControllingPlayer, Keys.X, out activePlayer))
            {
                // Opens the marketplace only when the active gamer's privileges allow purchases;
                // otherwise a message box with a single Ok button explains it.
                if (AstroMatchLite.ActiveGamer.Privileges.AllowPurchaseContent)
                {
                    Guide.ShowMarketplace(activePlayer);
                }
                else
                {
                    AstroMatchLite.TheScreenManager.AddScreen(new ScreenMessageBox(Strings.Impossible_to_buy,
                        Color.Black, Strings.NoBuy,
                        Color.Black, FontType.Forte24, true, false, false, Strings.Ok,
                        string.Empty, string.Empty), ControllingPlayer);
                }
                return;
            }

            // The IsMenuAccept function does a very similar thing, but returns true if the player hit
            // either enter, the A-button, or a mouse left-button.
            if (InputManager.IsMenuAccept(ControllingPlayer, out activePlayer))
            {
                // The case numbers must agree with menuItems and with the switch in Draw; adding
                // an entry means changing all three.
                switch (menuSelection)
                {
                    case 0: // Start Game
                        // Trial builds start ScreenDemoRandom instead of the level selection.
                        if (!AstroMatchLite.IsTrial)
                        {
                            LoadingScreen.Load(false, ControllingPlayer, new ScreenSelezioneLivello());
                        }
                        else
                        {
                            LoadingScreen.Load(false, ControllingPlayer, new ScreenDemoRandom());
                        }
                        break;
                    case 1: // Options
                        LoadingScreen.Load(false, ControllingPlayer, new ScreenOptions());
                        break;
                    case 2: // Visualize 5 Best Scores 
                        // Scores open as an overlay via AddScreen, while the other entries replace
                        // the menu through LoadingScreen.
                        AstroMatchLite.TheScreenManager.AddScreen(new ScreenScores(), ControllingPlayer);
                        break;
                    case 3: // Obiettivi
                        // The only entry that passes true as the first argument to
                        // LoadingScreen.Load.
                        LoadingScreen.Load(true, ControllingPlayer, new ScreenTrofei());
                        break;
                    case 4: // Credits
                        LoadingScreen.Load(false, ControllingPlayer, new ScreenCredits());
                        break;
                }
                // Plays for every accepted entry, after the new screen has been queued.
                AstroMatchLite.GameManager.PlayEffect("menu_select");
                return;
            }

            // Upper and lower-moving will change menu selection with wrapping.
            if (InputManager.IsMenuUp(ControllingPlayer, out activePlayer))
            {
                // menu wrapping (up)
                menuSelection = (menuSelection == 0) ?
                    menuItems - 1 : menuSelection - 1;
                AstroMatchLite.GameManager.PlayEffect("menu_change");
                return;
            }
            // Moving down wraps with a modulo: from entry 4, (4 + 1) % 5 gives 0. Moving up
            // instead maps 0 to menuItems - 1.
            if (InputManager.IsMenuDown(ControllingPlayer, out activePlayer))
            {
                // menu wrapping (down)
                menuSelection = (menuSelection + 1) % menuItems;
                AstroMatchLite.GameManager.PlayEffect("menu_change");
                return;
            }
        }


        /// <summary>
        /// Active time since the last highscore request; it is compared against one minute in
        /// Update.
        /// </summary>
        TimeSpan ContaTempo = TimeSpan.Zero;

        /// <summary>
        /// Update the menu, processing the bg screen for the benefits of cool effects.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Timers and checks advance only while the screen is active, so the refresh clock and
            // cursor spin pause while the menu is covered.
            if (this.IsActive)
            {


                ContaTempo += gameTime.ElapsedGameTime;
                // Skipped on the first active frame because ricarica is still true; afterwards it
                // fires after each full minute of active time.
                if (ContaTempo.TotalMinutes >= 1 && !ricarica)
                {
                    AstroMatchLite.TheHighscoreComponent.UserWantsToLoad = true;
                    ContaTempo = TimeSpan.Zero;
                }

                if (ricarica)
                {
                    AstroMatchLite.TheHighscoreComponent.UserWantsToLoad = true;
                    Settings.Load();
                    ricarica = false;
                }

                // A stored trial flag with Guide no longer in trial means the full game was
                // unlocked during this session; the flag is updated first so ScreenGrazie is
                // loaded only once.
                if (AstroMatchLite.LastTrialMode && !Guide.IsTrialMode)
                {
                    AstroMatchLite.LastTrialMode = Guide.IsTrialMode;
                    LoadingScreen.Load(false, ControllingPlayer, new ScreenGrazie());
                }

                menuTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }


        /// <summary>
        /// Draws the main menu screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            AstroMatchLite.GraphicsDevice.Clear(Color.Black);

            AstroMatchLite.RelativeSpriteBatch.Begin();
            AstroMatchLite.RelativeSpriteBatch.Draw(textureBack, Vector2.Zero, Color.White);

            // The buy banner shares the background batch and is hidden once the game is no longer
            // a trial.
            if (Guide.IsTrialMode)
            {
                AstroMatchLite.RelativeSpriteBatch.Draw(buyNow, buyPos, Color.White);
            }
            AstroMatchLite.RelativeSpriteBatch.End();


            // Wide layout uses x = 355 with rows 50 pixels apart from y = 245; the 4:3 layout uses
            // x = 200 with rows 43 apart from y = 200. For example, entry 3 gives (355, 395) or
            // (200, 329).
            switch (menuSelection)
            {
                case (0): // Start Game
                    if (!AstroMatchLite.Is4_3)
                    {
                        DrawCursor(355, 245);
                    }
                    else
                    {
                        DrawCursor(200, 200);
                    }
                    break;
                case (1): // Options
                    if (!AstroMatchLite.Is4_3)
                    {
                        DrawCursor(355, 295);
                    }
                    else
                    {
                        DrawCursor(200, 243);
                    }

                    break;
                case (2): // Visualize top 5 scores
                    if (!AstroMatchLite.Is4_3)
                    {
                        DrawCursor(355, 345);
                    }
                    else
                    {
                        DrawCursor(200, 286);
                    }

                    break;
                case (3): // Obiettivi
                    if (!AstroMatchLite.Is4_3)
                    {
                        DrawCursor(355, 395);
                    }
                    else
                    {
                        DrawCursor(200, 329);
                    }

                    break;
                case (4): // Credits
                    if (!AstroMatchLite.Is4_3)
                    {
                        DrawCursor(355, 445);
                    }
                    else
                    {
                        DrawCursor(200, 372);
                    }

                    break;
            }


            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws three textures centred on (x, y) in its own Begin/End batch: the animated ring
        /// turned by the time-based angle, a still bullet, and an arrow shifted 32 pixels right.
        /// </summary>
        private void DrawCursor(int x, int y)
        {
            Rectangle textureRect = new Rectangle(0, 0, 0, 0);
            Vector2 headPosition = new Vector2(x, y);


            // The cursor turns 1.5 radians per active second; after 2 seconds the angle is 3.0.
            float angle = menuTime * 1.5f;

            AstroMatchLite.RelativeSpriteBatch.Begin();
            //cursore animato
            textureRect.X = (int)headPosition.X - textureCursorAnim.Width / 2;
            // Centring subtracts half the texture size from the point; a 64-pixel-wide texture at
            // x = 355 starts at X = 323.
            textureRect.Y = (int)headPosition.Y - textureCursorAnim.Height / 2;
            textureRect.Width = textureCursorAnim.Width;
            textureRect.Height = textureCursorAnim.Height;
            AstroMatchLite.RelativeSpriteBatch.Draw(
                textureCursorAnim, textureRect, angle, Color.White, BlendState.NonPremultiplied);

            //cursore bullet
            textureRect.X = (int)headPosition.X - textureCursorBullet.Width / 2;
            textureRect.Y = (int)headPosition.Y - textureCursorBullet.Height / 2;
            textureRect.Width = textureCursorBullet.Width;
            textureRect.Height = textureCursorBullet.Height;
            AstroMatchLite.RelativeSpriteBatch.Draw(
                textureCursorBullet, textureRect, Color.White, BlendState.NonPremultiplied);

            //cursore freccia
            textureRect.X = (int)headPosition.X - textureCursorArrow.Width / 2 + 32;
            textureRect.Y = (int)headPosition.Y - textureCursorArrow.Height / 2;
            textureRect.Width = textureCursorArrow.Width;
            textureRect.Height = textureCursorArrow.Height;
            AstroMatchLite.RelativeSpriteBatch.Draw(
                textureCursorArrow, textureRect, Color.White, BlendState.NonPremultiplied);
            AstroMatchLite.RelativeSpriteBatch.End();
        }
    }
}
