/*
 * Shows a popup that introduces a level: a dimmed backdrop, a message panel, the planet picture
 * centered on screen, an A-button prompt, a text box and a 3D gem model rendered over the sprites.
 * LoadContent picks the gem model from game mode and difficulty, its cubemap from the planet and
 * the message from all three, then chooses 4:3 or widescreen positions. Update advances the gem
 * angle and the text box each frame, and pressing A exits the screen.
 */
namespace AstroMatchLite
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class ScreenLevelIntro : Screen
    {
        private Pezzo.Pezzi pianeta;
        private bool vittoriaLivello;
        private Texture2D sfondo;
        private Texture2D btnA;
        private Texture2D texturePianeta;
        private Vector2 posizioneLayerPianeta;
        private TextBox textBox;
        private Gemma diamante;
        private Matrix[] boneTransforms;
        private Vector3 cameraPosition;
        private float aspectRatio;
        private Vector3 posizioneDiamante;
        private float rotazioneDiamante;
        /// <summary>
        /// Widescreen default position of the A prompt; LoadContent sets it again for each layout.
        /// </summary>
        private Vector2 posBtnA = new Vector2(1112f, 560f);
        private Vector3 luceSolare = new Vector3(1f, 1f, 0.5f);
        private int difficolta;

        /// <summary>
        /// Pianeta selects the cubemap and message, ImmaginePianeta is the picture drawn centered,
        /// and diff selects the gem model and message; the text lookups cover diff values 1 to 3
        /// only.
        /// </summary>
        public ScreenLevelIntro(Pezzo.Pezzi Pianeta, bool VittoriaLivello, Texture2D ImmaginePianeta, int diff)
        {
            this.IsPopup = true;
            this.difficolta = diff;
            this.pianeta = Pianeta;
            this.texturePianeta = ImmaginePianeta;
            this.vittoriaLivello = VittoriaLivello;
            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            // Both textures are loaded from the Textures folder with the prefix AstroMatchLite.p43
            // ahead of the file name.
            this.sfondo = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "msgSfondo");
            this.btnA = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "btnA");
            string nomeGemma = string.Empty;
            string nomeEffetto = string.Empty;
            int offset;
            // Marina single-player mode uses the first three gem names and every other mode the
            // next three, so diff 2 outside Marina mode gives the index 2 - 1 + 3 = 4.
            if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
            {
                offset = 0;
            }
            else
            {
                offset = 3;
            }
            nomeGemma = "Models/" + Gemma.Nomi[difficolta - 1 + offset];
            SpriteFont fontTesto;
            // Each planet picks its own environment cubemap, passed to the gem as its second
            // effect path.
            switch (this.pianeta)
            {
                case Pezzo.Pezzi.Sun:
                    nomeEffetto = "cubemapTopazio";
                    break;

                case Pezzo.Pezzi.Moon:
                    nomeEffetto = "cubemapDiamante";
                    break;

                case Pezzo.Pezzi.Mercury:
                    nomeEffetto = "cubemapAmetista";
                    break;

                case Pezzo.Pezzi.Venus:
                    nomeEffetto = "cubemapSmeraldo";
                    break;

                case Pezzo.Pezzi.Mars:
                    nomeEffetto = "cubemapRubino";
                    break;

                case Pezzo.Pezzi.Jupiter:
                    nomeEffetto = "cubemapBluNotte";
                    break;

                case Pezzo.Pezzi.Saturn:
                    nomeEffetto = "cubemapTopazioScuro";
                    break;

                case Pezzo.Pezzi.Uranus:
                    nomeEffetto = "cubemapZaffiro";
                    break;

                case Pezzo.Pezzi.Neptune:
                    nomeEffetto = "cubemapAcquamarina";
                    break;

                case Pezzo.Pezzi.Pluto:
                    nomeEffetto = "cubemapBlack";
                    break;

                default:
                    break;
            }
            this.diamante = new Gemma(nomeGemma, "Effects/gemma", "Effects/" + nomeEffetto);
            // The 4:3 layout assumes an 800×600 virtual screen and widescreen 1280×720; the planet
            // picture is centered by halving the spare space, so a 400×300 picture on 800×600
            // lands at (200, 150). Each layout also has its own gem position and font.
            if (AstroMatchLite.Is4_3)
            {
                this.posBtnA = new Vector2(670f, 485f);
                this.posizioneLayerPianeta = new Vector2((0x320 - this.texturePianeta.Width) / 2f, (0x258 - this.texturePianeta.Height) / 2f);
                fontTesto = FontManager.fonts[8];
                this.diamante.Position = new Vector3(30f, 15f, -55f);
            }
            else
            {
                this.posBtnA = new Vector2(1112f, 560f);
                this.posizioneLayerPianeta = new Vector2((0x500 - this.texturePianeta.Width)  / 2f, (0x2d0 - this.texturePianeta.Height)/ 2f);
                fontTesto = FontManager.fonts[7];
                this.diamante.Position = new Vector3(35f, 15f, -50f);
            }
            this.diamante.Scale = Vector3.One;
            this.diamante.Tint = Color.Wheat;
            this.diamante.reflectStrength = 4.3f;
            this.diamante.refractStrength = 4f;
            this.diamante.RefractionIndex = 2.777f;
            this.diamante.LoadContent();
            string s = "";
            // The message key has three parts: t0 for Marina single-player mode or t1 otherwise,
            // the difficulty 1 to 3, and a planet number from 01 for the Sun to 10 for Pluto. Mars
            // at difficulty 3 in another mode gives t1_3_05; a difficulty outside 1 to 3 or an
            // unlisted planet leaves s empty.
            switch (this.pianeta)
            {
                case Pezzo.Pezzi.Mercury:
                    s = (difficolta == 1 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_1_03 : Strings.t1_1_03) : (difficolta == 2 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_2_03 : Strings.t1_2_03) : (difficolta == 3 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_3_03 : Strings.t1_3_03) : s)));
                    break;
                case Pezzo.Pezzi.Venus:
                    s = ( difficolta == 1 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_1_04 : Strings.t1_1_04) : (difficolta == 2 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_2_04 : Strings.t1_2_04) : (difficolta == 3 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_3_04 : Strings.t1_3_04) : s)));
                    break;
                case Pezzo.Pezzi.Mars:
                        s = (difficolta == 1 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_1_05 : Strings.t1_1_05) : (difficolta == 2 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_2_05 : Strings.t1_2_05) : (difficolta == 3 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_3_05 : Strings.t1_3_05) : s)));
                    break;
                case Pezzo.Pezzi.Jupiter:
                        s = (difficolta == 1 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_1_06 : Strings.t1_1_06) : (difficolta == 2 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_2_06 : Strings.t1_2_06) : (difficolta == 3 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_3_06 : Strings.t1_3_06) : s)));
                    break;
                case Pezzo.Pezzi.Saturn:
                        s = (difficolta == 1 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_1_07 : Strings.t1_1_07) : (difficolta == 2 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_2_07 : Strings.t1_2_07) : (difficolta == 3 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_3_07 : Strings.t1_3_07) : s)));
                    break;
                case Pezzo.Pezzi.Uranus:
                        s = (difficolta == 1 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_1_08 : Strings.t1_1_08) : (difficolta == 2 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_2_08 : Strings.t1_2_08) : (difficolta == 3 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_3_08 : Strings.t1_3_08) : s)));
                    break;
                case Pezzo.Pezzi.Neptune:
                        s = (difficolta == 1 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_1_09 : Strings.t1_1_09) : (difficolta == 2 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_2_09 : Strings.t1_2_09) : (difficolta == 3 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_3_09 : Strings.t1_3_09) : s)));
                    break;
                case Pezzo.Pezzi.Moon:
                        s = (difficolta == 1 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_1_02 : Strings.t1_1_02) : (difficolta == 2 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_2_02 : Strings.t1_2_02) : (difficolta == 3 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_3_02 : Strings.t1_3_02) : s)));
                    break;
                case Pezzo.Pezzi.Pluto:
                        s = (difficolta == 1 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_1_10 : Strings.t1_1_10) : (difficolta == 2 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_2_10 : Strings.t1_2_10) : (difficolta == 3 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_3_10 : Strings.t1_3_10) : s)));
                    break;
                case Pezzo.Pezzi.Sun:
                        s = (difficolta == 1 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_1_01 : Strings.t1_1_01) : (difficolta == 2 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_2_01 : Strings.t1_2_01) : (difficolta == 3 ? (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina ? Strings.t0_3_01 : Strings.t1_3_01) : s)));
                    break;
                default:
                    break;
            }
            // The text box starts at the safe area's top-left corner and spans 85 percent of its
            // width and its full height, so a 1000-pixel safe width gives 850 pixels.
            this.textBox = new TextBox(new Rectangle(AstroMatchLite.SafeLeft, AstroMatchLite.SafeTop, (int)((AstroMatchLite.SafeWidth * 85f) / 100f), AstroMatchLite.SafeHeight), fontTesto, s, Color.Black, this.ControllingPlayer);
        }

        public override void UnloadContent()
        {
            this.sfondo = null;
            base.UnloadContent();
        }

        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);
            // Only the A button is checked here; activePlayer is filled by the input call.
            if (InputManager.IsButtonPressedA(this.ControllingPlayer, out activePlayer))
            {
                base.ExitScreen();
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The gem angle grows by elapsed milliseconds times CameraZoomSpeed converted to
            // radians, so the spin rate does not depend on frame rate; a 16 ms frame adds 16 times
            // that step.
            this.rotazioneDiamante += ((float)gameTime.ElapsedGameTime.TotalMilliseconds) * MathHelper.ToRadians(CameraZoomSpeed);
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Any exception thrown while updating the text box is swallowed, so the screen keeps
            // updating.
            try
            {
                this.textBox.Update(gameTime);
            }
            catch (Exception)
            {
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // The screen below is darkened by two thirds of the transition alpha, so at full alpha
            // 255 the fade value is 170 and the backdrop stays partly visible.
            AstroMatchLite.TheScreenManager.FadeBackBufferToBlack((this.TransitionAlpha * 2) / 3);
            AstroMatchLite.RelativeSpriteBatch.Begin();
            // Sprites go in order: background panel, planet picture tinted Wheat, A button, then
            // the text box on top.
            AstroMatchLite.RelativeSpriteBatch.Draw(this.sfondo, Vector2.Zero, Color.White);
            AstroMatchLite.RelativeSpriteBatch.Draw(this.texturePianeta, this.posizioneLayerPianeta, Color.Wheat);
            AstroMatchLite.RelativeSpriteBatch.Draw(this.btnA, this.posBtnA, Color.White);
            this.textBox.Draw(AstroMatchLite.RelativeSpriteBatch);
            AstroMatchLite.RelativeSpriteBatch.End();
            // SpriteBatch changes device states while it draws, so depth testing,
            // non-premultiplied blending, no culling and a wrapping linear sampler are set again
            // before the 3D gem is drawn.
            AstroMatchLite.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            AstroMatchLite.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            AstroMatchLite.GraphicsDevice.RasterizerState = RasterizerState.CullNone;
            AstroMatchLite.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
            // The gem is drawn after the sprites, so it appears over the panel and text.
            this.diamante.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
