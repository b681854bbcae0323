// Job tests of the menu side: options, trophies, credits and help pages, buying, full screen, quitting and level select.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using AstroMatchLite;
using Xunit;
using Gioco = AstroMatchLite.AstroMatchLite;

/// <summary>
/// Each public static method is a job that the [Fact] beneath it runs through Lavoro.Run, in a
/// child process of its own with a fresh save folder. The jobs drive the game only through
/// Partita's key presses and frames. They read its private state with Partita.Campo.
/// </summary>
public class MenuJobsTests
{
    /// <summary>
    /// The volume the audio engine's category has now, 0 to 1.
    /// </summary>
    static float Volume(string categoria)
    {
        // The audio engine is a private field of GameManager. The category's live volume is the
        // first element of its private _volume array.
        AudioEngine engine = (AudioEngine)Partita.Campo(Gioco.GameManager, "engine");
        return ((float[])Partita.Campo(engine.GetCategory(categoria), "_volume"))[0];
    }

    /// <summary>
    /// The settings.xml the game saved, read back as a new instance.
    /// </summary>
    static Settings SettingsSalvati()
    {
        // .NET takes LocalApplicationData from XDG_DATA_HOME when that is set. Lavoro.Run points
        // it at a folder made for this run, so this reads only what this run saved.
        string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AstroMatch3.dat", "settings.xml");
        // The file is deserialised into a separate instance, so it is checked apart from the
        // in-memory TheSettings.
        using (FileStream stream = File.OpenRead(file))
            return (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream);
    }

    public static void Options()
    {
        using (Partita g = JobsTests.AlMenu())
        {
            // From the first main-menu item, Down then A opens the options screen.
            g.Press(Keys.Down);
            g.Press(Keys.A);
            g.WaitFor<ScreenOptions>();
            // Music 100 -> 0 (past 100 wraps), effects 100 -> 0 -> 20 -> 40, vibration off.
            g.Press(Keys.Y);
            // The music volume is read while the options screen is still open, so the change has
            // to reach the audio engine before anything is confirmed.
            Assert.Equal(0f, Volume("Music"));
            g.Press(Keys.Down);
            g.Press(Keys.Y);
            g.Press(Keys.Y);
            g.Press(Keys.Y);
            // 40 arrives as a float fraction, so it is compared to three decimal places.
            Assert.Equal(0.4f, Volume("Default"), 3);
            g.Press(Keys.Down);
            // The third row is vibration, and Y turns it off.
            g.Press(Keys.Y);
            // A confirms, which both applies and saves the settings.
            g.Press(Keys.A);
            g.WaitFor<ScreenMainMenu>();
            // The in-memory settings and the file on disk must hold the same three values.
            foreach (Settings s in new[] { Gioco.TheSettings, SettingsSalvati() })
            {
                Assert.Equal(0, s.VolumeMusica);
                Assert.Equal(40, s.VolumeEffetti);
                Assert.False(s.Vibrazione);
            }
            // The engine keeps the confirmed volumes after the screen has closed.
            Assert.Equal(0f, Volume("Music"));
            Assert.Equal(0.4f, Volume("Default"), 3);

            // Changed again, then cancelled: the saved values stay.
            g.Press(Keys.Down);
            g.Press(Keys.A);
            g.WaitFor<ScreenOptions>();
            // Music and vibration change again, but the effects row is skipped.
            g.Press(Keys.Y);
            g.Press(Keys.Down);
            g.Press(Keys.Down);
            g.Press(Keys.Y);
            // B cancels instead of confirming.
            g.Press(Keys.B);
            g.WaitFor<ScreenMainMenu>();
            // TheSettings is checked as well as the file, so cancelling must also leave the
            // in-memory copy unchanged, not just skip the save.
            foreach (Settings s in new[] { Gioco.TheSettings, SettingsSalvati() })
            {
                Assert.Equal(0, s.VolumeMusica);
                Assert.Equal(40, s.VolumeEffetti);
                Assert.False(s.Vibrazione);
            }
        }
    }

    [Fact]
    public void OptionsAreSavedOnConfirmAndKeptOnCancel() => Lavoro.Run(Options);

    public static void SavedMutedVolumes()
    {
        // Settings saved earlier with music and effects at 0, as the options screen writes them.
        Settings salvati = new Settings();
        salvati.VolumeMusica = 0;
        salvati.VolumeEffetti = 0;
        string cartella = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AstroMatch3.dat");
        // The folder is new and empty in this run, so it is created before the file is written.
        Directory.CreateDirectory(cartella);
        // This file is written before AlMenu builds the game, so the game finds it when it starts.
        using (FileStream stream = File.Create(Path.Combine(cartella, "settings.xml")))
            new XmlSerializer(typeof(Settings)).Serialize(stream, salvati);
        using (Partita g = JobsTests.AlMenu())
        {
            // A couple of frames run on the main menu before the engine is read.
            g.Frames(2);
            // Both categories must be at 0, the values written to the file above.
            Assert.Equal(0f, Volume("Music"));
            Assert.Equal(0f, Volume("Default"));
        }
    }

    [Fact]
    public void VolumesSavedAtZeroAreAppliedAtTheNextStart() => Lavoro.Run(SavedMutedVolumes);

    /// <summary>
    /// Gives the signed-in gamer progress as a won level does (ScreenGame edits the gamer's entry
    /// in TheSettings.Utenti and saves): winning levels here would take minutes of play.
    /// </summary>
    static void Progresso(int livelloMary, int difficoltaMary, int livelloTradizionale, int difficoltaTradizionale)
    {
        // A new entry for the signed-in gamertag is added rather than an existing one edited. Each
        // bonus array gets five zeroed slots.
        LivelloGamer gamer = new LivelloGamer();
        gamer.Gamertag = Gioco.ActiveGamer.Gamertag;
        gamer.LivelloMary = livelloMary;
        gamer.DifficoltaMary = difficoltaMary;
        gamer.BonusMary = new int[5];
        gamer.BonusMaryPunti = new int[5];
        gamer.LivelloTradizionale = livelloTradizionale;
        gamer.DifficoltaTradizionale = difficoltaTradizionale;
        gamer.BonusTradizionale = new int[5];
        gamer.BonusTradizionalePunti = new int[5];
        // The entry goes into the live settings and is saved, so any screen opened afterwards
        // reads this progress.
        Gioco.TheSettings.Utenti.Add(gamer);
        Settings.Save();
    }

    public static void Trophies()
    {
        using (Partita g = JobsTests.AlMenu())
        {
            // Marina: 4 levels of difficulty 2 won; Tradizionale: all of difficulty 1.
            Progresso(4, 2, 10, 1);
            // Up twice from the first menu item lands on the trophies item.
            g.Press(Keys.Up);
            g.Press(Keys.Up);
            g.Press(Keys.A);
            ScreenTrofei trofei = g.WaitFor<ScreenTrofei>();
            // gemme is indexed [mode, row, gem]. Mode 0 is checked against the Marina progress and
            // mode 1 against Tradizionale.
            Gemma[,,] gemme = (Gemma[,,])Partita.Campo(trofei, "gemme");
            for (int segnale = 0; segnale < 3; segnale++)
            {
                for (int gemma = 0; gemma < 10; gemma++)
                {
                    // An earned gem spins and reflects more.
                    bool mary = segnale == 0 || (segnale == 1 && gemma < 4);
                    Assert.Equal(mary, (bool)Partita.Campo(gemme[0, segnale, gemma], "ruota"));
                    // An earned gem reflects at 4.3 and an unearned one at 2.77, compared exactly.
                    Assert.Equal(mary ? 4.3f : 2.77f, gemme[0, segnale, gemma].reflectStrength);
                    // Tradizionale, at difficulty 1, spins only row 0.
                    Assert.Equal(segnale == 0, (bool)Partita.Campo(gemme[1, segnale, gemma], "ruota"));
                }
            }
            g.Press(Keys.B);
            g.WaitFor<ScreenMainMenu>();
            // After a second of frames, the trophies screen must be gone from the screen list, not
            // merely covered by the menu.
            g.Seconds(1);
            Assert.DoesNotContain(g.Screens, s => s is ScreenTrofei);
        }
    }

    [Fact]
    public void TrophiesShowTheGamersProgress() => Lavoro.Run(Trophies);

    public static void CreditsAndHelp()
    {
        // A bare Partita is used instead of AlMenu because the intro's own help is tested first.
        using (Partita g = new Partita())
        {
            ScreenIntro intro = g.WaitFor<ScreenIntro>();
            g.Press(Keys.Y);
            g.WaitFor<ScreenHelp>();
            g.Press(Keys.B);
            // B returns to the very same intro instance, not a new one.
            Assert.Same(intro, g.WaitFor<ScreenIntro>());

            // The first A signs in and the second goes on to the menu.
            g.Press(Keys.A);
            g.Press(Keys.A);
            g.WaitFor<ScreenMainMenu>();
            g.Press(Keys.F1);
            ScreenMainMenuHelp aiuto = g.WaitFor<ScreenMainMenuHelp>();
            // After each A, p must read 1, then 2, then 2 again, so p does not grow past 2.
            foreach (int pagina in new[] { 1, 2, 2 })
            {
                g.Press(Keys.A);
                Assert.Equal(pagina, (int)Partita.Campo(aiuto, "p"));
            }
            g.Press(Keys.B);
            // Two B presses bring p from 2 back to 0 while the help screen stays open.
            g.Press(Keys.B);
            Assert.Equal(0, (int)Partita.Campo(aiuto, "p"));
            // A third B, with p at 0, closes the help and shows the menu.
            g.Press(Keys.B);
            g.WaitFor<ScreenMainMenu>();

            // Credits, the last item: up from the first wraps to it.
            g.Press(Keys.Up);
            g.Press(Keys.A);
            ScreenCredits crediti = g.WaitFor<ScreenCredits>();
            // Credits behave the same way: A sets p to 1, and B sets it back to 0 without closing
            // the screen.
            g.Press(Keys.A);
            Assert.Equal(1, (int)Partita.Campo(crediti, "p"));
            g.Press(Keys.B);
            Assert.Equal(0, (int)Partita.Campo(crediti, "p"));
            Assert.Same(crediti, g.Top);
            // Only B with p at 0 closes the credits.
            g.Press(Keys.B);
            g.WaitFor<ScreenMainMenu>();
        }
    }

    [Fact]
    public void CreditsAndHelpPagesOpenAndCloseBack() => Lavoro.Run(CreditsAndHelp);

    public static void Buy()
    {
        using (Partita g = JobsTests.AlMenu())
        {
            Screen menu = g.Top;
            // In trial with purchasing allowed, X leaves the same menu on top and raises no
            // message box.
            g.Press(Keys.X);
            Assert.Same(menu, g.Top);
            Assert.DoesNotContain(g.Screens, s => s is ScreenMessageBox);
            Assert.True(Gioco.IsTrial);

            // Once the gamer's purchase privilege is off, X raises a message box instead.
            Gioco.ActiveGamer.Privileges.AllowPurchaseContent = false;
            g.Press(Keys.X);
            g.WaitFor<ScreenMessageBox>();
            // A dismisses the box and the same menu instance comes back.
            g.Press(Keys.A);
            Assert.Same(menu, g.WaitFor<ScreenMainMenu>());
            Assert.DoesNotContain(g.Screens, s => s is ScreenMessageBox);
        }
    }

    [Fact]
    public void BuyOpensTheMarketplaceOrSaysItCannot() => Lavoro.Run(Buy);

    public static void FullScreen()
    {
        using (Partita g = new Partita())
        {
            // graphics is read as a static field through the type, since Campo reads statics when
            // given a Type.
            GraphicsDeviceManager graphics = (GraphicsDeviceManager)Partita.Campo(typeof(Gioco), "graphics");
            g.WaitFor<ScreenIntro>();
            // The intro's help: Enter (the pad's Start too) does nothing there.
            g.Press(Keys.Y);
            ScreenHelp aiuto = g.WaitFor<ScreenHelp>();
            bool prima = graphics.IsFullScreen;
            // Alt and Enter held together for four frames must toggle full screen once, not once
            // per frame.
            g.Press(Keys.LeftAlt, Keys.Enter);
            Assert.Equal(!prima, graphics.IsFullScreen);
            g.Frames(10);
            // Enter alone, then Alt alone, toggle nothing; the two keys must be down together.
            g.Press(Keys.Enter);
            g.Press(Keys.LeftAlt);
            Assert.Equal(!prima, graphics.IsFullScreen);
            g.Press(Keys.LeftAlt, Keys.Enter);
            // A second combined press toggles back to the starting state.
            Assert.Equal(prima, graphics.IsFullScreen);
            // The help screen is still on top, so Enter did not act on it.
            Assert.Same(aiuto, g.Top);
        }
    }

    [Fact]
    public void AltEnterTogglesFullScreenOncePerPress() => Lavoro.Run(FullScreen);

    public static void BackQuits()
    {
        using (Partita g = new Partita())
        {
            g.WaitFor<ScreenIntro>();
            Assert.False(g.Exiting);
            // B held until the game asks to quit: the program's loop steps no frame after that.
            ((List<Keys>)Partita.Campo(g, "tasti")).Add(Keys.B);
            // At most four frames run, stopping at the first one where Exiting is set.
            for (int i = 0; i < 4 && !g.Exiting; i++)
                g.Frames(1);
            Assert.True(g.Exiting);
        }
    }

    [Fact]
    public void BackOnTheIntroQuitsTheGame() => Lavoro.Run(BackQuits);

    /// <summary>
    /// Checks which levels the selection screen leaves free: all of the difficulties below the
    /// given one, and levels 1 to livelliLiberi of the given one.
    /// </summary>
    static ScreenSelezioneLivello Selezione(Partita g, int difficolta, int livelliLiberi)
    {
        ScreenSelezioneLivello selezione = g.WaitFor<ScreenSelezioneLivello>();
        // riga is a two-dimensional array indexed [difficulty - 1, level - 1].
        Array righe = (Array)Partita.Campo(selezione, "riga");
        for (int d = 1; d <= 3; d++)
        {
            for (int l = 1; l <= 10; l++)
            {
                // Worked through for (2, 4): every level of difficulty 1 is free, levels 1 to 4 of
                // difficulty 2 are free, and difficulty 3 has none.
                bool libero = d < difficolta || (d == difficolta && l <= livelliLiberi);
                Assert.Equal(libero, (bool)Partita.Campo(righe.GetValue(d - 1, l - 1), "Libero"));
            }
        }
        // The next level to play is the one chosen at first.
        Assert.Equal(difficolta - 1, (int)Partita.Campo(selezione, "currDiff"));
        // currDiff and currLev are zero-based.
        Assert.Equal(livelliLiberi - 1, (int)Partita.Campo(selezione, "currLev"));
        return selezione;
    }

    public static void LevelSelect()
    {
        // Trial is turned off, so Start game leads to level selection.
        Guide.SimulateTrialMode = false;
        using (Partita g = JobsTests.AlMenu())
        {
            // Marina: 3 levels of difficulty 2 won; Tradizionale: all of difficulty 1.
            Progresso(3, 2, 10, 1);
            g.Press(Keys.A);
            // Marina progress of level 3 at difficulty 2 leaves levels 1 to 4 of difficulty 2
            // free.
            Selezione(g, 2, 4);
            g.Press(Keys.B);
            g.WaitFor<ScreenMainMenu>();
            // B goes back to the intro, and Down then A picks Tradizionale. A single A is enough
            // because the gamer is already signed in.
            g.Press(Keys.B);
            g.WaitFor<ScreenIntro>();
            g.Press(Keys.Down);
            g.Press(Keys.A);
            g.WaitFor<ScreenMainMenu>();
            g.Press(Keys.A);
            // Tradizionale progress of level 10 at difficulty 1 shows as all of difficulty 1 plus
            // level 1 of difficulty 2.
            Selezione(g, 2, 1);
            // Left to difficulty 1, up from its first level wraps to its last: Pluto, level 10.
            g.Press(Keys.Left);
            g.Press(Keys.Up);
            g.Press(Keys.A);
            g.WaitFor<ScreenLevelIntro>();
            // The level screen already exists beneath the level intro, and there is exactly one.
            ScreenGameLevel livello = g.Screens.OfType<ScreenGameLevel>().Single();
            Assert.Equal(10, (int)Partita.Campo(livello, "livelloCorrente"));
            // The chosen level and difficulty are the ones the level screen holds, and the mode is
            // still Tradizionale.
            Assert.Equal(1, (int)Partita.Campo(livello, "difficoltaCorrente"));
            Assert.Equal(GameMode.SinglePlayerTradizionale, Gioco.GameManager.GameMode);
        }
    }

    [Fact]
    public void LevelSelectFollowsProgressAndStartsTheLevel() => Lavoro.Run(LevelSelect);
}
