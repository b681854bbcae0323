/*
 * Runs the game host. The constructor creates the audio engine and banks, the GameManager and the
 * gamer-services, input, screen, save-device and high-score components, then asks for a storage
 * device. LoadContent picks the back-buffer size from the display height, derives the safe area,
 * prepares the sprite batch, fonts and camera, and opens the splash screen. Static fields and
 * properties give the other classes this shared state: content, graphics device, settings, bonus
 * counts, safe-area bounds and texture prefix. Each Update drives the audio engine, and only while
 * the guide is hidden and the window is active does it drive the GameManager, volume sync, trial
 * flag and camera.
 */
#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using EasyStorage;
using System.Xml.Serialization;
#endregion

namespace AstroMatchLite
{
    public class AstroMatchLite : Microsoft.Xna.Framework.Game
    {
        const string STR_ContentAstroMatchSettings = "Content/AstroMatchSettings";
        /// <summary>
        /// Assigned once in the constructor from the SharedSaveDevice and read statically through
        /// TheSaveDevice, which goes through thisGame.
        /// </summary>
        readonly ISaveDevice saveDevice;
        private SafeAreaOverlay safeAreaOverlay;
 
        /// <summary>
        /// Set in the constructor before any static accessor needs instance state such as
        /// saveDevice.
        /// </summary>
        private static AstroMatchLite thisGame;
        public static bool LastTrialMode=true;
       
 
        /// <summary>
        /// Set to true in LoadContent when the display is shorter than 720 lines; BonusIcon reads
        /// it to choose text layout and font size.
        /// </summary>
        private static bool is4_3=false;

        public static int SafeTop;

        public static int SafeLeft;

        public static int SafeWidth;

        public static int SafeHeight;

        public static int SafeRight;

        public static int SafeBottom;

        public static int BufferWidth = 1280;

        public static int BufferHeight = 720;

        /// <summary>
        /// Fixed safe-area values for a 1280x720 buffer with margins of 128 and 72 (1280 - 2*128 =
        /// 1024, 720 - 2*72 = 576); LoadContent does not recompute them, unlike the Safe* fields.
        /// </summary>
        public static int BufferSafeWidth=1024;

        public static int BufferSafeHeight=576;

        public static int BufferSafeTop=72;

        public static int BufferSafeLeft=128;

        static GraphicsDeviceManager graphics;

        static Settings settings;

        public static ContentManager Content;

        static RelativeSpriteBatch relativeSpriteBatch;

        public static SecureRandom rnd = new SecureRandom();

        public static GameManager GameManager
        {
            get { return game; }
        }
        private static GameManager game;

        private static ScreenManager screen;

        private AudioEngine audioEngine;
        private WaveBank waveBank;
        private SoundBank soundBank;
        /// <summary>
        /// Five counters, indexed by casting a Bonus value to int, as BonusIcon does; BonusIcon
        /// adds its own quantity to these when it draws and when it caps totals.
        /// </summary>
        private static int[] bonus = new int[5];
        private static int[] bonusPunti= new int[5];

        public static int[] Bonus
        {
            get { return bonus; }
        }

        public static int[] BonusPunti
        {
            get { return bonusPunti; }
        }

        public static bool OptionsOn=false;

        public static int LivelloDiDifficolta=0;

        public static bool Is4_3
        {
            get { return is4_3; }
            set {
              is4_3=value;
             }
        }

        public static string Lingua
        {
            get { return lingua; }
        }

        private static string lingua;

        /// <summary>
        /// Prefix put before texture asset names, for example "Textures/" + p43 + "dft"; it is "43"
        /// in the 800x600 mode and empty otherwise.
        /// </summary>
        public static string p43="";

        public static int Punteggio=0;

        public static List<int> HighScores = null;

        private static GamerServicesComponent gamerServicesComponent;

        public static HighscoreComponent TheHighscoreComponent;

        public static bool IsTrial = false;

        public static ISaveDevice TheSaveDevice
        {
            get { return thisGame.saveDevice; }
        }

        public static ScreenManager TheScreenManager
        {
            get { return screen; }
        }

        /// <summary>
        /// Re-reads Settings.GetInstance on every access, so the result stays null until Settings
        /// has loaded or created an instance; callers check for null first.
        /// </summary>
        public static Settings TheSettings
        {
            get {
                settings = Settings.GetInstance();
             return settings; }
        }

        /// <summary>
        /// Ten piece colours, each built from a named colour with alpha forced to 255.
        /// </summary>
        public static Color[] ColoriPezzi = {
          new Color(Color.Navy,255)
         ,new Color(Color.Red,255)
         ,new Color(Color.Purple,255)
         ,new Color(Color.Silver,255)
         ,new Color(Color.Maroon,255)
         ,new Color(Color.Gold,255)
         ,new Color(Color.Green,255)
         ,new Color(Color.Cyan,255)
         ,new Color(Color.Blue,255)
         ,new Color(Color.SandyBrown,255)
        };

        private static InputManager inputManager;
        static SignedInGamer activeGamer;
        /// <summary>
        /// Volumes last pushed to the GameManager; Update compares against them so the audio
        /// categories are only set on a change.
        /// </summary>
        int lastVM = -1;
        int lastVE = -1;


        public AstroMatchLite()
        {
            graphics = new GraphicsDeviceManager(this);
            Content = base.Content;
            Content.RootDirectory = "Content";

            thisGame = this;

            // The engine and banks must exist before the GameManager, which keeps the sound bank
            // and engine for cues and category volumes.
            audioEngine = new AudioEngine(@"Content\Audio\sounds.xgs");
            waveBank = new WaveBank(audioEngine, @"Content/Audio/Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, @"Content/Audio/Sound Bank.xsb");

            game = new GameManager(soundBank, audioEngine);

            gamerServicesComponent = new GamerServicesComponent(this);
            Components.Add(gamerServicesComponent);

            inputManager = InputManager.GetInstance(this);
            // Only these pad types are accepted by the InputManager.
            InputManager.AcceptableControllers.Add(GamePadType.GamePad);
            InputManager.AcceptableControllers.Add(GamePadType.ArcadeStick);
            InputManager.AcceptableControllers.Add(GamePadType.BigButtonPad);
            InputManager.AcceptableControllers.Add(GamePadType.FlightStick);
            InputManager.AcceptableControllers.Add(GamePadType.Unknown);
            Components.Add(inputManager);

            screen = new ScreenManager(this);
            Components.Add(screen);

            safeAreaOverlay = null;
            activeGamer = null;
            // The local shadows the readonly field; the same object is added as a component,
            // stored in the field, handed to Settings and shared with the high-score component.
            SharedSaveDevice saveDevice = new SharedSaveDevice("AstroMatch3.dat");
            Components.Add(saveDevice);

            // If the player cancels the storage selector, the active gamer is asked again; with no
            // active gamer nothing happens.
            saveDevice.DeviceSelectorCanceled += (s, e) =>
            {
                if (ActiveGamer == null)
                    e.Response = SaveDeviceEventResponse.Nothing;
                else
                {
                    e.PlayerToPrompt = ActiveGamer.PlayerIndex;
                    e.Response = SaveDeviceEventResponse.Prompt;
                }
            };

            // If the storage device is removed, the active gamer is forced to pick a new one; with
            // no active gamer nothing happens.
            saveDevice.DeviceDisconnected += (s, e) =>
            {
                if (ActiveGamer == null)
                    e.Response = SaveDeviceEventResponse.Nothing;
                else
                {
                    e.PlayerToPrompt = ActiveGamer.PlayerIndex;
                    e.Response = SaveDeviceEventResponse.Force;
                }
            };

            saveDevice.PromptForDevice();
            this.saveDevice = saveDevice;
            Settings.SetSaveDevice(this.saveDevice);

            // The high-score component writes through the same save device as the settings.
            TheHighscoreComponent = new HighscoreComponent(this, null, "AstroMatch3");
            TheHighscoreComponent.TheEasyStorage = saveDevice;

            Components.Add(TheHighscoreComponent);
            TheHighscoreComponent.Enabled = true;

            // Captures the trial state at start; ScreenSplash refreshes it before moving on to the
            // intro.
            LastTrialMode=Guide.IsTrialMode;
        }

        protected override void LoadContent()
        {
            // The mode is chosen from the display height. For example, a height of 600 selects an
            // 800x600 buffer and the "43" texture prefix; 720 or more selects 1280x720.
            if (graphics.GraphicsDevice.DisplayMode.Height < 720)
            {
 
                Is4_3=true;
               BufferWidth = 800;
               BufferHeight = 600;
               p43="43";
            }
            else
            {
               BufferWidth = 1280;
               BufferHeight = 720;
               p43="";
              }

            graphics.PreferredBackBufferWidth = BufferWidth;
            graphics.PreferredBackBufferHeight = BufferHeight;
            graphics.PreferMultiSampling = true;
            graphics.SynchronizeWithVerticalRetrace = true;

            graphics.ApplyChanges();


            // The safe area trims 12.5% from each side. At 1280x720 that gives SafeLeft 160,
            // SafeTop 90, SafeRight 1120, SafeBottom 630, SafeWidth 960 and SafeHeight 540. At
            // 800x600 it gives 100, 75, 700, 525, 600 and 450.
            float safeAreaPortion = 0.125f;

            float clipX = BufferWidth * safeAreaPortion;
            float clipY = BufferHeight * safeAreaPortion;

            SafeLeft = (int)clipX;
            SafeTop = (int)clipY;
            SafeBottom = BufferHeight - (int)clipY;
            SafeRight = BufferWidth - (int)clipX;
            SafeWidth = (int)(BufferWidth - (SafeLeft * 2));
            SafeHeight = (int)(BufferHeight - (SafeTop * 2));

            // The sprite batch is built after ApplyChanges so it sees the final device; fonts get
            // it and are resized to match.
            relativeSpriteBatch = new RelativeSpriteBatch(graphics.GraphicsDevice);

            lingua = Strings.Lingua;
            FontManager.LoadContent();
            FontManager.SetRelativeSpriteBatch(relativeSpriteBatch);
            FontManager.Resize();
            relativeSpriteBatch.Resize();

            // The camera takes the device viewport with its depth range set to 0.5 to 2000.
            Camera.Initialize(this);
            Camera.Viewport = graphics.GraphicsDevice.Viewport;
            Camera.Viewport.MinDepth = 0.5f;
            Camera.Viewport.MaxDepth = 2000;

            ScreenSplash splash = new ScreenSplash();

            // The splash screen is the first screen; it later loads the intro.
            LoadingScreen.Load(false, null, splash);
        }

        public static SignedInGamer ActiveGamer
        {
            get { return activeGamer; }
            set { activeGamer = value; }
        }

        private static bool gamerChanged = false;
        public static bool GamerChanged
        {
            get { return gamerChanged; }
            set { gamerChanged = value; }
        }

        public static RelativeSpriteBatch RelativeSpriteBatch
        {
            get { return relativeSpriteBatch; }
        }

        /// <summary>
        /// Clears the static GameManager, so the GameManager property returns null afterwards.
        /// </summary>
        protected override void UnloadContent()
        {
            game.UnloadContent();
            game = null;
         }

        protected override void Update(GameTime gameTime)
        {

            audioEngine.Update();
            // With the guide visible or the window inactive, game logic, volume sync, trial
            // refresh and camera are all skipped, while the audio engine and the components still
            // update.
            if (!Guide.IsVisible && IsActive)
            {
                game.Update(gameTime);
                if (!OptionsOn)
                {
                    if ((TheSettings != null))
                    {
                        // lastVE and lastVM start at -1, so the first pass with loaded settings
                        // applies any volume, 0 too.
                        if (TheSettings.VolumeEffetti != lastVE)
                        {
                            GameManager.VolumeEffetti = TheSettings.VolumeEffetti;
                            lastVE = TheSettings.VolumeEffetti;
                        }
                        if (TheSettings.VolumeMusica != lastVM)
                        {
                            GameManager.VolumeMusica = TheSettings.VolumeMusica;
                            lastVM = TheSettings.VolumeMusica;
                        }
                    }
                }

                // Refreshed every active frame, so IsTrial follows a purchase made while the game
                // runs.
                IsTrial = Guide.IsTrialMode;

                Camera.Update();
            }

            base.Update(gameTime);
            
          
        }

        public static GraphicsDevice GraphicsDevice
        {
            get { return graphics.GraphicsDevice; }
        }

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// The sprite batch and fonts are resized after the switch so drawing matches the new mode.
        /// </summary>
        internal void ToggleFullScreen()
        {
            graphics.ToggleFullScreen();
            relativeSpriteBatch.Resize();
            FontManager.Resize();
        }
    }
}
