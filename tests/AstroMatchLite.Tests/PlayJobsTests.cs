// Job tests of playing a level (the trial demo level, swaps in both modes, bonuses, pause) and the board rules they rest on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AstroMatchLite;
using Xunit;
using Gioco = AstroMatchLite.AstroMatchLite;

public class PlayJobsTests
{
    const int Lato = 10;

    static int Intero(object o, string campo)
    {
        return (int)Partita.Campo(o, campo);
    }

    static Pezzo[,] Pezzi(ScreenGame livello)
    {
        return (Pezzo[,])Partita.Campo(livello, "pezzi");
    }

    static (int, int) Cursore(ScreenGame livello)
    {
        return (Intero(livello, "cursorX"), Intero(livello, "cursorY"));
    }

    static (int, int) Puntatore(ScreenGame livello)
    {
        return (Intero(livello, "pointerX"), Intero(livello, "pointerY"));
    }

    /// <summary>
    /// From the main menu: Start game, the demo level's intro closed with A, and the board at rest.
    /// </summary>
    static ScreenGameLevel Livello(Partita g)
    {
        g.Press(Keys.A);
        g.WaitFor<ScreenLevelIntro>();
        g.Press(Keys.A);
        ScreenGameLevel livello = g.WaitFor<ScreenGameLevel>();
        Quieta(g, livello);
        return livello;
    }

    /// <summary>
    /// Holds the key until the game has acted on it (or a frame limit), then lets go for a frame.
    /// Shorter than Press: a drawn frame of the level takes several game updates, and the cursor
    /// repeats a held arrow every 190 ms.
    /// </summary>
    static void Tocca(Partita g, Keys key, Func<bool> fatto)
    {
        List<Keys> tasti = (List<Keys>)Partita.Campo(g, "tasti");
        tasti.Add(key);
        for (int i = 0; i < 6 && !fatto(); i++)
            g.Frames(1);
        tasti.Remove(key);
        g.Frames(1);
    }

    /// <summary>
    /// Moves the board cursor to the cell with the arrow keys, one step at a time.
    /// </summary>
    internal static void Vai(Partita g, ScreenGame livello, int x, int y)
    {
        for (int i = 0; i < 60 && Cursore(livello) != (x, y); i++)
        {
            (int cx, int cy) = Cursore(livello);
            Keys key;
            if (cy != y && Pezzi(livello)[cx, y] != null)
                key = (y - cy + Lato) % Lato <= Lato / 2 ? Keys.Down : Keys.Up;
            else
                key = (x - cx + Lato) % Lato <= Lato / 2 || cy != y ? Keys.Right : Keys.Left;
            Tocca(g, key, () => Cursore(livello) != (cx, cy));
        }
        Assert.Equal((x, y), Cursore(livello));
    }

    /// <summary>
    /// True when every visible cell holds a piece at rest, none selected, and the game waits for a move.
    /// </summary>
    static bool Ferma(ScreenGame livello)
    {
        Pezzo[,] pezzi = Pezzi(livello);
        CellType[,] celle = (CellType[,])Partita.Campo(livello, "tipoCella");
        if ((GameState)Partita.Campo(livello, "gameState") != GameState.Started || (Animation)Partita.Campo(livello, "StatoAnimazione") != Animation.None)
            return false;
        foreach (Pezzo p in pezzi)
        {
            if (p != null && (p.Selected || (p.Animation != Animation.None && p.Animation != Animation.Flash) || (p.StatoPezzo != Pezzo.Stato.Normale && p.StatoPezzo != Pezzo.Stato.Puntato)))
                return false;
        }
        for (int x = 0; x < Lato; x++)
            for (int y = 0; y < Lato; y++)
                if (celle[x, y] != CellType.Hidden && pezzi[x, y] == null)
                    return false;
        return true;
    }

    /// <summary>
    /// Plays frames until the board has stayed at rest for a while (the break thread polls every 250 ms).
    /// </summary>
    static void Quieta(Partita g, ScreenGame livello)
    {
        Stopwatch tutto = Stopwatch.StartNew();
        Stopwatch ferma = Stopwatch.StartNew();
        while (ferma.ElapsedMilliseconds < 600)
        {
            Assert.True(tutto.Elapsed.TotalSeconds < 60, "the board never came to rest: " + Partita.Campo(livello, "gameState") + " " + Partita.Campo(livello, "StatoAnimazione") + " "
                + string.Join(", ", Pezzi(livello).Cast<Pezzo>().GroupBy(p => p == null ? "empty" : p.Animation + "/" + p.StatoPezzo + (p.Selected ? "/selected" : "")).Select(n => n.Key + " x" + n.Count())));
            g.Frames(1);
            if (!Ferma(livello))
                ferma.Restart();
        }
    }

    /// <summary>
    /// The colour of each cell as its index in ColoriPezzi, -1 where there is no piece.
    /// </summary>
    static int[,] Colori(ScreenGame livello)
    {
        Pezzo[,] pezzi = Pezzi(livello);
        int[,] colori = new int[Lato, Lato];
        for (int x = 0; x < Lato; x++)
            for (int y = 0; y < Lato; y++)
                colori[x, y] = pezzi[x, y] == null ? -1 : Array.IndexOf(Gioco.ColoriPezzi, pezzi[x, y].Color);
        return colori;
    }

    /// <summary>
    /// The cells of the runs of three or more through (x, y), empty when there is none.
    /// </summary>
    static List<(int, int)> Linee(int[,] c, int x, int y)
    {
        List<(int, int)> celle = new List<(int, int)>();
        if (c[x, y] < 0)
            return celle;
        int a = x;
        int b = x;
        while (a > 0 && c[a - 1, y] == c[x, y])
            a--;
        while (b < Lato - 1 && c[b + 1, y] == c[x, y])
            b++;
        if (b - a >= 2)
            celle.AddRange(Enumerable.Range(a, b - a + 1).Select(i => (i, y)));
        a = y;
        b = y;
        while (a > 0 && c[x, a - 1] == c[x, y])
            a--;
        while (b < Lato - 1 && c[x, b + 1] == c[x, y])
            b++;
        if (b - a >= 2)
            celle.AddRange(Enumerable.Range(a, b - a + 1).Select(i => (x, i)));
        return celle;
    }

    /// <summary>
    /// The cells that would break if the two cells' colours were swapped.
    /// </summary>
    static List<(int, int)> DopoScambio(int[,] colori, (int x, int y) a, (int x, int y) b)
    {
        int[,] c = (int[,])colori.Clone();
        (c[a.x, a.y], c[b.x, b.y]) = (c[b.x, b.y], c[a.x, a.y]);
        return Linee(c, a.x, a.y).Concat(Linee(c, b.x, b.y)).Distinct().ToList();
    }

    static int Passi((int x, int y) da, (int x, int y) a)
    {
        return Math.Min((a.x - da.x + Lato) % Lato, (da.x - a.x + Lato) % Lato) + Math.Min((a.y - da.y + Lato) % Lato, (da.y - a.y + Lato) % Lato);
    }

    /// <summary>
    /// Marina mode: the cells whose swap with the pointer's piece makes a line (or, for false, makes
    /// none), nearest to the cursor first.
    /// </summary>
    static IEnumerable<(int x, int y)> Scambi(ScreenGame livello, bool linea)
    {
        (int px, int py) = Puntatore(livello);
        int[,] colori = Colori(livello);
        return from x in Enumerable.Range(0, Lato)
               from y in Enumerable.Range(0, Lato)
               where colori[x, y] >= 0 && colori[x, y] != colori[px, py] && DopoScambio(colori, (px, py), (x, y)).Count > 0 == linea
               orderby Passi(Cursore(livello), (x, y))
               select (x, y);
    }

    static double Animazione(Screen schermo)
    {
        object avatar = Partita.Campo(schermo, "currentAvatar");
        object fusa = Partita.Campo(avatar, "animazione");
        return ((AvatarAnimation)Partita.Campo(fusa, "currentAnimation")).CurrentPosition.TotalSeconds;
    }

    public static void StartInTrial()
    {
        using (Partita g = JobsTests.AlMenu())
        {
            g.Press(Keys.A);
            g.WaitFor<ScreenDemoRandom>();
            g.WaitFor<ScreenLevelIntro>();
            ScreenGameLevel livello = g.Screens.OfType<ScreenGameLevel>().Single();
            Assert.Equal(3, Intero(livello, "difficoltaCorrente"));
            Assert.InRange(Intero(livello, "livelloCorrente"), 1, 10);
            // The demo loads its level once: a few seconds on, still that one level and no loading screen.
            Stopwatch tempo = Stopwatch.StartNew();
            while (tempo.Elapsed.TotalSeconds < 2)
                g.Frames(1);
            Assert.Same(livello, g.Screens.OfType<ScreenGameLevel>().Single());
            Assert.Empty(g.Screens.OfType<LoadingScreen>());
        }
    }

    [Fact]
    public void StartInTrialOpensOneDemoLevelAtDifficultyThree() => Lavoro.Run(StartInTrial);

    public static void PlayMarina()
    {
        using (Partita g = JobsTests.AlMenu())
        {
            ScreenGameLevel livello = Livello(g);
            // The player's avatar is animated during play.
            double prima = Animazione(livello);
            g.Frames(1);
            Assert.NotEqual(prima, Animazione(livello));

            // In this mode the piece under the pointer swaps with the cursor's, at any distance: a swap
            // that makes no line is refused, one that does is made, with a piece not next to the
            // pointer where the board offers one.
            (int, int) puntatore = Puntatore(livello);
            int[,] colori = Colori(livello);
            (int x, int y) vietata = Scambi(livello, false).First();
            Pezzo[,] pezzi = (Pezzo[,])Pezzi(livello).Clone();
            Vai(g, livello, vietata.x, vietata.y);
            Tocca(g, Keys.A, () => false);
            Assert.Equal(pezzi, Pezzi(livello));
            Assert.Equal(puntatore, Puntatore(livello));

            (int x, int y) buona = Scambi(livello, true).OrderBy(c => Math.Abs(c.x - puntatore.Item1) + Math.Abs(c.y - puntatore.Item2) == 1).First();
            List<(int x, int y)> linee = DopoScambio(colori, puntatore, buona);
            Vai(g, livello, buona.x, buona.y);
            Tocca(g, Keys.A, () => Puntatore(livello) == buona);
            Assert.Same(pezzi[puntatore.Item1, puntatore.Item2], Pezzi(livello)[buona.x, buona.y]);
            Assert.Same(pezzi[buona.x, buona.y], Pezzi(livello)[puntatore.Item1, puntatore.Item2]);

            // The line breaks, its points reach the score, new pieces fall into place and the cells it
            // covered move on to their next background.
            Quieta(g, livello);
            Assert.True(ScreenGame.PuntiSchermo >= linee.Count * 70, "score " + ScreenGame.PuntiSchermo);
            Fondo[,] fondi = (Fondo[,])Partita.Campo(livello, "fondi");
            Texture2D[] sfondi = (Texture2D[])Partita.Campo(livello, "Fondo");
            Assert.All(linee, c => Assert.NotSame(sfondi[0], fondi[c.x, c.y].Sfondo));
            pezzi = Pezzi(livello);
            int lato = Intero(livello, "wTassello");
            for (int x = 0; x < Lato; x++)
                for (int y = 0; y < Lato; y++)
                    if (pezzi[x, y] != null)
                        Assert.Equal(new Vector2(Intero(livello, "LeftEdge") + x * lato, Intero(livello, "TopEdge") + y * lato), pezzi[x, y].Position);
        }
    }

    [Fact]
    public void PlayMarinaSwapsAtAnyDistanceBreaksLinesAndRefills() => Lavoro.Run(PlayMarina);

    public static void PlayTradizionale()
    {
        using (Partita g = JobsTests.AlMenu(tradizionale: true))
        {
            ScreenGameLevel livello = Livello(g);
            // A piece with one neighbour it makes a line with and another it does not.
            int[,] colori = Colori(livello);
            var scelte = from x in Enumerable.Range(0, Lato)
                         from y in Enumerable.Range(0, Lato)
                         where colori[x, y] >= 0
                         let vicini = new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) }.Where(v => v.Item1 >= 0 && v.Item1 < Lato && v.Item2 >= 0 && v.Item2 < Lato && colori[v.Item1, v.Item2] >= 0 && colori[v.Item1, v.Item2] != colori[x, y]).ToList()
                         let buoni = vicini.Where(v => DopoScambio(colori, (x, y), v).Count > 0).ToList()
                         let vietati = vicini.Except(buoni).ToList()
                         where buoni.Count > 0 && vietati.Count > 0
                         orderby Passi(Cursore(livello), (x, y))
                         select (pezzo: (x, y), buono: buoni[0], vietato: vietati[0]);
            var scelta = scelte.First();

            // A selects the piece, A again lets it go, a third A takes it again.
            Vai(g, livello, scelta.pezzo.x, scelta.pezzo.y);
            Tocca(g, Keys.A, () => (bool)Partita.Campo(livello, "pointerSelected"));
            Assert.Equal(scelta.pezzo, Puntatore(livello));
            Tocca(g, Keys.A, () => !(bool)Partita.Campo(livello, "pointerSelected"));
            Assert.False((bool)Partita.Campo(livello, "pointerSelected"));
            Tocca(g, Keys.A, () => (bool)Partita.Campo(livello, "pointerSelected"));

            // A neighbour that makes no line is refused and the piece stays selected.
            Pezzo[,] pezzi = (Pezzo[,])Pezzi(livello).Clone();
            Vai(g, livello, scelta.vietato.Item1, scelta.vietato.Item2);
            Tocca(g, Keys.A, () => false);
            Assert.Equal(pezzi, Pezzi(livello));
            Assert.True((bool)Partita.Campo(livello, "pointerSelected"));
            Assert.Equal(scelta.pezzo, Puntatore(livello));

            // The neighbour that makes a line swaps, here with the left trigger.
            Vai(g, livello, scelta.buono.Item1, scelta.buono.Item2);
            Tocca(g, Keys.Z, () => !(bool)Partita.Campo(livello, "pointerSelected"));
            Assert.Same(pezzi[scelta.pezzo.x, scelta.pezzo.y], Pezzi(livello)[scelta.buono.Item1, scelta.buono.Item2]);
            Assert.Same(pezzi[scelta.buono.Item1, scelta.buono.Item2], Pezzi(livello)[scelta.pezzo.x, scelta.pezzo.y]);
        }
    }

    [Fact]
    public void PlayTradizionaleSelectsSwapsNeighboursAndDeselects() => Lavoro.Run(PlayTradizionale);

    /// <summary>
    /// Holds X until the break thread has applied the chosen bonus. Between frames it waits out the
    /// thread's 250 ms poll, so the board is read as the bonus left it, before anything breaks or
    /// falls, and its cue is still playing.
    /// </summary>
    static void Usa(Partita g, Func<bool> fatto)
    {
        List<Keys> tasti = (List<Keys>)Partita.Campo(g, "tasti");
        tasti.Add(Keys.X);
        Stopwatch tempo = Stopwatch.StartNew();
        do
        {
            Assert.True(tempo.Elapsed.TotalSeconds < 10, "the bonus was not used");
            g.Frames(1);
            for (int i = 0; i < 60 && !fatto(); i++)
                Thread.Sleep(5);
        }
        while (!fatto());
        tasti.Remove(Keys.X);
    }

    /// <summary>
    /// Uses the selected bonus and returns the cells it marked for breaking.
    /// </summary>
    static List<(int, int)> Colpite(Partita g, ScreenGame livello, BonusIcon icona, Pezzo.AzioneBonus azione)
    {
        int quanti = icona.Quantity;
        Func<Pezzo, bool> colpito = p => p != null && p.Selected && p.TipoAzioneBonusAttiva == azione;
        Usa(g, () => Pezzi(livello).Cast<Pezzo>().Any(p => colpito(p) && (p.StatoPezzo == Pezzo.Stato.Rompe || p.Animation == Animation.Breaking)));
        Assert.Equal(quanti - 1, icona.Quantity);
        return Celle(livello, (x, y) => colpito(Pezzi(livello)[x, y]));
    }

    static List<(int, int)> Celle(ScreenGame livello, Func<int, int, bool> dove)
    {
        Pezzo[,] pezzi = Pezzi(livello);
        return (from x in Enumerable.Range(0, Lato) from y in Enumerable.Range(0, Lato) where pezzi[x, y] != null && dove(x, y) select (x, y)).ToList();
    }

    /// <summary>
    /// Presses the shoulder until the bonus is the chosen one; each press moves the choice to the
    /// next bonus in stock that way.
    /// </summary>
    static void Scegli(Partita g, Keys spalla, BonusIcon[] icone, int quale)
    {
        for (int i = 0; i < 6 && !icone[quale].Selected; i++)
        {
            int prima = Array.FindIndex(icone, c => c.Selected);
            Tocca(g, spalla, () => Array.FindIndex(icone, c => c.Selected) != prima);
        }
        Assert.True(icone[quale].Selected);
    }

    public static void Bonuses()
    {
        using (Partita g = JobsTests.AlMenu())
        {
            ScreenGameLevel livello = Livello(g);
            BonusIcon[] icone = (BonusIcon[])Partita.Campo(livello, "bonus89");
            // Arranged before any input: one charge of each bonus, and the shuffle's points counter
            // one tile short of its next charge (35000 points).
            foreach (BonusIcon icona in icone)
                icona.Quantity = 1;
            icone[0].PointsCounter = 35000 - 70;

            // RB from no choice picks the first bonus in stock: Mischia. It swaps pieces with cells
            // Height / 2 rows away, so every piece keeps its row modulo 5.
            Tocca(g, Keys.E, () => icone[0].Selected);
            Assert.True(icone[0].Selected);
            Pezzo[,] prima = (Pezzo[,])Pezzi(livello).Clone();
            Usa(g, () => (GameState)Partita.Campo(livello, "gameState") == GameState.MischiaBonus && !(bool)Partita.Campo(livello, "processoBonus"));
            Pezzo[,] dopo = Pezzi(livello);
            Assert.NotEqual(prima, dopo);
            for (int x = 0; x < Lato; x++)
                for (int y = 0; y < Lato; y++)
                    if (dopo[x, y] != null)
                        Assert.Equal(Celle(livello, (i, j) => prima[i, j] == dopo[x, y]).Single().Item2 % 5, y % 5);
            Assert.Equal(0, icone[0].Quantity);
            Quieta(g, livello);

            // LB from no choice picks the last bonus in stock: Colonna, then Riga, Distruttore, Bomba.
            // Each breaks what it covers around the cursor as it stands when used.
            (int cx, int cy) = Cursore(livello);
            Scegli(g, Keys.Q, icone, 4);
            List<(int, int)> colpite = Colpite(g, livello, icone[4], Pezzo.AzioneBonus.Colonna);
            Assert.Equal(Celle(livello, (x, y) => x == cx), colpite);
            Quieta(g, livello);

            Scegli(g, Keys.Q, icone, 3);
            colpite = Colpite(g, livello, icone[3], Pezzo.AzioneBonus.Riga);
            Assert.Equal(Celle(livello, (x, y) => y == cy), colpite);
            Quieta(g, livello);

            Scegli(g, Keys.Q, icone, 2);
            colpite = Colpite(g, livello, icone[2], Pezzo.AzioneBonus.Distruttore);
            int[,] colori = Colori(livello);
            Assert.Equal(Celle(livello, (x, y) => colori[x, y] == colori[cx, cy]), colpite);
            Quieta(g, livello);

            // The bomb breaks the 3x3 block around the cursor and plays its cue once.
            Scegli(g, Keys.Q, icone, 1);
            colpite = Colpite(g, livello, icone[1], Pezzo.AzioneBonus.Bomba);
            Assert.Equal(Celle(livello, (x, y) => Math.Abs(x - cx) <= 1 && Math.Abs(y - cy) <= 1), colpite);
            object audio = Partita.Campo(g.Game, "audioEngine");
            lock (Partita.Campo(audio, "UpdateLock"))
                Assert.Single(((IList)Partita.Campo(audio, "ActiveCues")).Cast<Microsoft.Xna.Framework.Audio.Cue>(), c => c.Name == "bomba");

            // The broken tiles' points earned the shuffle one new charge.
            Assert.Equal(1, icone[0].Quantity);
        }
    }

    [Fact]
    public void BonusesAreChosenWithTheShouldersAndUsedWithX() => Lavoro.Run(Bonuses);

    public static void Pause()
    {
        using (Partita g = JobsTests.AlMenu())
        {
            ScreenGameLevel livello = Livello(g);
            g.Press(Keys.Enter);
            g.WaitFor<ScreenPause>();
            g.Press(Keys.A);
            Assert.Same(livello, g.WaitFor<ScreenGameLevel>());

            // Paused in the middle of a swap, with the line's break waiting for the pieces to arrive,
            // then quit: the level's threads end and the game goes on to the menu.
            (int x, int y) buona = Scambi(livello, true).First();
            Vai(g, livello, buona.x, buona.y);
            Tocca(g, Keys.A, () => Puntatore(livello) == buona);
            g.Press(Keys.Back);
            g.WaitFor<ScreenPause>();
            Thread[] lavori = { (Thread)Partita.Campo(livello, "controllaGameOver"), (Thread)Partita.Campo(livello, "selezionaERompi") };
            Assert.All(lavori, t => Assert.True(t.IsAlive));
            g.Press(Keys.B);
            g.WaitFor<ScreenMainMenu>();
            Assert.Empty(g.Screens.OfType<ScreenGame>());
            Assert.All(lavori, t => Assert.False(t.IsAlive));
        }
    }

    [Fact]
    public void PauseResumesOrQuitsToTheMenuStoppingTheLevelsThreads() => Lavoro.Run(Pause);

    public static void StartingBoards()
    {
        using (Partita g = JobsTests.AlMenu())
        {
            g.Press(Keys.A);
            g.WaitFor<ScreenLevelIntro>();
            g.Press(Keys.A);
            ScreenGameLevel livello = g.WaitFor<ScreenGameLevel>();
            System.Reflection.FieldInfo stato = typeof(ScreenGame).GetField("gameState", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            for (int n = 0; n < 10; n++)
            {
                // Asks for a new board as a retry does; the next frame builds it.
                stato.SetValue(livello, GameState.NeedToStart);
                g.Frames(1);
                Assert.NotEqual(GameState.NeedToStart, (GameState)stato.GetValue(livello));
                int[,] c = Colori(livello);
                for (int x = 0; x < Lato; x++)
                    for (int y = 0; y < Lato; y++)
                        if (c[x, y] >= 0)
                        {
                            Assert.True(x + 1 == Lato || c[x, y] != c[x + 1, y], "same colour at " + x + "," + y + " and its right");
                            Assert.True(y + 1 == Lato || c[x, y] != c[x, y + 1], "same colour at " + x + "," + y + " and below");
                        }
            }
        }
    }

    [Fact]
    public void NewBoardsHoldNoTwoNeighboursOfOneColourOnTheFirstRowAndColumnToo() => Lavoro.Run(StartingBoards);
}
