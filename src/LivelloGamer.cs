/*
 * Groups a Gamertag with matching Mary and Tradizionale field sets, each two ints and two int
 * arrays, plus Punteggio.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;


namespace AstroMatchLite
{
    /// <summary>
    /// As a struct it copies by value, yet copies share the same arrays, which start null.
    /// </summary>
    [Serializable]
    public struct LivelloGamer
    {
        public string Gamertag;

        public int LivelloMary;
        public int DifficoltaMary;
        public int[] BonusMary;
        public int[] BonusMaryPunti;

        public int LivelloTradizionale;
        public int DifficoltaTradizionale;
        public int[] BonusTradizionale;
        public int[] BonusTradizionalePunti;

        public int Punteggio;
    }
}
