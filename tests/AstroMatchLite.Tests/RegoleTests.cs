// Rule tests of the board: lines, crosses, points, bonuses earned, the hint and the shuffle when no move is left.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AstroMatchLite;
using Xunit;

/// <summary>
/// Each job reaches a level in Tradizionale mode, lays out a known board while the level's intro is still up (the
/// board is built but no thread works on it yet), then plays it from the keyboard. The filler cells use the level's
/// excluded piece types, which never fall as new pieces, in a pattern without a pair or a move; the pieces of each
/// move use the types that do fall. New pieces may still make lines among themselves at the top of the board, so
/// every break is watched for and the score is checked against the pieces that broke.
/// </summary>
public class RegoleTests
{
    static readonly HashSet<Pezzo> Rotti = new HashSet<Pezzo>();

    static ScreenGame Livello(Partita g)
    {
        g.Press(Keys.A);
        g.WaitFor<ScreenLevelIntro>();
        return g.Screens.OfType<ScreenGame>().Single();
    }

    /// <summary>
    /// '.' filler, '#' hidden cell, '0'..'3' one excluded type, 'a'..'e' the types that fall.
    /// </summary>
    static Pezzo[,] Disponi(ScreenGame s, params string[] righe)
    {
        List<Pezzo.Pezzi> esclusi = (List<Pezzo.Pezzi>)Partita.Campo(s, "esclusi");
        Pezzo.Pezzi[] ammessi = Enum.GetValues<Pezzo.Pezzi>().Where(t => !esclusi.Contains(t)).ToArray();
        Pezzo[,] pezzi = (Pezzo[,])Partita.Campo(s, "pezzi");
        Fondo[,] fondi = (Fondo[,])Partita.Campo(s, "fondi");
        CellType[,] celle = (CellType[,])Partita.Campo(s, "tipoCella");
        Texture2D normale = (Texture2D)Partita.Campo(s, "fondoNormale");
        int sinistra = (int)Partita.Campo(s, "LeftEdge"), alto = (int)Partita.Campo(s, "TopEdge"), lato = (int)Partita.Campo(s, "wTassello");
        for (int y = 0; y < 10; y++)
        {
            for (int x = 0; x < 10; x++)
            {
                char c = righe[y][x];
                celle[x, y] = c == '#' ? CellType.Hidden : CellType.Normal;
                pezzi[x, y] = null;
                fondi[x, y] = null;
                if (c == '#')
                    continue;
                fondi[x, y] = new Fondo(normale);
                fondi[x, y].Position = new Vector2(sinistra + x * lato, alto + y * lato);
                pezzi[x, y] = new Pezzo(c == '.' ? esclusi[(x + 2 * y) % 4] : c <= '3' ? esclusi[c - '0'] : ammessi[c - 'a']);
                pezzi[x, y].LoadContent();
                pezzi[x, y].Position = new Vector2(sinistra + x * lato, alto + y * lato);
            }
        }
        // The cursor started on a cell of the level's own layout; on a hidden cell it goes to (5,5), a piece in every
        // layout here.
        if (celle[(int)Partita.Campo(s, "cursorX"), (int)Partita.Campo(s, "cursorY")] == CellType.Hidden)
        {
            foreach (string campo in new[] { "cursorX", "cursorY", "pointerX", "pointerY" })
                Imposta(s, campo, 5);
        }
        return pezzi;
    }

    static void Imposta(ScreenGame s, string campo, object valore)
    {
        typeof(ScreenGame).GetField(campo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(s, valore);
    }

    /// <summary>
    /// Closes the intro with A and waits for play to start.
    /// </summary>
    static void Inizia(Partita g, ScreenGame s)
    {
        g.Press(Keys.A);
        Attendi(g, s, () => (GameState)Partita.Campo(s, "gameState") == GameState.Started, 20, "play to start");
    }

    /// <summary>
    /// One frame, noting every piece that is breaking.
    /// </summary>
    static void Passo(Partita g, ScreenGame s)
    {
        g.Frames(1);
        foreach (Pezzo p in (Pezzo[,])Partita.Campo(s, "pezzi"))
            if (p != null && (p.StatoPezzo == Pezzo.Stato.Rompe || p.Animation == Animation.Breaking || p.Animation == Animation.Gone))
                Rotti.Add(p);
    }

    static void Attendi(Partita g, ScreenGame s, Func<bool> condizione, double secondi, string cosa)
    {
        DateTime fine = DateTime.Now.AddSeconds(secondi);
        while (!condizione())
        {
            if (DateTime.Now > fine)
                throw new Exception("Timed out waiting for " + cosa);
            Passo(g, s);
        }
    }

    /// <summary>
    /// Holds the key for one frame only: a held arrow repeats.
    /// </summary>
    static void Tocca(Partita g, ScreenGame s, Keys k)
    {
        List<Keys> tasti = (List<Keys>)Partita.Campo(g, "tasti");
        tasti.Add(k);
        Passo(g, s);
        tasti.Remove(k);
        Passo(g, s);
    }

    /// <summary>
    /// Moves the cursor with the arrows; it skips hidden cells and wraps at the edges.
    /// </summary>
    static void Vai(Partita g, ScreenGame s, int x, int y)
    {
        CellType[,] celle = (CellType[,])Partita.Campo(s, "tipoCella");
        for (int i = 0; i < 80; i++)
        {
            int cx = (int)Partita.Campo(s, "cursorX"), cy = (int)Partita.Campo(s, "cursorY");
            if (cx == x && cy == y)
                return;
            if (cx != x && (cy == y || celle[x, cy] != CellType.Hidden))
                Tocca(g, s, (x - cx + 10) % 10 <= 5 ? Keys.Right : Keys.Left);
            else
                Tocca(g, s, (y - cy + 10) % 10 <= 5 ? Keys.Down : Keys.Up);
        }
        throw new Exception("The cursor did not reach " + x + "," + y);
    }

    /// <summary>
    /// Tradizionale: A on the first piece, then A on its neighbour. A press made while the thread that finds lines
    /// holds the board is dropped by the game, so it is given again.
    /// </summary>
    static void Scambia(Partita g, ScreenGame s, int x1, int y1, int x2, int y2)
    {
        Pezzo[,] pezzi = (Pezzo[,])Partita.Campo(s, "pezzi");
        Pezzo primo = pezzi[x1, y1];
        Vai(g, s, x1, y1);
        for (int i = 0; i < 3 && !(bool)Partita.Campo(s, "pointerSelected"); i++)
            Tocca(g, s, Keys.A);
        Assert.True((bool)Partita.Campo(s, "pointerSelected"), "A did not select " + x1 + "," + y1);
        Vai(g, s, x2, y2);
        for (int i = 0; i < 3 && pezzi[x2, y2] != primo; i++)
            Tocca(g, s, Keys.A);
        Assert.True(pezzi[x2, y2] == primo, "No swap of " + x1 + "," + y1 + " with " + x2 + "," + y2);
    }

    /// <summary>
    /// Waits until the given pieces break, then checks that they and no others were selected.
    /// </summary>
    static void Rottura(Partita g, ScreenGame s, params Pezzo[] attesi)
    {
        Attendi(g, s, () => attesi.All(Rotti.Contains), 20, "the pieces to break");
        Pezzo[] selezionati = ((Pezzo[,])Partita.Campo(s, "pezzi")).Cast<Pezzo>().Where(p => p != null && p.Selected).ToArray();
        Assert.Equal(attesi.Length, selezionati.Length);
    }

    /// <summary>
    /// Nothing moves, breaks or waits to break: no line of three is left for the thread that finds lines.
    /// </summary>
    static bool Fermo(ScreenGame s)
    {
        if ((Animation)Partita.Campo(s, "StatoAnimazione") != Animation.None || (GameState)Partita.Campo(s, "gameState") != GameState.Started)
            return false;
        Pezzo[,] pezzi = (Pezzo[,])Partita.Campo(s, "pezzi");
        foreach (Pezzo p in pezzi)
            if (p != null && (p.Selected || (p.Animation != Animation.None && p.Animation != Animation.Flash) || (p.StatoPezzo != Pezzo.Stato.Normale && p.StatoPezzo != Pezzo.Stato.Puntato)))
                return false;
        Func<int, int, Color?> colore = (x, y) => x < 10 && y < 10 ? pezzi[x, y]?.Color : null;
        for (int x = 0; x < 10; x++)
            for (int y = 0; y < 10; y++)
                if (colore(x, y) != null && ((colore(x + 1, y) == colore(x, y) && colore(x + 2, y) == colore(x, y)) || (colore(x, y + 1) == colore(x, y) && colore(x, y + 2) == colore(x, y))))
                    return false;
        return true;
    }

    /// <summary>
    /// Plays until the board has been still for longer than two passes of the thread that finds lines.
    /// </summary>
    static void Assesta(Partita g, ScreenGame s)
    {
        DateTime quieto = DateTime.MaxValue;
        Attendi(g, s, () =>
        {
            if (!Fermo(s))
                quieto = DateTime.MaxValue;
            else if (quieto == DateTime.MaxValue)
                quieto = DateTime.Now;
            return (DateTime.Now - quieto).TotalSeconds > 0.6;
        }, 60, "the board to settle");
    }

    static int Punti(params Pezzo[] pezzi)
    {
        return pezzi.Sum(p => (int)Partita.Campo(p, "puntiOra"));
    }

    /// <summary>
    /// Mischia, Bomba, Distruttore, Riga, Colonna.
    /// </summary>
    static int[] Bonus(ScreenGame s)
    {
        return ((BonusIcon[])Partita.Campo(s, "bonus89")).Select(b => b.Quantity).ToArray();
    }

    /// <summary>
    /// Checks the bonuses earned since the counts were taken.
    /// </summary>
    static void Guadagnati(ScreenGame s, int[] prima, params int[] guadagno)
    {
        Assert.Equal(prima.Zip(guadagno, (a, b) => a + b), Bonus(s));
    }

    static int Stadio(ScreenGame s, int x, int y)
    {
        return Array.IndexOf((Texture2D[])Partita.Campo(s, "Fondo"), ((Fondo[,])Partita.Campo(s, "fondi"))[x, y].Sfondo);
    }

    public static void Linee()
    {
        using (Partita g = JobsTests.AlMenu(tradizionale: true))
        {
            ScreenGame s = Livello(g);
            Pezzo[,] p = Disponi(s,
                ".#........",
                ".......#..",
                "..........",
                "..........",
                "..........",
                "..#....c..",
                ".......#..",
                ".......c..",
                ".aa....c..",
                "aa2#a.cacc");
            Pezzo coppia = p[1, 8], oltreNascosta = p[4, 9], sopraNascosta = p[2, 4];
            Pezzo[] riga = { p[0, 9], p[1, 9], p[2, 8] };
            Pezzo[] colonna = { p[7, 7], p[7, 8], p[8, 9] };
            Pezzo coppia2 = p[6, 9], oltreNascosta2 = p[7, 5];
            BonusIcon[] icone = (BonusIcon[])Partita.Campo(s, "bonus89");
            // The Riga icon's counter starts 200 points short of its 50000.
            icone[3].PointsCounter = 49800;
            Inizia(g, s);

            // A row of three breaks; the pair hanging below it and the piece past the hidden cell don't.
            Scambia(g, s, 2, 8, 2, 9);
            Rottura(g, s, riga);
            Assert.False(coppia.Selected);
            Assert.False(oltreNascosta.Selected);
            Assert.Equal(3 * 70, Punti(riga));
            Assesta(g, s);
            Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { Stadio(s, 0, 9), Stadio(s, 1, 9), Stadio(s, 2, 9), Stadio(s, 4, 9) });
            // The pieces above fall one row, across the hidden cell.
            Assert.Same(coppia, p[1, 9]);
            Assert.Same(sopraNascosta, p[2, 6]);
            Assert.Null(p[2, 5]);
            Assert.Equal(new[] { 0, 0, 0, 1, 0 }, Bonus(s));
            Assert.Equal(0, icone[3].PointsCounter);

            // A column of three breaks; the pair beside it and the piece past the hidden cell don't.
            Scambia(g, s, 7, 9, 8, 9);
            Rottura(g, s, colonna);
            Assert.False(coppia2.Selected);
            Assert.False(oltreNascosta2.Selected);
            Assert.Equal(3 * 70, Punti(colonna));
            Assesta(g, s);
            Assert.Same(oltreNascosta2, p[7, 9]);
            Assert.Null(p[7, 6]);
            Assert.Equal(Punti(Rotti.ToArray()), ScreenGame.PuntiSchermo);
            Assert.Equal(new[] { 0, 0, 0, 1, 0 }, Bonus(s));
            Assert.Equal(ScreenGame.PuntiSchermo, icone[0].PointsCounter);
            Assert.Equal(ScreenGame.PuntiSchermo - 3 * 70, icone[3].PointsCounter);
        }
    }

    [Fact]
    public void LinesOfThreeBreakAndScoreButNotPairsNorAcrossHiddenCells() => Lavoro.Run(Linee);

    public static void Croci()
    {
        using (Partita g = JobsTests.AlMenu(tradizionale: true))
        {
            ScreenGame s = Livello(g);
            Pezzo[,] p = Disponi(s,
                "..........",
                "..........",
                "..........",
                ".....a....",
                "..c...aa..",
                "..c..a....",
                "ccdcca....",
                "ddcdd...c.",
                "aabaa.e.c.",
                "bbabbeece.");
            Pezzo[] dieci = { p[0, 8], p[1, 8], p[2, 9], p[3, 8], p[4, 8], p[0, 9], p[1, 9], p[2, 8], p[3, 9], p[4, 9] };
            Pezzo[] dodici = { p[0, 6], p[1, 6], p[2, 7], p[3, 6], p[4, 6], p[2, 5], p[2, 4], p[0, 7], p[1, 7], p[2, 6], p[3, 7], p[4, 7] };
            Pezzo[] rigaEColonna = { p[5, 9], p[6, 9], p[8, 9], p[7, 9], p[8, 8], p[8, 7] };
            Pezzo[] croce = { p[5, 3], p[6, 4], p[7, 4], p[5, 5], p[5, 6] };
            Inizia(g, s);
            int[] prima;

            // Two rows of five: 10 pieces, no cross: one Distruttore.
            prima = Bonus(s);
            Scambia(g, s, 2, 8, 2, 9);
            Rottura(g, s, dieci);
            Assert.Equal(10 * 70, Punti(dieci));
            Guadagnati(s, prima, 0, 0, 1, 0, 0);
            Assesta(g, s);

            // A row of five crossed by a column, over another row of five: 12 pieces with a cross, worth double:
            // Distruttore, Bomba, Riga and Colonna.
            prima = Bonus(s);
            Scambia(g, s, 2, 8, 2, 9);
            Rottura(g, s, dodici);
            Assert.Equal(12 * 140, Punti(dodici));
            Guadagnati(s, prima, 0, 1, 1, 1, 1);
            Assesta(g, s);

            // One swap makes a row and a separate column, with a pair on the row: no cross.
            prima = Bonus(s);
            Scambia(g, s, 7, 9, 8, 9);
            Rottura(g, s, rigaEColonna);
            Assert.Equal(6 * 70, Punti(rigaEColonna));
            Guadagnati(s, prima, 0, 0, 0, 0, 0);
            Assesta(g, s);

            // An L of five: a cross, worth double, and a Riga.
            prima = Bonus(s);
            Scambia(g, s, 5, 4, 5, 5);
            Rottura(g, s, croce);
            Assert.Equal(5 * 140, Punti(croce));
            Guadagnati(s, prima, 0, 0, 0, 1, 0);
            Assesta(g, s);
            Assert.Equal(Punti(Rotti.ToArray()), ScreenGame.PuntiSchermo);
        }
    }

    [Fact]
    public void CrossesScoreDoubleAndBigMatchesEarnBonuses() => Lavoro.Run(Croci);

    public static void NessunaMossa()
    {
        using (Partita g = JobsTests.AlMenu(tradizionale: true))
        {
            ScreenGame s = Livello(g);
            // One move only: the a at (2,8) down into the row. The 2 it swaps with keeps column 2 alternating, and the
            // new pieces fall where they can't line up, so no move is left after it.
            Pezzo[,] p = Disponi(s,
                ".#........",
                "..........",
                "..........",
                "..........",
                "..........",
                "..........",
                "..........",
                "..........",
                "..a.......",
                "aa2.......");
            Pezzo[] riga = { p[0, 9], p[1, 9], p[2, 8] };
            Pezzo[] mossa = { p[2, 8], p[2, 9] };
            // The idle time starts at 27 s, so the 30 s hint delay needs 3 s of play instead of 30.
            Imposta(s, "tempoUltimaMossa", TimeSpan.FromSeconds(27));
            Inizia(g, s);
            TimeSpan inattivo = TimeSpan.Zero;
            Func<Pezzo, bool> suggerito = x => (bool)Partita.Campo(x, "suggerimentoAttivo") || (bool)Partita.Campo(x, "suggerisci");
            Attendi(g, s, () =>
            {
                if (p.Cast<Pezzo>().Any(x => x != null && suggerito(x)))
                    return true;
                inattivo = (TimeSpan)Partita.Campo(s, "tempoUltimaMossa");
                return false;
            }, 15, "the hint");
            Assert.True(inattivo.TotalSeconds > 29, "hint after " + inattivo);
            Assert.Contains(p.Cast<Pezzo>().Single(x => x != null && suggerito(x)), mossa);

            // After the move no move is left: the board is shuffled without the player. Only the three columns of
            // the row are changed by the move itself.
            Pezzo[,] primaDellaMossa = (Pezzo[,])p.Clone();
            Scambia(g, s, 2, 8, 2, 9);
            Rottura(g, s, riga);
            Attendi(g, s, () => Enumerable.Range(30, 70).Any(i => p[i / 10, i % 10] != primaDellaMossa[i / 10, i % 10]), 20, "the shuffle");
            Assesta(g, s);
            Assert.Equal(Punti(Rotti.ToArray()), ScreenGame.PuntiSchermo);
        }
    }

    [Fact]
    public void HintShowsTheOnlyMoveAndNoMoveLeftShufflesTheBoard() => Lavoro.Run(NessunaMossa);
}
