using System;
using Microsoft.Xna.Framework.Net;
using System.Diagnostics;

namespace AstroMatchLite
{
    /// <summary>
    /// Records the score of a single player.
    /// </summary>
    public class Highscore : IComparable<Highscore>
    {
        string[] _Data;

        /// <summary>
        /// The time stamp.
        /// </summary>
        public DateTime When;

        /// <summary>
        /// The gamer's name.
        /// </summary>
        public string Gamer;

        /// <summary>
        /// The score the gamer reached.
        /// </summary>
        public long Score;

        /// <summary>
        /// A comment as supplied by the player.
        /// </summary>
        public string Message;

        /// <summary>
        /// True if recorded on a non-network game (either a single player game,
        /// or a local multiplayer game.
        /// </summary>
        public bool IsLocal;

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        public string Encode()
        {
            // Fields are joined with ';' and IsLocal is not included, e.g.
            // "634000000000000000;P1;1200;gg". A ';' inside Gamer or Message makes Decode reject
            // the string.
            return string.Format("{0};{1};{2};{3}", When.Ticks, Gamer, Score, Message);
        }

        /// <summary>
        /// Fills this object from a string.
        /// </summary>
        /// <param name="str">The string containing the data.</param>
        public bool Decode(string str)
        {
            try
            {
                if (str == null)
                {
                    return false;
                }
                _Data = str.Split(';');
                // Exactly four parts are required, so any extra ';' fails the whole entry.
                if (_Data.Length != 4)
                {
                    return false;
                }
                // A parse failure here or at Score returns false, but fields assigned before it
                // keep their new values.
                When = new DateTime(Int64.Parse(_Data[0]));
                Gamer = _Data[1];
                Score = Int64.Parse(_Data[2]);
                Message = _Data[3];
                return true;
            }
            catch(Exception exc)
            {
                Trace.WriteLine(string.Format("{0}: {1}", HighscoreComponent.HostType, exc.Message));
                return false;
            }
        }

        /// <summary>
        /// Sends the data to the network.
        /// </summary>
        public bool Write(PacketWriter wr)
        {
            try
            {
                // Truncation changes this object, not just the packet. It runs before any write,
                // so a null Gamer or Message fails with nothing written.
                if (Gamer.Length > 32)
                {
                    Gamer = Gamer.Substring(0, 32);
                }
                if (Message.Length > 32)
                {
                    Message = Message.Substring(0, 32);
                }
                wr.Write(When.Ticks);
                wr.Write(Gamer);
                wr.Write(Score);
                wr.Write(Message);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(string.Format("{0}: {1}", HighscoreComponent.HostType, exc.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills this object with data from the network.
        /// </summary>
        public bool Read(PacketReader rd)
        {
            try
            {
                // Must match Write in order and type: ticks, name, score, message.
                When = new DateTime(rd.ReadInt64());
                Gamer = rd.ReadString();
                Score = rd.ReadInt64();
                Message = rd.ReadString();
            }
            catch (Exception exc)
            {
                Trace.WriteLine(string.Format("{0}: {1}", HighscoreComponent.HostType, exc.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Interface implementation.
        /// </summary>
        public int CompareTo(Highscore other)
        {
            // A null other sorts after every entry.
            if (other == null)
            {
                return -1;
            }

            // Orders the highest score first; a positive result places this entry after other.
            if (other.Score > this.Score)
            {
                return 1;
            }
            if (other.Score < this.Score)
            {
                return -1;
            }

            // Equal scores put the later time first. Remaining ties fall to a name comparison with
            // the operands swapped, so other.Gamer must not be null.
            if (other.When > this.When)
            {
                return 1;
            }
            if (other.When < this.When)
            {
                return -1;
            }

            return other.Gamer.CompareTo(this.Gamer);
        }
    }
}
