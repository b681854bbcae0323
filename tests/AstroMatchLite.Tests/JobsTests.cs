// One test per job of the game, each played from the keyboard in a game of its own.
using Microsoft.Xna.Framework.Input;
using AstroMatchLite;
using Xunit;
using Gioco = AstroMatchLite.AstroMatchLite;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobsTests
{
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
        }
    }

    [Fact]
    public void StartReachesTheMainMenu() => Lavoro.Run(Start);
}
