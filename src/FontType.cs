/*
 * Lists ten font identifiers; lacking initializers, their underlying values run from zero upward.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace AstroMatchLite
{
    public enum FontType { HoboStd20, HoboStd24, HoboStd36, AlternateGothicNo3, AlternateGothicNo3_32, AlternateGothicNo3_18, CourierPS, Forte24, Forte17, AlternateGothicNo3_80 }
}
