/*
 * Runs one level of a tile-matching board game: it loads the level layout and art, fills a grid of
 * Pezzo objects, turns input into cursor moves, swaps and bonus uses, and draws the board, timer,
 * score and a rotating 3D model. The game thread runs ProcessInput, Update and Draw. A
 * SelezionaERompi loop marks, breaks and refills runs of three or more equal colors, and a
 * ControlloGameOver loop watches the time, the finished board and the moves left. They share the
 * grids and volatile flags such as processaClick, rimescoloInCorso and StatoAnimazione.
 * LoadContent must run first, Update calls NewGame to fill the board, and UnloadContent stops both
 * loops before clearing fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace AstroMatchLite
{
    /// <summary>
    /// LoadContent reads NomeSchemaLivello, nomeModello and the texture name fields, and
    /// BreakPieces and ControlloGameOver read the Fondo texture array. This class gives none of
    /// these a value except nomeModello1 (empty) and the two cursor names, so they must hold values
    /// before LoadContent runs. livelloCorrente and difficoltaCorrente are never set here either.
    /// </summary>
    public abstract class ScreenGame : Screen
    {
        /// <summary>
        /// Time gathered since the thumbstick last moved the cursor; muoviCursoreConThumbStick acts
        /// only once it reaches sensitivita milliseconds and then sets it back to zero.
        /// </summary>
        private TimeSpan inputTimeTS = TimeSpan.Zero;

        /// <summary>
        /// The same kind of repeat timer for the D-pad and arrow keys, kept apart from the stick's,
        /// so each input has its own wait.
        /// </summary>
        private TimeSpan inputTimeDP = TimeSpan.Zero;

        /// <summary>
        /// Milliseconds between repeated cursor steps. LoadContent sets 110, 150 or 190 from the
        /// gamer's controller sensitivity (High, Medium, Low), so a higher setting gives a shorter
        /// wait.
        /// </summary>
        private int sensitivita = 110;

        /// <summary>
        /// Cells of horizontal runs found by the current scan; a cell that is also in selY marks a
        /// cross (fattaCroce).
        /// </summary>
        private List<Punto> selX = new List<Punto>();

        /// <summary>
        /// Cells of vertical runs from the same scan, compared against selX for a cross.
        /// </summary>
        private List<Punto> selY = new List<Punto>();

        /// <summary>
        /// Scratch list that Seleziona fills with the touching equal-colored neighbours along one
        /// axis and then clears; only its count and entries within one call matter.
        /// </summary>
        private volatile List<Pezzo> alX = new List<Pezzo>();

        /// <summary>
        /// Points for this screen. Draw shows them added to AstroMatchLite.Punteggio, and
        /// AggiornaPunteggi folds them into it; this file only ever sets it to zero.
        /// </summary>
        public static int PuntiSchermo;

        private bool _AsseXSel;

        private bool _AsseYSel;

        private int _BoardX1;

        private int _BoardY1;

        private bool _Fine;

        private InputManager.MousePosition _MouseNow;

        private InputManager.MousePosition _MousePos;

        /// <summary>
        /// Color snapshot of the board owned by ControlloGameOver, so its trial swaps never touch
        /// colori, which the game thread reads and swaps during clicks.
        /// </summary>
        private Color[,] _XPezzi;

        /// <summary>
        /// Seconds without a move after which a found move is marked on its piece with
        /// SetSuggerisci; 30 unless a derived class changes it.
        /// </summary>
        protected int tempoSuggerimento = 30;

        /// <summary>
        /// Points per broken cell; BreakPieces gives each cell this value, doubled when the break
        /// holds a cross.
        /// </summary>
        protected int puntiTessera = 9;

        /// <summary>
        /// How many distinct piece types NewGame leaves out of the level. It must stay below the
        /// number of types in Pezzo.PezziStr: at an equal count every type is excluded, and the
        /// picking loops in NewGame and CadutaNuoviPezzi never end.
        /// </summary>
        protected int numeroPezziEsclusi;

        protected Texture2D[] video = new Texture2D[24];

        /// <summary>
        /// Bonus slots in a fixed order: 0 Mischia, 1 Bomba, 2 Distruttore, 3 Riga, 4 Colonna.
        /// ProcessInput and AggiornaPunteggi use the same index in AstroMatchLite.Bonus and
        /// BonusPunti.
        /// </summary>
        protected BonusIcon[] bonus89 = new BonusIcon[5];

        /// <summary>
        /// Board size in cells. LoadContent allocates the grids with it, so it must be set before
        /// that and stay unchanged afterwards.
        /// </summary>
        protected volatile int Width = 10;

        protected volatile int Height = 10;

        /// <summary>
        /// Screen position of the board's top-left corner and the cell size in pixels. LoadContent
        /// overwrites them for the 4:3 or the wide layout, and every conversion between cells and
        /// screen positions in this class uses them.
        /// </summary>
        protected volatile int LeftEdge = 364;

        protected volatile int TopEdge = 94;

        protected volatile int wTassello = 54;

        private volatile int _BoardXTPS;

        private volatile int _BoardYTPS;

        private string _C;

        private string _Dove;

        private string _Line;

        private volatile int _MoveDistance;

        private volatile int _ContaNascoste;

        private volatile int _Conta;

        /// <summary>
        /// Percentage of level time left, 100 at the start. Update derives it from real and
        /// tempoMassimo, and it goes below zero once the time is over.
        /// </summary>
        private volatile int tempoRimasto = 100;

        /// <summary>
        /// Piece types NewGame chose to leave out. Every new piece, at the start and on refill, is
        /// drawn again until its type is not in this list.
        /// </summary>
        private volatile List<Pezzo.Pezzi> esclusi = new List<Pezzo.Pezzi>();

        private volatile Pezzo _PezzoCorrente;

        private volatile Pezzo.Pezzi _TempP;

        /// <summary>
        /// True while BreakPieces runs; spostaCursore refuses clicks meanwhile.
        /// </summary>
        private volatile bool rompoPezzi;

        private Vector3 cameraPosition = new Vector3(0f, 0f, 9f);

        private volatile int _BoardXUpd;

        private volatile int _BoardYUpd;

        private volatile int _BX;

        private volatile int _BY;

        private volatile bool _CadonoAncora;

        private Color _Colore;

        private Color _ColVerifica;

        private volatile bool _GamePadDisconnected;

        private volatile bool _MossoCursore;

        private volatile bool _MuovonoAncora;

        private volatile bool _NoGo;

        private volatile bool _Ret;

        /// <summary>
        /// Emissive color given to the first model on level 1 only.
        /// </summary>
        private Vector3 luceSolare = new Vector3(1f, 1f, 0.5f);

        private Color _ColT;

        private volatile int _BoardX;

        private volatile int _BoardY;

        private volatile bool _StillBreaking;

        private volatile bool aspettaRottura;

        private volatile bool aspettaPerRottura;

        /// <summary>
        /// Phase of the level. NeedToStart asks Update to build the board, Starting waits for the
        /// arrival animations, Started is normal play, and Mischia or MischiaBonus last while a
        /// shuffle animates.
        /// </summary>
        protected volatile GameState gameState;

        private Vector2 posizionePunti;

        private Vector2 posizioneLivello;

        private Vector2 posizioneNomeUtente;

        private FontType fontPunti;

        protected Texture2D BackgroundTexture;

        protected Texture2D BackgroundTextureAL1;

        protected Texture2D BackgroundTextureAL2;

        protected bool animaLayer1;

        protected string NomeSfondoStatico;

        protected string NomeSfondoAnimatoLayer1;

        protected string NomeSfondoAnimatoLayer2;

        /// <summary>
        /// Board-wide animation phase. While it is Cade, Muove, Breaking or Mischia, clicks and the
        /// game-over check wait. Update sets it back to None once no piece shows that animation.
        /// </summary>
        protected volatile Animation StatoAnimazione;

        /// <summary>
        /// Set by ControlloGameOver when time is up or no move is left. Update then shows the
        /// game-over screen if fineTempo is set, and shuffles otherwise.
        /// </summary>
        protected volatile bool gameOver;

        /// <summary>
        /// Board cell under the navigation cursor, moved by D-pad, stick or mouse.
        /// </summary>
        protected volatile int cursorX;

        protected volatile int cursorY;

        /// <summary>
        /// Cell of the pointer. In SinglePlayerTradizionale it is the held piece; in
        /// SinglePlayerMarina it is the piece that swaps with the cursor.
        /// </summary>
        protected volatile int pointerX;

        protected volatile int pointerY;

        /// <summary>
        /// Last mouse position in screen pixels, set whenever any input moves the cursor;
        /// spostaCursore checks it against the board before it accepts a click.
        /// </summary>
        protected volatile int mouseX;

        protected volatile int mouseY;

        protected AnimatedCursor pointerCursor;

        protected Cursor navigationCursor;

        protected string NomeCursore = "Navigator01";

        protected string NomePuntatore = "Pointer01";

        protected string NomeFondoNormale;

        protected string NomeFondoMedio1;

        protected string NomeFondoMedio2;

        protected string NomeFondoFinale;

        protected string NomeLayerPianeta;

        protected Texture2D layerPianeta;

        protected Texture2D fondoNormale;

        protected Texture2D fondoMedio1;

        protected Texture2D fondoMedio2;

        protected Texture2D fondoFinale;

        /// <summary>
        /// Grids indexed [x, y] with Width by Height cells: cell backgrounds, pieces, a color copy
        /// of the pieces used by move checks, and the layout read from the level file.
        /// </summary>
        protected volatile Fondo[,] fondi;

        protected volatile Pezzo[,] pezzi;

        protected volatile Color[,] colori;

        protected volatile CellType[,] tipoCella;

        /// <summary>
        /// Ordered background textures a cell steps through as its pieces break; a board on which
        /// every background is the last one counts as finished.
        /// </summary>
        protected Texture2D[] Fondo;

        protected double beginTime;

        /// <summary>
        /// Seconds of play counted by Update while the board is in normal play.
        /// </summary>
        private double real;

        /// <summary>
        /// Level time in seconds; LoadContent sets it to 360.
        /// </summary>
        protected volatile int tempoMassimo;

        protected Texture2D tempoArgento;

        protected Texture2D tempoOro;

        protected Texture2D tempoArgentoRosso;

        protected Texture2D tempoOroRosso;

        protected Texture2D tempoArgentoCap;

        protected Texture2D tempoOroCap;

        protected Texture2D tempoArgentoRossoCap;

        protected Texture2D tempoOroRossoCap;

        protected Vector2 tempoPosizioneBase;

        /// <summary>
        /// fineTempo is set when the timer ran out; fineMosse is set when the move search found
        /// nothing.
        /// </summary>
        protected volatile bool fineTempo;

        protected volatile bool fineMosse;

        /// <summary>
        /// Number of cells marked Selected by the last scan or bonus; a break happens only at three
        /// or more.
        /// </summary>
        protected volatile int totaleSelezionati;

        /// <summary>
        /// Rebuilds the board on the next Update even when gameState is not NeedToStart; NewGame
        /// clears it.
        /// </summary>
        protected volatile bool reEnter;

        protected volatile bool playerMoved;

        /// <summary>
        /// True while spostaCursore handles a click. Input, pointer flashing and the selection scan
        /// stay out meanwhile.
        /// </summary>
        private volatile bool processaClick;

        protected Thread controllaGameOver;

        protected Thread selezionaERompi;

        /// <summary>
        /// Asks the two worker loops to end; FermaThread then waits for one of them.
        /// </summary>
        private volatile bool fermaThread;

        /// <summary>
        /// Blocks the caller until that thread's loop next checks the flag, which can take a 250 ms
        /// sleep plus any inner wait in progress.
        /// </summary>
        private void FermaThread(Thread thread)
        {
            this.fermaThread = true;
            thread.Join();
        }

        /// <summary>
        /// Asks ControlloGameOver to clear gameOver, fineMosse, fineTempo and its own finePartita
        /// on its next pass.
        /// </summary>
        protected volatile bool resetGameover;

        /// <summary>
        /// In SinglePlayerTradizionale, whether a piece is held for a swap; the pointer cursor is
        /// drawn only then.
        /// </summary>
        protected volatile bool pointerSelected;

        protected Texture2D noMoreMoves;

        /// <summary>
        /// Time since the last move, bonus or break. Move checks mark a hint once it passes
        /// tempoSuggerimento seconds, then set it back to zero.
        /// </summary>
        protected TimeSpan tempoUltimaMossa;

        /// <summary>
        /// finito is set by ControlloGameOver when the board is finished; finitoProprio makes
        /// Update act on it only once.
        /// </summary>
        protected volatile bool finito;

        protected volatile bool finitoProprio;

        /// <summary>
        /// When set, NewGame sets the total score to zero.
        /// </summary>
        protected volatile bool azzeraPunteggio;

        protected string NomeSchemaLivello;

        private volatile int bx1;

        private volatile int by1;

        /// <summary>
        /// Set by the X button so the worker uses the selected bonus instead of scanning for runs;
        /// the worker clears it after each pass.
        /// </summary>
        private bool processoBonus;

        protected int livelloCorrente;

        protected int difficoltaCorrente;

        /// <summary>
        /// Set while TrovaPezziSelezionati scans, so a second scan and clicks are held off.
        /// </summary>
        private bool lockSelezione;

        /// <summary>
        /// True when the last scan found a cell in both a horizontal and a vertical run;
        /// BreakPieces then doubles the points and grants extra bonuses.
        /// </summary>
        private bool fattaCroce;

        protected int indiceUtenteCorrente;

        protected string gamerTag;

        private Model modello1;

        private Model modello2;

        private Matrix[] boneTransforms;

        private Matrix[] boneTransforms2;

        private float aspectRatio;

        private Vector3 posizionePianeta;

        private float rotazionePianeta;

        protected string nomeModello;

        protected string nomeModello1 = "";

        /// <summary>
        /// True while Rimescola swaps pieces; both worker loops and clicks wait for it to clear.
        /// </summary>
        private volatile bool rimescoloInCorso;

        /// <summary>
        /// Stays true unless AggiornaPunteggi finds that the finished level is no new best for this
        /// user; while true, finishing shows ScreenUnlocked.
        /// </summary>
        private bool unlock = true;

        /// <summary>
        /// Limits the Cry avatar animation to a single start for this screen instance.
        /// </summary>
        private bool rabbia;

        private int _ZPunti;

        /// <summary>
        /// Half-second transitions both ways, with the avatar shown on this screen.
        /// </summary>
        public ScreenGame()
        {
            base.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            base.TransitionOffTime = TimeSpan.FromSeconds(0.5);
            base.mostraAvatar = true;
        }

        /// <summary>
        /// Runs when any gamer signs out, but only the active player's sign-out matters. It pushes
        /// ScreenIntro, then clears the score and all five bonus counts and bonus points before
        /// leaving, so nothing from this session carries into the next game.
        /// </summary>
        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            if (e.Gamer.PlayerIndex == base.activePlayer)
            {
                AstroMatchLite.TheScreenManager.AddScreen(new ScreenIntro(), null);
                PuntiSchermo = 0;
                AstroMatchLite.Punteggio = 0;
                for (int i = 0; i < 5; i++)
                {
                    AstroMatchLite.Bonus[i] = 0;
                    AstroMatchLite.BonusPunti[i] = 0;
                }
                this.ExitScreen();
            }
        }

        /// <summary>
        /// Prepares the level in an order the rest of the class relies on: layout values first,
        /// then models and textures, then grids sized Width by Height, then the cell layout from
        /// the level file. Only after that do the two worker loops start, because they read those
        /// grids from their first pass. User data and controller sensitivity come last.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();
            // Viewport aspect ratio, used by the 3D projection in Draw3D.
            this.aspectRatio = (float)AstroMatchLite.GraphicsDevice.Viewport.Width / (float)AstroMatchLite.GraphicsDevice.Viewport.Height;
            // A 4:3 screen gets a smaller board (43-pixel cells at 149,102) and its own positions.
            // The other branch is the wide layout, with 54-pixel cells at 364,94.
            if (AstroMatchLite.Is4_3)
            {
                this.LeftEdge = 149;
                this.TopEdge = 102;
                this.wTassello = 43;
                this.tempoPosizioneBase = new Vector2(601f, 539f);
                this.posizionePunti = new Vector2(560f, 65f);
                this.fontPunti = FontType.AlternateGothicNo3_18;
                this.posizionePianeta = new Vector3(-3.5f, 2.5f, -1f);
                this.posizioneLivello = new Vector2(643f, 145f);
                this.posizioneNomeUtente = new Vector2(643f, 120f);
                // Each icon starts its point counter from the saved BonusPunti of its slot; the
                // slot order here fixes the indices used by ProcessInput, BreakPieces and
                // AggiornaPunteggi.
                this.bonus89[0] = new BonusIcon("Mischia", new Vector2(85f, 125f), 35000, Bonus.Mischia, false, AstroMatchLite.BonusPunti[0]);
                this.bonus89[1] = new BonusIcon("Bomba", new Vector2(85f, 200f), 70000, Bonus.Bomba, false, AstroMatchLite.BonusPunti[1]);
                this.bonus89[2] = new BonusIcon("Distruttore", new Vector2(85f, 275f), 80000, Bonus.Distruttore, false, AstroMatchLite.BonusPunti[2]);
                this.bonus89[3] = new BonusIcon("Riga", new Vector2(85f, 350f), 50000, Bonus.Riga, false, AstroMatchLite.BonusPunti[3]);
                this.bonus89[4] = new BonusIcon("Colonna", new Vector2(85f, 425f), 60000, Bonus.Colonna, false, AstroMatchLite.BonusPunti[4]);
            }
            else
            {
                this.LeftEdge = 364;
                this.TopEdge = 94;
                this.wTassello = 54;
                this.posizionePunti = new Vector2(915f, 85f);
                this.tempoPosizioneBase = new Vector2(945f, 649f);
                this.fontPunti = FontType.HoboStd24;
                this.posizionePianeta = new Vector3(-3.5f, 2f, 0f);
                this.posizioneLivello = new Vector2(1015f, 200f);
                this.posizioneNomeUtente = new Vector2(1015f, 175f);
                // In the wide layout the Mischia icon gets true as its fifth argument on level 1
                // only; in the 4:3 layout it is always false.
                if (this.livelloCorrente != 1)
                {
                    this.bonus89[0] = new BonusIcon("Mischia", new Vector2(200f, 200f), 35000, Bonus.Mischia, false, AstroMatchLite.BonusPunti[0]);
                }
                else
                {
                    this.bonus89[0] = new BonusIcon("Mischia", new Vector2(200f, 200f), 35000, Bonus.Mischia, true, AstroMatchLite.BonusPunti[0]);
                }
                this.bonus89[1] = new BonusIcon("Bomba", new Vector2(200f, 290f), 70000, Bonus.Bomba, false, AstroMatchLite.BonusPunti[1]);
                this.bonus89[2] = new BonusIcon("Distruttore", new Vector2(200f, 380f), 80000, Bonus.Distruttore, false, AstroMatchLite.BonusPunti[2]);
                this.bonus89[3] = new BonusIcon("Riga", new Vector2(200f, 470f), 50000, Bonus.Riga, false, AstroMatchLite.BonusPunti[3]);
                this.bonus89[4] = new BonusIcon("Colonna", new Vector2(200f, 560f), 60000, Bonus.Colonna, false, AstroMatchLite.BonusPunti[4]);
            }
            this.rotazionePianeta = 0f;
            // Loaded from the Models folder. A second model loads only when nomeModello1 is not
            // empty, and Draw3D uses the same test before drawing it.
            this.modello1 = AstroMatchLite.Content.Load<Model>("Models/" + this.nomeModello);
            this.boneTransforms = new Matrix[this.modello1.Bones.Count];
            if (this.nomeModello1 != "")
            {
                this.modello2 = AstroMatchLite.Content.Load<Model>("Models/" + this.nomeModello1);
                this.boneTransforms2 = new Matrix[this.modello2.Bones.Count];
            }
            // Textures prefixed with AstroMatchLite.p43 have one version per layout. The
            // layerPianeta texture, the NoMoreMoves banner and the timer bars have a single
            // version, and the banner is chosen by language.
            this.BackgroundTexture = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + this.NomeSfondoStatico);
            this.BackgroundTextureAL2 = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + this.NomeSfondoAnimatoLayer2);
            this.navigationCursor = new Cursor(AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + this.NomeCursore));
            this.pointerCursor = new AnimatedCursor(AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + this.NomePuntatore));
            this.fondoNormale = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + this.NomeFondoNormale);
            this.fondoFinale = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + this.NomeFondoFinale);
            this.layerPianeta = AstroMatchLite.Content.Load<Texture2D>("Textures/" + this.NomeLayerPianeta);
            this.noMoreMoves = AstroMatchLite.Content.Load<Texture2D>("Textures/NoMoreMoves" + AstroMatchLite.Lingua);
            // The two middle backgrounds are optional and load only when named.
            if (this.NomeFondoMedio1 != null && this.NomeFondoMedio1 != "")
            {
                this.fondoMedio1 = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + this.NomeFondoMedio1);
            }
            if (this.NomeFondoMedio2 != null && this.NomeFondoMedio2 != "")
            {
                this.fondoMedio2 = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + this.NomeFondoMedio2);
            }
            this.tempoArgento = AstroMatchLite.Content.Load<Texture2D>("Textures/timeSilver");
            this.tempoArgentoRosso = AstroMatchLite.Content.Load<Texture2D>("Textures/timeSilverRed");
            this.tempoOro = AstroMatchLite.Content.Load<Texture2D>("Textures/timeGold");
            this.tempoOroRosso = AstroMatchLite.Content.Load<Texture2D>("Textures/timeGoldRed");
            this.tempoArgentoCap = AstroMatchLite.Content.Load<Texture2D>("Textures/timeSilverCap");
            this.tempoArgentoRossoCap = AstroMatchLite.Content.Load<Texture2D>("Textures/timeSilverRedCap");
            this.tempoOroCap = AstroMatchLite.Content.Load<Texture2D>("Textures/timeGoldCap");
            this.tempoOroRossoCap = AstroMatchLite.Content.Load<Texture2D>("Textures/timeGoldRedCap");
            // All grids are indexed [x, y]; replacing them here drops any board left from an
            // earlier load.
            this.pezzi = new Pezzo[this.Width, this.Height];
            this.fondi = new Fondo[this.Width, this.Height];
            this.colori = new Color[this.Width, this.Height];
            this.tipoCella = new CellType[this.Width, this.Height];
            this.tempoMassimo = 360;
            this.preset = AvatarGenderNeutralAnimationPreset.Stand1;
            this.currentAvatar.StartAnimation(this.preset, true);
            List<string> list = new List<string>();
            // Level layout file under the content root's Levels folder, with one text row per
            // board row and one character per column.
            this._Dove = Path.Combine(AppContext.BaseDirectory, AstroMatchLite.Content.RootDirectory, "Levels", this.NomeSchemaLivello);
            using (StreamReader streamReader = new StreamReader(this._Dove))
            {
                this._Line = streamReader.ReadLine();
                // Reads the first line's length: with an empty file ReadLine returned null and
                // this throws a NullReferenceException before any row is read.
                _ = this._Line.Length;
                while (this._Line != null)
                {
                    list.Add(this._Line);
                    this._Line = streamReader.ReadLine();
                }
            }
            // Row i is y and character j is x. '*' makes a Normal cell, '-' a Hidden one, and any
            // other character leaves the cell at its default CellType. Each of the first Height
            // lines needs at least Width characters, or Substring throws. Example: a row
            // "**--******" hides columns 2 and 3 of that row.
            for (int i = 0; i < this.Height; i++)
            {
                for (int j = 0; j < this.Width; j++)
                {
                    this._C = list[i].Substring(j, 1);
                    string c = this._C;
                    if (!(c == "*"))
                    {
                        if (c == "-")
                        {
                            this.tipoCella[j, i] = CellType.Hidden;
                        }
                    }
                    else
                    {
                        this.tipoCella[j, i] = CellType.Normal;
                    }
                }
            }
            // Threads left from an earlier load are stopped before new ones start, so only one of
            // each loop ever runs on this board.
            if (this.controllaGameOver != null)
            {
                this.FermaThread(this.controllaGameOver);
                this.controllaGameOver = null;
            }
            if (this.selezionaERompi != null)
            {
                this.FermaThread(this.selezionaERompi);
                this.selezionaERompi = null;
            }
            // FermaThread left the shared stop flag set. It must be cleared before the new loops
            // start, or they would exit on their first check.
            this.fermaThread = false;
            // Both loops run as background threads, so they do not keep the process alive at exit.
            this.controllaGameOver = new Thread(this.ControlloGameOver);
            this.controllaGameOver.IsBackground = true;
            this.controllaGameOver.Start();
            this.selezionaERompi = new Thread(this.SelezionaERompi);
            this.selezionaERompi.IsBackground = true;
            this.selezionaERompi.Start();
            // User data is loaded only when there is a controlling player; without one, gamerTag
            // stays null and indiceUtenteCorrente stays 0.
            if (ControllingPlayer.HasValue)
            {
                if (SignedInGamer.SignedInGamers[ControllingPlayer.Value] != null)
                {
                    SignedInGamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.FreePlay;
                    ImpostaValoriUtente(connesso: true);
                }
                else
                {
                    ImpostaValoriUtente(connesso: false);
                }
            }
            // Subscribed for the screen's lifetime; UnloadContent removes the handler.
            SignedInGamer.SignedOut += SignedInGamer_SignedOut;
            // Any other sensitivity value keeps the initial 110.
            switch (AstroMatchLite.ActiveGamer.GameDefaults.ControllerSensitivity)
            {
                case ControllerSensitivity.High:
                    this.sensitivita = 110;
                    break;
                case ControllerSensitivity.Low:
                    this.sensitivita = 190;
                    break;
                case ControllerSensitivity.Medium:
                    this.sensitivita = 150;
                    break;
            }
        }

        /// <summary>
        /// Binds this screen to a saved user record by gamertag, or by Strings.Anonimo when the
        /// controlling player is not signed in. A found record supplies the total score and the
        /// bonus stock and points for the current game mode. A missing one is created from the
        /// current level and difficulty with empty bonus arrays, and the global bonus counts are
        /// set to zero.
        /// </summary>
        private void ImpostaValoriUtente(bool connesso)
        {
            if (connesso)
            {
                this.gamerTag = (SignedInGamer.SignedInGamers[ControllingPlayer.Value] as SignedInGamer).Gamertag;
            }
            else
            {
                this.gamerTag = Strings.Anonimo;
            }
            // -1 means not found; the linear search keeps the first record whose gamertag matches.
            this.indiceUtenteCorrente = -1;
            for (int i = 0; i < AstroMatchLite.TheSettings.Utenti.Count; i++)
            {
                if (AstroMatchLite.TheSettings.Utenti[i].Gamertag == this.gamerTag)
                {
                    this.indiceUtenteCorrente = i;
                    break;
                }
            }
            if (this.indiceUtenteCorrente == -1)
            {
                LivelloGamer item = default(LivelloGamer);
                item.Gamertag = this.gamerTag;
                // A new record starts one level below the current one, so finishing this level
                // counts as progress in AggiornaPunteggi. Example: starting level 3 at difficulty
                // 2 saves level 2 at difficulty 2.
                item.LivelloMary = this.livelloCorrente - 1;
                item.DifficoltaMary = this.difficoltaCorrente;
                item.BonusMary = new int[5];
                item.BonusMaryPunti = new int[5];
                item.LivelloTradizionale = this.livelloCorrente - 1;
                item.DifficoltaTradizionale = this.difficoltaCorrente;
                item.BonusTradizionale = new int[5];
                item.BonusTradizionalePunti = new int[5];
                AstroMatchLite.TheSettings.Utenti.Add(item);
                // The second search finds the record just added, since no earlier record had this
                // gamertag.
                for (int j = 0; j < AstroMatchLite.TheSettings.Utenti.Count; j++)
                {
                    if (AstroMatchLite.TheSettings.Utenti[j].Gamertag == this.gamerTag)
                    {
                        this.indiceUtenteCorrente = j;
                        break;
                    }
                }
                for (int k = 0; k < 5; k++)
                {
                    AstroMatchLite.Bonus[k] = 0;
                    AstroMatchLite.BonusPunti[k] = 0;
                }
            }
            else
            {
                for (int l = 0; l < 5; l++)
                {
                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        // Bonus stocks are kept separately for SinglePlayerMarina and for every
                        // other mode.
                        AstroMatchLite.Bonus[l] = AstroMatchLite.TheSettings.Utenti[this.indiceUtenteCorrente].BonusMary[l];
                        AstroMatchLite.BonusPunti[l] = AstroMatchLite.TheSettings.Utenti[this.indiceUtenteCorrente].BonusMaryPunti[l];
                    }
                    else
                    {
                        AstroMatchLite.Bonus[l] = AstroMatchLite.TheSettings.Utenti[this.indiceUtenteCorrente].BonusTradizionale[l];
                        AstroMatchLite.BonusPunti[l] = AstroMatchLite.TheSettings.Utenti[this.indiceUtenteCorrente].BonusTradizionalePunti[l];
                    }
                    // The bonus icons were built before the record was read: they count on from
                    // the saved points.
                    this.bonus89[l].PointsCounter = AstroMatchLite.BonusPunti[l];
                }
                AstroMatchLite.Punteggio = AstroMatchLite.TheSettings.Utenti[this.indiceUtenteCorrente].Punteggio;
            }
        }

        /// <summary>
        /// Tears down in an order that matters. The sign-out handler goes first, then both worker
        /// loops are stopped and joined, and only after that are the grids, icons and textures set
        /// to null, because the loops read pezzi, fondi, tipoCella and bonus89 until they exit.
        /// </summary>
        public override void UnloadContent()
        {
            this.modello1 = null;
            SignedInGamer.SignedOut -= SignedInGamer_SignedOut;
            this.FermaThread(this.controllaGameOver);
            this.controllaGameOver = null;
            this.FermaThread(this.selezionaERompi);
            this.selezionaERompi = null;
            this.layerPianeta = null;
            this.BackgroundTexture = null;
            this.BackgroundTextureAL1 = null;
            this.BackgroundTextureAL2 = null;
            this.navigationCursor = null;
            this.pointerCursor = null;
            this.fondoNormale = null;
            this.fondoMedio1 = null;
            this.fondoMedio2 = null;
            this.fondoFinale = null;
            this.pezzi = null;
            this.fondi = null;
            for (int i = 0; i < 24; i++)
            {
                this.video[i] = null;
            }
            this.video = null;
            this.tipoCella = null;
            this.tempoArgento = null;
            this.tempoArgentoRosso = null;
            this.tempoOro = null;
            this.tempoOroRosso = null;
            this.tempoArgentoCap = null;
            this.tempoArgentoRossoCap = null;
            this.tempoOroCap = null;
            this.tempoOroRossoCap = null;
            this.noMoreMoves = null;
            this.bonus89 = null;
            base.UnloadContent();
        }

        /// <summary>
        /// Worker loop that finds and clears runs. Every 250 ms while play is on (not over, time
        /// left, Started, no arrival phase, no shuffle), it waits until no piece is animating. It
        /// then either scans for runs or, after an X press, applies the selected bonus. If three or
        /// more cells ended up Selected, it breaks them through BreakPieces and refills the board
        /// through CadutaNuoviPezzi.
        /// </summary>
        private void SelezionaERompi()
        {
            while (!this.fermaThread)
            {
                if (!this.gameOver && !this.fineTempo && this.gameState == GameState.Started && this.StatoAnimazione != Animation.Arrivo && !this.rimescoloInCorso)
                {
                    // Polls every 100 ms until no piece is arriving, falling, moving, gone,
                    // shuffling or breaking, so the scan sees only pieces at their final cells.
                    // The wait also ends when the stop flag is set.
                    bool inAnimazione = true;
                    while (inAnimazione && !this.fermaThread)
                    {
                        inAnimazione = false;
                        Pezzo[,] array = this.pezzi;
                        int upperBound = array.GetUpperBound(0);
                        int upperBound2 = array.GetUpperBound(1);
                        for (int i = array.GetLowerBound(0); i <= upperBound; i++)
                        {
                            for (int j = array.GetLowerBound(1); j <= upperBound2; j++)
                            {
                                Pezzo pezzo = array[i, j];
                                if (pezzo != null && (pezzo.Animation == Animation.Arrivo || pezzo.Animation == Animation.Cade || pezzo.Animation == Animation.Muove || pezzo.Animation == Animation.Gone || pezzo.Animation == Animation.Mischia || pezzo.Animation == Animation.Breaking))
                                {
                                    inAnimazione = true;
                                }
                            }
                        }
                        Thread.Sleep(100);
                    }
                    // A shuffle may have started during the wait; the board is left alone until it
                    // ends.
                    if (this.StatoAnimazione != Animation.Mischia && !this.rimescoloInCorso)
                    {
                        if (!this.processoBonus)
                        {
                            this.TrovaPezziSelezionati();
                        }
                        else
                        {
                            BonusIcon[] array2 = this.bonus89;
                            foreach (BonusIcon bonusIcon in array2)
                            {
                                // A slot is usable when it is selected and its stock on this
                                // screen (Quantity) plus the saved stock for its TipoBonus is
                                // above zero. Example: Quantity 0 and a saved stock of 2 make it
                                // usable, and the saved stock drops to 1.
                                if (!bonusIcon.Selected || bonusIcon.Quantity + AstroMatchLite.Bonus[(int)bonusIcon.TipoBonus] <= 0)
                                {
                                    continue;
                                }
                                this.processoBonus = true;
                                // The stock won on this screen is spent first, the saved stock
                                // only after it.
                                if (bonusIcon.Quantity > 0)
                                {
                                    bonusIcon.Quantity--;
                                }
                                else
                                {
                                    AstroMatchLite.Bonus[(int)bonusIcon.TipoBonus]--;
                                }
                                switch (bonusIcon.TipoBonus)
                                {
                                    case Bonus.Mischia:
                                        {
                                            // Mischia: if any piece is still falling, no shuffle
                                            // is done and one unit is added back to Quantity;
                                            // otherwise Rimescola runs and the hint timer
                                            // restarts.
                                            this.StatoAnimazione = Animation.Mischia;
                                            this.gameState = GameState.MischiaBonus;
                                            bool cade = false;
                                            Pezzo[,] array3 = this.pezzi;
                                            int upperBound3 = array3.GetUpperBound(0);
                                            int upperBound4 = array3.GetUpperBound(1);
                                            for (int k = array3.GetLowerBound(0); k <= upperBound3; k++)
                                            {
                                                for (int l = array3.GetLowerBound(1); l <= upperBound4; l++)
                                                {
                                                    Pezzo pezzo2 = array3[k, l];
                                                    if (pezzo2 != null && (pezzo2.Animation == Animation.Cade || pezzo2.StatoPezzo == Pezzo.Stato.Cade))
                                                    {
                                                        cade = true;
                                                    }
                                                }
                                            }
                                            if (!cade)
                                            {
                                                this.Rimescola();
                                                this.tempoUltimaMossa = TimeSpan.Zero;
                                            }
                                            else
                                            {
                                                bonusIcon.Quantity++;
                                            }
                                            break;
                                        }
                                    case Bonus.Bomba:
                                        {
                                            // Bomba: marks the 3 by 3 block around the cursor,
                                            // clipped at the board edges and skipping hidden or
                                            // empty cells. Example: a cursor at (0,0) covers only
                                            // (0,0), (0,1), (1,0) and (1,1).
                                            for (int j2 = this.cursorX - 1; j2 <= this.cursorX + 1; j2++)
                                            {
                                                if (j2 >= 0 && j2 < this.Width)
                                                {
                                                    for (int k2 = this.cursorY - 1; k2 <= this.cursorY + 1; k2++)
                                                    {
                                                        if (k2 >= 0 && k2 < this.Height && this.tipoCella[j2, k2] != CellType.Hidden && this.pezzi[j2, k2] != null)
                                                        {
                                                            this.pezzi[j2, k2].TipoAzioneBonusAttiva = Pezzo.AzioneBonus.Bomba;
                                                            this.pezzi[j2, k2].Selected = true;
                                                            this.totaleSelezionati++;
                                                        }
                                                    }
                                                }
                                            }
                                            AstroMatchLite.GameManager.PlayEffect("bomba");
                                            this.tempoUltimaMossa = TimeSpan.Zero;
                                            break;
                                        }
                                    case Bonus.Colonna:
                                        {
                                            // Colonna marks every visible piece in the cursor's
                                            // column; Riga below does the same for the cursor's
                                            // row.
                                            for (int i2 = 0; i2 < this.Height; i2++)
                                            {
                                                if (this.tipoCella[this.cursorX, i2] != CellType.Hidden && this.pezzi[this.cursorX, i2] != null)
                                                {
                                                    this.pezzi[this.cursorX, i2].TipoAzioneBonusAttiva = Pezzo.AzioneBonus.Colonna;
                                                    this.pezzi[this.cursorX, i2].Selected = true;
                                                    this.totaleSelezionati++;
                                                }
                                            }
                                            AstroMatchLite.GameManager.PlayEffect("zap");
                                            this.tempoUltimaMossa = TimeSpan.Zero;
                                            break;
                                        }
                                    case Bonus.Riga:
                                        {
                                            for (int m = 0; m < this.Width; m++)
                                            {
                                                if (this.tipoCella[m, this.cursorY] != CellType.Hidden && this.pezzi[m, this.cursorY] != null)
                                                {
                                                    this.pezzi[m, this.cursorY].TipoAzioneBonusAttiva = Pezzo.AzioneBonus.Riga;
                                                    this.pezzi[m, this.cursorY].Selected = true;
                                                    this.totaleSelezionati++;
                                                }
                                            }
                                            AstroMatchLite.GameManager.PlayEffect("zap");
                                            this.tempoUltimaMossa = TimeSpan.Zero;
                                            break;
                                        }
                                    case Bonus.Distruttore:
                                        {
                                            // Distruttore marks every piece on the board that has
                                            // the same color as the piece under the cursor, that
                                            // piece included; the cursor cell must hold a piece.
                                            Pezzo[,] array4 = this.pezzi;
                                            int upperBound5 = array4.GetUpperBound(0);
                                            int upperBound6 = array4.GetUpperBound(1);
                                            for (int x = array4.GetLowerBound(0); x <= upperBound5; x++)
                                            {
                                                for (int y = array4.GetLowerBound(1); y <= upperBound6; y++)
                                                {
                                                    Pezzo pezzo3 = array4[x, y];
                                                    if (pezzo3 != null && pezzo3.Color == this.pezzi[this.cursorX, this.cursorY].Color)
                                                    {
                                                        pezzo3.TipoAzioneBonusAttiva = Pezzo.AzioneBonus.Distruttore;
                                                        pezzo3.Selected = true;
                                                        this.totaleSelezionati++;
                                                    }
                                                }
                                            }
                                            AstroMatchLite.GameManager.PlayEffect("distruttore");
                                            this.tempoUltimaMossa = TimeSpan.Zero;
                                            break;
                                        }
                                }
                            }
                        }
                        // Fewer than three marks break nothing. After a break, CadutaNuoviPezzi
                        // fills the gaps and the hint timer restarts.
                        if (this.totaleSelezionati > 2 && !this.rimescoloInCorso)
                        {
                            Thread.Sleep(30);
                            if (this.BreakPieces())
                            {
                                Thread.Sleep(60);
                                this.CadutaNuoviPezzi();
                                this.tempoUltimaMossa = TimeSpan.Zero;
                            }
                        }
                    }
                    // Cleared after every pass. While it was true, BreakPieces withheld the awards
                    // it guards with this flag.
                    this.processoBonus = false;
                }
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Game-thread input. Nothing runs while the screen is inactive or a click is still being
        /// handled. Back, Start or Escape opens the pause screen, the shoulder buttons move the
        /// bonus selection, X asks the worker to use the selected bonus, and the cursor moves only
        /// while no board animation runs.
        /// </summary>
        public override void ProcessInput(GameTime gameTime)
        {
            if (!base.IsActive)
            {
                return;
            }
            if (this.processaClick)
            {
                return;
            }
            base.ProcessInput(gameTime);
            // Pad index for the disconnect check; player one when no controlling player is set.
            int indiceGiocatore;
            if (ControllingPlayer.HasValue)
            {
                indiceGiocatore = (int)base.ControllingPlayer.Value;
            }
            else
            {
                indiceGiocatore = 0;
            }
            if (this.processaClick)
            {
                return;
            }
            this._GamePadDisconnected = InputManager.HasPadBeenDisconnected((PlayerIndex)indiceGiocatore);
            if (InputManager.IsButtonPressedBack(base.ControllingPlayer, out base.activePlayer) || InputManager.IsButtonPressedStart(base.ControllingPlayer, out base.activePlayer) || InputManager.IsEscapeKeyPressed())
            {
                AstroMatchLite.TheScreenManager.AddScreen(new ScreenPause(), base.ControllingPlayer);
            }
            // Right shoulder moves the selection to the next slot to the right that has stock,
            // where stock is Quantity plus the saved count. When a slot was selected but no slot
            // to its right has stock, the selection is removed and does not wrap. With nothing
            // selected, the first slot with stock is picked. Example: with stock in slots 1 and 3
            // and slot 3 selected, one press clears it and the next selects slot 1.
            if (InputManager.IsButtonPressedRightShoulder(base.ControllingPlayer, out base.activePlayer))
            {
                bool trovato = false;
                bool eraSelezionato = false;
                for (int i = 0; i < 5; i++)
                {
                    if (this.bonus89[i].Selected)
                    {
                        eraSelezionato = true;
                        this.bonus89[i].Selected = false;
                        for (int j = i + 1; j < 5; j++)
                        {
                            if (this.bonus89[j].Quantity + AstroMatchLite.Bonus[j] > 0)
                            {
                                this.bonus89[j].Selected = true;
                                trovato = true;
                                break;
                            }
                        }
                        break;
                    }
                }
                if (!eraSelezionato && !trovato)
                {
                    int k = 0;

                    while (k < 5)
                    {
                        if (this.bonus89[k].Quantity + AstroMatchLite.Bonus[k] <= 0)
                        {
                            k++;
                            continue;
                        }
                        this.bonus89[k].Selected = true;
                        break;
                    }
                }
            }
            // Left shoulder mirrors the right one, moving toward slot 0 and starting from slot 4
            // when nothing is selected.
            if (InputManager.IsButtonPressedLeftShoulder(base.ControllingPlayer, out base.activePlayer))
            {
                bool trovato = false;
                bool eraSelezionato = false;
                for (int i = 4; i >= 0; i--)
                {
                    if (this.bonus89[i].Selected)
                    {
                        eraSelezionato = true;
                        this.bonus89[i].Selected = false;
                        for (int j = i - 1; j >= 0; j--)
                        {
                            if (this.bonus89[j].Quantity + AstroMatchLite.Bonus[j] > 0)
                            {
                                this.bonus89[j].Selected = true;
                                trovato = true;
                                break;
                            }
                        }
                        break;
                    }
                }
                if (!eraSelezionato && !trovato)
                {
                    int k = 4;

                    while (k >= 0)
                    {
                        if (this.bonus89[k].Quantity + AstroMatchLite.Bonus[k] <= 0)
                        {
                            k--;
                            continue;
                        }
                        this.bonus89[k].Selected = true;
                        break;
                    }
                }
            }
            // Only raises the request. SelezionaERompi applies the bonus on its next pass, using
            // the cursor cell for Bomba, Riga, Colonna and Distruttore.
            if (InputManager.IsButtonPressedX(base.ControllingPlayer, out base.activePlayer))
            {
                this.processoBonus = true;
            }
            // The cursor and clicks stay frozen while a fall, move, break or shuffle is under way.
            if (this.StatoAnimazione == Animation.None)
            {
                this.spostaCursore(gameTime);
            }
        }

        /// <summary>
        /// Folds this screen's results into the totals and the saved user record, then saves the
        /// settings. Each slot's Quantity is added to the saved stock, capped at 999, and its point
        /// counter is copied. With a controlling player, the user's record gets the score, the
        /// bonus arrays of the current mode and, when this level goes further than the saved one,
        /// the new level and difficulty; otherwise unlock is cleared.
        /// </summary>
        private void AggiornaPunteggi()
        {
            // Example: 1,200 points on this screen and a total of 30,000 give 31,200.
            AstroMatchLite.Punteggio += PuntiSchermo;
            // Example: a saved stock of 998 plus 3 won here gives 1,001, which is cut back to 999.
            AstroMatchLite.Bonus[1] += this.bonus89[1].Quantity;
            AstroMatchLite.BonusPunti[1] = this.bonus89[1].PointsCounter;
            if (AstroMatchLite.Bonus[1] > 999)
            {
                AstroMatchLite.Bonus[1] = 999;
            }
            AstroMatchLite.Bonus[2] += this.bonus89[2].Quantity;
            AstroMatchLite.BonusPunti[2] = this.bonus89[2].PointsCounter;
            if (AstroMatchLite.Bonus[2] > 999)
            {
                AstroMatchLite.Bonus[2] = 999;
            }
            AstroMatchLite.Bonus[0] += this.bonus89[0].Quantity;
            AstroMatchLite.BonusPunti[0] = this.bonus89[0].PointsCounter;
            if (AstroMatchLite.Bonus[0] > 999)
            {
                AstroMatchLite.Bonus[0] = 999;
            }
            AstroMatchLite.Bonus[3] += this.bonus89[3].Quantity;
            AstroMatchLite.BonusPunti[3] = this.bonus89[3].PointsCounter;
            if (AstroMatchLite.Bonus[3] > 999)
            {
                AstroMatchLite.Bonus[3] = 999;
            }
            AstroMatchLite.Bonus[4] += this.bonus89[4].Quantity;
            AstroMatchLite.BonusPunti[4] = this.bonus89[4].PointsCounter;
            if (AstroMatchLite.Bonus[4] > 999)
            {
                AstroMatchLite.Bonus[4] = 999;
            }
            if (base.ControllingPlayer.HasValue)
            {
                // The score goes to the high-score component only when the gamer has any of these
                // privileges or IsSignedInToLive is set. The suffix records level and difficulty,
                // for example "-3-2" for level 3 at difficulty 2.
                if (AstroMatchLite.ActiveGamer.Privileges.AllowOnlineSessions || AstroMatchLite.ActiveGamer.Privileges.AllowPurchaseContent || AstroMatchLite.ActiveGamer.Privileges.AllowTradeContent || AstroMatchLite.ActiveGamer.IsSignedInToLive)
                {
                    AstroMatchLite.TheHighscoreComponent.SetNewScore(base.activePlayer, AstroMatchLite.Punteggio, "-" + this.livelloCorrente + "-" + this.difficoltaCorrente);
                }
                // The record is copied out, changed and written back by index at the end of this
                // block.
                LivelloGamer item = AstroMatchLite.TheSettings.Utenti[this.indiceUtenteCorrente];
                item.Punteggio = AstroMatchLite.Punteggio;
                if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        item.BonusMary[i] = AstroMatchLite.Bonus[i];
                        item.BonusMaryPunti[i] = AstroMatchLite.BonusPunti[i];
                    }
                    // Progress is ordered by difficulty first, then by level. A higher difficulty
                    // stores both values, an equal difficulty stores the level only if it is
                    // higher, and anything else is no new best. Example: a saved level 4 at
                    // difficulty 2 plus a finished 5-2 stores level 5 and keeps unlock.
                    if (this.difficoltaCorrente > item.DifficoltaMary)
                    {
                        item.DifficoltaMary = this.difficoltaCorrente;
                        item.LivelloMary = this.livelloCorrente;
                    }
                    else if (this.difficoltaCorrente == item.DifficoltaMary)
                    {
                        if (this.livelloCorrente > item.LivelloMary)
                        {
                            item.LivelloMary = this.livelloCorrente;
                        }
                        else
                        {
                            this.unlock = false;
                        }
                    }
                    else
                    {
                        this.unlock = false;
                    }
                }
                else
                {
                    for (int j = 0; j < 5; j++)
                    {
                        item.BonusTradizionale[j] = AstroMatchLite.Bonus[j];
                        item.BonusTradizionalePunti[j] = AstroMatchLite.BonusPunti[j];
                    }
                    if (this.difficoltaCorrente > item.DifficoltaTradizionale)
                    {
                        item.DifficoltaTradizionale = this.difficoltaCorrente;
                        item.LivelloTradizionale = this.livelloCorrente;
                    }
                    else if (this.difficoltaCorrente == item.DifficoltaTradizionale)
                    {
                        if (this.livelloCorrente > item.LivelloTradizionale)
                        {
                            item.LivelloTradizionale = this.livelloCorrente;
                        }
                        else
                        {
                            this.unlock = false;
                        }
                    }
                    else
                    {
                        this.unlock = false;
                    }
                }
                AstroMatchLite.TheSettings.Utenti[this.indiceUtenteCorrente] = item;
            }
            else if (AstroMatchLite.ActiveGamer.Privileges.AllowOnlineSessions || AstroMatchLite.ActiveGamer.Privileges.AllowPurchaseContent || AstroMatchLite.ActiveGamer.Privileges.AllowTradeContent || AstroMatchLite.ActiveGamer.IsSignedInToLive)
            {
                AstroMatchLite.TheHighscoreComponent.SetNewScore(base.activePlayer, AstroMatchLite.Punteggio, "-" + this.livelloCorrente + "-" + this.difficoltaCorrente);
            }
            // Saved in every case, with or without a controlling player.
            Settings.Save();
        }

        /// <summary>
        /// Game-thread frame step. It handles the trial unlock and the hand-off of a finished
        /// level. Then, while the screen is active and the guide is hidden, it turns the model,
        /// advances the hint timer and drives the level phases: building the board, waiting out
        /// shuffles and arrivals, normal play with timer and piece updates, and the end states set
        /// by ControlloGameOver.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Leaving trial mode during play moves to ScreenGrazie; LastTrialMode is updated
            // first, so this fires once.
            if (AstroMatchLite.LastTrialMode && !Guide.IsTrialMode)
            {
                AstroMatchLite.LastTrialMode = Guide.IsTrialMode;
                LoadingScreen.Load(loadingIsSlow: false, ControllingPlayer, new ScreenGrazie());
            }
            // finito comes from ControlloGameOver; finitoProprio keeps this block to a single run,
            // since finito is not cleared here.
            if (this.finito && !this.finitoProprio)
            {
                this.finitoProprio = true;
                this.AggiornaPunteggi();
                // A new best shows ScreenUnlocked. Otherwise the full game moves on to the next
                // level, to level 1 of the next difficulty after level 10, or to the main menu
                // after level 10 at difficulty 3, while the trial goes to ScreenDemoRandom.
                // Example: finishing 10-2 loads 1-3.
                if (this.unlock)
                {
                    AstroMatchLite.TheScreenManager.AddScreen(new ScreenUnlocked(this.livelloCorrente, this.difficoltaCorrente), ControllingPlayer);
                }
                else if (!AstroMatchLite.IsTrial)
                {
                    if (this.livelloCorrente < 10)
                    {
                        LoadingScreen.Load(loadingIsSlow: true, ControllingPlayer, new ScreenGameLevel(this.livelloCorrente + 1, this.difficoltaCorrente));
                    }
                    else if (this.difficoltaCorrente < 3)
                    {
                        LoadingScreen.Load(loadingIsSlow: true, ControllingPlayer, new ScreenGameLevel(1, this.difficoltaCorrente + 1));
                    }
                    else
                    {
                        LoadingScreen.Load(loadingIsSlow: false, ControllingPlayer, new ScreenMainMenu());
                    }
                }
                else
                {
                    LoadingScreen.Load(loadingIsSlow: true, ControllingPlayer, new ScreenDemoRandom());
                }
            }
            if (IsActive && !Guide.IsVisible)
            {
                // CameraZoomSpeed, declared outside this file, works as degrees per millisecond
                // here: ToRadians converts it, and multiplying by the frame's milliseconds gives
                // the rotation step.
                this.rotazionePianeta += (float)gameTime.ElapsedGameTime.TotalMilliseconds * MathHelper.ToRadians(CameraZoomSpeed);
                if (this.beginTime == 0.0)
                {
                    this.beginTime = gameTime.TotalGameTime.TotalSeconds;
                }
                // Time since the last move, set back to zero by move checks, bonuses and breaks.
                this.tempoUltimaMossa += gameTime.ElapsedGameTime;
                // The board is built on the game thread. Pieces get one update in the same frame,
                // and the rest of the frame is skipped. azzeraPunteggio is cleared first, so this
                // path keeps the total score.
                if (this.gameState == GameState.NeedToStart || this.reEnter)
                {
                    this.azzeraPunteggio = false;
                    this.NewGame();
                    Pezzo[,] array = this.pezzi;
                    int upperBound = array.GetUpperBound(0);
                    int upperBound2 = array.GetUpperBound(1);
                    for (int i = array.GetLowerBound(0); i <= upperBound; i++)
                    {
                        for (int j = array.GetLowerBound(1); j <= upperBound2; j++)
                        {
                            Pezzo pezzo = array[i, j];
                            if (pezzo != null)
                            {
                                pezzo.Update(gameTime);
                            }
                        }
                    }
                    return;
                }
                // During a shuffle every piece is updated. Play resumes (Started, no animation)
                // only in the first frame in which no piece is still moving.
                if (this.gameState == GameState.Mischia || this.gameState == GameState.MischiaBonus)
                {
                    this._NoGo = false;
                    Pezzo[,] array2 = this.pezzi;
                    int upperBound3 = array2.GetUpperBound(0);
                    int upperBound4 = array2.GetUpperBound(1);
                    for (int k = array2.GetLowerBound(0); k <= upperBound3; k++)
                    {
                        for (int l = array2.GetLowerBound(1); l <= upperBound4; l++)
                        {
                            Pezzo pezzo2 = array2[k, l];
                            if (pezzo2 != null)
                            {
                                pezzo2.Update(gameTime);
                                if (pezzo2.Animation == Animation.Muove || pezzo2.StatoPezzo == Pezzo.Stato.Muove)
                                {
                                    this._NoGo = true;
                                }
                            }
                        }
                    }
                    if (this._NoGo)
                    {
                        return;
                    }
                    this.gameState = GameState.Started;
                    this.StatoAnimazione = Animation.None;
                }
                // After NewGame the board waits for arrivals, falls and moves to end. When one is
                // found, all pieces get one update and the frame ends. When none is left, play
                // starts and the block below updates the pieces.
                if (this.gameState == GameState.Starting)
                {
                    this._NoGo = false;
                    Pezzo[,] array3 = this.pezzi;
                    int upperBound5 = array3.GetUpperBound(0);
                    int upperBound6 = array3.GetUpperBound(1);
                    for (int m = array3.GetLowerBound(0); m <= upperBound5 && !this._NoGo; m++)
                    {
                        for (int n = array3.GetLowerBound(1); n <= upperBound6; n++)
                        {
                            Pezzo pezzo3 = array3[m, n];
                            if (pezzo3 != null && (pezzo3.Animation == Animation.Arrivo || pezzo3.Animation == Animation.Cade || pezzo3.Animation == Animation.Muove))
                            {
                                this._NoGo = true;
                                Pezzo[,] array4 = this.pezzi;
                                int upperBound7 = array4.GetUpperBound(0);
                                int upperBound8 = array4.GetUpperBound(1);
                                for (int x = array4.GetLowerBound(0); x <= upperBound7; x++)
                                {
                                    for (int y = array4.GetLowerBound(1); y <= upperBound8; y++)
                                    {
                                        Pezzo pezzo4 = array4[x, y];
                                        if (pezzo4 != null)
                                        {
                                            pezzo4.Update(gameTime);
                                        }
                                    }
                                }
                                break;
                            }
                        }
                    }
                    if (this._NoGo)
                    {
                        return;
                    }
                    this.gameState = GameState.Started;
                    this.StatoAnimazione = Animation.None;
                }
                // Normal play, as long as ControlloGameOver has not reported an end.
                if (!this.gameOver)
                {
                    BonusIcon[] array5 = this.bonus89;
                    foreach (BonusIcon bonusIcon in array5)
                    {
                        if (bonusIcon != null)
                        {
                            bonusIcon.Update(gameTime);
                        }
                    }
                    this.real += gameTime.ElapsedGameTime.TotalSeconds;
                    // Example: with tempoMassimo at 360, after 90 seconds 90/360*100 = 25 is taken
                    // away, leaving 75; after 360 seconds it reaches 0 and then goes negative.
                    this.tempoRimasto = 100 - (int)((float)this.real / (float)this.tempoMassimo * 100f);
                    // Skipped while a click is handled, so during one this loop neither updates
                    // nor re-flashes pieces.
                    if (!this.processaClick)
                    {
                        Pezzo[,] array6 = this.pezzi;
                        int upperBound9 = array6.GetUpperBound(0);
                        int upperBound10 = array6.GetUpperBound(1);
                        for (int x = array6.GetLowerBound(0); x <= upperBound9; x++)
                        {
                            for (int y = array6.GetLowerBound(1); y <= upperBound10; y++)
                            {
                                Pezzo pezzo5 = array6[x, y];
                                if (pezzo5 == null)
                                {
                                    continue;
                                }
                                // The cell comes from the piece's screen position, not its grid
                                // index, so a piece in motion counts for the cell it is passing.
                                this._BoardXUpd = (int)((pezzo5.Position.X - (float)this.LeftEdge) / (float)this.wTassello);
                                this._BoardYUpd = (int)((pezzo5.Position.Y - (float)this.TopEdge) / (float)this.wTassello);
                                pezzo5.Update(gameTime);
                                // A settled piece under the pointer flashes as selected in
                                // SinglePlayerMarina, or in SinglePlayerTradizionale while a piece
                                // is held. Every other settled piece has its flash cleared. Pieces
                                // that are falling, breaking, shuffling or moving are left as they
                                // are.
                                if (this._BoardXUpd == this.pointerX && this._BoardYUpd == this.pointerY && pezzo5.Animation != Animation.Cade && pezzo5.Animation != Animation.Breaking && pezzo5.Animation != Animation.Mischia && pezzo5.Animation != Animation.Muove)
                                {
                                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina || (this.pointerSelected && AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerTradizionale))
                                    {
                                        pezzo5.Flash(gameTime, selected: true);
                                    }
                                    else
                                    {
                                        pezzo5.Flash(gameTime, selected: false);
                                    }
                                }
                                else if (pezzo5.Animation != Animation.Cade && pezzo5.Animation != Animation.Breaking && pezzo5.Animation != Animation.Mischia && pezzo5.Animation != Animation.Muove)
                                {
                                    pezzo5.Flash(gameTime, selected: false, clear: true);
                                }
                            }
                        }
                    }
                    // Each board-wide phase ends in the first frame in which no piece shows that
                    // animation; the click code waits for StatoAnimazione to be None.
                    switch (this.StatoAnimazione)
                    {
                        case Animation.Cade:
                            {
                                this._CadonoAncora = false;
                                Pezzo[,] array8 = this.pezzi;
                                int upperBound13 = array8.GetUpperBound(0);
                                int upperBound14 = array8.GetUpperBound(1);
                                for (int x = array8.GetLowerBound(0); x <= upperBound13; x++)
                                {
                                    for (int y = array8.GetLowerBound(1); y <= upperBound14; y++)
                                    {
                                        Pezzo pezzo7 = array8[x, y];
                                        if (pezzo7 != null && pezzo7.Animation == Animation.Cade)
                                        {
                                            this._CadonoAncora = true;
                                        }
                                    }
                                }
                                if (!this._CadonoAncora)
                                {
                                    this.StatoAnimazione = Animation.None;
                                }
                                break;
                            }
                        case Animation.Muove:
                            {
                                this._MuovonoAncora = false;
                                Pezzo[,] array7 = this.pezzi;
                                int upperBound11 = array7.GetUpperBound(0);
                                int upperBound12 = array7.GetUpperBound(1);
                                for (int x = array7.GetLowerBound(0); x <= upperBound11; x++)
                                {
                                    for (int y = array7.GetLowerBound(1); y <= upperBound12; y++)
                                    {
                                        Pezzo pezzo6 = array7[x, y];
                                        if (pezzo6 != null && pezzo6.Animation == Animation.Muove)
                                        {
                                            this._MuovonoAncora = true;
                                        }
                                    }
                                }
                                if (!this._MuovonoAncora)
                                {
                                    this.StatoAnimazione = Animation.None;
                                }
                                break;
                            }
                        case Animation.Breaking:
                            {
                                this._StillBreaking = false;
                                Pezzo[,] array9 = this.pezzi;
                                int upperBound15 = array9.GetUpperBound(0);
                                int upperBound16 = array9.GetUpperBound(1);
                                for (int x = array9.GetLowerBound(0); x <= upperBound15; x++)
                                {
                                    for (int y = array9.GetLowerBound(1); y <= upperBound16; y++)
                                    {
                                        Pezzo pezzo8 = array9[x, y];
                                        if (pezzo8 != null && pezzo8.Animation == Animation.Breaking)
                                        {
                                            this._StillBreaking = true;
                                        }
                                    }
                                }
                                if (!this._StillBreaking)
                                {
                                    this.StatoAnimazione = Animation.None;
                                }
                                break;
                            }
                    }
                    // The pointer cursor follows its cell only while it is shown; the navigation
                    // cursor always follows cursorX and cursorY.
                    if (this.pointerSelected || AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        this.pointerCursor.Position = this.BoardToScreen(this.pointerX, this.pointerY);
                        this.pointerCursor.Update(gameTime);
                    }
                    this.navigationCursor.Position = this.BoardToScreen(this.cursorX, this.cursorY);
                    this.navigationCursor.Update(gameTime);
                }
                else if (this.fineTempo)
                {
                    // Time is up: the game-over screen is added, with sgo_Accepted restarting the
                    // level and sgo_Cancelled going to the main menu. gameOver stays set until
                    // ControlloGameOver clears it after resetGameover.
                    ScreenGameOver screenGameOver = new ScreenGameOver();
                    screenGameOver.Accepted += new EventHandler<PlayerIndexEventArgs>(this.sgo_Accepted);
                    screenGameOver.Cancelled += new EventHandler<PlayerIndexEventArgs>(this.sgo_Cancelled);
                    AstroMatchLite.TheScreenManager.AddScreen(screenGameOver, base.ControllingPlayer);
                }
                else
                {
                    // No move is left: the Mischia phase shows the NoMoreMoves banner, and
                    // Rimescola runs only once no piece is moving, breaking or falling. Rimescola
                    // then asks ControlloGameOver to clear the end flags.
                    this.StatoAnimazione = Animation.Mischia;
                    this.gameState = GameState.Mischia;
                    bool inMovimento = false;
                    Pezzo[,] array10 = this.pezzi;
                    int upperBound17 = array10.GetUpperBound(0);
                    int upperBound18 = array10.GetUpperBound(1);
                    for (int x = array10.GetLowerBound(0); x <= upperBound17; x++)
                    {
                        for (int y = array10.GetLowerBound(1); y <= upperBound18; y++)
                        {
                            Pezzo pezzo9 = array10[x, y];
                            if (pezzo9 != null && (pezzo9.Animation == Animation.Cade || pezzo9.Animation == Animation.Muove || pezzo9.StatoPezzo == Pezzo.Stato.Muove || pezzo9.Animation == Animation.Breaking || pezzo9.StatoPezzo == Pezzo.Stato.Rompe || pezzo9.StatoPezzo == Pezzo.Stato.Cade))
                            {
                                inMovimento = true;
                            }
                        }
                    }
                    if (!inMovimento)
                    {
                        this.Rimescola();
                    }
                }
            }
        }

        /// <summary>
        /// Leaving from the game-over screen stores this screen's points and bonus stocks in the
        /// saved record before going to the main menu.
        /// </summary>
        private void sgo_Cancelled(object sender, PlayerIndexEventArgs e)
        {
            this.AggiornaPunteggi();
            LoadingScreen.Load(loadingIsSlow: false, ControllingPlayer, new ScreenMainMenu());
        }

        /// <summary>
        /// Restarting drops this screen's points and unsaved bonus stocks, clears the end flags
        /// through resetGameover and rebuilds the board on the next Update.
        /// </summary>
        private void sgo_Accepted(object sender, PlayerIndexEventArgs e)
        {
            this.gameState = GameState.NeedToStart;
            this.resetGameover = true;
            PuntiSchermo = 0;
            this.bonus89[1].Quantity = 0;
            this.bonus89[2].Quantity = 0;
            this.bonus89[0].Quantity = 0;
            this.bonus89[3].Quantity = 0;
            this.bonus89[4].Quantity = 0;
        }

        /// <summary>
        /// Shuffles by random pair swaps while rimescoloInCorso keeps the worker and clicks away
        /// from the board. Each of two rounds makes Width*Height/2 tries, 50 on a 10 by 10 board. A
        /// random top-half cell swaps with a random column in the same row of the bottom half. If
        /// the first piece is moving, a cell of the top-left quarter instead swaps with the
        /// matching cell of the bottom-right quarter. Moving pieces and empty cells are never
        /// swapped. No move check is made here; clearing the end flags lets ControlloGameOver judge
        /// the new board.
        /// </summary>
        private void Rimescola()
        {
            this.rimescoloInCorso = true;
            for (int i = this.Width * this.Height / 2; i < this.Width * this.Height; i++)
            {
                int x = AstroMatchLite.rnd.Next(0, this.Width);
                int y = AstroMatchLite.rnd.Next(0, this.Height / 2);
                if (this.pezzi[x, y] == null)
                {
                    continue;
                }
                if (this.pezzi[x, y].Animation != Animation.Muove && this.pezzi[x, y].StatoPezzo != Pezzo.Stato.Muove)
                {
                    int destX = AstroMatchLite.rnd.Next(0, this.Width);
                    // Example: on a 10-row board, a piece in row 3 swaps with the piece in row 8
                    // of a random column.
                    int destY = y + this.Height / 2;
                    if (this.pezzi[destX, destY] != null && this.pezzi[destX, destY].Animation != Animation.Muove && this.pezzi[destX, destY].StatoPezzo != Pezzo.Stato.Muove)
                    {
                        this.scambia(x, y, destX, destY);
                        this.StatoAnimazione = Animation.Mischia;
                    }
                    continue;
                }
                x = AstroMatchLite.rnd.Next(0, this.Width / 2);
                y = AstroMatchLite.rnd.Next(0, this.Height / 2);
                if (this.pezzi[x, y] != null && this.pezzi[x, y].Animation != Animation.Muove && this.pezzi[x, y].StatoPezzo != Pezzo.Stato.Muove)
                {
                    // Example: on a 10 by 10 board, (2,1) swaps with (7,6).
                    int oppX = x + this.Width / 2;
                    int oppY = y + this.Height / 2;
                    if (this.pezzi[oppX, oppY] != null && this.pezzi[oppX, oppY].Animation != Animation.Muove && this.pezzi[oppX, oppY].StatoPezzo != Pezzo.Stato.Muove)
                    {
                        this.scambia(x, y, oppX, oppY);
                        this.StatoAnimazione = Animation.Mischia;
                    }
                }
            }
            this.AggiornaColori();
            for (int j = this.Width * this.Height / 2; j < this.Width * this.Height; j++)
            {
                int x = AstroMatchLite.rnd.Next(0, this.Width);
                int y = AstroMatchLite.rnd.Next(0, this.Height / 2);
                if (this.pezzi[x, y] == null)
                {
                    continue;
                }
                if (this.pezzi[x, y].Animation != Animation.Muove && this.pezzi[x, y].StatoPezzo != Pezzo.Stato.Muove)
                {
                    int destX = AstroMatchLite.rnd.Next(0, this.Width);
                    int destY = y + this.Height / 2;
                    if (this.pezzi[destX, destY] != null && this.pezzi[destX, destY].Animation != Animation.Muove && this.pezzi[destX, destY].StatoPezzo != Pezzo.Stato.Muove)
                    {
                        this.scambia(x, y, destX, destY);
                        this.StatoAnimazione = Animation.Mischia;
                    }
                    continue;
                }
                x = AstroMatchLite.rnd.Next(0, this.Width / 2);
                y = AstroMatchLite.rnd.Next(0, this.Height / 2);
                if (this.pezzi[x, y] != null && this.pezzi[x, y].Animation != Animation.Muove && this.pezzi[x, y].StatoPezzo != Pezzo.Stato.Muove)
                {
                    int oppX = x + this.Width / 2;
                    int oppY = y + this.Height / 2;
                    if (this.pezzi[oppX, oppY] != null && this.pezzi[oppX, oppY].Animation != Animation.Muove && this.pezzi[oppX, oppY].StatoPezzo != Pezzo.Stato.Muove)
                    {
                        this.scambia(x, y, oppX, oppY);
                        this.StatoAnimazione = Animation.Mischia;
                    }
                }
            }
            this.AggiornaColori();
            this.resetGameover = true;
            this.fineMosse = false;
            this.rimescoloInCorso = false;
        }

        /// <summary>
        /// Draws in layers: the static background, the 3D model, the second background layer, then
        /// timer, bonus icons, score, level and gamertag, then cell backgrounds, cursors, pieces
        /// and the banner. The depth, blend and sampler states are set again around the 3D pass and
        /// after the last batch, so each part starts from the same states.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // A null GameTime draws nothing.
            if (gameTime == null)
            {
                return;
            }
            AstroMatchLite.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            AstroMatchLite.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            AstroMatchLite.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
            AstroMatchLite.GraphicsDevice.Clear(Color.Black);
            AstroMatchLite.RelativeSpriteBatch.Begin(BlendState.NonPremultiplied, SpriteSortMode.Deferred);
            AstroMatchLite.RelativeSpriteBatch.Draw(this.BackgroundTexture, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            AstroMatchLite.RelativeSpriteBatch.End();
            AstroMatchLite.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            AstroMatchLite.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            AstroMatchLite.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
            this.Draw3D(gameTime);
            AstroMatchLite.RelativeSpriteBatch.Begin(BlendState.NonPremultiplied, SpriteSortMode.Deferred);
            AstroMatchLite.RelativeSpriteBatch.Draw(this.BackgroundTextureAL2, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, CameraRotateSpeed);
            this.DrawTempo();
            this.DrawBonusIcons();
            // The total shown is the saved score plus this screen's points, grouped by thousands
            // and right-aligned in 16 characters. Example: 1234567 shows as "1,234,567" with the
            // current culture's group separator.
            int totale = PuntiSchermo + AstroMatchLite.Punteggio;
            FontManager.DisplayString(totale.ToString("###,###,##0").PadLeft(16), this.posizionePunti, Color.Coral, this.fontPunti);
            FontManager.DisplayString(Strings.Level + " " + this.livelloCorrente + "-" + this.difficoltaCorrente, this.posizioneLivello, Color.Coral, this.fontPunti);
            FontManager.DisplayString(this.gamerTag, this.posizioneNomeUtente, Color.Coral, this.fontPunti);
            this.DrawFondi(gameTime);
            // Cursors appear only in normal play.
            if (this.gameState == GameState.Started)
            {
                if (this.pointerSelected || AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                {
                    this.pointerCursor.Draw(AstroMatchLite.RelativeSpriteBatch);
                }
                this.navigationCursor.Draw(AstroMatchLite.RelativeSpriteBatch);
            }
            this.DrawPezzi();
            // The banner shows only for the no-moves shuffle, not for the Mischia bonus.
            if (this.gameState == GameState.Mischia)
            {
                AstroMatchLite.RelativeSpriteBatch.Draw(this.noMoreMoves, new Vector2((AstroMatchLite.GraphicsDevice.Viewport.Width - this.noMoreMoves.Width) / 2, (AstroMatchLite.GraphicsDevice.Viewport.Height - this.noMoreMoves.Height) / 2), Color.White);
            }
            AstroMatchLite.RelativeSpriteBatch.End();
            AstroMatchLite.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            AstroMatchLite.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            AstroMatchLite.GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
            base.Draw(gameTime);
        }

        /// <summary>
        /// The first model turns about the Y axis by rotazionePianeta and sits at posizionePianeta.
        /// It is seen from cameraPosition toward the origin with a 45-degree field of view, near
        /// plane 1 and far plane 10000, and on level 1 it also gets an emissive color. The second
        /// model, when present, has a fixed tilt on levels 7 and 8 and shares the same position; on
        /// other levels its effects keep whatever World they had before.
        /// </summary>
        private void Draw3D(GameTime gameTime)
        {
            // Absolute bone transforms place each mesh within the model before the world transform
            // is applied.
            this.modello1.CopyAbsoluteBoneTransformsTo(this.boneTransforms);
            foreach (ModelMesh mesh in this.modello1.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = this.boneTransforms[mesh.ParentBone.Index] * Matrix.CreateRotationY(this.rotazionePianeta) * Matrix.CreateTranslation(this.posizionePianeta);
                    effect.View = Matrix.CreateLookAt(this.cameraPosition, new Vector3(0f, 0f, 0f), Vector3.Up);
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45f), this.aspectRatio, 1f, 10000f);
                    if (this.livelloCorrente == 1)
                    {
                        effect.EmissiveColor = this.luceSolare;
                    }
                    effect.EnableDefaultLighting();
                }
                mesh.Draw();
            }
            if (!(this.nomeModello1 != ""))
            {
                return;
            }
            this.modello2.CopyAbsoluteBoneTransformsTo(this.boneTransforms2);
            foreach (ModelMesh mesh2 in this.modello2.Meshes)
            {
                foreach (BasicEffect effect2 in mesh2.Effects)
                {
                    if (this.livelloCorrente == 7)
                    {
                        effect2.World = this.boneTransforms2[mesh2.ParentBone.Index] * Matrix.CreateRotationX(0.17f) * Matrix.CreateTranslation(this.posizionePianeta);
                    }
                    else if (this.livelloCorrente == 8)
                    {
                        effect2.World = this.boneTransforms2[mesh2.ParentBone.Index] * Matrix.CreateRotationY(4.56f) * Matrix.CreateTranslation(this.posizionePianeta);
                    }
                    effect2.View = Matrix.CreateLookAt(this.cameraPosition, new Vector3(0f, 0f, 0f), Vector3.Up);
                    effect2.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45f), this.aspectRatio, 1f, 10000f);
                    effect2.EnableDefaultLighting();
                }
                mesh2.Draw();
            }
        }

        /// <summary>
        /// Missing icons are skipped; after UnloadContent the array is null and nothing is drawn.
        /// </summary>
        private void DrawBonusIcons()
        {
            if (this.bonus89 == null)
            {
                return;
            }
            BonusIcon[] array = this.bonus89;
            foreach (BonusIcon bonusIcon in array)
            {
                if (bonusIcon != null)
                {
                    bonusIcon.Draw();
                }
            }
        }

        /// <summary>
        /// Draws every piece in grid order; bx1 and by1 hold the cell under the piece's screen
        /// position.
        /// </summary>
        private void DrawPezzi()
        {
            Pezzo[,] array = this.pezzi;
            int upperBound = array.GetUpperBound(0);
            int upperBound2 = array.GetUpperBound(1);
            for (int i = array.GetLowerBound(0); i <= upperBound; i++)
            {
                for (int j = array.GetLowerBound(1); j <= upperBound2; j++)
                {
                    Pezzo pezzo = array[i, j];
                    if (pezzo != null)
                    {
                        this.bx1 = (int)((pezzo.Position.X - (float)this.LeftEdge) / (float)this.wTassello);
                        this.by1 = (int)((pezzo.Position.Y - (float)this.TopEdge) / (float)this.wTassello);
                        if (this.gameState == GameState.Started && this.bx1 >= 0 && this.by1 >= 0)
                        {
                            pezzo.Draw(AstroMatchLite.RelativeSpriteBatch);
                        }
                        else
                        {
                            pezzo.Draw(AstroMatchLite.RelativeSpriteBatch);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the background of each visible cell, then the layerPianeta texture stretched over
        /// the whole board: Width*wTassello by Height*wTassello pixels, which is 540 by 540 at
        /// (364,94) in the wide layout.
        /// </summary>
        private void DrawFondi(GameTime gameTime)
        {
            for (int i = 0; i < this.Width; i++)
            {
                for (int j = 0; j < this.Height; j++)
                {
                    if (this.tipoCella[i, j] != CellType.Hidden && this.fondi[i, j] != null)
                    {
                        AstroMatchLite.RelativeSpriteBatch.Draw(this.fondi[i, j].Sfondo, this.fondi[i, j].Position, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.6f);
                    }
                }
            }
            ((SpriteBatch)AstroMatchLite.RelativeSpriteBatch).Draw(this.layerPianeta, new Rectangle(this.LeftEdge, this.TopEdge, this.Width * this.wTassello, this.Height * this.wTassello), Color.White);
        }

        /// <summary>
        /// Draws the timer as a column of tempoRimasto+1 bars growing up from tempoPosizioneBase, 5
        /// pixels apart (4 on 4:3), with a cap texture on the top bar. The texture set depends on
        /// the time left: 75 and up, 50 to 74, 25 to 49 and below 25 each use a different pair.
        /// Example: tempoRimasto 60 draws 61 bars, the top one 300 pixels above the base in the
        /// wide layout; a negative value draws none.
        /// </summary>
        private void DrawTempo()
        {
            for (int tacca = this.tempoRimasto; tacca >= 0; tacca--)
            {
                Vector2 position = new Vector2(this.tempoPosizioneBase.X, this.tempoPosizioneBase.Y);
                Rectangle sourceRectangle;
                if (!AstroMatchLite.Is4_3)
                {
                    position.Y -= tacca * 5;
                    sourceRectangle = new Rectangle(0, 0, 30, 5);
                }
                else
                {
                    position.Y -= tacca * 4;
                    sourceRectangle = new Rectangle(0, 0, 30, 4);
                }
                Texture2D texture2D = null;
                if (this.tempoRimasto >= 75)
                {
                    texture2D = ((tacca != this.tempoRimasto) ? this.tempoOro : this.tempoOroCap);
                }
                else if (this.tempoRimasto < 75 && this.tempoRimasto >= 50)
                {
                    texture2D = ((tacca != this.tempoRimasto) ? this.tempoArgento : this.tempoArgentoCap);
                }
                else if (this.tempoRimasto < 50 && this.tempoRimasto >= 25)
                {
                    texture2D = ((tacca != this.tempoRimasto) ? this.tempoArgentoRosso : this.tempoArgentoRossoCap);
                }
                else if (this.tempoRimasto < 25)
                {
                    texture2D = ((tacca != this.tempoRimasto) ? this.tempoOroRosso : this.tempoOroRossoCap);
                }
                AstroMatchLite.RelativeSpriteBatch.Draw(texture2D, position, sourceRectangle, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.99f);
            }
        }

        /// <summary>
        /// Copies piece colors into the given array, with Color.Black for hidden or empty cells;
        /// the worker passes _XPezzi so that its checks run on a snapshot.
        /// </summary>
        private void AggiornaColoriT(Color[,] xPezzi)
        {
            for (int i = 0; i < this.Height; i++)
            {
                for (int j = 0; j < this.Width; j++)
                {
                    if (this.pezzi[j, i] != null && this.tipoCella[j, i] != CellType.Hidden)
                    {
                        xPezzi[j, i] = this.pezzi[j, i].Color;
                    }
                    else
                    {
                        xPezzi[j, i] = Color.Black;
                    }
                }
            }
        }

        /// <summary>
        /// Worker loop, run every 250 ms, that decides how the level ends. When resetGameover is
        /// set it clears all end flags. While play is on, no board animation runs and no bonus is
        /// pending, it ends the game when tempoRimasto drops below 1. It sets finito when every
        /// cell background has reached the last Fondo texture. Otherwise it searches a color
        /// snapshot for any possible move and sets gameOver and fineMosse when none exists.
        /// </summary>
        private void ControlloGameOver()
        {
            this._XPezzi = new Color[this.Width, this.Height];
            bool finePartita = false;
            while (!this.fermaThread)
            {
                if (this.resetGameover)
                {
                    finePartita = false;
                    this.gameOver = finePartita;
                    this.resetGameover = false;
                    this.fineMosse = false;
                    this.fineTempo = false;
                }
                // Once an end has been found, finePartita asserts it again on every pass until
                // resetGameover clears it.
                if (finePartita)
                {
                    this.gameOver = true;
                }
                if (!finePartita && this.gameState == GameState.Started && base.IsActive && !Guide.IsVisible && this.StatoAnimazione != Animation.Arrivo && this.StatoAnimazione != Animation.Cade && this.StatoAnimazione != Animation.Mischia && this.StatoAnimazione != Animation.Muove && this.StatoAnimazione != Animation.Breaking && !this.processoBonus)
                {
                    // Starts the Cry avatar animation once when two percent of the time is left.
                    // In a 360-second level the value stays at 2 for 3.6 seconds, so a 250 ms poll
                    // sees it.
                    if (this.tempoRimasto == 2 && !this.rabbia)
                    {
                        this.preset = AvatarGenderNeutralAnimationPreset.Cry;
                        this.currentAvatar.StartAnimation(this.preset, loopAnimation: false);
                        this.rabbia = true;
                    }
                    // Below 1 the level ends on time; fineMosse is cleared, so only the time end
                    // is reported.
                    if (this.tempoRimasto < 1)
                    {
                        finePartita = true;
                        this.fineMosse = false;
                        this.fineTempo = true;
                        this.gameOver = true;
                    }
                    // Only the last texture counts: a cell still at any earlier one keeps the
                    // level unfinished.
                    if (!this.fineTempo && this.Fondo != null)
                    {
                        this._Fine = true;
                        Fondo[,] array = this.fondi;
                        int upperBound = array.GetUpperBound(0);
                        int upperBound2 = array.GetUpperBound(1);
                        for (int i = array.GetLowerBound(0); i <= upperBound; i++)
                        {
                            for (int j = array.GetLowerBound(1); j <= upperBound2; j++)
                            {
                                Fondo fondo = array[i, j];
                                if (fondo != null && fondo.Sfondo != this.Fondo[this.Fondo.Length - 1])
                                {
                                    this._Fine = false;
                                }
                            }
                        }
                        this.finito = this._Fine;
                        // The conditions are checked again, because the game thread may have
                        // started an animation or a bonus since the first test.
                        if (!this.finito && !finePartita && base.IsActive && !Guide.IsVisible && this.gameState == GameState.Started && this.StatoAnimazione != Animation.Arrivo && this.StatoAnimazione != Animation.Cade && this.StatoAnimazione != Animation.Mischia && this.StatoAnimazione != Animation.Muove && this.StatoAnimazione != Animation.Breaking && !this.processoBonus)
                        {
                            // The snapshot is taken once per search; every trial swap on it is
                            // undone in place.
                            this.AggiornaColoriT(this._XPezzi);
                            finePartita = true;
                            if (!this.processoBonus)
                            {
                                // In SinglePlayerTradizionale a move is a swap of adjacent cells,
                                // and the search stops at the first visible cell for which
                                // VerificaPossibiliT finds one.
                                if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerTradizionale)
                                {
                                    for (int k = 0; k < this.Height; k++)
                                    {
                                        for (int l = 0; l < this.Width; l++)
                                        {
                                            if (this.tipoCella[l, k] != CellType.Hidden && this.VerificaPossibiliT(this._XPezzi, l, k))
                                            {
                                                finePartita = false;
                                                this.gameOver = finePartita;
                                            }
                                            if (!finePartita)
                                            {
                                                break;
                                            }
                                        }
                                        if (!finePartita)
                                        {
                                            break;
                                        }
                                    }
                                    this.gameOver = finePartita;
                                    this.fineMosse = finePartita;
                                }
                                else
                                {
                                    // In SinglePlayerMarina the pointer piece can swap with any
                                    // cell. The search tries each visible cell with the pointer,
                                    // accepts a run at either end of the swap and restores the
                                    // snapshot after each try.
                                    if (this.VerificaMovimentoT(this._XPezzi, this.pointerX, this.pointerY))
                                    {
                                        this.gameOver = false;
                                        finePartita = false;
                                        this.fineMosse = false;
                                    }
                                    for (int m = 0; m < this.Height; m++)
                                    {
                                        for (int n = 0; n < this.Width; n++)
                                        {
                                            if (this.tipoCella[n, m] == CellType.Hidden)
                                            {
                                                continue;
                                            }
                                            this.scambiaT(this._XPezzi, n, m, this.pointerX, this.pointerY);
                                            if (this.VerificaMovimentoT(this._XPezzi, n, m))
                                            {
                                                finePartita = false;
                                                this.gameOver = finePartita;
                                                this.fineMosse = finePartita;
                                            }
                                            else if (this.VerificaMovimentoT(this._XPezzi, this.pointerX, this.pointerY))
                                            {
                                                finePartita = false;
                                                this.fineMosse = finePartita;
                                                this.gameOver = finePartita;
                                            }
                                            this.scambiaT(this._XPezzi, n, m, this.pointerX, this.pointerY);
                                            if (!finePartita)
                                            {
                                                break;
                                            }
                                        }
                                        if (!finePartita)
                                        {
                                            break;
                                        }
                                    }
                                    this.gameOver = finePartita;
                                    this.fineMosse = finePartita;
                                }
                            }
                        }
                    }
                }
                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// Reports whether swapping (x, y) with one of its four neighbours that hold a piece gives
        /// (x, y) a run of three. Checking only (x, y) is enough across a full board scan, because
        /// the neighbour's side of the same swap is checked when the scan reaches that neighbour.
        /// </summary>
        private bool VerificaPossibili(int x, int y)
        {
            // colori is refreshed from the grid first, so the trial swaps start from the current
            // board.
            this.AggiornaColori();
            this._Ret = false;
            if (this.pezzi[x, y] != null && x + 1 < this.Width && this.pezzi[x + 1, y] != null)
            {
                this.scambiaC(x, y, x + 1, y);
                this._Ret = this.VerificaMovimento(x, y);
                this.scambiaC(x, y, x + 1, y);
                if (this._Ret)
                {
                    return true;
                }
            }
            if (this.pezzi[x, y] != null && x - 1 >= 0 && this.pezzi[x - 1, y] != null)
            {
                this.scambiaC(x, y, x - 1, y);
                this._Ret = this.VerificaMovimento(x, y);
                this.scambiaC(x, y, x - 1, y);
                if (this._Ret)
                {
                    return true;
                }
            }
            if (this.pezzi[x, y] != null && y - 1 >= 0 && this.pezzi[x, y - 1] != null)
            {
                this.scambiaC(x, y, x, y - 1);
                this._Ret = this.VerificaMovimento(x, y);
                this.scambiaC(x, y, x, y - 1);
                if (this._Ret)
                {
                    return true;
                }
            }
            if (this.pezzi[x, y] != null && y + 1 < this.Height && this.pezzi[x, y + 1] != null)
            {
                this.scambiaC(x, y, x, y + 1);
                this._Ret = this.VerificaMovimento(x, y);
                this.scambiaC(x, y, x, y + 1);
                if (this._Ret)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Snapshot version of VerificaPossibili for the worker. It has no empty-cell test, since
        /// the snapshot holds Color.Black there. A found move marks a hint on the real piece at (x,
        /// y) once tempoSuggerimento seconds have passed without a move.
        /// </summary>
        private bool VerificaPossibiliT(Color[,] xP, int x, int y)
        {
            bool trovato = false;
            if (x + 1 < this.Width)
            {
                this.scambiaT(xP, x, y, x + 1, y);
                trovato = this.VerificaMovimentoT(xP, x, y);
                this.scambiaT(xP, x, y, x + 1, y);
                if (trovato)
                {
                    if (this.tempoUltimaMossa.TotalSeconds > (double)this.tempoSuggerimento)
                    {
                        this.pezzi[x, y].SetSuggerisci();
                        this.tempoUltimaMossa = TimeSpan.Zero;
                    }
                    return true;
                }
            }
            if (x - 1 >= 0)
            {
                this.scambiaT(xP, x, y, x - 1, y);
                trovato = this.VerificaMovimentoT(xP, x, y);
                this.scambiaT(xP, x, y, x - 1, y);
                if (trovato)
                {
                    if (this.tempoUltimaMossa.TotalSeconds > (double)this.tempoSuggerimento)
                    {
                        this.pezzi[x, y].SetSuggerisci();
                        this.tempoUltimaMossa = TimeSpan.Zero;
                    }
                    return true;
                }
            }
            if (y - 1 >= 0)
            {
                this.scambiaT(xP, x, y, x, y - 1);
                trovato = this.VerificaMovimentoT(xP, x, y);
                this.scambiaT(xP, x, y, x, y - 1);
                if (trovato)
                {
                    if (this.tempoUltimaMossa.TotalSeconds > (double)this.tempoSuggerimento)
                    {
                        this.pezzi[x, y].SetSuggerisci();
                        this.tempoUltimaMossa = TimeSpan.Zero;
                    }
                    return true;
                }
            }
            if (y + 1 < this.Height)
            {
                this.scambiaT(xP, x, y, x, y + 1);
                trovato = this.VerificaMovimentoT(xP, x, y);
                this.scambiaT(xP, x, y, x, y + 1);
                if (trovato)
                {
                    if (this.tempoUltimaMossa.TotalSeconds > (double)this.tempoSuggerimento)
                    {
                        this.pezzi[x, y].SetSuggerisci();
                        this.tempoUltimaMossa = TimeSpan.Zero;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Swaps two entries of a color array. Calling it twice with the same cells restores the
        /// array, which is how trial swaps are undone.
        /// </summary>
        private void scambiaT(Color[,] xP, int x, int y, int x1, int y1)
        {
            Color color = xP[x, y];
            xP[x, y] = xP[x1, y1];
            xP[x1, y1] = color;
        }

        /// <summary>
        /// The same swap on colori only; the pieces stay where they are.
        /// </summary>
        private void scambiaC(int x, int y, int x1, int y1)
        {
            Color color = this.colori[x, y];
            this.colori[x, y] = this.colori[x1, y1];
            this.colori[x1, y1] = color;
        }

        /// <summary>
        /// Real swap: exchanges the grid entries, starts each piece moving to the other's screen
        /// position with Sposta, sets StatoAnimazione to Muove and updates colori for both cells.
        /// </summary>
        private void scambia(int x, int y, int x1, int y1)
        {
            Pezzo pezzo = this.pezzi[x, y];
            this.pezzi[x, y] = this.pezzi[x1, y1];
            this.pezzi[x1, y1] = pezzo;
            this.pezzi[x, y].Sposta(this.pezzi[x1, y1].Position);
            this.pezzi[x1, y1].Sposta(this.pezzi[x, y].Position);
            this.StatoAnimazione = Animation.Muove;
            this.colori[x, y] = this.pezzi[x, y].Color;
            this.colori[x1, y1] = this.pezzi[x1, y1].Color;
        }

        /// <summary>
        /// Rebuilds colori from the grid: each visible cell with a piece gets its color, and hidden
        /// or empty cells get Color.Black.
        /// </summary>
        private void AggiornaColori()
        {
            for (int i = 0; i < this.Height; i++)
            {
                for (int j = 0; j < this.Width; j++)
                {
                    if (this.pezzi[j, i] != null && this.tipoCella[j, i] != CellType.Hidden)
                    {
                        this.colori[j, i] = this.pezzi[j, i].Color;
                    }
                    else
                    {
                        this.colori[j, i] = Color.Black;
                    }
                }
            }
        }

        /// <summary>
        /// Refills the board after a break. It first waits, polling every 30 ms, until no piece is
        /// breaking, falling, moving or shuffling. Each column is then scanned from the bottom row
        /// up, with _MoveDistance counting Selected pieces, and every visible cell above a cleared
        /// one sends its piece down by that count plus the hidden cells it must pass. The top cells
        /// get new pieces in the falling state. Example: cleared rows 8 and 9 with no hidden cells
        /// send row 7 to 9 and row 0 to 2, and new pieces fill rows 0 and 1.
        /// </summary>
        private void CadutaNuoviPezzi()
        {
            this.StatoAnimazione = Animation.Cade;
            this.aspettaRottura = true;
            while (this.aspettaRottura && !this.fermaThread)
            {
                this.aspettaRottura = false;
                Pezzo[,] array = this.pezzi;
                int upperBound = array.GetUpperBound(0);
                int upperBound2 = array.GetUpperBound(1);
                for (int i = array.GetLowerBound(0); i <= upperBound; i++)
                {
                    for (int j = array.GetLowerBound(1); j <= upperBound2; j++)
                    {
                        Pezzo pezzo = array[i, j];
                        if (pezzo != null && (pezzo.Animation == Animation.Breaking || pezzo.Animation == Animation.Cade || pezzo.Animation == Animation.Muove || pezzo.Animation == Animation.Mischia || pezzo.StatoPezzo == Pezzo.Stato.Rompe))
                        {
                            this.aspettaRottura = true;
                        }
                    }
                }
                Thread.Sleep(30);
            }
            for (int k = 0; k < this.Width; k++)
            {
                this._MoveDistance = 0;
                this._ContaNascoste = 0;
                this._Conta = 0;
                for (int y = this.Height - 1; y >= 0; y--)
                {
                    this._PezzoCorrente = null;
                    // The piece is read before any move, so the Selected test below counts the
                    // cell's own piece even after it has been moved down.
                    this._PezzoCorrente = this.pezzi[k, y];
                    if (this._MoveDistance > 0)
                    {
                        if (this.tipoCella[k, y] != CellType.Hidden)
                        {
                            // _Conta adds the hidden cells met since the first cleared cell, since
                            // those cannot take a piece. Example: one cleared cell with one hidden
                            // cell above it sends the piece above the hidden cell down two rows.
                            int destinazione = y + this._MoveDistance + this._Conta;
                            if (this.tipoCella[k, destinazione] != CellType.Hidden)
                            {
                                this.pezzi[k, destinazione] = this.pezzi[k, y];
                                if (this.pezzi[k, destinazione] != null)
                                {
                                    this.pezzi[k, y] = null;
                                    this.pezzi[k, destinazione].Sposta(this.BoardToScreen(k, destinazione));
                                    this.StatoAnimazione = Animation.Muove;
                                }
                            }
                            else
                            {
                                // When the target is still hidden, it steps upward one cell at a
                                // time, using up _Conta, until it finds a visible cell.
                                int salto = 0;
                                while (this._Conta >= 0)
                                {
                                    salto++;
                                    this._Conta--;
                                    if (this.tipoCella[k, destinazione - salto] != CellType.Hidden)
                                    {
                                        this.pezzi[k, destinazione - salto] = this.pezzi[k, y];
                                        this.pezzi[k, y] = null;
                                        this.pezzi[k, destinazione - salto].Sposta(this.BoardToScreen(k, destinazione - salto));
                                        this.StatoAnimazione = Animation.Muove;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            this._ContaNascoste++;
                            this._Conta++;
                        }
                    }
                    if (this._PezzoCorrente != null && this._PezzoCorrente.Selected)
                    {
                        this._MoveDistance++;
                    }
                }
                // New pieces fill rows 0 up to _MoveDistance-1. A hidden row in that range gets
                // none and raises _MoveDistance, which extends the loop by one row.
                for (int l = 0; l < this._MoveDistance; l++)
                {
                    if (this.tipoCella[k, l] != CellType.Hidden)
                    {
                        do
                        {
                            // Drawn again until the type is not one excluded for this level.
                            this._TempP = (Pezzo.Pezzi)AstroMatchLite.rnd.Next(0, Pezzo.PezziStr.Length);
                        }
                        while (this.esclusi.Contains(this._TempP));
                        this.pezzi[k, l] = null;
                        this.pezzi[k, l] = new Pezzo(this._TempP);
                        this.pezzi[k, l].LoadContent();
                        this.pezzi[k, l].Position = this.BoardToScreen(k, l);
                        this.colori[k, l] = this.pezzi[k, l].Color;
                        this.pezzi[k, l].StatoPezzo = Pezzo.Stato.Cade;
                    }
                    else
                    {
                        this._MoveDistance++;
                    }
                }
            }
            this.AggiornaColori();
        }

        /// <summary>
        /// Steps the cursor one column at a time in the given direction (-1 or 1), wrapping from
        /// one edge to the other, and moves the system mouse 20 pixels inside each visited cell. It
        /// stops at the first cell with a piece and returns true. If no cell in the row has a
        /// piece, it returns false after a full turn, back at the starting column. Example: cursorX
        /// 9 on a 10-wide board with direction 1 wraps to column 0.
        /// </summary>
        private bool TrovaProssimoPezzoX(int direction)
        {
            bool result = false;
            for (int i = 0; i < this.Width; i++)
            {
                if (this.cursorX == 0 && direction == -1)
                {
                    this.cursorX = this.Width;
                }
                else if (this.cursorX == this.Width - 1 && direction == 1)
                {
                    this.cursorX = -1;
                }
                this.cursorX += direction;
                Vector2 vector = this.BoardToScreen(this.cursorX, this.cursorY);
                Mouse.SetPosition((int)(vector.X + 20f), (int)(vector.Y + 20f));
                this.mouseX = (int)(vector.X + 20f);
                this.mouseY = (int)(vector.Y + 20f);
                if (this.pezzi[this.cursorX, this.cursorY] != null)
                {
                    return true;
                }
            }
            return result;
        }

        /// <summary>
        /// The same search, along the cursor's column.
        /// </summary>
        private bool TrovaProssimoPezzoY(int direction)
        {
            bool result = false;
            for (int i = 0; i < this.Height; i++)
            {
                if (this.cursorY == 0 && direction == -1)
                {
                    this.cursorY = this.Height;
                }
                else if (this.cursorY == this.Height - 1 && direction == 1)
                {
                    this.cursorY = -1;
                }
                this.cursorY += direction;
                Vector2 vector = this.BoardToScreen(this.cursorX, this.cursorY);
                Mouse.SetPosition((int)(vector.X + 20f), (int)(vector.Y + 20f));
                this.mouseX = (int)(vector.X + 20f);
                this.mouseY = (int)(vector.Y + 20f);
                if (this.pezzi[this.cursorX, this.cursorY] != null)
                {
                    return true;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the D-pad or arrow keys once per sensitivita milliseconds; at 60 frames per second
        /// and 110 ms that is about every seventh frame. When several directions are held, each one
        /// moves the cursor and the last one sets the result.
        /// </summary>
        private bool spostaCursoreDPad(GameTime time)
        {
            bool result = false;
            this.inputTimeDP += time.ElapsedGameTime;
            if (this.inputTimeDP.TotalMilliseconds < (double)this.sensitivita)
            {
                return false;
            }
            this.inputTimeDP = TimeSpan.Zero;
            if (InputManager.IsButtonDownDPadLeft(base.ControllingPlayer, out base.activePlayer) || InputManager.IsKeyPressed(base.ControllingPlayer, Keys.Left, out base.activePlayer))
            {
                result = this.TrovaProssimoPezzoX(-1);
            }
            if (InputManager.IsButtonDownDPadRight(base.ControllingPlayer, out base.activePlayer) || InputManager.IsKeyPressed(base.ControllingPlayer, Keys.Right, out base.activePlayer))
            {
                result = this.TrovaProssimoPezzoX(1);
            }
            if (InputManager.IsButtonDownDPadUp(base.ControllingPlayer, out base.activePlayer) || InputManager.IsKeyPressed(base.ControllingPlayer, Keys.Up, out base.activePlayer))
            {
                result = this.TrovaProssimoPezzoY(-1);
            }
            if (InputManager.IsButtonDownDPadDown(base.ControllingPlayer, out base.activePlayer) || InputManager.IsKeyPressed(base.ControllingPlayer, Keys.Down, out base.activePlayer))
            {
                result = this.TrovaProssimoPezzoY(1);
            }
            return result;
        }

        /// <summary>
        /// Moves the cursor, then handles a click. D-pad input goes first, the stick is read only
        /// when the D-pad did not move the cursor, and the mouse position only when neither did. A
        /// left click, A or either trigger counts only when no click, shuffle, break or scan is
        /// running, no board animation is set, every piece is idle, the mouse is over the board and
        /// both the pointer and cursor cells hold pieces.
        /// </summary>
        private void spostaCursore(GameTime time)
        {
            if (this.processaClick)
            {
                return;
            }
            bool mossoDPad = false;
            bool mossoStick = false;
            mossoDPad = this.spostaCursoreDPad(time);
            if (!mossoDPad)
            {
                mossoStick = this.muoviCursoreConThumbStick(time);
            }
            this._MouseNow = InputManager.GetCurrentMousePosition();
            if (!mossoDPad && !mossoStick)
            {
                this.muoviCursoreConMouse(this._MouseNow.X, this._MouseNow.Y);
            }
            if (this.processaClick || this.rimescoloInCorso || this.rompoPezzi || this.lockSelezione || this.StatoAnimazione != Animation.None)
            {
                return;
            }
            Pezzo[,] array = this.pezzi;
            int upperBound = array.GetUpperBound(0);
            int upperBound2 = array.GetUpperBound(1);
            for (int i = array.GetLowerBound(0); i <= upperBound; i++)
            {
                for (int j = array.GetLowerBound(1); j <= upperBound2; j++)
                {
                    Pezzo pezzo = array[i, j];
                    if (pezzo != null && (pezzo.Animation == Animation.Muove || pezzo.StatoPezzo == Pezzo.Stato.Muove || pezzo.Animation == Animation.Mischia || pezzo.Animation == Animation.Breaking || pezzo.StatoPezzo == Pezzo.Stato.Rompe || pezzo.Animation == Animation.Cade || pezzo.StatoPezzo == Pezzo.Stato.Cade || pezzo.Animation == Animation.Gone || pezzo.Animation == Animation.Arrivo || pezzo.StatoPezzo == Pezzo.Stato.Arrivo))
                    {
                        return;
                    }
                }
            }
            if (this.mouseX < this.LeftEdge || this.mouseY < this.TopEdge || this.mouseX >= this.LeftEdge + this.Width * this.wTassello || this.mouseY >= this.TopEdge + this.Height * this.wTassello || !InputManager.IsLeftMouseButtonClicked() && !InputManager.IsButtonPressedA(base.ControllingPlayer, out base.activePlayer) && !InputManager.IsTriggerPressedLeft(base.ControllingPlayer, out base.activePlayer) && !InputManager.IsTriggerPressedRigth(base.ControllingPlayer, out base.activePlayer))
            {
                return;
            }
            if (this.pezzi[this.pointerX, this.pointerY] == null)
            {
                return;
            }
            if (this.pezzi[this.cursorX, this.cursorY] == null)
            {
                return;
            }
            this.processaClick = true;
            // In SinglePlayerMarina the pointer piece swaps with the cursor piece at any distance.
            // The swap is tried on colori first. If neither end forms a run, it is undone and
            // "clear_illegal" plays; otherwise the real swap runs and the pointer follows to the
            // cursor cell.
            if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
            {
                this.AggiornaColori();
                this.scambiaC(this.pointerX, this.pointerY, this.cursorX, this.cursorY);
                if (!this.VerificaMovimento(this.cursorX, this.cursorY) && !this.VerificaMovimento(this.pointerX, this.pointerY))
                {
                    this.scambiaC(this.pointerX, this.pointerY, this.cursorX, this.cursorY);
                    AstroMatchLite.GameManager.PlayEffect("clear_illegal");
                }
                else
                {
                    this.scambia(this.pointerX, this.pointerY, this.cursorX, this.cursorY);
                    this.pointerX = this.cursorX;
                    this.pointerY = this.cursorY;
                    if (!this.playerMoved)
                    {
                        this.playerMoved = true;
                    }
                }
            }
            else if (this.pointerSelected)
            {
                // With a piece held, clicking it again lets it go, clicking a neighbour tries the
                // swap as above, and clicking any other cell moves the hold there.
                if (this.cursorX == this.pointerX && this.cursorY == this.pointerY)
                {
                    this.pointerSelected = false;
                    this.pezzi[this.pointerX, this.pointerY].Flash(time, selected: false, clear: true);
                }
                else if (this.VerificaAdiacenza())
                {
                    this.AggiornaColori();
                    this.scambiaC(this.cursorX, this.cursorY, this.pointerX, this.pointerY);
                    if (!this.VerificaMovimento(this.cursorX, this.cursorY) && !this.VerificaMovimento(this.pointerX, this.pointerY))
                    {
                        this.scambiaC(this.cursorX, this.cursorY, this.pointerX, this.pointerY);
                        AstroMatchLite.GameManager.PlayEffect("clear_illegal");
                    }
                    else
                    {
                        this.pointerSelected = false;
                        this.pezzi[this.pointerX, this.pointerY].Flash(time, selected: false);
                        this.scambia(this.cursorX, this.cursorY, this.pointerX, this.pointerY);
                        if (!this.playerMoved)
                        {
                            this.playerMoved = true;
                        }
                    }
                }
                else
                {
                    this.pezzi[this.pointerX, this.pointerY].Flash(time, selected: false, clear: true);
                    this.pointerX = this.cursorX;
                    this.pointerY = this.cursorY;
                    this.pointerSelected = true;
                    this.pezzi[this.pointerX, this.pointerY].Flash(time, selected: true);
                }
            }
            else
            {
                // With nothing held, the clicked cell becomes the held piece.
                this.pointerX = this.cursorX;
                this.pointerY = this.cursorY;
                this.pointerSelected = true;
                this.pezzi[this.pointerX, this.pointerY].Flash(time, selected: true);
            }
            this.processaClick = false;
        }

        /// <summary>
        /// True when the cursor is exactly one cell left of, right of, above or below the pointer.
        /// Example: cursor (4,5) with pointer (3,5) is adjacent; pointer (3,4) is diagonal and is
        /// not.
        /// </summary>
        private bool VerificaAdiacenza()
        {
            if (this.cursorX - 1 != this.pointerX || this.cursorY != this.pointerY)
            {
                if (this.cursorX + 1 != this.pointerX || this.cursorY != this.pointerY)
                {
                    if (this.cursorY - 1 != this.pointerY || this.cursorX != this.pointerX)
                    {
                        if (this.cursorY + 1 == this.pointerY)
                        {
                            return this.cursorX == this.pointerX;
                        }
                        return false;
                    }
                    return true;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Reads the stick once per sensitivita milliseconds on its own timer, using the stick
        /// chosen in the gamer's settings. The mouse is nudged by 5 pixels times the stick value,
        /// with Y inverted because stick up is positive and screen Y grows downward, and is kept
        /// inside the board. Each axis beyond 0.2 then steps the cursor one cell, which also moves
        /// the mouse. Example: stick (0.5, 0) moves the mouse 2 pixels and the cursor one column to
        /// the right.
        /// </summary>
        private bool muoviCursoreConThumbStick(GameTime time)
        {
            this.inputTimeTS += time.ElapsedGameTime;
            if (this.inputTimeTS.TotalMilliseconds < (double)this.sensitivita)
            {
                return false;
            }
            this.inputTimeTS = TimeSpan.Zero;
            bool result = false;
            Vector2 vector;
            if (!AstroMatchLite.ActiveGamer.GameDefaults.MoveWithRightThumbStick)
            {
                vector = InputManager.LeftStick(base.ControllingPlayer, out base.activePlayer);
            }
            else
            {
                vector = InputManager.RightStick(base.ControllingPlayer, out base.activePlayer);
            }
            if (vector == Vector2.Zero)
            {
                return false;
            }
            this._MousePos = InputManager.GetCurrentMousePosition();
            if (vector != Vector2.Zero)
            {
                this.mouseX = (int)((float)this._MousePos.X + 5f * vector.X);
                this.mouseY = (int)((float)this._MousePos.Y - 5f * vector.Y);
            }
            // Clamped to the last pixel inside the board, so cell numbers computed from it stay in
            // range.
            if (this.mouseY >= this.TopEdge + this.Height * this.wTassello)
            {
                this.mouseY = this.TopEdge + this.Height * this.wTassello - 1;
            }
            if (this.mouseY < this.TopEdge)
            {
                this.mouseY = this.TopEdge;
            }
            if (this.mouseX >= this.LeftEdge + this.Width * this.wTassello)
            {
                this.mouseX = this.LeftEdge + this.Width * this.wTassello - 1;
            }
            if (this.mouseX < this.LeftEdge)
            {
                this.mouseX = this.LeftEdge;
            }
            Mouse.SetPosition(this.mouseX, this.mouseY);
            this._BoardX1 = (this.mouseX - this.LeftEdge) / this.wTassello;
            this._BoardY1 = (this.mouseY - this.TopEdge) / this.wTassello;
            if (vector.X > 0.2f)
            {
                result = this.TrovaProssimoPezzoX(1);
            }
            if (vector.X < -0.2f)
            {
                result = this.TrovaProssimoPezzoX(-1);
            }
            if (vector.Y > 0.2f)
            {
                result = this.TrovaProssimoPezzoY(-1);
            }
            if (vector.Y < -0.2f)
            {
                result = this.TrovaProssimoPezzoY(1);
            }
            return result;
        }

        /// <summary>
        /// Snapshot version of VerificaMovimento. When it finds a run after tempoSuggerimento
        /// seconds without a move, it also marks the real piece at (x, y) with SetSuggerisci and
        /// restarts the hint timer.
        /// </summary>
        private bool VerificaMovimentoT(Color[,] xP, int x, int y)
        {
            if (this.tipoCella[x, y] == CellType.Hidden)
            {
                return false;
            }
            this._ColT = xP[x, y];
            if (x + 2 < this.Width && this.tipoCella[x + 1, y] != CellType.Hidden && this.tipoCella[x + 2, y] != CellType.Hidden && xP[x + 1, y] == this._ColT && xP[x + 2, y] == this._ColT)
            {
                if (this.tempoUltimaMossa.TotalSeconds > (double)this.tempoSuggerimento)
                {
                    this.pezzi[x, y].SetSuggerisci();
                    this.tempoUltimaMossa = TimeSpan.Zero;
                }
                return true;
            }
            if (x - 1 >= 0 && x + 1 < this.Width && this.tipoCella[x - 1, y] != CellType.Hidden && this.tipoCella[x + 1, y] != CellType.Hidden && xP[x - 1, y] == this._ColT && xP[x + 1, y] == this._ColT)
            {
                if (this.tempoUltimaMossa.TotalSeconds > (double)this.tempoSuggerimento)
                {
                    this.pezzi[x, y].SetSuggerisci();
                    this.tempoUltimaMossa = TimeSpan.Zero;
                }
                return true;
            }
            if (x - 2 >= 0 && this.tipoCella[x - 2, y] != CellType.Hidden && this.tipoCella[x - 1, y] != CellType.Hidden && xP[x - 2, y] == this._ColT && xP[x - 1, y] == this._ColT)
            {
                if (this.tempoUltimaMossa.TotalSeconds > (double)this.tempoSuggerimento)
                {
                    this.pezzi[x, y].SetSuggerisci();
                    this.tempoUltimaMossa = TimeSpan.Zero;
                }
                return true;
            }
            if (y + 2 < this.Height && this.tipoCella[x, y + 1] != CellType.Hidden && this.tipoCella[x, y + 2] != CellType.Hidden && xP[x, y + 1] == this._ColT && xP[x, y + 2] == this._ColT)
            {
                if (this.tempoUltimaMossa.TotalSeconds > (double)this.tempoSuggerimento)
                {
                    this.pezzi[x, y].SetSuggerisci();
                    this.tempoUltimaMossa = TimeSpan.Zero;
                }
                return true;
            }
            if (y - 1 >= 0 && y + 1 < this.Height && this.tipoCella[x, y + 1] != CellType.Hidden && this.tipoCella[x, y - 1] != CellType.Hidden && xP[x, y - 1] == this._ColT && xP[x, y + 1] == this._ColT)
            {
                if (this.tempoUltimaMossa.TotalSeconds > (double)this.tempoSuggerimento)
                {
                    this.pezzi[x, y].SetSuggerisci();
                    this.tempoUltimaMossa = TimeSpan.Zero;
                }
                return true;
            }
            if (y - 2 >= 0 && this.tipoCella[x, y - 2] != CellType.Hidden && this.tipoCella[x, y - 1] != CellType.Hidden && xP[x, y - 2] == this._ColT && xP[x, y - 1] == this._ColT)
            {
                if (this.tempoUltimaMossa.TotalSeconds > (double)this.tempoSuggerimento)
                {
                    this.pezzi[x, y].SetSuggerisci();
                    this.tempoUltimaMossa = TimeSpan.Zero;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reports whether the color at (x, y) in colori lies in a line of three equal colors: two
        /// cells to the right, one on each side, or two to the left, and the same three ways
        /// vertically. Hidden cells never take part. It reads only colori, so callers refresh or
        /// trial-swap colori first. Example: red at (3,4) and (4,4) makes (2,4) true when it is
        /// red.
        /// </summary>
        private bool VerificaMovimento(int x, int y)
        {
            if (this.tipoCella[x, y] == CellType.Hidden)
            {
                return false;
            }
            this._ColVerifica = this.colori[x, y];
            if (x + 2 < this.Width && this.tipoCella[x + 1, y] != CellType.Hidden && this.tipoCella[x + 2, y] != CellType.Hidden && this.colori[x + 1, y] == this._ColVerifica && this.colori[x + 2, y] == this._ColVerifica)
            {
                return true;
            }
            if (x - 1 >= 0 && x + 1 < this.Width && this.tipoCella[x - 1, y] != CellType.Hidden && this.tipoCella[x + 1, y] != CellType.Hidden && this.colori[x - 1, y] == this._ColVerifica && this.colori[x + 1, y] == this._ColVerifica)
            {
                return true;
            }
            if (x - 2 >= 0 && this.tipoCella[x - 2, y] != CellType.Hidden && this.tipoCella[x - 1, y] != CellType.Hidden && this.colori[x - 2, y] == this._ColVerifica && this.colori[x - 1, y] == this._ColVerifica)
            {
                return true;
            }
            if (y + 2 < this.Height && this.tipoCella[x, y + 1] != CellType.Hidden && this.tipoCella[x, y + 2] != CellType.Hidden && this.colori[x, y + 1] == this._ColVerifica && this.colori[x, y + 2] == this._ColVerifica)
            {
                return true;
            }
            if (y - 1 >= 0 && y + 1 < this.Height && this.tipoCella[x, y + 1] != CellType.Hidden && this.tipoCella[x, y - 1] != CellType.Hidden && this.colori[x, y - 1] == this._ColVerifica && this.colori[x, y + 1] == this._ColVerifica)
            {
                return true;
            }
            if (y - 2 >= 0 && this.tipoCella[x, y - 2] != CellType.Hidden && this.tipoCella[x, y - 1] != CellType.Hidden && this.colori[x, y - 2] == this._ColVerifica && this.colori[x, y - 1] == this._ColVerifica)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a screen position to a cell and moves the cursor there when the cell holds a piece
        /// and differs from the current one. Integer division truncates toward zero, so positions
        /// less than one cell left of or above the board still map to column or row 0: x = 354 with
        /// LeftEdge 364 and 54-pixel cells gives 0. For this reason the click test in spostaCursore
        /// checks the board edges itself.
        /// </summary>
        private bool muoviCursoreConMouse(int x, int y)
        {
            this._MossoCursore = false;
            this.mouseX = x;
            this.mouseY = y;
            this._BoardX = (x - this.LeftEdge) / this.wTassello;
            this._BoardY = (y - this.TopEdge) / this.wTassello;
            if (this._BoardX >= 0 && this._BoardX < this.Width && this._BoardY >= 0 && this._BoardY < this.Height && this.pezzi[this._BoardX, this._BoardY] != null && (this.cursorX != this._BoardX || this.cursorY != this._BoardY))
            {
                this.cursorX = this._BoardX;
                this.cursorY = this._BoardY;
                this._MossoCursore = true;
            }
            return this._MossoCursore;
        }

        /// <summary>
        /// These overloads turn a cell into its top-left screen position, using the cell size of a
        /// background, of the board, of a piece or given sizes. Example: (2,3) with 54-pixel cells
        /// at (364,94) gives (472,256).
        /// </summary>
        protected Vector2 BoardToScreen(int x, int y, Fondo fondo)
        {
            return new Vector2(this.LeftEdge + x * fondo.Width, this.TopEdge + y * fondo.Height);
        }

        protected Vector2 BoardToScreen(int x, int y)
        {
            return new Vector2(this.LeftEdge + x * this.wTassello, this.TopEdge + y * this.wTassello);
        }

        protected Vector2 BoardToScreen(int x, int y, Pezzo pezzo)
        {
            return new Vector2(this.LeftEdge + x * pezzo.Width, this.TopEdge + y * pezzo.Height);
        }

        protected Vector2 BoardToScreen(int x, int y, int w, int h)
        {
            return new Vector2(this.LeftEdge + x * w, this.TopEdge + y * h);
        }

        /// <summary>
        /// Builds a fresh board and resets the per-game state. It picks numeroPezziEsclusi distinct
        /// types to leave out, then fills each visible cell with a background and a random piece
        /// whose color differs from its four neighbours, so no run exists at the start. All pieces
        /// share one random arrival style. It then places cursor and pointer on a random visible
        /// cell and checks that at least one move exists under the current mode's rules; if none
        /// does, it builds again.
        /// </summary>
        public virtual void NewGame()
        {
            this.gameOver = false;
            // ControlloGameOver clears its own end state on its next pass.
            this.resetGameover = true;
            this.reEnter = false;
            this.playerMoved = false;
            this.tempoRimasto = 100;
            this.pointerSelected = false;
            this.finito = false;
            this.real = 0.0;
            if (this.azzeraPunteggio)
            {
                AstroMatchLite.Punteggio = 0;
            }
            // One arrival style, from 0 to 6, shared by every piece of this board.
            int tipoArrivo = AstroMatchLite.rnd.Next(0, 7);
            PuntiSchermo = 0;
            this.esclusi.Clear();
            while (this.esclusi.Count != this.numeroPezziEsclusi)
            {
                Pezzo.Pezzi item = (Pezzo.Pezzi)AstroMatchLite.rnd.Next(0, Pezzo.PezziStr.Length);
                if (!this.esclusi.Contains(item))
                {
                    this.esclusi.Add(item);
                }
            }
            for (int i = 0; i < this.Width; i++)
            {
                for (int j = 0; j < this.Height; j++)
                {
                    if (this.pezzi[i, j] != null)
                    {
                        this.pezzi[i, j] = null;
                    }
                    if (this.tipoCella[i, j] == CellType.Hidden)
                    {
                        continue;
                    }
                    // Hidden cells get no new background or piece, so they stay empty for the
                    // whole level.
                    this.fondi[i, j] = null;
                    this.fondi[i, j] = new Fondo(this.fondoNormale);
                    this.fondi[i, j].Position = this.BoardToScreen(i, j, this.fondi[i, j]);
                    Pezzo.Pezzi pezzi;
                    bool ripeti;
                    do
                    {
                        do
                        {
                            pezzi = (Pezzo.Pezzi)AstroMatchLite.rnd.Next(0, Pezzo.PezziStr.Length);
                        }
                        while (this.esclusi.Contains(pezzi));
                        this.pezzi[i, j] = null;
                        this.pezzi[i, j] = new Pezzo(pezzi);
                        ripeti = false;
                        // Compared against the grid as it stands, which includes the left and
                        // upper cells already built. Each later cell compares back in the same
                        // way, so the finished board has no two equal neighbours.
                        if (j + 1 < this.Height && this.pezzi[i, j + 1] != null && this.pezzi[i, j].Color == this.pezzi[i, j + 1].Color)
                        {
                            ripeti = true;
                        }
                        if (j - 1 >= 0 && this.pezzi[i, j - 1] != null && this.pezzi[i, j].Color == this.pezzi[i, j - 1].Color)
                        {
                            ripeti = true;
                        }
                        if (i + 1 < this.Width && this.pezzi[i + 1, j] != null && this.pezzi[i, j].Color == this.pezzi[i + 1, j].Color)
                        {
                            ripeti = true;
                        }
                        if (i - 1 >= 0 && this.pezzi[i - 1, j] != null && this.pezzi[i, j].Color == this.pezzi[i - 1, j].Color)
                        {
                            ripeti = true;
                        }
                    }
                    while (ripeti);
                    this.pezzi[i, j].LoadContent();
                    this.pezzi[i, j].Position = this.BoardToScreen(i, j, this.pezzi[i, j]);
                    this.pezzi[i, j].Arriva(tipoArrivo);
                }
            }
            do
            {
                this.cursorX = AstroMatchLite.rnd.Next(0, this.Width);
                this.cursorY = AstroMatchLite.rnd.Next(0, this.Height);
                this.pointerX = this.cursorX;
                this.pointerY = this.cursorY;
            }
            while (this.tipoCella[this.cursorX, this.cursorY] == CellType.Hidden);
            this.beginTime = 0.0;
            this.gameState = GameState.Starting;
            // The board counts as having no move until the search below finds one.
            this.gameOver = true;
            this.AggiornaColori();
            // In SinglePlayerTradizionale any adjacent swap counts; in SinglePlayerMarina only
            // swaps with the pointer piece count, tried with every cell.
            if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerTradizionale)
            {
                for (int k = 0; k < this.Height; k++)
                {
                    for (int l = 0; l < this.Width; l++)
                    {
                        if (this.VerificaPossibili(l, k))
                        {
                            this.gameOver = false;
                        }
                        if (!this.gameOver)
                        {
                            break;
                        }
                    }
                    if (!this.gameOver)
                    {
                        break;
                    }
                }
            }
            else
            {
                if (this.VerificaMovimento(this.pointerX, this.pointerY))
                {
                    this.gameOver = false;
                }
                for (int m = 0; m < this.Height; m++)
                {
                    for (int n = 0; n < this.Width; n++)
                    {
                        this.scambiaC(n, m, this.pointerX, this.pointerY);
                        if (this.VerificaMovimento(n, m))
                        {
                            this.gameOver = false;
                        }
                        else if (this.VerificaMovimento(this.pointerX, this.pointerY))
                        {
                            this.gameOver = false;
                        }
                        this.scambiaC(n, m, this.pointerX, this.pointerY);
                        if (!this.gameOver)
                        {
                            break;
                        }
                    }
                    if (!this.gameOver)
                    {
                        break;
                    }
                }
            }
            // No move: build again. Each try is a new random board, so the recursion stops at the
            // first board that has a move.
            if (this.gameOver)
            {
                this.NewGame();
            }
            // The mouse goes to the cursor cell's corner, and ResetElapsedTime keeps the time
            // spent building from counting as one long frame.
            Vector2 vector = this.BoardToScreen(this.cursorX, this.cursorY, this.wTassello, this.wTassello);
            Mouse.SetPosition((int)vector.X, (int)vector.Y);
            ((GameComponent)AstroMatchLite.TheScreenManager).Game.ResetElapsedTime();
        }

        /// <summary>
        /// Marks every run of three or more equal colors among settled pieces. It does nothing
        /// while a click is handled, setting the count to zero then, or while another scan holds
        /// lockSelezione. Each settled piece's cell, taken from its screen position, goes to
        /// Seleziona, which marks runs through it and records their cells in selX or selY. A cell
        /// found in both lists sets fattaCroce.
        /// </summary>
        private void TrovaPezziSelezionati()
        {
            if (this.processaClick)
            {
                this.totaleSelezionati = 0;
                return;
            }
            if (this.lockSelezione)
            {
                return;
            }
            this.lockSelezione = true;
            this.AggiornaColori();
            // The count restarts here, but Selected flags set earlier are kept, and Seleziona
            // counts only pieces it newly marks.
            this.totaleSelezionati = 0;
            this._AsseXSel = false;
            this._AsseYSel = false;
            this.selX.Clear();
            this.selY.Clear();
            this.fattaCroce = false;
            Pezzo[,] array = this.pezzi;
            int upperBound = array.GetUpperBound(0);
            int upperBound2 = array.GetUpperBound(1);
            for (int i = array.GetLowerBound(0); i <= upperBound; i++)
            {
                for (int j = array.GetLowerBound(1); j <= upperBound2; j++)
                {
                    Pezzo pezzo = array[i, j];
                    if (pezzo != null && pezzo.Animation != Animation.Arrivo && pezzo.Animation != Animation.Muove && pezzo.Animation != Animation.Cade)
                    {
                        this._BoardXTPS = (int)((pezzo.Position.X - (float)this.LeftEdge) / (float)pezzo.Width);
                        this._BoardYTPS = (int)((pezzo.Position.Y - (float)this.TopEdge) / (float)pezzo.Height);
                        this.Seleziona(this._BoardXTPS, this._BoardYTPS);
                    }
                }
            }
            if (this._AsseXSel && this._AsseYSel)
            {
                foreach (Punto item in this.selX)
                {
                    if (this.selY.Contains(item))
                    {
                        this.fattaCroce = true;
                        break;
                    }
                }
            }
            this.lockSelezione = false;
        }

        /// <summary>
        /// Points for a number of cells: with puntiTessera at 9, five cells give 45.
        /// </summary>
        private int Punteggio(int totaleDeiSelezionati)
        {
            return totaleDeiSelezionati * this.puntiTessera;
        }

        /// <summary>
        /// Breaks every marked cell once the board is idle. After a 250 ms pause when other work is
        /// busy, it polls every 30 ms until no piece is breaking, falling, moving or shuffling.
        /// With three or more marks it grants bonuses by count, starts each marked piece's break
        /// with its points, adds those points to every bonus icon and moves each broken cell's
        /// background one step along Fondo. It always returns true.
        /// </summary>
        private bool BreakPieces()
        {
            if (this.rompoPezzi || this.processaClick || this.StatoAnimazione == Animation.Cade || this.StatoAnimazione == Animation.Muove || this.rimescoloInCorso)
            {
                Thread.Sleep(250);
            }
            this.rompoPezzi = true;
            this.aspettaPerRottura = true;
            while (this.aspettaPerRottura && !this.fermaThread)
            {
                this.aspettaPerRottura = false;
                Pezzo[,] array = this.pezzi;
                int upperBound = array.GetUpperBound(0);
                int upperBound2 = array.GetUpperBound(1);
                for (int i = array.GetLowerBound(0); i <= upperBound; i++)
                {
                    for (int j = array.GetLowerBound(1); j <= upperBound2; j++)
                    {
                        Pezzo pezzo = array[i, j];
                        if (pezzo != null && (pezzo.Animation == Animation.Breaking || pezzo.Animation == Animation.Cade || pezzo.Animation == Animation.Muove || pezzo.Animation == Animation.Mischia || pezzo.StatoPezzo == Pezzo.Stato.Rompe))
                        {
                            this.aspettaPerRottura = true;
                        }
                    }
                }
                Thread.Sleep(30);
            }
            if (this.totaleSelezionati > 2)
            {
                // Awards by size: 12 or more gives Distruttore and Bomba, plus Colonna and Riga
                // with a cross. 11 gives Bomba, 10 gives Distruttore, and 9 gives Riga with a
                // cross. 5 to 8 give Riga with a cross even during a bonus; 3 and 4 give nothing.
                // processoBonus blocks the other awards during a bonus break.
                if (this.totaleSelezionati >= 12)
                {
                    AstroMatchLite.GameManager.PlayEffect("Whoosh");
                    AstroMatchLite.GameManager.SetVibration((int)base.activePlayer, 0.5f);
                    if (!this.processoBonus)
                    {
                        this.bonus89[2].Quantity++;
                        this.bonus89[1].Quantity++;
                        if (this.fattaCroce)
                        {
                            this.bonus89[4].Quantity++;
                            this.bonus89[3].Quantity++;
                        }
                    }
                    this.preset = AvatarGenderNeutralAnimationPreset.Celebrate;
                    this.currentAvatar.StartAnimation(this.preset, loopAnimation: false);
                }
                else if (this.totaleSelezionati >= 5)
                {
                    if (this.totaleSelezionati >= 11)
                    {
                        if (!this.processoBonus)
                        {
                            this.bonus89[1].Quantity++;
                        }
                    }
                    else if (this.totaleSelezionati >= 10)
                    {
                        if (!this.processoBonus)
                        {
                            this.bonus89[2].Quantity++;
                        }
                    }
                    else if (this.totaleSelezionati >= 9)
                    {
                        if (!this.processoBonus && this.fattaCroce)
                        {
                            this.bonus89[3].Quantity++;
                        }
                    }
                    else if (this.fattaCroce)
                    {
                        this.bonus89[3].Quantity++;
                    }
                    this.preset = AvatarGenderNeutralAnimationPreset.Clap;
                    this.currentAvatar.StartAnimation(this.preset, loopAnimation: false);
                }
                this.StatoAnimazione = Animation.Breaking;
                Pezzo[,] array2 = this.pezzi;
                int upperBound3 = array2.GetUpperBound(0);
                int upperBound4 = array2.GetUpperBound(1);
                for (int k = array2.GetLowerBound(0); k <= upperBound3; k++)
                {
                    for (int l = array2.GetLowerBound(1); l <= upperBound4; l++)
                    {
                        Pezzo pezzo2 = array2[k, l];
                        // Only marked pieces that are not already falling, breaking or moving are
                        // broken.
                        if (pezzo2 == null || !pezzo2.Selected || pezzo2.Animation == Animation.Cade || pezzo2.Animation == Animation.Breaking || pezzo2.Animation == Animation.Muove)
                        {
                            continue;
                        }
                        // Example: with puntiTessera at 9 each cell gives 9 points, or 18 when the
                        // break contains a cross.
                        this._ZPunti = this.puntiTessera;
                        if (this.fattaCroce)
                        {
                            this._ZPunti *= 2;
                        }
                        pezzo2.Rompi(this._ZPunti);
                        BonusIcon[] array3 = this.bonus89;
                        foreach (BonusIcon bonusIcon in array3)
                        {
                            bonusIcon.AddPoints(this._ZPunti);
                        }
                        // The cell comes from the piece's screen position, in piece-sized steps.
                        this._BX = (int)((pezzo2.Position.X - (float)this.LeftEdge) / (float)pezzo2.Width);
                        this._BY = (int)((pezzo2.Position.Y - (float)this.TopEdge) / (float)pezzo2.Height);
                        // Finds the cell's current texture in Fondo and moves it to the next one.
                        // A cell already at the last texture stays there, and a cell whose texture
                        // is not in Fondo does not change.
                        for (int m = 0; m < this.Fondo.Length; m++)
                        {
                            if (this.fondi[this._BX, this._BY] != null && this.fondi[this._BX, this._BY].Sfondo == this.Fondo[m] && m + 1 < this.Fondo.Length)
                            {
                                this.fondi[this._BX, this._BY].Sfondo = this.Fondo[m + 1];
                                break;
                            }
                        }
                    }
                }
                this.fattaCroce = false;
            }
            this.rompoPezzi = false;
            return true;
        }

        /// <summary>
        /// Looks from (x, y) along the row, then along the column, for touching neighbours of the
        /// same color. Two or more on one axis make a run of three or more: they and (x, y) become
        /// Selected, each newly marked piece adds one to totaleSelezionati, and their cells stay in
        /// selX or selY. Example: red at (2,5), (3,5) and (4,5), seen from (2,5), marks all three
        /// and adds 3; seen later from (3,5), it adds nothing.
        /// </summary>
        private void Seleziona(int x, int y)
        {
            // A piece drawn at least one full cell above the top edge maps to a negative row and
            // is skipped.
            if (y < 0)
            {
                return;
            }
            if (this.pezzi[x, y] != null && this.pezzi[x, y].Animation != Animation.Arrivo && this.pezzi[x, y].Animation != Animation.Muove && this.pezzi[x, y].Animation != Animation.Cade)
            {
                this._Colore = this.pezzi[x, y].Color;
                this.alX.Clear();
                for (int i = x + 1; i < this.Width; i++)
                {
                    if (this.pezzi[i, y] == null || !(this.pezzi[i, y].Color == this._Colore))
                    {
                        break;
                    }
                    this.alX.Add(this.pezzi[i, y]);
                    this.selX.Add(new Punto(i, y));
                }
                for (int j = x - 1; j >= 0; j--)
                {
                    if (this.pezzi[j, y] == null || !(this.pezzi[j, y].Color == this._Colore))
                    {
                        break;
                    }
                    this.alX.Add(this.pezzi[j, y]);
                    this.selX.Add(new Punto(j, y));
                }
                if (this.alX.Count >= 2)
                {
                    this._AsseXSel = true;
                    if (!this.pezzi[x, y].Selected)
                    {
                        this.pezzi[x, y].Selected = true;
                        this.totaleSelezionati++;
                    }
                    for (int k = 0; k < this.alX.Count; k++)
                    {
                        if (!this.alX[k].Selected)
                        {
                            this.alX[k].Selected = true;
                            this.totaleSelezionati++;
                        }
                    }
                }
                else
                {
                    // A pair is no run: its cells must not make a cross.
                    this.selX.RemoveRange(this.selX.Count - this.alX.Count, this.alX.Count);
                }
                this.alX.Clear();
                for (int l = y + 1; l < this.Height; l++)
                {
                    if (this.pezzi[x, l] == null || !(this.pezzi[x, l].Color == this._Colore))
                    {
                        break;
                    }
                    this.alX.Add(this.pezzi[x, l]);
                    this.selY.Add(new Punto(x, l));
                }
                for (int m = y - 1; m >= 0; m--)
                {
                    if (this.pezzi[x, m] == null || !(this.pezzi[x, m].Color == this._Colore))
                    {
                        break;
                    }
                    this.alX.Add(this.pezzi[x, m]);
                    this.selY.Add(new Punto(x, m));
                }
                if (this.alX.Count >= 2)
                {
                    this._AsseYSel = true;
                    if (!this.pezzi[x, y].Selected)
                    {
                        this.pezzi[x, y].Selected = true;
                        this.totaleSelezionati++;
                    }
                    for (int n = 0; n < this.alX.Count; n++)
                    {
                        if (!this.alX[n].Selected)
                        {
                            this.alX[n].Selected = true;
                            this.totaleSelezionati++;
                        }
                    }
                }
                else
                {
                    // The same trim for the column: the points this call just added sit at the end
                    // of selY.
                    this.selY.RemoveRange(this.selY.Count - this.alX.Count, this.alX.Count);
                }
                this.alX.Clear();
            }
        }
    }
}
