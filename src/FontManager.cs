using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Text;

namespace AstroMatchLite
{
    /// <summary>
    /// Static holder for every sprite font; text is drawn through the RelativeSpriteBatch set by
    /// SetRelativeSpriteBatch, which must be called before any DisplayString overload.
    /// </summary>
    public static class FontManager
    {
        /// <summary>
        /// Indexed by casting FontType to int, so the order of the Add calls in LoadContent must
        /// match the FontType values; a font added out of order draws in the wrong face.
        /// </summary>
        public static List<SpriteFont> fonts = new List<SpriteFont>();
        private const int fullHeight = 720;
        private const int fullWidth = 1280;

        private static RelativeSpriteBatch relativeSpriteBatch;
        #region Inizializzazione

        /// <summary>
        /// Load everything needed.
        /// </summary>
        public static void LoadContent()
        {
            // Ten fonts are appended with no clearing, so a second call to LoadContent doubles
            // the list while the low indexes keep pointing at the first copies.
            fonts.Add(AstroMatchLite.Content.Load<SpriteFont>("Fonts/HoboStd20"));
            fonts.Add(AstroMatchLite.Content.Load<SpriteFont>("Fonts/HoboStd24"));
            fonts.Add(AstroMatchLite.Content.Load<SpriteFont>("Fonts/HoboStd36"));
            fonts.Add(AstroMatchLite.Content.Load<SpriteFont>("Fonts/Alternate-Gothic-No3"));
            fonts.Add(AstroMatchLite.Content.Load<SpriteFont>("Fonts/Alternate-Gothic-No3-32"));
            fonts.Add(AstroMatchLite.Content.Load<SpriteFont>("Fonts/Alternate-Gothic-No3-18"));
            fonts.Add(AstroMatchLite.Content.Load<SpriteFont>("Fonts/CourierPS"));
            fonts.Add(AstroMatchLite.Content.Load<SpriteFont>("Fonts/Forte24"));
            fonts.Add(AstroMatchLite.Content.Load<SpriteFont>("Fonts/Forte17"));
            fonts.Add(AstroMatchLite.Content.Load<SpriteFont>("Fonts/Alternate-Gothic-No3-80"));
        }

        #endregion //Inizializzazione
        #region Gestione

        /// <summary>
        /// Called if the resolution is changed.
        /// </summary>
        public static void Resize()
        {
        }
        #endregion //Gestione
        #region Utilita

        /// <summary>
        /// Measures the area of the string passed to it
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="type">Font</param>
        /// <returns></returns>
        public static Vector2 MeasureString(string text, FontType type)
        {
            // An enum value at or beyond the number of loaded fonts throws
            // ArgumentOutOfRangeException, including when LoadContent has not run yet.
            return fonts[(int)type].MeasureString(text);
        }
        public static Vector2 MeasureString(StringBuilder text, FontType type)
        {
            return fonts[(int)type].MeasureString(text);
        }

        /// <summary>
        /// Return the vertical distance between two lines in the correct scale
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static int LineSpacing(FontType type)
        {
            // LineSpacing is the font's own pixel value; no scaling is applied here.
            return fonts[(int)type].LineSpacing;
        }
        #endregion //Utilita
        #region Rendering
        /// <summary>
        /// Funzione da chiamare quando si vuole scrivere un testo
        /// Separata in base all' overload, di modo da poterci scrivere Direttamente anche mentre si sta usando un altro tipo di spritebatch (quello di base, non quello relativo)
        /// </summary>
        /// <param name="relativeSpriteBatch"></param>
        public static void SetRelativeSpriteBatch(RelativeSpriteBatch relativeSpriteBatch)
        {
            // Only the reference is stored; every DisplayString call draws through this batch, so
            // it has to be between Begin and End when text is written.
            FontManager.relativeSpriteBatch = relativeSpriteBatch;
        }
        /// <summary>
        /// Display a string using the sprite batch and the default color (white)
        /// </summary>
        /// <param name="theString">The string to display</param>
        /// <param name="Position">Up-left the string will be displayed at</param>
        public static void DisplayString(string theString, Vector2 Position, FontType type)
        {
            relativeSpriteBatch.DrawString(fonts[(int)type], theString, Position, Color.White);
        }

        /// <summary>
        /// Display a string using the sprite batch
        /// </summary>
        /// <param name="theString">The string to display</param>
        /// <param name="Position">Up-left the string will be displayed at</param>
        /// <param name="color">The color of the text</param>
        public static void DisplayString(string theString, Vector2 Position, Color color, FontType type)
        {
            relativeSpriteBatch.DrawString(fonts[(int)type], theString, Position, color);
        }

        /// <summary>
        /// Display a string using the sprite batch (default spacing)
        /// </summary>
        /// <param name="theString">The string to display</param>
        /// <param name="Position">Up-left the string will be displayed at</param>
        /// <param name="color">The color of the text</param>
        /// <param name="origin">The origin when rotating and scaling the text</param>
        /// <param name="scale">The font scale</param>
        public static void DisplayString(string theString, Vector2 Position, Color color, Vector2 origin, float scale, FontType type)
        {
            // Rotation is fixed at zero, so origin only shifts the text and acts as the pivot for
            // scale.
            relativeSpriteBatch.DrawString(fonts[(int)type], theString, Position, color, 0, origin, scale, SpriteEffects.None, 0);
        }
        #endregion //Rendering
    }
}
