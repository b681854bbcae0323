/*
 * Shows a level-complete screen with a title and a refractive gem chosen by level and difficulty,
 * then after eight seconds hands off to the next screen. LoadContent builds the gem and centres
 * the title. Update counts elapsed time and starts one load through LoadingScreen. Draw paints
 * background and text with the sprite batch before rendering the gem in 3D.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace AstroMatchLite
{
    /// <summary>
    /// Screen shown when a level is completed: it shows the unlocked gem
    /// and then loads the next screen.
    /// </summary>
    public class ScreenUnlocked : Screen
    {
        #region Fields

        int livello;
        int difficolta;
        Color ombra = Color.Black;


        /// <summary>
        /// Indexed by livello - 1, so the ten entries match levels 1 to 10.
        /// </summary>
        private string[] maps = {
                                      "Effects/cubemapTopazio",
                                      "Effects/cubemapDiamante",
                                      "Effects/cubemapAmetista",
                                      "Effects/cubemapSmeraldo",
                                      "Effects/cubemapRubino",
                                      "Effects/cubemapBluNotte",
                                      "Effects/cubemapTopazioScuro",
                                      "Effects/cubemapZaffiro",
                                      "Effects/cubemapAcquamarina",
                                      "Effects/cubemapBlack"
                                  };
        /// <summary>
        /// Created in LoadContent; Draw uses it without a null check, so LoadContent must run
        /// first.
        /// </summary>
        Gemma gemma;

        /// <summary>
        /// Copied into the gem's reflection and refraction settings in LoadContent.
        /// </summary>
        float reflect = 4.3f;
        float refract = 4f;
        float rIndex = 2.777f;

        Texture2D sfondo;
        Vector2 posTitolo, posOmbraTitolo;


        /// <summary>
        /// Set when the wait ends, so the next screen is requested once even though Update keeps
        /// running.
        /// </summary>
        bool fine = false;

        TimeSpan conta = TimeSpan.Zero;
        #endregion

        #region Initialization


        

        public ScreenUnlocked(int Livello, int Difficolta)
        {
            livello = Livello;
            difficolta = Difficolta;
        }




        /// <summary>
        /// Loads the background, the gem and the title positions for this screen.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            int offset;

            // Chooses a group of three gem models, and difficolta picks within it: outside
            // SinglePlayerMarina with difficolta 2 the model is Gemma.Nomi[4].
            if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
            {
                offset = 0;
            }
            else
            {
                offset = 3;
            }

            sfondo = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "msgSfondo");

            // The model follows difficolta while the cubemap follows livello; livello 3 uses
            // maps[2].
            gemma = new Gemma("Models/" + Gemma.Nomi[difficolta - 1 + offset], "Effects/gemma", maps[livello - 1]);
            gemma.Position = new Vector3(0f, -1f, -25f);
            gemma.Tint = Color.Wheat;
            gemma.reflectStrength = reflect;
            gemma.refractStrength = refract;
            gemma.RefractionIndex = rIndex;

            gemma.LoadContent();

            ombra.A = 128;
            int fakeLeft = AstroMatchLite.SafeLeft;
            int fakeWidth = AstroMatchLite.SafeWidth;

            int msgWidth = (int)FontManager.fonts[(int)FontType.AlternateGothicNo3_32].MeasureString(Strings.Sbloccato).X;

            // Centres the title inside the safe area: with SafeLeft 64, SafeWidth 1152 and a
            // 200-pixel message, X = 64 + 476 = 540.
            posOmbraTitolo = new Vector2(fakeLeft + (fakeWidth - msgWidth) / 2, AstroMatchLite.SafeTop);

            // The coloured title sits 2 pixels right and down from its half-transparent shadow,
            // which Draw paints first.
            posTitolo = new Vector2(posOmbraTitolo.X + 2, posOmbraTitolo.Y + 2);

        }


        /// <summary>
        /// Unloads graphics content for this screen.
        /// </summary>
        public override void UnloadContent()
        {
            
            gemma = null;
            sfondo = null;
            
            base.UnloadContent();
        }


        #endregion


        /// <summary>
        /// No input is handled; the screen advances only through its timer.
        /// </summary>
        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);
        }
        #region Update and Draw

        /// <summary>
        /// Updates the screen and, after a few seconds, loads the next one.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            conta += gameTime.ElapsedGameTime;
            if ((conta.TotalSeconds > 8) && (!fine))
            {
                fine = true;

                if (!AstroMatchLite.IsTrial)
                {
                    // Next level at the same difficulty until level 10; after level 10 the next
                    // difficulty starts at level 1, and after difficulty 3 the main menu loads.
                    if (livello < 10)
                    {
                        LoadingScreen.Load(true,
                                           ControllingPlayer,
                                           new ScreenGameLevel(livello + 1, difficolta));
                    }
                    else
                    {
                        if (difficolta < 3)
                        {
                            LoadingScreen.Load(true,
                                               ControllingPlayer,
                                               new ScreenGameLevel(1, difficolta + 1));
                        }
                        else
                        {
                            LoadingScreen.Load(false,
                                               ControllingPlayer,
                                               new ScreenMainMenu());
                        }
                    }
                }
                else
                {
                    // Trial builds always go to ScreenDemoRandom.
                    LoadingScreen.Load(true,
                                       ControllingPlayer,
                                       new ScreenDemoRandom());
                }
            }

        }


        /// <summary>
        /// Draws the background, the title and the gem.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            AstroMatchLite.GraphicsDevice.Clear(Color.Black);

            AstroMatchLite.RelativeSpriteBatch.Begin();
            AstroMatchLite.RelativeSpriteBatch.Draw(sfondo, Vector2.Zero, Color.White);

            FontManager.DisplayString(Strings.Sbloccato, posOmbraTitolo, ombra, FontType.AlternateGothicNo3_32);

            FontManager.DisplayString(Strings.Sbloccato, posTitolo, Color.CornflowerBlue, FontType.AlternateGothicNo3_32);

            AstroMatchLite.RelativeSpriteBatch.End();

            // SpriteBatch changes depth, blend, rasterizer and sampler states, so they are set
            // again before the 3D gem is drawn.
            AstroMatchLite.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            AstroMatchLite.GraphicsDevice.BlendState = BlendState.NonPremultiplied;

            AstroMatchLite.GraphicsDevice.RasterizerState = RasterizerState.CullNone;
            AstroMatchLite.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;


            gemma.Draw(gameTime);

            // Called last so the base fade and no-gamepad warning draw over the gem.
            base.Draw(gameTime);

        }

        #endregion
    }
}
