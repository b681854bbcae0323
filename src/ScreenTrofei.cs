/*
 * Trophy screen that shows the player's progress as a grid of 60 gem models: two blocks of three
 * columns of ten, one block per game mode. LoadContent looks up the current user's stored level
 * and difficulty for each mode, lights the gems that have been reached and gives unlit ones weaker
 * reflection and refraction. It then loads each gem and centres a shadowed title in the safe area.
 * Draw paints the background and title, sets device states for 3D and draws every gem. Going back
 * replaces the screen with a new main menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace AstroMatchLite {
    public class ScreenTrofei : Screen {
        Texture2D sfondo;
        Vector2 posTitolo;
        Vector2 posOmbraTitolo;
        /// <summary>
        /// Indexed [mode, column, row]; mode 0 is filled from the Mary fields, mode 1 from the
        /// Tradizionale fields, column from difficulty and row from level.
        /// </summary>
        Gemma[, ,] gemme = new Gemma[2, 3, 10];
        Color ombra = Color.Black;

        /// <summary>
        /// One cubemap per row: gem row i uses maps[i], so the array needs at least ten entries.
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
            "Effects/cubemapBlack" };

        public ScreenTrofei() {
            
        }

        public override void LoadContent() {
            base.LoadContent();

            sfondo = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "HelpScreen");

            bool illumina = false;

            int gemmaBase = 0;
            int livello = 0;
            // Defaults for a user with no matching record: difficulty 1 and level 0, so no gem in
            // the block is lit.
            int difficolta = 1;

            string nomeUtente;
            // Without a controlling player the record is looked up under the Anonimo string
            // instead of a gamertag.
            if (ControllingPlayer != null) {
                nomeUtente = AstroMatchLite.ActiveGamer.Gamertag;
            }
            else {
                nomeUtente = Strings.Anonimo;
            }

            foreach (LivelloGamer livelloGamer in AstroMatchLite.TheSettings.Utenti) {
                if (livelloGamer.Gamertag == nomeUtente) {
                    livello = livelloGamer.LivelloMary;
                    difficolta = livelloGamer.DifficoltaMary;

                    // A finished difficulty rolls over to level 0 of the next one, so level 10 at
                    // difficulty 1 becomes difficulty 2, level 0. At difficulty 3, level 10 stays
                    // and lights the whole block.
                    if (livello == 10) {
                        if (difficolta < 3) {
                            difficolta++;
                            livello = 0;
                        }
                        else {
                            livello = 10;
                        }
                    }

                    break;
                }
            }

            // Reflection, refraction and refraction index for lit gems; the b variants below are
            // for unlit ones.
            float scalarS = 4.3f;
            float scalarR = 4f;
            float ri = 2.777f;

            float scalarSb = 2.77f;
            float scalarRb = 0.5f;
            float rib = 3.5f;

            #region Sfide

            // Runs once, for mode 0 only.
            for (int modo = 0; modo <= 0; modo++) {
                for (int segnale = 0; segnale < 3; segnale++) {
                    for (int gemma = 0; gemma < 10; gemma++) {
                        gemmaBase = 0;

                        // Column segnale stands for difficulty segnale + 1. Columns below the
                        // current difficulty are fully lit and columns above are unlit. For
                        // example, with difficulty 2 and level 4, column 0 is all lit, column 1
                        // has rows 0 to 3 lit, and column 2 has none.
                        if (difficolta > (segnale + 1)) {
                            // The lit values are set again each time because an earlier unlit gem
                            // overwrote these variables.
                            scalarS = scalarS = 4.3f;
                            scalarR = scalarR = 4f;
                            ri = ri = 2.777f;
                            illumina = true;
                        }
                        else if (difficolta < (segnale + 1)) {
                            scalarS = scalarSb;
                            scalarR = scalarRb;
                            ri = rib;
                            illumina = false;
                        }
                        else if (difficolta == (segnale + 1)) {
                            if (livello >= (gemma + 1)) {
                                scalarS = scalarS = 4.3f;
                                scalarR = scalarR = 4f;
                                ri = ri = 2.777f;
                                illumina = true;
                            }
                            else {
                                scalarS = scalarSb;
                                scalarR = scalarRb;
                                ri = rib;
                                illumina = false;
                            }
                        }

                        // The model comes from Gemma.Nomi[column + gemmaBase], so mode 0 uses
                        // entries 0 to 2 and mode 1 uses entries 3 to 5.
                        gemme[modo, segnale, gemma] = new Gemma("Models/" + Gemma.Nomi[segnale + gemmaBase], "Effects/gemma", maps[gemma], illumina);

                        // Columns are 40 units apart and rows 18 apart. Mode 0 has x at -110, -70
                        // and -30, mode 1 is shifted 120 to 10, 50 and 90, and row y runs from 70
                        // down to -92.
                        gemme[modo, segnale, gemma].Position = new Vector3(-110 + (segnale * 40) + (gemmaBase * 40), 70 - (gemma * 18), -220f);
                        gemme[modo, segnale, gemma].Tint = Color.Wheat;
                        gemme[modo, segnale, gemma].reflectStrength = scalarS;
                        gemme[modo, segnale, gemma].refractStrength = scalarR;
                        gemme[modo, segnale, gemma].RefractionIndex = ri;
                        // Each gem loads its content only after its material values have been set.
                        gemme[modo, segnale, gemma].LoadContent();
                    }
                }
            }
            #endregion

            #region Segnali
            // Reset so that a user without a record gets the defaults for this mode too, not the
            // values left from the first block.
            livello = 0;
            difficolta = 1;

            foreach (LivelloGamer livelloGamer in AstroMatchLite.TheSettings.Utenti) {
                if (livelloGamer.Gamertag == nomeUtente) {
                    livello = livelloGamer.LivelloTradizionale;
                    difficolta = livelloGamer.DifficoltaTradizionale;

                    if (livello == 10) {
                        if (difficolta < 3) {
                            difficolta++;
                            livello = 0;
                        }
                        else {
                            livello = 10;
                        }
                    }

                    break;
                }
            }

            // Runs once, for mode 1, with the same lighting rules applied to the Tradizionale
            // level and difficulty.
            for (int modo = 1; modo <= 1; modo++) {
                for (int segnale = 0; segnale < 3; segnale++) {
                    for (int gemma = 0; gemma < 10; gemma++) {
                        gemmaBase = 3;

                        if (difficolta > (segnale + 1)) {
                            scalarS = scalarS = 4.3f;
                            scalarR = scalarR = 4f;
                            ri = ri = 2.777f;
                            illumina = true;
                        }
                        else if (difficolta < (segnale + 1)) {
                            scalarS = scalarSb;
                            scalarR = scalarRb;
                            ri = rib;
                            illumina = false;
                        }
                        else if (difficolta == (segnale + 1)) {
                            if (livello >= (gemma + 1)) {
                                scalarS = scalarS = 4.3f;
                                scalarR = scalarR = 4f;
                                ri = ri = 2.777f;
                                illumina = true;
                            }
                            else {
                                scalarS = scalarSb;
                                scalarR = scalarRb;
                                ri = rib;
                                illumina = false;
                            }
                        }

                        gemme[modo, segnale, gemma] = new Gemma("Models/" + Gemma.Nomi[segnale + gemmaBase], "Effects/gemma", maps[gemma], illumina);

                        gemme[modo, segnale, gemma].Position = new Vector3(-110 + (segnale * 40) + (gemmaBase * 40), 70 - (gemma * 18), -220f);
                        gemme[modo, segnale, gemma].Tint = Color.Wheat;
                        gemme[modo, segnale, gemma].reflectStrength = scalarS;
                        gemme[modo, segnale, gemma].refractStrength = scalarR;
                        gemme[modo, segnale, gemma].RefractionIndex = ri;
                        gemme[modo, segnale, gemma].LoadContent();
                    }
                }
            }


            // Half-transparent black for the title shadow.
            ombra.A = 128;

            int posScreen = AstroMatchLite.SafeLeft;
            int wScreen = AstroMatchLite.SafeWidth;
            // Width of the title in its font, used to centre it within the safe area.
            int pos = (int) FontManager.fonts[(int)FontType.AlternateGothicNo3_32].MeasureString(Strings.TitoloTrofei).X;

            // The shadow sits at the safe top, centred horizontally; the title is drawn 2 units
            // right and down from it, so the shadow shows at its upper left.
            posOmbraTitolo = new Vector2(posScreen + (wScreen - pos) / 2, AstroMatchLite.SafeTop);
            posTitolo = new Vector2(posOmbraTitolo.X + 2, posOmbraTitolo.Y + 2);

            #endregion
        }

        public override void UnloadContent() {
            base.UnloadContent();
        }

        public override void ProcessInput(GameTime gameTime) {
            base.ProcessInput(gameTime);

            // Going back opens a new main menu and closes this screen.
            if (InputManager.IsMenuGoBack(ControllingPlayer, out activePlayer)) {
                AstroMatchLite.TheScreenManager.AddScreen(new ScreenMainMenu(), ControllingPlayer);
                ExitScreen();
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime) {
            AstroMatchLite.GraphicsDevice.Clear(Color.Black);

            AstroMatchLite.RelativeSpriteBatch.Begin();

            AstroMatchLite.RelativeSpriteBatch.Draw(sfondo, Vector2.Zero, Color.White);
            FontManager.DisplayString(Strings.TitoloTrofei, posOmbraTitolo, ombra, FontType.AlternateGothicNo3_32);
            FontManager.DisplayString(Strings.TitoloTrofei, posTitolo, Color.CornflowerBlue, FontType.AlternateGothicNo3_32);

            AstroMatchLite.RelativeSpriteBatch.End();

            // Set after the sprite pass ends so the gem models draw with depth testing, no face
            // culling and wrapping linear sampling.
            AstroMatchLite.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            AstroMatchLite.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            AstroMatchLite.GraphicsDevice.RasterizerState = RasterizerState.CullNone;

            AstroMatchLite.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

            // foreach on the 3D array visits all 60 gems, each created in LoadContent.
            foreach (Gemma gemma in gemme) {
                gemma.Draw(gameTime);
            }

            base.Draw(gameTime);
        }
    }
}
