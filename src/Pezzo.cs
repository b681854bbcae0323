/*
 * Drives a single board piece through a two-step state machine. Rompi, Sposta and Arriva (and the
 * StatoPezzo setter) only record a request in stato. The next Update turns that request into an
 * Animation, sets stato back to Normale, and then advances whichever animation is active. Draw
 * picks the texture and source frame from the same animation field. While the piece breaks, Draw
 * also moves a score label toward a fixed target and adds the points to ScreenGame.PuntiSchermo
 * once it arrives. Flash requests that cannot take effect during a busy animation are stored and
 * replayed when the animation returns to None. LoadContent must run before Draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;

namespace AstroMatchLite
{
    /// <summary>
    /// Gestisce il pezzo, ovvero le sue animazioni
    /// </summary>
    public class Pezzo : IDisposable
    {
        /// <summary>
        /// Tipo del pezzo
        /// </summary>
        public enum Pezzi
        {
            /// <summary>
            /// The order must match PezziStr, because the constructor casts the value to an index
            /// into both PezziStr and AstroMatchLite.ColoriPezzi.
            /// </summary>
            Jupiter,
            Mars,
            Mercury,
            Moon,
            Saturn,
            Sun,
            Venus,
            Neptune,
            Uranus,
            Pluto,
        };

        /// <summary>
        /// Tipo di bonus associato
        /// </summary>
        public enum AzioneBonus
        {
            /// <summary>
            /// With None, the break animation uses the generic break texture. The other values swap
            /// in a bonus texture, and Distruttore also adds the laser phase.
            /// </summary>
            None,
            Bomba,
            Distruttore,
            Riga,
            Colonna,
        }

        /// <summary>
        /// Il tempo di animazione del pezzo quando si rompe. Viene usato anche per
        /// avvertire la Griglia (per cancellare i pezzi rotti).
        /// </summary>
        public static Double BreakTime = 0.5d;

        /// <summary>
        /// Il testo che identifica il pezzo
        /// </summary>
        public static String[] PezziStr = {"Jupiter", "Mars", "Mercury", "Moon", "Saturn", "Sun", "Venus", "Neptune", "Uranus", "Pluto"};

        /// <summary>
        /// Lo stato in cui si trova il pezzo all'istante
        /// </summary>
        public enum Stato
        {
            /// <summary>
            /// Arrivo, Cade, Muove and Rompe work as one-shot requests: Update reads them, resets
            /// stato to Normale and starts the matching animation.
            /// </summary>
            Normale,
            Arrivo,
            Selezionato,
            Puntato,
            Cade,
            Muove,
            Rompe,
        };

        /// <summary>
        /// suggerisci is raised by SetSuggerisci and consumed by the next Update.
        /// suggerimentoAttivo then stays true for 5 seconds, and during that time the idle piece is
        /// drawn with the hl overlay.
        /// </summary>
        bool suggerisci = false;
        bool suggerimentoAttivo = false;
        TimeSpan tempoSuggerimento;

        public bool Selected;

        /// <summary>
        /// Width and Height are 0 until LoadContent has loaded the base texture.
        /// </summary>
        public Int32 Width
        {
            get { return pezzo == null ? 0 : pezzo.Width; }
        }

        public Int32 Height
        {
            get { return pezzo == null ? 0 : pezzo.Height; }
        }

        /// <summary>
        /// Set to 0 or 1 to choose between the two laser start points on the piece's side of the
        /// screen.
        /// </summary>
        int _RPos = 0; // Posizione random del laser

        /// <summary>
        /// The points this break awards. They are shown in flight and added once to the screen
        /// total.
        /// </summary>
        int puntiOra = 0;

        // L'azione bonus attiva
        AzioneBonus tipoAzioneBonusAttiva = AzioneBonus.None;
        public AzioneBonus TipoAzioneBonusAttiva
        {
            get
            {
                return tipoAzioneBonusAttiva;
            }
            set
            {
                tipoAzioneBonusAttiva = value;
            }
        }

        /// <summary>
        /// 5x5 boxes at the current position and at the destination. Movement counts as finished
        /// when they overlap.
        /// </summary>
        Rectangle _R1, _R2;

        // Il tempo in cui è iniziata l'animazione Breaking
        double animationStart;

        /// <summary>
        /// Every animation strip holds 12 frames. vC is how much velocity3D drops on each
        /// SetVelocity2D call.
        /// </summary>
        const Int32 breakFrameCount = 12;
        const float vC = 0.04f;

        // L'animazione che è "attiva" nel singolo Pezzo
        int frame;

        public Vector2 CenterPosition
        {
            get
            {
                // Uses integer division of Width and Height, so an odd size puts the centre half a
                // pixel up and to the left.
                return new Vector2(position2D.X + Width / 2, position2D.Y + Height / 2);
            }
        }

        public Rectangle CenterRectangle
        {
            get
            {
                Vector2 _V = CenterPosition;
                // A 4x4 box around the centre. For example, a centre of (100,50) gives x 98..102
                // and y 48..52. It is used to detect when the laser hits.
                return new Rectangle((int)_V.X - 2, (int)_V.Y - 2, 4, 4);
            }
        }

        Animation animation;
        internal void SetSuggerisci()
        {
            suggerisci = true;
        }

        public Animation Animation
        {
            get { return animation; }
            set { animation = value; }
        }

        Stato stato;

        /// <summary>
        /// Game time in seconds when the current flash or arrival began. UpdateFlash measures
        /// frames from it.
        /// </summary>
        double conta;

        /// <summary>
        /// Pending flash start or stop, kept while a busy animation is running and applied once the
        /// animation is None.
        /// </summary>
        bool FlashRichiesto = false, StopFlashRichiesto = false;

        // Il pezzo è diviso in tre parti, una di base, una che si illumina e una che si rompe
        Texture2D breakTexture, zapVerticale, zapOrizzontale, distruttore, bomba, FlashTexture, pezzo;

        // Il colore del pezzo
        Color color, coloreAVideo;

        /// <summary>
        /// The piece name, used to build the asset names of its own textures.
        /// </summary>
        string qualePezzo;

        // La posizione del pezzo
        Vector2 position2D, LaserPosition;
        // Usato per la velocita` del movimento
        Vector2 destination2D;
        Vector2 velocity2D;
        Vector2 destinazionePunti = new Vector2(1115, 85);
        /// <summary>
        /// A 10x10 box whose corner is 5 pixels up and left of destinazionePunti. The flying score
        /// counts as arrived when its 8x8 box overlaps this box.
        /// </summary>
        Rectangle rectDestPunti = new Rectangle(1110, 80, 10, 10);
        /// <summary>
        /// Draw scale. During arrival it follows velocity3D, and during the laser phase it is the
        /// laser sprite's scale.
        /// </summary>
        float scalaArrivo = 1;
        /// <summary>
        /// Starts at 5 and falls by vC per step to a floor of 1, so arriving pieces shrink to
        /// normal size as they approach.
        /// </summary>
        float velocity3D;
        /// <summary>
        /// Chooses the starting point used by Arrivo. Values 0 to 6 have their own case, and
        /// anything else behaves like 5.
        /// </summary>
        Int32 tipoArrivo;

        // Per l'azione laser
        Texture2D laser;
        float _VecLen;
        float rotation;
        /// <summary>
        /// Laser phase flags. The first Breaking update with Distruttore sets up the shot, and
        /// Terminata is set when the laser reaches the piece centre.
        /// </summary>
        bool azioneLaserIniziata = false;
        bool azioneLaserTerminata = false;
        Vector2 posizionePunti;
        Vector2 velocityPunti;
        /// <summary>
        /// puntiArrivati is set by Draw when the score label reaches its target. puntiAggiunti
        /// makes sure the points are added only once.
        /// </summary>
        bool puntiArrivati = false;
        bool puntiAggiunti = false;

        FontType tipoFont;

        /// <summary>
        /// Indica il colore del pezzo
        /// </summary>
        public Color Color
        {
            get
            {
                return color;
            }
        }

        /// <summary>
        /// Imposta la posizione del pezzo
        /// </summary>
        public Vector2 Position
        {
            get
            {
                return position2D;
            }
            set
            {
                position2D = value;
            }
        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="QualePezzo">Il tipo del pezzo</param>
        public Pezzo(Pezzi QualePezzo)
        {
            // A value outside the range of Pezzi would throw here, because it is used directly as
            // an array index.
            color = AstroMatchLite.ColoriPezzi[(int)QualePezzo];
            coloreAVideo = AstroMatchLite.ColoriPezzi[(int)QualePezzo];
            qualePezzo = PezziStr[(int)QualePezzo];
            // The 4:3 layout uses a different score target and a smaller font.
            if (AstroMatchLite.Is4_3)
            {
                destinazionePunti = new Vector2(640, 55);
                rectDestPunti = new Rectangle(635, 50, 10, 10);
                tipoFont = FontType.HoboStd20;
            }
            else
            {
                destinazionePunti = new Vector2(1015, 85);
                rectDestPunti = new Rectangle(1010, 80, 10, 10);
                tipoFont = FontType.HoboStd36;
            }
        }

        /// <summary>
        /// Aggiorna la situazione del pezzo
        /// </summary>
        /// <param name="time">Il tempo trascorso</param>
        public void Update(GameTime time)
        {
            // Update does nothing when time is null.
            if (time != null)
            {
                // Requests are turned into animations before the switch below, so a new animation
                // takes its first step in the same frame.
                if (stato == Stato.Arrivo) UpdateImpostaArrivo(time);
                if (stato == Stato.Cade) UpdateImpostaCade(time);
                if (stato == Stato.Muove) UpdateImpostaMuove(time);
                if (stato == Stato.Rompe) UpdateImpostaRompe(time);
                if (suggerisci && !suggerimentoAttivo)
                {
                    UpdateAttivaSuggerimento(time);
                }
                else if (suggerimentoAttivo)
                {
                    this.tempoSuggerimento += time.ElapsedGameTime;
                    // Once 5 seconds have accumulated, the highlight turns off. A later
                    // SetSuggerisci can start it again.
                    if (this.tempoSuggerimento.TotalSeconds >= 5)
                    {
                        suggerimentoAttivo = false;
                    }
                }
                switch (animation)
                {
                    case Animation.Breaking: UpdateBreaking(time); break;
                    case Animation.Flash: UpdateFlash(time); break;
                    case Animation.Arrivo: UpdateArrivo(time); break;
                    case Animation.Cade: UpdateCade(time); break;
                    case Animation.Muove: UpdateMuove(time); break;
                    case Animation.None: 
                        // A stop request has priority over a start request. Each flag is cleared
                        // before it is replayed, so the replay happens only once.
                        if (StopFlashRichiesto)
                        {
                            StopFlashRichiesto = false;
                            Flash(time, false);
                        }
                        else if (FlashRichiesto)
                        {
                            FlashRichiesto = false;
                            Flash(time, true);
                        }
                        break;
                }
            }
        }

        private void UpdateAttivaSuggerimento(GameTime time)
        {
            // The count starts from this frame's elapsed time rather than zero, so that frame
            // counts toward the 5 seconds.
            tempoSuggerimento = time.ElapsedGameTime;
            suggerimentoAttivo = true;
            suggerisci = false;
            AstroMatchLite.GameManager.PlayEffect("hl");
        }

        /// <summary>
        /// Mette il pezzo in stato si Rottura
        /// </summary>
        public void Rompi(Int32 punti)
        {
            // The score label starts at the piece's top-left corner.
            puntiOra = punti;
            posizionePunti = new Vector2(position2D.X, position2D.Y);
            velocityPunti = destinazionePunti - posizionePunti;
            velocityPunti.Normalize();
            // Each step covers 1/30 of the starting distance, so the label arrives after about 30
            // Draw calls. For example, a distance of 600 pixels gives steps of 20 pixels.
            velocityPunti = Vector2.Multiply(velocityPunti, (destinazionePunti - posizionePunti).Length() / 30);
            stato = Stato.Rompe;
        }

        /// <summary>
        /// Se dobbiamo scambiare tra loro due pezzi
        /// </summary>
        /// <param name="dove">La posizione di destinazione</param>
        public void Sposta(Vector2 dove)
        {
            // Only the destination is stored. The movement itself starts on the next Update.
            destination2D = new Vector2(dove.X, dove.Y);
            stato = Stato.Muove;
        }

        public void Arriva(Int32 tipo)
        {
            tipoArrivo = tipo;
            stato = Stato.Arrivo;
        }

        private void UpdateImpostaMuove(GameTime time)
        {
            // stato is reset first so the request starts the animation only once.
            stato = Stato.Normale;
            Muove(time);
        }

        void Muove(GameTime time)
        {
            if (time != null)
            {
                // velocity3D is reset and SetVelocity2D is called here, but UpdateMuove works out
                // its own step each frame.
                velocity3D = 5;
                SetVelocity2D();

                animationStart = time.TotalGameTime.TotalSeconds;
                animation = Animation.Muove;
                conta = time.TotalGameTime.TotalSeconds;
            }
        }

        private void UpdateMuove(GameTime time)
        {
            velocity2D = destination2D - position2D;
            velocity2D.Normalize();
            // Moves 1/7.5 of the remaining distance per Update, so the piece slows as it nears the
            // target. For example, at 150 pixels away it moves 20, then about 17.3.
            velocity2D = Vector2.Multiply(velocity2D, (destination2D - position2D).Length() / 7.5f);
            position2D += velocity2D;
            _R1 = new Rectangle((int)position2D.X, (int)position2D.Y, 5, 5);
            _R2 = new Rectangle((int)destination2D.X, (int)destination2D.Y, 5, 5);
            // When the piece already sits on the destination, normalizing the zero vector gives
            // NaN. The NaN test catches that case and snaps the piece into place.
            if (_R1.Intersects(_R2) || float.IsNaN(position2D.X) || float.IsNaN(position2D.Y))
            {
                animation = Animation.None;
                position2D = destination2D;
            }
        }

        private void UpdateImpostaCade(GameTime time)
        {
            stato = Stato.Normale;
            Cade(time);
            AstroMatchLite.GameManager.PlayEffect("drop3");
        }

        void Cade(GameTime time)
        {
            if (time != null)
            {
                // The current slot becomes the destination, and the piece restarts 10 pixels above
                // the top of the screen in the same column.
                destination2D = new Vector2(position2D.X, position2D.Y);
                velocity3D = 5;
                float _R = position2D.X;
                float _B = -10;
                position2D = new Vector2(_R, _B);
                SetVelocity2D();

                animationStart = time.TotalGameTime.TotalSeconds;
                animation = Animation.Cade;
                conta = time.TotalGameTime.TotalSeconds;
            }
        }

        private void UpdateCade(GameTime time)
        {
            // Moves at a steady speed: the unit direction divided by 0.13, about 7.7 pixels per
            // Update.
            SetVelocity2D();
            position2D += velocity2D;
            _R1 = new Rectangle((int)position2D.X, (int)position2D.Y, 5, 5);
            _R2 = new Rectangle((int)destination2D.X, (int)destination2D.Y, 5, 5);
            if (_R1.Intersects(_R2))
            {
                animation = Animation.None;
                position2D = destination2D;
            }
        }

        private void UpdateArrivo(GameTime time)
        {
            // Flash frames keep cycling while the piece flies in, scaled down by scalaArrivo.
            UpdateFlash(time);
            SetVelocity2D();
            position2D += velocity2D;
            _R1 = new Rectangle((int)position2D.X, (int)position2D.Y, 5, 5);
            _R2 = new Rectangle((int)destination2D.X, (int)destination2D.Y, 5, 5);
            if (_R1.Intersects(_R2))
            {
                position2D = destination2D;
                scalaArrivo = 1;
                animation = Animation.None;
                // After the scale is reset, Flash with false moves the animation from None back to
                // a steady state with stato set to Normale.
                Flash(time, false);
            }
        }

        private void UpdateImpostaArrivo(GameTime time)
        {
            stato = Stato.Normale;
            Arrivo(time);
        }

        /// <summary>
        /// Fa lampeggiare il pezzo selezionandolo
        /// </summary>
        /// <param name="time">Da GameComponent</param>
        private void UpdateFlash(GameTime time)
        {
            // Runs at 10 frames per second and cycles every 1.2 seconds. For example, 0.75 seconds
            // after conta gives 7.5, which becomes frame 7.
            frame = (int)((((time.TotalGameTime.TotalSeconds - conta) * 10) % breakFrameCount));
        }

        private void UpdateLaser(GameTime time)
        {
        }

        /// <summary>
        /// Gestisce l'aminazione di rottura del pezzo
        /// </summary>
        /// <param name="time"></param>
        private void UpdateBreaking(GameTime time)
        {
            // With the Distruttore bonus, a laser first flies to the piece, and the break frames
            // start only after it hits.
            if (tipoAzioneBonusAttiva == AzioneBonus.Distruttore)
            {
                if (!azioneLaserIniziata || !azioneLaserTerminata)
                {
                    if (!azioneLaserIniziata)
                    {
                        azioneLaserIniziata = true;
                        destination2D = CenterPosition;
                        // rnd.Next(2) returns 0 or 1.
                        _RPos = AstroMatchLite.rnd.Next(2);
                        int _width = 1280;
                        if (AstroMatchLite.Is4_3) _width = 800;
                        // Pieces on the right half of the screen get the laser from right-side
                        // start points, and pieces on the left half from left-side ones.
                        if (destination2D.X > _width / 2)
                        {
                            if (_RPos == 0)
                            {
                                if (!AstroMatchLite.Is4_3) LaserPosition = new Vector2(960, 720);
                                else LaserPosition = new Vector2(600, 600);
                            }
                            else
                            {
                                if (!AstroMatchLite.Is4_3) LaserPosition = new Vector2(1280, 360);
                                else LaserPosition = new Vector2(800, 300);
                            }
                        }
                        else
                        {
                            if (_RPos == 0)
                            {
                                if (!AstroMatchLite.Is4_3) LaserPosition = new Vector2(320, 720);
                                else LaserPosition = new Vector2(200, 600);
                            }
                            else
                            {
                                if (!AstroMatchLite.Is4_3) LaserPosition = new Vector2(0, 360);
                                else LaserPosition = new Vector2(0, 300);
                            }
                        }
                        velocity2D = destination2D - LaserPosition;
                        _VecLen = velocity2D.Length();
                        velocity2D.Normalize();
                        // Each step covers 1/20 of the starting distance, so the laser reaches the
                        // centre in about 20 Updates. For example, a distance of 400 pixels gives
                        // steps of 20 pixels.
                        velocity2D = Vector2.Multiply(velocity2D, (destination2D - LaserPosition).Length() / 20f);
                        // The starting laser scale is the distance modulo 4, so it lies in [0, 4).
                        // For example, 402.5 % 4 = 2.5. It then drops by 0.1 per step to a floor
                        // of 0.25.
                        scalaArrivo = (_VecLen % 4);
                        // The angle of the travel direction, measured from the +Y axis and
                        // negated, used to rotate the laser sprite.
                        rotation = (float)Math.Atan2(velocity2D.X, velocity2D.Y) * -1;
                        AstroMatchLite.GameManager.PlayEffect("Shot");
                    }
                    else
                    {
                        LaserPosition += velocity2D;
                        scalaArrivo -= .1f;
                        if (scalaArrivo < 0.25) scalaArrivo = 0.25f;
                        if (CenterRectangle.Intersects(new Rectangle((int)LaserPosition.X - 2, (int)LaserPosition.Y - 2, 4, 4)))
                        {
                            azioneLaserTerminata = true;
                            // The break timer restarts at the moment of impact, so the break
                            // frames run after the hit.
                            animationStart = time.TotalGameTime.TotalSeconds;
                        }
                    }
                    // Returns early, so the break frames do not advance while the laser is still
                    // in flight.
                    return;
                }
            }
            // Gone needs both the break time to have passed and the score label to have arrived.
            // For example, 0.25 seconds into the break gives 0.25 / 0.5 * 12 = frame 6.
            if (time.TotalGameTime.TotalSeconds - animationStart > BreakTime && puntiArrivati)
            {
                animation = Animation.Gone;
                frame = breakFrameCount;
            }
            else frame = (int)((time.TotalGameTime.TotalSeconds - animationStart) / BreakTime * breakFrameCount);
        }

        /// <summary>
        /// Disegna il pezzo
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(RelativeSpriteBatch spriteBatch)
        {
            DrawPezzo2D(spriteBatch);
        }

        void DrawPezzo2D(RelativeSpriteBatch spriteBatch)
        {
            switch (animation)
            {
                case Animation.Breaking:
                case Animation.Gone:
                    // The score label moves forward on each Draw call, not each Update, so its
                    // speed follows the draw rate.
                    if (rectDestPunti.Intersects(new Rectangle((int)posizionePunti.X - 4, (int)posizionePunti.Y - 4, 8, 8)))
                    {
                        puntiArrivati = true;
                    }
                    if (!puntiArrivati)
                    {
                        posizionePunti += velocityPunti;
                        FontManager.DisplayString(puntiOra.ToString(), posizionePunti, Color.Yellow, tipoFont);
                    }
                    else if (!puntiAggiunti)
                    {
                        // puntiAggiunti ensures the points are added to the screen total only
                        // once.
                        ScreenGame.PuntiSchermo += puntiOra;
                        puntiAggiunti = true;
                    }
                    Texture2D _TF;
                    switch (tipoAzioneBonusAttiva)
                    {
                        case AzioneBonus.Bomba:
                            _TF = bomba;
                            break;
                        case AzioneBonus.Colonna:
                            _TF = zapVerticale;
                            break;
                        case AzioneBonus.Riga:
                            _TF = zapOrizzontale;
                            break;
                        case AzioneBonus.Distruttore:
                            // Until the laser hits, Draw shows the laser sprite and the first
                            // frame of the intact piece.
                            if (!azioneLaserTerminata)
                            {
                                spriteBatch.Draw(laser, LaserPosition, null, Color.White, rotation, new Vector2(laser.Width / 2, laser.Height / 2), scalaArrivo, SpriteEffects.None, 0);
                                _TF = pezzo;
                                frame = 0;
                            }
                            else
                            {
                                _TF = distruttore;
                            }
                            break;
                        default:
                            _TF = breakTexture;
                            break;
                    }
                    // Picks frame number frame from a horizontal strip of frames, each Width by
                    // Height in size.
                    spriteBatch.Draw(_TF, Position, new Rectangle(frame * Width, 0, Width, Height), Color.White);
                    break;
                case Animation.Flash:
                    spriteBatch.Draw(FlashTexture, position2D, new Rectangle(frame * Width, 0, Width, Height), coloreAVideo);
                    break;
                case Animation.Arrivo:
                    // Scaling uses the top-left origin, so the arriving piece shrinks toward its
                    // top-left corner.
                    spriteBatch.Draw(FlashTexture, position2D, new Rectangle(frame * Width, 0, Width, Height), coloreAVideo, 0, Vector2.Zero, scalaArrivo, SpriteEffects.None, 0);
                    break;
                case Animation.Cade:
                    spriteBatch.Draw(pezzo, position2D, coloreAVideo);
                    break;
                case Animation.Muove:
                    spriteBatch.Draw(pezzo, position2D, coloreAVideo);
                    break;
                default:
                    // While the hint is active, the piece is drawn untinted and the hl texture is
                    // drawn over it.
                    if (!suggerimentoAttivo)
                    {
                        spriteBatch.Draw(pezzo, Position, coloreAVideo);
                    }
                    else
                    {
                        spriteBatch.Draw(pezzo, Position, Color.White);
                        spriteBatch.Draw(hl, Position, Color.White);
                    }
                    break;
            }
        }

        private void UpdateImpostaRompe(GameTime time)
        {
            stato = Stato.Normale;
            // stato is reset so the break starts only once per Rompi.
            Break(time);
        }

        /// <summary>
        /// Fa iniziare l'animazione del pezzo che si rompe
        /// </summary>
        /// <param name="time">Da GameComponent</param>
        void Break(GameTime time)
        {
            animationStart = time.TotalGameTime.TotalSeconds;
            animation = Animation.Breaking;
            AstroMatchLite.GameManager.PlayEffect("clear_bonus");
        }

        /// <summary>
        /// Every call lowers velocity3D by 0.04 until it reaches 1. Starting from 5, that takes
        /// about 100 calls, and scalaArrivo follows the same value.
        /// </summary>
        void SetVelocity2D()
        {
            velocity2D = destination2D - position2D;
            velocity2D.Normalize();
            // Dividing the unit vector by 0.13 gives a step of about 7.7 pixels toward
            // destination2D.
            velocity2D = Vector2.Divide(velocity2D, .13f);
            if (velocity3D - vC < 1)
            {
                velocity3D = 1f;
            }
            else
            {
                velocity3D -= vC;
            }
            scalaArrivo = velocity3D;
        }

        public void Arrivo(GameTime time)
        {
            // The current slot becomes the destination, and the piece is moved to a start point
            // chosen by tipoArrivo.
            destination2D = new Vector2(position2D.X, position2D.Y);
            velocity3D = 5;
            float _R, _B;
            switch (tipoArrivo)
            {
                case 0:
                    // Case 0 starts from a random point inside the viewport. Cases 1 to 4 start
                    // from the viewport corners, case 6 from 20 pixels left of the same row, and
                    // case 5 and any other value from 20 pixels above the same column.
                    _R = AstroMatchLite.rnd.Next(AstroMatchLite.GraphicsDevice.Viewport.Width);
                    _B = AstroMatchLite.rnd.Next(AstroMatchLite.GraphicsDevice.Viewport.Height);
                    break;
                case 1: _R = 0; _B = 0; break;
                case 2: _R = AstroMatchLite.GraphicsDevice.Viewport.Width; _B = AstroMatchLite.GraphicsDevice.Viewport.Height; break;
                case 3: _R = 0; _B = AstroMatchLite.GraphicsDevice.Viewport.Height; break;
                case 4: _R = AstroMatchLite.GraphicsDevice.Viewport.Width; _B = 0; break;
                case 5: _R = position2D.X; _B = -20; break;
                case 6: _R = -20; _B = position2D.Y; break;
                default: _R = position2D.X; _B = -20; break;
            }
            position2D = new Vector2(_R, _B);
            SetVelocity2D();

            animationStart = time.TotalGameTime.TotalSeconds;
            animation = Animation.Arrivo;
            conta = time.TotalGameTime.TotalSeconds;
        }
        /// <summary>
        /// With selected true, starts the Flash animation and sets stato to Puntato. With false,
        /// returns to None and sets stato to Normale. A change that cannot be applied right away is
        /// stored as a pending request.
        /// </summary>
        public void Flash(GameTime time, Boolean selected, Boolean clear)
        {
            if (time != null)
            {
                // Both pending flags are cleared first, so only the most recent request can be
                // pending.
                FlashRichiesto = false;
                StopFlashRichiesto = false;
                if (selected)
                {
                    // clear only skips the None check. Breaking, Gone, Muove and Cade are never
                    // interrupted, and the request is stored instead.
                    if (animation == Animation.None || clear)
                    {
                        if (animation != Animation.Breaking && animation != Animation.Muove && animation != Animation.Gone && animation != Animation.Cade)
                        {
                            animation = Animation.Flash;
                            stato = Stato.Puntato;
                            conta = time.TotalGameTime.TotalSeconds;
                            return;
                        }
                    }
                    // A start request is stored only when the piece is not already flashing.
                    if (animation != Animation.Flash)
                    {
                        FlashRichiesto = true;
                    }
                }
                else
                {
                    // A stop takes effect from None or Flash, or from any other animation when
                    // clear is set, unless the piece is breaking, gone, moving or falling.
                    if (animation == Animation.None || animation == Animation.Flash || clear)
                    {
                        if (animation != Animation.Gone && animation != Animation.Breaking && animation != Animation.Muove && animation != Animation.Cade)
                        {
                            animation = Animation.None;
                            stato = Stato.Normale;
                            return;
                        }
                    }
                    // Reached when the stop could not be applied now, so it is kept for the next
                    // Update that finds the animation at None.
                    StopFlashRichiesto = true;
                }
            }
        }

        /// <summary>
        /// The same as calling the three-argument overload with clear set to false.
        /// </summary>
        public void Flash(GameTime time, Boolean selected)
        {
            Flash(time, selected, false);
        }
        /// <summary>
        /// Per sapere o cambiare lo stato del pezzo
        /// </summary>
        public Stato StatoPezzo
        {
            get { return stato; }
            set { stato = value; }
        }

        /// <summary>
        /// Carica le texture
        /// </summary>
        public void LoadContent()
        {
            // Asset names are "Textures/" plus the AstroMatchLite.p43 prefix plus a name. The
            // piece's own textures use qualePezzo, for example the name plus "Flash".
            breakTexture = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "break");
            zapVerticale = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "ZapColonnaB");
            zapOrizzontale = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "ZapLineaB");
            distruttore = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "DistruttoreB");
            laser = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "laser");
            bomba = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "BombaB");
            FlashTexture = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + qualePezzo + "Flash");
            pezzo = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + qualePezzo);
            hl = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "hl");
        }

        /// <summary>
        /// The highlight overlay drawn while a hint is active.
        /// </summary>
        Texture2D hl;

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Only clears the references. It does not call Dispose on the textures, which belong
            // to the content manager that loaded them.
            breakTexture = null;
            FlashTexture = null;
            zapVerticale = null;
            zapOrizzontale = null;
            distruttore = null;
            laser = null;
            bomba = null;
            pezzo = null;
        }
    }
}
