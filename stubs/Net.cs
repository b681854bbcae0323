// Stand-in for Microsoft.Xna.Framework.Net's packet classes: a real byte stream; the LIVE session
// that carried the packets is not rebuilt.
using System.IO;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter()
            : base(new MemoryStream())
        {
        }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader(Stream stream)
            : base(stream)
        {
        }
    }
}
