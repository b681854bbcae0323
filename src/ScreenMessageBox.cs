/*
 * Shows a popup message box with a centred title, a body TextBox and up to three labelled A, B and
 * X button prompts, and raises an event for the button pressed. Each constructor passes its
 * arguments to _screenMessageBox, which marks the screen as a popup and stores the texts, colours,
 * body font and enabled buttons. LoadContent must run before Draw, because it loads the textures
 * and lays out the title, the body rectangle and the button row from the safe area. ProcessInput
 * raises the matching event and exits on an enabled button press, and Draw dims what lies below
 * before painting the box.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace AstroMatchLite
{
    public class ScreenMessageBox : Screen
    {
        #region PressedEvents

        /// <summary>
        /// These private delegates back the three events: the explicit add and remove accessors
        /// combine subscribers into these fields, and ProcessInput invokes them.
        /// </summary>
        EventHandler<PlayerIndexEventArgs> pressedAHandler;
        EventHandler<PlayerIndexEventArgs> pressedBHandler;
        EventHandler<PlayerIndexEventArgs> pressedXHandler;

        public event EventHandler<PlayerIndexEventArgs> PressedA
        {
            add { pressedAHandler += value; }
            remove { pressedAHandler -= value; }
        }
        public event EventHandler<PlayerIndexEventArgs> PressedB
        {
            add { pressedBHandler += value; }
            remove { pressedBHandler -= value; }
        }
        public event EventHandler<PlayerIndexEventArgs> PressedX
        {
            add { pressedXHandler += value; }
            remove { pressedXHandler -= value; }
        }

        #endregion

        #region Fields

        String titolo;
        Color coloreTitolo;
        TextBox testo;

        Color coloreTesto;
        String testoBase;

        /// <summary>
        /// By default A and B are enabled and X is not, but every constructor overwrites all three
        /// flags.
        /// </summary>
        bool usaA = true, usaB = true, usaX = false;

        String testoA, testoB, testoX;

        FontType tipoFont;
        SpriteFont font;
        FontType tipoBottoni = FontType.AlternateGothicNo3_32;

        Texture2D btnA, btnB, btnX;

        /// <summary>
        /// These hard-coded positions are replaced in LoadContent by positions derived from the
        /// safe area and the button textures.
        /// </summary>
        Vector2 posizioneBtnA = new Vector2(49.0f, 596);
        Vector2 posizioneBtnB = new Vector2(463.0f, 596);
        Vector2 posizioneBtnX = new Vector2(877.0f, 596);

        /// <summary>
        /// The label Y values add half the line spacing of the AlternateGothicNo3_32 font, but
        /// LoadContent resets each one to the Y of the button row.
        /// </summary>
        Vector2 posizioneTestoA = new Vector2(134.0f, 596 + FontManager.fonts[(int)FontType.AlternateGothicNo3_32].LineSpacing / 2);
        Vector2 posizioneTestoB = new Vector2(548.0f, 596 + FontManager.fonts[(int)FontType.AlternateGothicNo3_32].LineSpacing / 2);
        Vector2 posizioneTestoX = new Vector2(578.0f, 596 + FontManager.fonts[(int)FontType.AlternateGothicNo3_32].LineSpacing / 2);

        Vector2 posizioneTitolo;
        Rectangle rettangoloTesto;

        Texture2D sfondo;

        #endregion

        #region Constructors

        /// <summary>
        /// A single A prompt with a Wheat title, a white body and the AlternateGothicNo3 font; the
        /// unused labels become empty strings, which measure zero wide in the LoadContent layout.
        /// </summary>
        public ScreenMessageBox(String Titolo, String Testo, String TestoA)
        {
            _screenMessageBox(Titolo, Color.Wheat, Testo, Color.White, FontType.AlternateGothicNo3, true, false, false, TestoA, string.Empty, string.Empty);
        }

        /// <summary>
        /// A and B prompts with the same defaults; X stays disabled and its label is empty.
        /// </summary>
        public ScreenMessageBox(String Titolo, String Testo, String TestoA, String TestoB)
        {
            _screenMessageBox(Titolo, Color.Wheat, Testo, Color.White, FontType.AlternateGothicNo3, true, true, false, TestoA, TestoB, string.Empty);
        }

        /// <summary>
        /// The caller chooses which buttons show, while the colours and font keep their defaults.
        /// </summary>
        public ScreenMessageBox(String Titolo, String Testo, bool UsaA, bool UsaB, bool UsaX, String TestoA, String TestoB, String TestoX)
        {
            _screenMessageBox(Titolo, Color.Wheat, Testo, Color.White, FontType.AlternateGothicNo3, UsaA, UsaB, UsaX, TestoA, TestoB, TestoX);
        }

        public ScreenMessageBox(String Titolo, Color ColoreTitolo, String Testo, Color ColoreTesto, FontType TipoFont, bool UsaA, bool UsaB, bool UsaX, String TestoA, String TestoB, String TestoX)
        {
            _screenMessageBox(Titolo, ColoreTitolo, Testo, ColoreTesto, TipoFont, UsaA, UsaB, UsaX, TestoA, TestoB, TestoX);
        }
        #endregion

        #region Other Methods

        private void _screenMessageBox(String Titolo, Color ColoreTitolo, String Testo, Color ColoreTesto, FontType TipoFont, 
            bool UsaA, bool UsaB, bool UsaX, String TestoA, String TestoB, String TestoX)
        {

            // Every constructor path goes through here, so no message box is built without IsPopup
            // set.
            IsPopup = true;

            this.usaA = UsaA;
            this.usaB = UsaB;
            this.usaX = UsaX;

            this.testoA = TestoA;
            this.testoB = TestoB;
            this.testoX = TestoX;

            titolo = Titolo;
            testoBase = Testo;

            coloreTitolo = ColoreTitolo;

            coloreTesto = ColoreTesto;
            this.tipoFont = TipoFont;
            // The body font is looked up once here in FontManager.fonts by the enum's integer
            // value; the title and the button labels use fixed fonts instead.
            font = FontManager.fonts[(int)this.tipoFont];
        }
        #endregion

        #region Base Methods

        public override void LoadContent()
        {
            base.LoadContent();
            sfondo = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + @"msgSfondo");

            btnA = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + @"btnA");
            btnB = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + @"btnB");
            btnX = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + @"btnX");

            if (!AstroMatchLite.Is4_3)
                tipoBottoni = FontType.AlternateGothicNo3_32;
            else
                tipoBottoni = FontType.AlternateGothicNo3;

            // The button row sits on the bottom edge of the safe area. Each label starts 5 pixels
            // right of its icon, and the next icon starts 10 pixels past the previous label's
            // measured width. With SafeLeft 64, a 40-pixel btnA and a label 100 wide, label A
            // starts at 109 and btnB at 219.
            posizioneBtnA = new Vector2(AstroMatchLite.SafeLeft, AstroMatchLite.SafeBottom - btnA.Height);
            posizioneTestoA = new Vector2(posizioneBtnA.X + btnA.Width + 5, posizioneBtnA.Y);

            posizioneBtnB = new Vector2(posizioneTestoA.X + FontManager.fonts[(int)FontType.AlternateGothicNo3_32].MeasureString(testoA).X + 10, posizioneBtnA.Y);
            posizioneTestoB = new Vector2(posizioneBtnB.X + btnA.Width + 5, posizioneBtnA.Y);

            // Positions for B and X are computed whether or not those buttons are enabled, and X
            // always follows B's label.
            posizioneBtnX = new Vector2(posizioneTestoB.X + FontManager.fonts[(int)FontType.AlternateGothicNo3_32].MeasureString(testoB).X + 10, posizioneBtnA.Y);
            posizioneTestoX = new Vector2(posizioneBtnX.X + btnX.Width + 5, posizioneBtnA.Y);

            // The title is centred across the whole viewport width rather than the safe area: a
            // 1280-wide viewport and a 300-pixel title give an X of 490.
            posizioneTitolo = new Vector2((AstroMatchLite.GraphicsDevice.Viewport.Width - FontManager.fonts[(int)FontType.HoboStd36].MeasureString(titolo).X) / 2,
                                          AstroMatchLite.SafeTop + 5);

            // The body fills the space from below the title down to the button row: its height
            // subtracts the same HoboStd36 line that the top adds.
            rettangoloTesto = new Rectangle(
                AstroMatchLite.SafeLeft + 5, ((int)posizioneTitolo.Y) + FontManager.fonts[(int)FontType.HoboStd36].LineSpacing,
                AstroMatchLite.SafeWidth - 10, ((int)posizioneBtnA.Y) - ((int)posizioneTitolo.Y + FontManager.fonts[(int)FontType.HoboStd36].LineSpacing));

            // The TextBox is built here rather than in the constructor because its rectangle
            // depends on the height of the loaded button texture.
            testo = new TextBox(rettangoloTesto, FontManager.fonts[(int)tipoFont], testoBase, coloreTesto, ControllingPlayer);
            
        }
        public override void UnloadContent()
        {
            sfondo = null;

            btnA = null;
            btnB = null;
            btnX = null;

            testo = null;
            base.UnloadContent();
        }
        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);

            // The checks run in the order A, B, X. Each one passes activePlayer, the player whose
            // press matched, to its subscribers before calling ExitScreen.
            if (usaA)
            {
                if (InputManager.IsButtonPressedA(ControllingPlayer, out activePlayer))
                {
                    // The null check skips the call when nothing has subscribed.
                    if (pressedAHandler != null)
                        pressedAHandler(this, new PlayerIndexEventArgs(activePlayer));
                    ExitScreen();
                }
            }

            if (usaB)
            {
                if (InputManager.IsButtonPressedB(ControllingPlayer, out activePlayer))
                {
                    if (pressedBHandler != null)
                        pressedBHandler(this, new PlayerIndexEventArgs(activePlayer));
                    ExitScreen();
                }
            }

            if (usaX)
            {
                if (InputManager.IsButtonPressedX(ControllingPlayer, out activePlayer))
                {
                    if (pressedXHandler != null)
                        pressedXHandler(this, new PlayerIndexEventArgs(activePlayer));
                    ExitScreen();
                }
            }
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            try
            {
                // The body text advances every frame whatever the focus and covered flags are,
                // since those flags go only to the base Update.
                testo.Update(gameTime);
            }
            catch 
            {
            }
        }
        public override void Draw(GameTime gameTime)
        {
            // Two thirds of the transition alpha dims the screens below before the box is drawn,
            // so the dimming follows the transition in and out.
            AstroMatchLite.TheScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            AstroMatchLite.RelativeSpriteBatch.Begin();

            AstroMatchLite.RelativeSpriteBatch.Draw(sfondo, Vector2.Zero, Color.White);
            FontManager.DisplayString(titolo, posizioneTitolo, coloreTitolo, FontType.HoboStd36);

            testo.Draw(AstroMatchLite.RelativeSpriteBatch);

            // Only enabled prompts are drawn, which matches the buttons ProcessInput listens for.
            if (usaA)
            {
                AstroMatchLite.RelativeSpriteBatch.Draw(btnA, posizioneBtnA, Color.White);
                FontManager.DisplayString(testoA, posizioneTestoA, Color.Black, FontType.AlternateGothicNo3_32);
            }

            if (usaB)
            {
                AstroMatchLite.RelativeSpriteBatch.Draw(btnB, posizioneBtnB, Color.White);
                FontManager.DisplayString(testoB, posizioneTestoB, Color.Black, FontType.AlternateGothicNo3_32);
            }

            if (usaX)
            {
                AstroMatchLite.RelativeSpriteBatch.Draw(btnX, posizioneBtnX, Color.White);
                FontManager.DisplayString(testoX, posizioneTestoX, Color.Black, FontType.AlternateGothicNo3_32);
            }

            AstroMatchLite.RelativeSpriteBatch.End();
            base.Draw(gameTime);
        }
        #endregion
    }
}
