/*
 * Sets up one game level screen from a level number and a difficulty, then starts it. The
 * constructor picks asset names for the background, planet layer and model, picks a randomly
 * chosen layout file, and sizes the Fondo tile array by difficulty. After the base class has run,
 * LoadContent fills Fondo from the inherited fondo fields. It also sets the points per tile, the
 * time limit, the number of excluded pieces and the music for the level. Update adds the intro
 * screen once, and UnloadContent clears Fondo after the base class has run.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace AstroMatchLite
{
    /// <summary>
    /// Most fields assigned here, such as livelloCorrente, the asset names and tempoMassimo, are
    /// inherited from ScreenGame.
    /// </summary>
    public class ScreenGameLevel : ScreenGame
    {
        /// <summary>
        /// Planet of this level, set in the constructor and passed to the intro screen. It keeps
        /// the enum's default value for a level outside 1 to 10.
        /// </summary>
        Pezzo.Pezzi pianetaCorrente;
        public ScreenGameLevel(int Livello, int Difficolta)
        {
            // Both values are stored before the branches below, which read difficoltaCorrente.
            livelloCorrente = Livello;
            difficoltaCorrente = Difficolta;
            NomeFondoNormale = "GreyTile45x45";
            NomeFondoFinale = "GoldTile45x45";
            NomeSfondoAnimatoLayer1 = "";
            // Fondo holds one tile texture per stage. Difficulty 1 gets two slots (normal and
            // final), 2 gets three slots with one medium tile, and any other value gets four slots
            // with two medium tiles.
            if (difficoltaCorrente == 1)
                Fondo = new Texture2D[2];
            else if (difficoltaCorrente == 2)
            {
                Fondo = new Texture2D[3];
                NomeFondoMedio1 = "CyanTile45x45";
            }
            else
            {
                Fondo = new Texture2D[4];
                NomeFondoMedio1 = "CyanTile45x45";
                NomeFondoMedio2 = "GreenTile45x45";
            }
            // Next(1, 6) excludes its upper bound, so num is 1 to 5 and picks one of five layout
            // files per level. The format "00" pads it, so level 3 with num 4 gives "03-04.txt".
            int num = AstroMatchLite.rnd.Next(1, 6);
            switch (livelloCorrente)
            {
                // A level outside 1 to 10 leaves the names, the planet and the model unset.
                default: break;
                // Only level 1 sets animaLayer1, and only levels 7 and 8 set nomeModello1. Every
                // level uses the same animated layer 2 asset.
                case 1: NomeSfondoStatico = "Level01Back"; NomeSfondoAnimatoLayer2 = "Level01Layer2"; NomeLayerPianeta = "Sole50"; animaLayer1 = true;
                    pianetaCorrente = Pezzo.Pezzi.Sun;
                    NomeSchemaLivello = "01-" + num.ToString("00") + ".txt";
                    nomeModello = "sole";
                    break;
                // Static backgrounds are shared: Level01Back for levels 1 and 3, Level02Back for 2
                // and 5, Level04Back for 4, and Level06Back for 6 to 10.
                case 2: NomeSfondoStatico = "Level02Back"; NomeSfondoAnimatoLayer2 = "Level01Layer2"; NomeLayerPianeta = "Luna50";
                    pianetaCorrente = Pezzo.Pezzi.Moon;
                    NomeSchemaLivello = "02-" + num.ToString("00") + ".txt";
                    nomeModello = "luna";
                    break;
                case 3: NomeSfondoStatico = "Level01Back"; NomeSfondoAnimatoLayer2 = "Level01Layer2"; NomeLayerPianeta = "Mercurio50";
                    pianetaCorrente = Pezzo.Pezzi.Mercury;
                    NomeSchemaLivello = "03-" + num.ToString("00") + ".txt";
                    nomeModello = "mercurio";
                    break;
                case 4: NomeSfondoStatico = "Level04Back"; NomeSfondoAnimatoLayer2 = "Level01Layer2"; NomeLayerPianeta = "Venere50";
                    pianetaCorrente = Pezzo.Pezzi.Venus;
                    NomeSchemaLivello = "04-" + num.ToString("00") + ".txt";
                    nomeModello = "venere";
                    break;
                case 5: NomeSfondoStatico = "Level02Back"; NomeSfondoAnimatoLayer2 = "Level01Layer2"; NomeLayerPianeta = "Marte50";
                    pianetaCorrente = Pezzo.Pezzi.Mars;
                    NomeSchemaLivello = "05-" + num.ToString("00") + ".txt";
                    nomeModello = "marte";
                    break;
                case 6: NomeSfondoStatico = "Level06Back"; NomeSfondoAnimatoLayer2 = "Level01Layer2"; NomeLayerPianeta = "Giove50";
                    pianetaCorrente = Pezzo.Pezzi.Jupiter;
                    NomeSchemaLivello = "06-" + num.ToString("00") + ".txt";
                    nomeModello = "giove";
                    break;
                case 7: NomeSfondoStatico = "Level06Back"; NomeSfondoAnimatoLayer2 = "Level01Layer2"; NomeLayerPianeta = "Saturno50";
                    pianetaCorrente = Pezzo.Pezzi.Saturn;
                    NomeSchemaLivello = "07-" + num.ToString("00") + ".txt";
                    nomeModello = "saturno";nomeModello1 = "saturnoA";
                    break;
                case 8: NomeSfondoStatico = "Level06Back"; NomeSfondoAnimatoLayer2 = "Level01Layer2"; NomeLayerPianeta = "Urano50";
                    pianetaCorrente = Pezzo.Pezzi.Uranus;
                    NomeSchemaLivello = "08-" + num.ToString("00") + ".txt";
                    nomeModello = "urano";nomeModello1 = "uranoA";
                    break;
                case 9: NomeSfondoStatico = "Level06Back"; NomeSfondoAnimatoLayer2 = "Level01Layer2"; NomeLayerPianeta = "Nettuno50";
                    pianetaCorrente = Pezzo.Pezzi.Neptune;
                    NomeSchemaLivello = "09-" + num.ToString("00") + ".txt";
                    nomeModello = "nettuno";
                    break;
                case 10: NomeSfondoStatico = "Level06Back"; NomeSfondoAnimatoLayer2 = "Level01Layer2"; NomeLayerPianeta = "Plutone50";
                    pianetaCorrente = Pezzo.Pezzi.Pluto;
                    NomeSchemaLivello = "10-" + num.ToString("00") + ".txt";
                    nomeModello = "plutone";
                    break;
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();
            // Relies on Fondo having been sized in the constructor. Slot 0 takes the normal tile
            // and the last slot the final tile, so with difficulty 1 the array is [normal, final]
            // and with difficulty 3 it is [normal, medium1, medium2, final].
            Fondo[0] = fondoNormale;
            Fondo[Fondo.Length - 1] = fondoFinale;
            if (difficoltaCorrente == 2)
                Fondo[1] = fondoMedio1;
            if (difficoltaCorrente == 3)
            {
                Fondo[1] = fondoMedio1;
                Fondo[2] = fondoMedio2;
            }
            // Every level sets puntiTessera to 70 and tempoMassimo to 480, 600 or 720 for
            // difficulty 1, 2 or 3. A difficulty outside 1 to 3 leaves tempoMassimo unchanged. A
            // level outside 1 to 10 changes none of these values and starts no music.
            switch (livelloCorrente)
            {
                default: break;
                // Music cycles through play01, play02 and play03 for levels 1 to 7; levels 8 and
                // 10 then use play03 and level 9 uses play02.
                case 1: puntiTessera = 70;
                    switch (difficoltaCorrente)
                    {
                        case 1: tempoMassimo = 8 * 60; break;
                        case 2: tempoMassimo = 10 * 60; break;
                        case 3: tempoMassimo = 12 * 60; break;
                    }
                    AstroMatchLite.GameManager.PlayMusic("play01");
                    
                    // Both game-mode branches assign the same count: 4 for levels 1 to 7.
                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        numeroPezziEsclusi = 4;
                    }
                    else
                    {numeroPezziEsclusi = 4;}
                    break;
                case 2: puntiTessera = 70;
                    switch (difficoltaCorrente)
                    {
                        case 1: tempoMassimo = 8 * 60; break;
                        case 2: tempoMassimo = 10 * 60; break;
                        case 3: tempoMassimo =12* 60; break;
                    }
                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        numeroPezziEsclusi = 4;
                    }
                    else
                    {numeroPezziEsclusi = 4;}
                    AstroMatchLite.GameManager.PlayMusic("play02");
                    break;
                case 3: puntiTessera = 70;
                    switch (difficoltaCorrente)
                    {
                        case 1: tempoMassimo = 8 * 60; break;
                        case 2: tempoMassimo = 10 * 60; break;
                        case 3: tempoMassimo = 12 * 60; break;
                    }
                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        numeroPezziEsclusi = 4;
                    }
                    else
                    {numeroPezziEsclusi = 4;}
                    AstroMatchLite.GameManager.PlayMusic("play03");
                    break;
                case 4: puntiTessera = 70;
                    switch (difficoltaCorrente)
                    {
                        case 1: tempoMassimo = 8 * 60; break;
                        case 2: tempoMassimo = 10 * 60; break;
                        case 3: tempoMassimo = 12 * 60; break;
                    }
                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        numeroPezziEsclusi = 4;
                    }
                    else
                    {numeroPezziEsclusi = 4;}
                    AstroMatchLite.GameManager.PlayMusic("play01");
                    break;
                case 5: puntiTessera = 70;
                    switch (difficoltaCorrente)
                    {
                        case 1: tempoMassimo = 8 * 60; break;
                        case 2: tempoMassimo = 10 * 60; break;
                        case 3: tempoMassimo = 12 * 60; break;
                    }
                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        numeroPezziEsclusi = 4;
                    }
                    else
                    {numeroPezziEsclusi = 4;}
                    AstroMatchLite.GameManager.PlayMusic("play02");
                    break;
                case 6: puntiTessera = 70;
                    switch (difficoltaCorrente)
                    {
                        case 1: tempoMassimo = 8 * 60; break;
                        case 2: tempoMassimo = 10 * 60; break;
                        case 3: tempoMassimo = 12 * 60; break;
                    }
                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        numeroPezziEsclusi = 4;
                    }
                    else
                    {numeroPezziEsclusi = 4;}
                    AstroMatchLite.GameManager.PlayMusic("play03");
                    break;
                case 7: puntiTessera = 70;
                    switch (difficoltaCorrente)
                    {
                        case 1: tempoMassimo =8 * 60; break;
                        case 2: tempoMassimo =10 * 60; break;
                        case 3: tempoMassimo =12 * 60; break;
                    }
                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        numeroPezziEsclusi = 4;
                    }
                    else
                    {numeroPezziEsclusi = 4;}
                    AstroMatchLite.GameManager.PlayMusic("play01");
                    break;
                case 8: puntiTessera = 70;
                    switch (difficoltaCorrente)
                    {
                        case 1: tempoMassimo = 8 * 60; break;
                        case 2: tempoMassimo = 10 * 60; break;
                        case 3: tempoMassimo = 12 * 60; break;
                    }
                    // Levels 8 to 10 exclude 5 pieces instead of 4.
                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        numeroPezziEsclusi = 5;
                    }
                    else
                    {numeroPezziEsclusi = 5;}
                    AstroMatchLite.GameManager.PlayMusic("play03");
                    break;
                case 9: puntiTessera = 70;
                    switch (difficoltaCorrente)
                    {
                        case 1: tempoMassimo = 8 * 60; break;
                        case 2: tempoMassimo = 10 * 60; break;
                        case 3: tempoMassimo = 12 * 60; break;
                    }
                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        numeroPezziEsclusi = 5;
                    }
                    else
                    {numeroPezziEsclusi = 5;}
                    AstroMatchLite.GameManager.PlayMusic("play02");
                    break;	
                case 10: puntiTessera = 70;
                    switch (difficoltaCorrente)
                    {
                        case 1: tempoMassimo = 8 * 60; break;
                        case 2: tempoMassimo = 10 * 60; break;
                        case 3: tempoMassimo = 12 * 60; break;
                    }
                    if (AstroMatchLite.GameManager.GameMode == GameMode.SinglePlayerMarina)
                    {
                        numeroPezziEsclusi = 5;
                    }
                    else
                    {numeroPezziEsclusi = 5;}
                    AstroMatchLite.GameManager.PlayMusic("play03");
                    break;
            }
        }

        /// <summary>
        /// Set once the intro screen has been added, so each level screen adds its intro only one
        /// time.
        /// </summary>
        bool IntroOk;
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // The intro is added on the first update in which this screen is active, not while it
            // is inactive.
            if (IsActive && IntroOk == false)
            {
                // layerPianeta is read at this moment, so the intro gets the value it holds on
                // that first active update.
                AstroMatchLite.TheScreenManager.AddScreen(new ScreenLevelIntro(pianetaCorrente, false, layerPianeta, difficoltaCorrente ), ControllingPlayer);

                IntroOk = true;
            }
        }

        public override void UnloadContent()
        {
            // base.UnloadContent stops the level's threads first, since breaking a tile still reads
            // Fondo. UnloadContent must not run twice, because the second run would read
            // Fondo.Length on null.
            base.UnloadContent();
            // Each slot is cleared before the array reference itself is dropped.
            for (int i = 0; i < Fondo.Length; i++)
            {
                Fondo[i] = null;
            }
            Fondo = null;
        }
    }
}
