#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
#endregion

namespace AstroMatchLite
{
    /// <summary>
    /// Base class for all screens: handles transitions, the avatar and the missing gamepad warning.
    /// </summary>
    public abstract class Screen : IDisposable
    {
        #region Fields

        protected const float CameraRotateSpeed = 0.1f;

        protected const float CameraZoomSpeed = 0.01f;

        protected const float CameraMaxDistance = 10f;
        protected const float CameraMinDistance = 2f;

        protected const float CameraDefaultArc = 30f;
        protected const float CameraDefaultRotation = 0f;
        protected const float CameraDefaultDistance = 3f;
        protected Matrix view = Matrix.CreateLookAt(new Vector3(0, 0, -3.6f), new Vector3(0, 0, 0), Vector3.Up);

        protected float cameraArc = CameraDefaultArc;
        protected float cameraDistance = CameraDefaultDistance;

        protected Vector3 avatarPosition = new Vector3(-1.8f, -1.2f, 0.0f);

        protected Vector3 avatarRotation = new Vector3(0f, MathHelper.ToRadians(-90f), 0f);

        private bool avatarInitialized = false;

        private float _TransitionDelta;
        private Texture2D noGamePad;

        protected bool mostraAvatar = false;
        protected PlayerIndex activePlayer;

        AvatarDescription avatarDescription;
        protected Matrix world;
        protected Matrix projection;
        protected float cameraRotation;
        protected Avatar currentAvatar;

        protected AvatarGenderNeutralAnimationPreset preset;

        /// <summary>
        /// Normally when one screen is brought up over the top of another,
        /// the first screen will transition off to make room for the new
        /// one. This property indicates whether the screen is only a small
        /// popup, in which case screens underneath it do not need to bother
        /// transitioning off.
        /// </summary>
        public bool IsPopup
        {
            get { return isPopup; }
            protected set { isPopup = value; }
        }

        bool isPopup = false;

        public byte TransitionAlpha
        {
            // TransitionPosition runs from 0 (fully on) to 1 (fully off), so alpha is 255 when on
            // and 0 when off; at 0.5 it is (byte)127.5 = 127.
            get { return (byte)(255 - (TransitionPosition * 255.0f)); }
        }

        /// <summary>
        /// Starts at 1 so a new screen begins fully faded and transitions on from there.
        /// </summary>
        float transitionPosition = 1;
        /// <summary>
        /// Indicates how far along the screen is in its transition.
        /// </summary>
        public float TransitionPosition
        {
            get { return transitionPosition; }
            protected set { transitionPosition = value; }
        }

        TimeSpan transitionOffTime = TimeSpan.Zero;

        /// <summary>
        /// Gets or sets the amount of time the screen takes to transition off.
        /// </summary>
        public TimeSpan TransitionOffTime
        {
            get { return transitionOffTime; }
            protected set { transitionOffTime = value; }
        }

        TimeSpan transitionOnTime = TimeSpan.Zero;

        /// <summary>
        /// Gets or sets the amount of time the screen takes to transition on.
        /// </summary>
        public TimeSpan TransitionOnTime
        {
            get { return transitionOnTime; }
            protected set { transitionOnTime = value; }
        }

        /// <summary>
        /// Gets or sets a bool which indicates if the screen is exiting.
        /// </summary>
        public bool IsExiting
        {
            get { return isExiting; }
            protected internal set { isExiting = value; }
        }

        bool isExiting = false;

        /// <summary>
        /// Gets or sets the current screen state.
        /// </summary>
        public ScreenState ScreenState
        {
            get { return screenState; }
            protected set { screenState = value; }
        }

        ScreenState screenState = ScreenState.TransitionOn;

        /// <summary>
        /// The controlling player index. This is the player who is
        /// driving the active state.
        /// Used by the screen manager to give only one player
        /// control at one point.
        /// </summary>
        public PlayerIndex? ControllingPlayer
        {
            get { return controllingPlayer; }
            internal set { controllingPlayer = value; }
        }

        PlayerIndex? controllingPlayer;

        /// <summary>
        /// Gets whether or not this screen is active and ready to process input.
        /// This is true as long as another screen is not covering it.
        /// </summary>
        public bool IsActive
        {
            get
            {
                // A screen still fading in already counts as active and receives input; one fading
                // off or hidden does not.
                return !otherScreenHasFocus &&
                       (screenState == ScreenState.TransitionOn ||
                        screenState == ScreenState.Active);
            }
        }

        bool otherScreenHasFocus;  

        #endregion

        #region Initialization

        public Screen()
        {
            // Half a second each way; with a 60 fps frame of about 16.7 ms the position moves
            // about 0.033 per frame, so a full fade takes about 30 frames.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Allows the screen to handle user input. Unlike Update, this method
        /// is only called when the screen is active, and not when some other
        /// screen has taken the focus.
        /// </summary>
        public virtual void ProcessInput(GameTime gameTime)
        {
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public virtual void LoadContent() {
            // The warning texture name is suffixed with the current language, so one asset per
            // language must exist.
            noGamePad = AstroMatchLite.Content.Load<Texture2D>("Textures/NoGamepad" + AstroMatchLite.Lingua);
            
            
            

            // The 4:3 layout moves the avatar right and forward so it stays inside the narrower
            // frame.
            if (AstroMatchLite.Is4_3)
            {
                avatarPosition = new Vector3(-1.5f, -1.2f, 0.5f);
            }
            else
            {
                avatarPosition = new Vector3(-1.8f, -1.2f, 0.0f);
            }


            // With no signed-in gamer, or one whose avatar is not valid, a random avatar is shown
            // instead.
            if (AstroMatchLite.ActiveGamer != null)
            {
                if (AstroMatchLite.ActiveGamer.Avatar.IsValid == false)
                {
                    // If the avatar was not initialized, we create a random description.
                    avatarDescription = AvatarDescription.CreateRandom();
                }
                else
                {
                    // Otherwise we use the actual avatar description of the signed in gamer.
                    avatarDescription = AstroMatchLite.ActiveGamer.Avatar;
                }
            }
            else
            {
                avatarDescription = AvatarDescription.CreateRandom();
            }

            // Load the graphical content associated with the Avatar.
            Avatar.Initialize(AstroMatchLite.GraphicsDevice, AstroMatchLite.Content);

            // Create the Avatar using the description
            currentAvatar = new Avatar(avatarDescription);
        }

        /// <summary>
        /// Unload graphics content used by the screen.
        /// </summary>
        public virtual void UnloadContent()
        {
            noGamePad = null;
        }

        /// <summary>
        /// Allows the screen to run logic, such as updating the transition position.
        /// Unlike ProcessInput, this method is called regardless of whether the screen
        /// is active, hidden, or in the middle of a transition.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Stored so IsActive reflects focus from the latest frame.
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (isExiting)
            {
                // If the screen is going away to die, it should transition off.
                screenState = ScreenState.TransitionOff;

                // UpdateTransition returns false once the fade reaches 1; only then is the screen
                // removed, so it finishes fading before it disappears.
                if (!UpdateTransition(gameTime, transitionOffTime, 1))
                {
                    // When the transition finishes, remove the screen.
                    AstroMatchLite.TheScreenManager.RemoveScreen(this);
                }
            }
            else if (coveredByOtherScreen)
            {
                // If the screen is covered by another, it should transition off.
                if (UpdateTransition(gameTime, transitionOffTime, 1))
                {
                    // Still busy transitioning.
                    screenState = ScreenState.TransitionOff;
                }
                else
                {
                    // Transition finished!
                    screenState = ScreenState.Hidden;
                }
            }
            else
            {
                // Otherwise the screen should transition on and become active.
                if (UpdateTransition(gameTime, transitionOnTime, -1))
                {
                    // Still busy transitioning.
                    screenState = ScreenState.TransitionOn;
                }
                else
                {
                    // Transition finished!
                    screenState = ScreenState.Active;
                }
            }

            // Only screens that set mostraAvatar update the avatar; currentAvatar is created in
            // LoadContent, so this must run after it.
            if (mostraAvatar)
            {
                currentAvatar.Position = avatarPosition;
                currentAvatar.Rotation = avatarRotation;
                currentAvatar.View = view;
                currentAvatar.Update(gameTime);
            }
        }

        /// <summary>
        /// Helper for updating the screen transition position.
        /// </summary>
        bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            // How much should we move by?
            if (time == TimeSpan.Zero)
                _TransitionDelta = 1;
            else
                _TransitionDelta =
                    (float)(gameTime.ElapsedGameTime.TotalMilliseconds /
                            time.TotalMilliseconds);

            // Update the transition position.
            transitionPosition += _TransitionDelta * direction;

            // Did we reach the end of the transition?
            if (((direction < 0) && (transitionPosition <= 0)) ||
                ((direction > 0) && (transitionPosition >= 1)))
            {
                // Overshoot is clamped so the position stays within 0..1; a zero duration jumps
                // straight to the end in one frame.
                transitionPosition = MathHelper.Clamp(transitionPosition, 0, 1);
                return false;
            }

            // Otherwise we are still busy transitioning.
            return true;
        }

        /// <summary>
        /// Draws the screen. This method is called when the screen is partially or fully transitioned on.
        /// </summary>
        public virtual void Draw(GameTime gameTime)
        {

            if (mostraAvatar)
            {
                if (currentAvatar.Description != null)
                {
                    // Draw the Avatar.
                    currentAvatar.Draw();
                }
            }

            // The warning is drawn over every screen whenever no pad is connected, centred on a
            // 1280x720 or 800x600 layout.
            if (!InputManager.IsAnyPadConnected())
            {
                if (noGamePad != null)
                {
                    AstroMatchLite.RelativeSpriteBatch.Begin();

                    if (!AstroMatchLite.Is4_3)
                    {
                        int noGamePadX = (1280 - noGamePad.Width) / 2;
                        int noGamePadY = (720 - noGamePad.Height) / 2;

                        AstroMatchLite.RelativeSpriteBatch.Draw(noGamePad, new Vector2(noGamePadX, noGamePadY));
                    }
                    else
                    {
                        // On 4:3 the image is drawn at 70% size; a 400-pixel-wide texture becomes
                        // 280 wide and sits at x = (800 - 280) / 2 = 260.
                        int noGamePadX = (800 - (int)((double)noGamePad.Width * 0.7)) / 2;
                        int noGamePadY = (600 - (int)((double)noGamePad.Height * 0.7)) / 2;

                        ((SpriteBatch)AstroMatchLite.RelativeSpriteBatch).Draw(noGamePad,
                                                                new Rectangle(noGamePadX, noGamePadY, (int)((double)noGamePad.Width * 0.7), (int)((double)noGamePad.Height * 0.7)),
                                                                Color.White);
                    }

                    AstroMatchLite.RelativeSpriteBatch.End();
                }
            }

            // If the screen is in the process of transitioning on or off, fade it out.
            if (TransitionPosition > 0)
            {
                // 255 - TransitionAlpha is 0 when fully on and 255 when fully off, so the black
                // overlay grows as the screen fades off.
                AstroMatchLite.TheScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
            }

        }

        /// <summary>
        /// Tells the screen to go away. Unlike ScreenManager.RemoveScreen, which
        /// instantly kills the screen, this method respects the transition timings
        /// and will give the screen a chance to gradually transition off.
        /// </summary>
        public void ExitScreen()
        {
            // With zero off-time there is nothing to fade, so the screen is removed at once
            // instead of waiting for Update.
            if (TransitionOffTime == TimeSpan.Zero)
            {
                // If the screen has a zero transition time, remove it immediately.
                AstroMatchLite.TheScreenManager.RemoveScreen(this);
            }
            else
            {
                // Otherwise flag that it should transition off and then exit.
                isExiting = true;
            }
        }

        #endregion

        #region IDisposable Members


        public void Dispose()
        {
            // Dispose only releases content references through UnloadContent.
            UnloadContent();
        }

        #endregion
    }
}
