// The game's high-score table: kept sorted and at a fixed size, saved and read through EasyStorage.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using EasyStorage;

namespace AstroMatchLite
{
    /// <summary>
    /// Each line of the save file is one Highscore.Encode string.
    /// </summary>
    public class HighscoreComponent : GameComponent
    {
        public static string HostType = "HighscoreComponent";

        const int MaxHighscores = 20;

        private List<Highscore> highscores = new List<Highscore>();
        private HighscoresChanged changed;
        private string fileName;

        public ISaveDevice TheEasyStorage;

        /// <summary>
        /// When set, the table is read again from storage on the next Update.
        /// </summary>
        public bool UserWantsToLoad;

        public HighscoreComponent(Game game, HighscoresChanged changed, string gameName)
            : base(game)
        {
            this.changed = changed;
            fileName = gameName + ".txt";
        }

        public override void Update(GameTime gameTime)
        {
            if (UserWantsToLoad && TheEasyStorage != null)
            {
                UserWantsToLoad = false;
                highscores.Clear();
                TheEasyStorage.Load(fileName, reader =>
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Highscore hs = new Highscore();
                        if (hs.Decode(line))
                            highscores.Add(hs);
                    }
                });
                highscores.Sort();
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Records the score under the gamertag signed in at player, then saves the table.
        /// </summary>
        public void SetNewScore(PlayerIndex player, long score, string message)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            Highscore hs = new Highscore();
            hs.When = DateTime.Now;
            hs.Gamer = gamer != null ? gamer.Gamertag : Strings.Anonimo;
            hs.Score = score;
            hs.Message = message;
            hs.IsLocal = true;
            highscores.Add(hs);
            highscores.Sort();
            if (highscores.Count > MaxHighscores)
                highscores.RemoveRange(MaxHighscores, highscores.Count - MaxHighscores);
            if (TheEasyStorage != null)
            {
                TheEasyStorage.Save(fileName, writer =>
                {
                    foreach (Highscore h in highscores)
                        writer.WriteLine(h.Encode());
                });
            }
            if (changed != null)
                changed(this, highscores[0]);
        }

        /// <summary>
        /// Fills space from the highest score down and returns how many entries it filled.
        /// </summary>
        public int GetHighscores(Highscore[] space)
        {
            int n = Math.Min(space.Length, highscores.Count);
            highscores.CopyTo(0, space, 0, n);
            return n;
        }
    }
}
