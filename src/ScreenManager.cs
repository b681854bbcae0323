using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace AstroMatchLite
{
    public class ScreenManager : DrawableGameComponent
    {
        public ScreenManager(AstroMatchLite astroMatchLite)
            : base(astroMatchLite)
        {
            this.astroMatchLite = astroMatchLite;
            screens = new List<Screen>();
        }


        public override void Initialize()
        {
            base.Initialize();

            isInitialized = true;
        }

        #region Fields

        AstroMatchLite astroMatchLite;

        List<Screen> screens;

        List<Screen> screensToUpdate = new List<Screen>();

        Texture2D blankTexture;

        bool isInitialized;

        #endregion

        Vector4 fadeColor = Vector4.One;

        protected KeyboardState[] lastKeyboardState = new KeyboardState[2];
        protected KeyboardState[] currentKeyboardState = new KeyboardState[2];

        MouseState currentMouseState, lastMouseState = Mouse.GetState();

        GamePadState[] lastGamePadState = new GamePadState[2];
        GamePadState[] currentGamePadState = new GamePadState[2];

        #region Public Methods

        /// <summary>
        /// Gets the screen at the position given by the screen type.
        /// </summary>
        public Screen GetScreen(ScreenType screenType)
        {
            // Treats the ScreenType value as a list index, so this is only correct if screens were
            // added in the enum's order.
            return screens[(int)screenType];
        }


        protected override void UnloadContent()
        {
            foreach (Screen screen in screens)
                screen.UnloadContent();
        }

        #endregion

        #region Input Handling
        internal void ProcessInput(GameTime gameTime)
        {
            currentKeyboardState[0] = Keyboard.GetState(PlayerIndex.One);
            currentKeyboardState[1] = Keyboard.GetState(PlayerIndex.Two);
            currentGamePadState[0] = GamePad.GetState(PlayerIndex.One);
            currentGamePadState[1] = GamePad.GetState(PlayerIndex.Two);
            currentMouseState = Mouse.GetState();

            // Alt+Enter toggles full screen, once per press of Enter.
            if ((currentKeyboardState[0].IsKeyDown(Keys.LeftAlt) || currentKeyboardState[0].IsKeyDown(Keys.RightAlt))
                && currentKeyboardState[0].IsKeyDown(Keys.Enter) && lastKeyboardState[0].IsKeyUp(Keys.Enter))
                astroMatchLite.ToggleFullScreen();

            // The mouse is shown only when it moves on both axes at once. Nothing here hides it
            // again.
            if (currentMouseState.X != lastMouseState.X && currentMouseState.Y != lastMouseState.Y)
            {
                astroMatchLite.IsMouseVisible = true;
            }

            // Update the lists of keyboard keys that were pressed
            // and released.
            lastKeyboardState[0] = currentKeyboardState[0];
            // The last states are overwritten right after the current ones are read, within this
            // same call, so the two arrays hold equal values once it returns.
            lastKeyboardState[1] = currentKeyboardState[1];
            // Update the lists of gamePad buttons that were pressed
            // and released.
            lastGamePadState[0] = currentGamePadState[0];
            lastGamePadState[1] = currentGamePadState[1];

            // update mouse state
            lastMouseState = currentMouseState;
        }
        #endregion

        #region LoadContent, Update Virtual Methods
        protected override void LoadContent()
        {
            // Load content belonging to the screen manager.
            blankTexture = AstroMatchLite.Content.Load<Texture2D>("Textures/blank");

            // Initialize the keyboard state
            lastKeyboardState[0] = Keyboard.GetState(PlayerIndex.One);
            lastKeyboardState[1] = Keyboard.GetState(PlayerIndex.Two);

            lastGamePadState[0] = GamePad.GetState(PlayerIndex.One);
            lastGamePadState[1] = GamePad.GetState(PlayerIndex.Two);

            lastMouseState = Mouse.GetState();

            // Tell each of the screens to load their content.
            foreach (Screen screen in screens)
            {
                screen.LoadContent();
            }
        }

        public override void Update(GameTime gameTime)
        {
            ProcessInput(gameTime);

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (Screen screen in screens)
                screensToUpdate.Add(screen);

            // If the game window is inactive, no screen receives input this frame.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                Screen screen = screensToUpdate[screensToUpdate.Count - 1];

                // Screens are visited from the top of the stack downwards, so the topmost active
                // screen gets input first.
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.ProcessInput(gameTime);

                        // Only one screen per frame processes input.
                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }
        }
        #endregion

        #region Draw, DrawBackground
        /// <summary>
        /// Draws each screen in the screen manager.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Drawn from the bottom up, so later screens paint over earlier ones.
            foreach (Screen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }

        #endregion

        #region Exit
        internal void Exit()
        {
            astroMatchLite.Exit();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(Screen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                // Screens added before Initialize load later through LoadContent; screens added
                // after it load immediately.
                screen.LoadContent();
            }

            screens.Add(screen);
        }

        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use Screen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(Screen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            // Also dropped from the pending update list, so a screen removed during Update is not
            // updated later in the same frame.
            screensToUpdate.Remove(screen);

           
                screen = null;
        }

        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public Screen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            Viewport viewport = AstroMatchLite.GraphicsDevice.Viewport;

            AstroMatchLite.RelativeSpriteBatch.Begin();

            // Alpha is cast to a byte, so values outside 0-255 wrap around.
            AstroMatchLite.RelativeSpriteBatch.Draw(blankTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), new Color((byte)0, (byte)0, (byte)0, (byte)alpha));

            AstroMatchLite.RelativeSpriteBatch.End();
        }

        #endregion
    }
}
