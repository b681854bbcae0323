/*
 * Shows a grid of ten planet levels for each of three difficulties, lets the player move a
 * highlight among the unlocked ones, and then either starts the chosen level or returns to the
 * main menu. LoadContent reads the player's saved progress from the settings and builds each row's
 * label, position, lock icon and unlocked flag. It also sets the starting selection in currDiff
 * and currLev. ProcessInput moves that selection and raises initQuad; Draw then builds or
 * repositions the highlight frame once per change, and Update animates the lock icons and the
 * frame. Coordinates come in two sets, centred on 1280 by 720 or, when Is4_3, on 800 by 600.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace AstroMatchLite
{
    internal class ScreenSelezioneLivello : Screen
    {
        #region Fields

        /// <summary>
        /// The star texture is handed to the highlight frame; pianeta is the planet drawn behind
        /// the grid and is reset from currLev after loading and after every input.
        /// </summary>
        Texture2D stella, pianeta;
        Texture2D pixel;
        /// <summary>
        /// Highlight frame around the selected row; it stays null until the first Draw creates it.
        /// </summary>
        Quadrilatero quad;

        Texture2D sfondo;
        /// <summary>
        /// Captures the game's shared RelativeSpriteBatch when the screen is constructed.
        /// </summary>
        RelativeSpriteBatch sb = AstroMatchLite.RelativeSpriteBatch;

        /// <summary>
        /// Indexed by level number minus one, in the same planet order as the row labels built in
        /// LoadContent.
        /// </summary>
        Texture2D[] pianeti = new Texture2D[10];
        FontType fontTitolo, fontPagina, fontLivelli;

        String GamerTag;

        Vector2 posizionePianeta;
        /// <summary>
        /// These initializers read FontManager.fonts, so the fonts must already be loaded when the
        /// screen is constructed; LoadContent recomputes all of these values for the active layout.
        /// </summary>
        Vector2 posizioneTitolo = new Vector2((1280 - FontManager.fonts[2].MeasureString(Strings.LevelsSelection).X) / 2, 60);
        Vector2 posizioneDiff1 = new Vector2(340, FontManager.fonts[2].LineSpacing + 50);
        Vector2 posizioneDiff2 = new Vector2(590, FontManager.fonts[2].LineSpacing + 50);
        Vector2 posizioneDiff3 = new Vector2(840, FontManager.fonts[2].LineSpacing + 50);

        SpriteFont font = FontManager.fonts[3];
        /// <summary>
        /// Zero-based column (difficulty minus one) and row (level minus one) of the current
        /// selection; navigation only moves it onto rows whose Libero is true.
        /// </summary>
        int currDiff, currLev;

        /// <summary>
        /// Indexed [difficulty, level], both zero-based: 3 columns of 10 rows.
        /// </summary>
        Riga[,] riga = new Riga[3, 10];
        int interlinea = FontManager.fonts[3].LineSpacing;
        /// <summary>
        /// Holds 24 animation frames each for the locked and unlocked icons, filled in LoadContent.
        /// </summary>
        Texture2D[] lockedTextures = new Texture2D[24];
        Texture2D[] unlockedTextures = new Texture2D[24];

        /// <summary>
        /// Per-row state: the label's position and text, whether the level is unlocked, whether the
        /// row holds the selection, and its lock icon.
        /// </summary>
        struct Riga
        {
            public Vector2 Posizione;
            public String Descrizione;
            public bool Libero;
            public bool Selezionato;
            public AnimatedObject Icona;
        }

        /// <summary>
        /// Starts true so the first Draw builds the frame around the initial selection; every move
        /// in ProcessInput sets it again.
        /// </summary>
        bool initQuad = true;

        #endregion

        public ScreenSelezioneLivello()
            : base()
        {
        }

        public override void LoadContent()
        {
            //caricamento sfondo
            base.LoadContent();
            sfondo = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "HelpScreenBA");
            pixel = AstroMatchLite.Content.Load<Texture2D>("Textures/pixel");
            stella = AstroMatchLite.Content.Load<Texture2D>("Textures/star5");
            // Same order as the labels in the switch below: index 0 is level 1.
            pianeti[0] = AstroMatchLite.Content.Load<Texture2D>("Textures/Sole50");
            pianeti[1] = AstroMatchLite.Content.Load<Texture2D>("Textures/Luna50");
            pianeti[2] = AstroMatchLite.Content.Load<Texture2D>("Textures/Mercurio50");
            pianeti[3] = AstroMatchLite.Content.Load<Texture2D>("Textures/Venere50");
            pianeti[4] = AstroMatchLite.Content.Load<Texture2D>("Textures/Marte50");
            pianeti[5] = AstroMatchLite.Content.Load<Texture2D>("Textures/Giove50");
            pianeti[6] = AstroMatchLite.Content.Load<Texture2D>("Textures/Saturno50");
            pianeti[7] = AstroMatchLite.Content.Load<Texture2D>("Textures/Urano50");
            pianeti[8] = AstroMatchLite.Content.Load<Texture2D>("Textures/Nettuno50");
            pianeti[9] = AstroMatchLite.Content.Load<Texture2D>("Textures/Plutone50");


            // Subscribes to the static sign-out event; UnloadContent removes the handler again.
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);

            //caricamento icone
            for (int i = 1; i <= 24; i++)
            {
                // The two-digit format turns i = 7 into "lock.07" and "unlock.07", stored at index
                // 6.
                lockedTextures[i - 1] = AstroMatchLite.Content.Load<Texture2D>("Textures/Locks/lock." + i.ToString("00"));
                unlockedTextures[i - 1] = AstroMatchLite.Content.Load<Texture2D>("Textures/Locks/unlock." + i.ToString("00"));
            }


                        // Defaults used when no saved entry matches: difficulty 1 and level index
                        // 0, so only the first row of column 1 is unlocked.
                        int diff = 1;
                        int lev = 0;



                        
                        // A controlling player's progress is looked up under
                        // AstroMatchLite.ActiveGamer's gamertag; with no controlling player, under
                        // Strings.Anonimo.
                        if (ControllingPlayer != null)  GamerTag  = AstroMatchLite.ActiveGamer.Gamertag;
                        else GamerTag = Strings.Anonimo;


                        // Uses the first settings entry whose Gamertag matches and stops there.
                        foreach (LivelloGamer livGamer in AstroMatchLite.TheSettings.Utenti)
                        {
                            if (livGamer.Gamertag == GamerTag)
                            {
                                // Each game mode keeps its own saved level and difficulty.
                                if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                                {
                                    lev = livGamer.LivelloMary;
                                    diff = livGamer.DifficoltaMary;
                                }
                                else
                                {
                                    lev = livGamer.LivelloTradizionale;
                                    diff = livGamer.DifficoltaTradizionale;
                                }                                
                                // A saved level of 10 means every level of that difficulty is
                                // done. Below difficulty 3 this moves on to the next difficulty,
                                // so lev 10 at diff 1 becomes lev 0 at diff 2. At difficulty 3 the
                                // cursor stays on the last row, index 9.
                                if (lev == 10 )
                                {
                                    if (diff < 3)
                                    {
                                        diff++;
                                        lev = 0;
                                        break;
                                    }
                                    else { lev = 9; break; }
                                }
                                break;
                            }
                        }
                                String descrLivello = "";
            //caricamento coordinate delle righe

            if (!AstroMatchLite.Is4_3)
            {
                // Widescreen layout: the title is centred in a 1280-pixel width, and the
                // difficulty headers are 250 pixels apart.
                fontTitolo = FontType.HoboStd36;
                fontPagina = FontType.HoboStd24;
                fontLivelli = FontType.AlternateGothicNo3;

                posizioneTitolo = new Vector2((1280 - FontManager.fonts[2].MeasureString(Strings.LevelsSelection).X) / 2, 60);
                posizioneDiff1 = new Vector2(340, FontManager.fonts[2].LineSpacing + 50);
                posizioneDiff2 = new Vector2(590, FontManager.fonts[2].LineSpacing + 50);
                posizioneDiff3 = new Vector2(840, FontManager.fonts[2].LineSpacing + 50);
                // Centring uses pianeti[0]'s size for every planet shown.
                posizionePianeta = new Vector2((1280 - pianeti[0].Width) / 2, (720 - pianeti[0].Height) / 2);
                font = FontManager.fonts[3];
                interlinea = FontManager.fonts[3].LineSpacing; 
            }
            else
            {
                // 4:3 layout: smaller fonts, centring on an 800-pixel width, and headers 150
                // pixels apart.
                fontTitolo = FontType.HoboStd24;
                fontPagina = FontType.HoboStd20;
                fontLivelli = FontType.AlternateGothicNo3_18;

                posizioneTitolo = new Vector2((800 - FontManager.fonts[1].MeasureString(Strings.LevelsSelection).X) / 2, 60);
                posizioneDiff1 = new Vector2(185, FontManager.fonts[1].LineSpacing + 50);
                posizioneDiff2 = new Vector2(335, FontManager.fonts[1].LineSpacing + 50);
                posizioneDiff3 = new Vector2(485, FontManager.fonts[1].LineSpacing + 50);
                // Draw shows the planet at 70% size in this layout, so it is centred on the scaled
                // size; a 500-pixel width gives (800 - 350) / 2 = 225.
                posizionePianeta = new Vector2((800 - ((int)(pianeti[0].Width * 0.7))) / 2, (600 - ((int)(pianeti[0].Height * 0.7))) / 2);
                font = FontManager.fonts[(int)fontLivelli];
                interlinea = FontManager.fonts[(int)fontLivelli].LineSpacing; 
            }

            // d and l run from 1 here, while rows are stored at [d - 1, l - 1].
            for (int d = 1; d <= 3; d++)
            {
                for (int l = 1; l <= 10; l++)
                {
                    switch (l)
                    {
                        case 1:
                            descrLivello = Strings.Sole;
                            break;
                        case 2:
                            descrLivello = Strings.Luna;
                            break;
                        case 3:
                            descrLivello = Strings.Mercurio;
                            break;
                        case 4:
                            descrLivello = Strings.Venere;
                            break;
                        case 5:
                            descrLivello = Strings.Marte;
                            break;
                        case 6:
                            descrLivello = Strings.Giove;
                            break;
                        case 7:
                            descrLivello = Strings.Saturno;
                            break;
                        case 8:
                            descrLivello = Strings.Urano;
                            break;
                        case 9:
                            descrLivello = Strings.Nettuno;
                            break;
                        case 10:
                            descrLivello = Strings.Plutone;
                            break;
                        default:
                            break;
                    }

                    // Each label is the planet name followed by the level number in parentheses;
                    // level 5 gives Strings.Marte followed by " (5)".
                    riga[d - 1, l - 1].Descrizione = descrLivello + l.ToString(" (#0)").PadLeft(3);
                    if (!AstroMatchLite.Is4_3)
                    {
                        // Widescreen text columns start at x = 370, 620 and 870, which is 30
                        // pixels right of the headers; rows step by the line height plus 10,
                        // starting at y = line height + 115 for level 1.
                        riga[d - 1, l - 1].Posizione = new Vector2(d * 250 + 120, l * (interlinea + 10) + 105);
                    }
                    else
                    {
                        // 4:3 text columns start at x = 210, 360 and 510, which is 25 pixels right
                        // of the headers at 185, 335 and 485; rows step by the line height plus
                        // 12.
                        riga[d - 1, l - 1].Posizione = new Vector2(d * 150 + 60, l * (interlinea + 12) + 83);
                    }
                     int w = (int)font.MeasureString(riga[d - 1, l - 1].Descrizione).X;
                    riga[d - 1, l - 1].Selezionato = false;

                    //riempimento flags sui livelli di difficoltà e livelli Free
                    if (diff > d)
                    {
                        //riempimento flags
                        if (!AstroMatchLite.Is4_3)
                        {
                            // Every level of a difficulty below the saved one is unlocked. The
                            // icon sits 40 pixels left of the label text, or 30 pixels in the 4:3
                            // layout.
                            riga[d - 1, l - 1].Icona = new AnimatedObject(unlockedTextures, new Vector2(d * 250 + 80, l * (interlinea + 10) + 105), 150, Color.LightGreen);
                        }
                        else
                        {
                            riga[d - 1, l - 1].Icona = new AnimatedObject(unlockedTextures, new Vector2(d * 150 + 30, l * (interlinea + 12) + 83), 150, Color.LightGreen);
                        }
                        riga[d - 1, l - 1].Libero = true;
                    }
                    else if (lev >= (l - 1) && diff == d)
                    {
                        //riempimento flags
                        if (!AstroMatchLite.Is4_3)
                        {
                            // In the saved difficulty, levels up to and including the saved index
                            // are unlocked; diff 2 with lev 3 frees the first four rows of column
                            // 2.
                            riga[d - 1, l - 1].Icona = new AnimatedObject(unlockedTextures, new Vector2(d * 250 + 80, l * (interlinea + 10) + 105), 150, Color.LightGreen);
                        }
                        else
                        {
                            riga[d - 1, l - 1].Icona = new AnimatedObject(unlockedTextures, new Vector2(d * 150 + 30, l * (interlinea + 12) + 83), 150, Color.LightGreen);
                        }
                        riga[d - 1, l - 1].Libero = true;
                    }
                    else
                    {
                        //riempimento flags
                        if (!AstroMatchLite.Is4_3)
                        {
                            // Every other row is locked, including every row of a difficulty above
                            // the saved one, and gets the locked frames with a coral tint.
                            riga[d - 1, l - 1].Icona = new AnimatedObject(lockedTextures, new Vector2(d * 250 + 80, l * (interlinea + 10) + 105), 150, Color.Coral);
                        }
                        else
                        {
                            riga[d - 1, l - 1].Icona = new AnimatedObject(lockedTextures, new Vector2(d * 150 + 30, l * (interlinea + 12) + 83), 150, Color.Coral);
                        }
                        riga[d - 1, l - 1].Libero = false;
                    }

                }


                // Keeps the index below from going negative when the saved difficulty is less than
                // 1.
                if (diff < 1) { diff = 1; }

                // Marks the saved row as selected, at index lev when lev is below 10 and at lev -
                // 1 otherwise. Because this sits inside the difficulty loop, it runs once per
                // column with the same values.
                if (lev < 10)
                {
                    riga[diff - 1, lev].Selezionato = true;
                }
                else
                {
                    riga[diff - 1, lev - 1].Selezionato = true;
                }



                // Stores the selection zero-based; ProcessInput adds 1 back when it starts the
                // level.
                currDiff = diff - 1;
                currLev = lev;
                pianeta = pianeti[currLev];
            }
        }

        /// <summary>
        /// Only a sign-out by the player who last gave input here (activePlayer) sends the game
        /// back to the intro screen and closes this one.
        /// </summary>
        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            // Handle signed out event
            if (e.Gamer.PlayerIndex == activePlayer)
            {
                AstroMatchLite.TheScreenManager.AddScreen(new ScreenIntro(), null);
                this.ExitScreen();
            }           
            
        }
        
        /// <summary>
        /// Unsubscribing stops the static event from holding this screen and calling its handler
        /// after the screen has been removed.
        /// </summary>
        public override void UnloadContent()
        {
            sfondo = null;
            font = null;
            riga = null;
            lockedTextures = null;
            unlockedTextures = null;
            SignedInGamer.SignedOut -= SignedInGamer_SignedOut;
            base.UnloadContent();
        }

        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);

            // Confirm starts the selected level with 1-based numbers; currLev 4 and currDiff 1
            // load level 5 on difficulty 2.
            if (InputManager.IsButtonPressedA(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.A, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.Enter, out activePlayer))
            {
                LoadingScreen.Load(true,ControllingPlayer, new Screen[] { new ScreenGameLevel(currLev + 1, currDiff + 1) });
                
            }
            else if (InputManager.IsButtonPressedB(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.B, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.Escape, out activePlayer))
            {
                // Back returns to the main menu through the loading screen.
                LoadingScreen.Load(false,ControllingPlayer, new Screen[] { new ScreenMainMenu() });
                
            }
            else if (InputManager.IsButtonPressedDPadDown(ControllingPlayer, out activePlayer) || InputManager.IsButtonPressedLeftStickDown(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.Down, out activePlayer))
            {
                // Down moves to the next row only when that row is unlocked; otherwise it wraps to
                // row 0. Unlocked rows in a column run from row 0 without gaps, so the wrap always
                // lands on an unlocked row.
                if ((currLev < 9) && (riga[currDiff, currLev + 1].Libero))
                {
                    riga[currDiff, currLev].Selezionato = false;
                    currLev++;
                    riga[currDiff, currLev].Selezionato = true;
                    initQuad = true;
                }
                else
                {
                    riga[currDiff, currLev].Selezionato = false;
                    currLev = 0;
                    riga[currDiff, currLev].Selezionato = true;
                    initQuad = true;
                }

            }
            else if (InputManager.IsButtonPressedDPadUp(ControllingPlayer, out activePlayer) || InputManager.IsButtonPressedLeftStickUp(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.Up, out activePlayer))
            {
                // Up from row 0 wraps to the last unlocked row of the column, found by scanning
                // the indexes from 9 down. Any other step up needs no check, because the unlocked
                // rows have no gaps.
                if (currLev > 0)
                {
                    riga[currDiff, currLev].Selezionato = false;
                    currLev--;
                    riga[currDiff, currLev].Selezionato = true;
                    initQuad = true;
                }
                else
                {
                    for (int i = 9; i >= 0; i--)
                    {
                        if (riga[currDiff, i].Libero)
                        {
                            riga[currDiff, currLev].Selezionato = false;
                            currLev = i;
                            riga[currDiff, currLev].Selezionato = true;
                            initQuad = true;
                            break;
                        }
                    }

                }
            }
            else if (InputManager.IsButtonPressedDPadRight(ControllingPlayer, out activePlayer) || InputManager.IsButtonPressedLeftStickRight(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.Right, out activePlayer))
            {
                // Right moves to the next difficulty at the same level when that row is unlocked,
                // and otherwise wraps to difficulty 1. At currDiff 1 and currLev 5, with riga[2,5]
                // locked, it goes to currDiff 0.
                if ((currDiff < 2) && (riga[currDiff + 1, currLev].Libero))
                {
                    riga[currDiff, currLev].Selezionato = false;
                    currDiff++;
                    riga[currDiff, currLev].Selezionato = true;
                    initQuad = true;
                }
                else
                {
                    riga[currDiff, currLev].Selezionato = false;
                    currDiff = 0;
                    riga[currDiff, currLev].Selezionato = true;
                    initQuad = true;
                }

            }
            else if (InputManager.IsButtonPressedDPadLeft(ControllingPlayer, out activePlayer) || InputManager.IsButtonPressedLeftStickLeft(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.Left, out activePlayer))
            {
                // A step left needs no Libero check, since an unlocked row in one column means
                // every column to its left is fully unlocked. From difficulty 1 the cursor wraps
                // to the highest difficulty unlocked at this level.
                if (currDiff > 0)
                {
                    riga[currDiff, currLev].Selezionato = false;
                    currDiff--;
                    riga[currDiff, currLev].Selezionato = true;
                    initQuad = true;
                }
                else
                {
                    for (int i = 2; i >= 0; i--)
                    {
                        if (riga[i, currLev].Libero)
                        {
                            riga[currDiff, currLev].Selezionato = false;
                            currDiff = i;
                            riga[currDiff, currLev].Selezionato = true;
                            initQuad = true;
                            break;
                        }
                    }

                }
            }           
            // Runs after every input, whether or not the selection changed, so the background
            // planet always matches currLev.
            pianeta = pianeti[currLev];             
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Update the menu.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Icons and the frame animate only while this screen is active and the Guide is not
            // shown.
            if (IsActive && !Guide.IsVisible)
            {
                for (int d = 0; d < 3; d++)
                {
                    for (int l = 0; l < 10; l++)
                    {
                        riga[d, l].Icona.Update(gameTime);
                    }
                }
                // Update can run before the first Draw, while quad is still null.
                if (quad != null)
                    quad.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            AstroMatchLite.GraphicsDevice.Clear(Color.Black);
            sb.Begin();

            // Draw the background rectangle.
            sb.Draw(sfondo, Vector2.Zero, Color.White);
            // The planet's tint shows the column: white for difficulty 1, yellow for 2 and
            // orange-red for 3.
            if (!AstroMatchLite.Is4_3)
            {
                //disegno sfondo pianeta
                if (currDiff == 0)
                {
                    sb.Draw(pianeta, posizionePianeta, Color.White);
                }

                else if (currDiff == 1)
                {
                    sb.Draw(pianeta, posizionePianeta, Color.Yellow);
                }
                else if (currDiff == 2)
                {
                    sb.Draw(pianeta, posizionePianeta, Color.OrangeRed);
                }
            }
            else
            {
                //disegno sfondo pianeta
                if (currDiff == 0)
                {
                    // The 4:3 layout draws the planet through a destination rectangle at 70% of
                    // its size, matching the centring computed in LoadContent.
                    sb.Draw(pianeta, new Rectangle((int)posizionePianeta.X, (int)posizionePianeta.Y, (int)(pianeta.Width *0.7), (int)(pianeta.Height*0.7)), Color.White);
                }

                else if (currDiff == 1)
                {
                    sb.Draw(pianeta, new Rectangle((int)posizionePianeta.X, (int)posizionePianeta.Y, (int)(pianeta.Width * 0.7), (int)(pianeta.Height * 0.7)), Color.Yellow);
                }
                else if (currDiff == 2)
                {
                    sb.Draw(pianeta, new Rectangle((int)posizionePianeta.X, (int)posizionePianeta.Y, (int)(pianeta.Width * 0.7), (int)(pianeta.Height * 0.7)), Color.OrangeRed);
                }

            }

            //disegno intestazione
            FontManager.DisplayString(Strings.LevelsSelection, posizioneTitolo, Color.CornflowerBlue, fontTitolo);

            //disegno intestazioni diff
            FontManager.DisplayString(Strings.Difficulty + " 1", posizioneDiff1, Color.BlueViolet, fontPagina) ;
            FontManager.DisplayString(Strings.Difficulty + " 2", posizioneDiff2, Color.BlueViolet,fontPagina);
            FontManager.DisplayString(Strings.Difficulty + " 3", posizioneDiff3, Color.BlueViolet,fontPagina);

            // The selected row is drawn red and every other row black; each row's lock icon is
            // drawn after its label.
            for (int d = 0; d < 3; d++)
            {
                for (int l = 0; l < 10; l++)
                {
                    if (!riga[d, l].Selezionato)
                    {
                        FontManager.DisplayString(riga[d,l].Descrizione, riga[d, l].Posizione, Color.Black,fontLivelli);
                    }
                    else
                    {
                        FontManager.DisplayString(riga[d, l].Descrizione, riga[d, l].Posizione, Color.Red,fontLivelli);

                       
                            // The frame is measured and placed only while initQuad is set, which
                            // is once after each selection change, not on every frame.
                            if (initQuad)
                            {
                                
                                // The first pass creates the frame; later changes move and resize
                                // the same Quadrilatero through its setters.
                                if (quad == null)
                                {
                                    if (!AstroMatchLite.Is4_3)
                                    {
                                        // The widescreen frame starts 3 pixels above the label and
                                        // 43 pixels left of it, just past the icon's left edge. It
                                        // is 55 pixels wider than the text and 12 taller than a
                                        // line, with sides 3 pixels thick.
                                        quad = new Quadrilatero(pixel, (int)riga[d, l].Posizione.Y - 3, (int)riga[d, l].Posizione.X - 43, (int)FontManager.fonts[(int)fontLivelli].MeasureString(riga[d, l].Descrizione).X + 55, FontManager.fonts[(int)fontLivelli].LineSpacing + 12, 3, Color.Red, stella, Color.Green, 15.0f);
                                    }
                                    else
                                    {
                                        // The 4:3 frame starts 2 pixels above the label at the
                                        // icon's x, 30 pixels left of the text. It is 38 pixels
                                        // wider than the text and 10 taller than a line, with
                                        // sides 2 pixels thick.
                                        quad = new Quadrilatero(pixel, (int)riga[d, l].Posizione.Y - 2, (int)riga[d, l].Posizione.X - 30, (int)FontManager.fonts[(int)fontLivelli].MeasureString(riga[d, l].Descrizione).X + 38, FontManager.fonts[(int)fontLivelli].LineSpacing + 10, 2, Color.Red, stella, Color.Green, 15.0f);
                                    }
                                }
                                else
                                {
                                    if (!AstroMatchLite.Is4_3)
                                    {
                                        // Applies the same geometry as the constructor call above.
                                        quad.SetTop((int)riga[d, l].Posizione.Y - 3);
                                        quad.SetLeft((int)riga[d, l].Posizione.X - 43);
                                        quad.SetWidth((int)FontManager.fonts[(int)fontLivelli].MeasureString(riga[d, l].Descrizione).X + 55);
                                        quad.SetHeight(FontManager.fonts[(int)fontLivelli].LineSpacing + 12);
                                        quad.SetThickness(3);
                                    }
                                    else
                                    {
                                        quad.SetTop((int)riga[d, l].Posizione.Y - 2);
                                        quad.SetLeft((int)riga[d, l].Posizione.X - 30);
                                        quad.SetWidth((int)FontManager.fonts[(int)fontLivelli].MeasureString(riga[d, l].Descrizione).X + 38);
                                        quad.SetHeight(FontManager.fonts[(int)fontLivelli].LineSpacing + 10);
                                        quad.SetThickness(2);
                                    }
                                }
                                // Cleared so later frames skip measuring until the next move.
                                initQuad = false;
                            }

                            quad.Draw(gameTime);
                        
                    }
                    riga[d, l].Icona.Draw();
                }
            }

            // The batch ends before base.Draw, so anything the base screen draws falls outside
            // this Begin and End pair.
            sb.End();            

            // Finally Base.Draw
            base.Draw(gameTime);
        }
    }
}
