namespace AstroMatchLite
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // The using block disposes the game and its content once Run returns after the window
            // closes.
            using (AstroMatchLite game = new AstroMatchLite())
            {
                VirtualGamePad.Attach(game);
                game.Run();
            }
        }
    }
}
