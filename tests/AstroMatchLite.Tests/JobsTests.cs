// One test per job of the game, each played from the keyboard in a game of its own.
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using AstroMatchLite;
using Xunit;
using Gioco = AstroMatchLite.AstroMatchLite;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobsTests
{
    [DllImport("libSDL2-2.0.so.0")]
    static extern int SDL_JoystickDetachVirtual(int deviceIndex);

    /// <summary>
    /// Splash, intro, sign-in (the first A signs in, the second goes on) and the mode chosen.
    /// </summary>
    public static Partita AlMenu(bool tradizionale = false)
    {
        Partita g = new Partita();
        g.WaitFor<ScreenSplash>();
        g.WaitFor<ScreenIntro>();
        if (tradizionale)
            g.Press(Keys.Down);
        g.Press(Keys.A);
        g.Press(Keys.A);
        g.WaitFor<ScreenMainMenu>();
        return g;
    }

    public static void Start()
    {
        using (Partita g = AlMenu(tradizionale: true))
        {
            Assert.Equal(GameMode.SinglePlayerTradizionale, Gioco.GameManager.GameMode);
            Assert.Equal(System.Environment.UserName, Gioco.ActiveGamer.Gamertag);

            // The menu's cursor turns with the time the menu is up.
            GameTime tempo = (GameTime)Partita.Campo(g.Game, "_gameTime");
            double inizio = tempo.TotalGameTime.TotalSeconds;
            float prima = (float)Partita.Campo(g.Top, "menuTime");
            g.Seconds(1);
            Assert.Equal(tempo.TotalGameTime.TotalSeconds - inizio, (float)Partita.Campo(g.Top, "menuTime") - prima, 2);

            // The pad unplugged: the next frame reports it (one update a frame, with no catching up).
            g.Game.IsFixedTimeStep = false;
            Assert.Equal(0, SDL_JoystickDetachVirtual(0));
            g.Frames(1);
            Assert.True(InputManager.HasPadBeenDisconnected(PlayerIndex.One));
        }
    }

    [Fact]
    public void StartReachesTheMainMenu() => Lavoro.Run(Start);
}
