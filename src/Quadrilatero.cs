/*
 * Draws a rectangular border as four solid strips of the pixel texture and moves two star sprites
 * around it one pixel per step. The constructor stores the geometry and places the stars at
 * opposite corners through SetPosizioniPixels. The setters call it too, so the stars restart from
 * those corners whenever the rectangle changes. Update moves the first star right, down, left and
 * up on a timer, and the second star always takes the opposite step. Draw paints the strips in the
 * base color and both stars centred on their current points.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace AstroMatchLite
{
    /// <summary>
    /// Draws a rectangular frame with two stars running along its border
    /// </summary>
    public class Quadrilatero : IDisposable
    {
        Texture2D pixel;
        Texture2D star;
        int top;
        int left;
        int width;
        int height;
        int thickness;
        Color baseColor;
        /// <summary>
        /// Minimum number of milliseconds between two one-pixel steps, compared with elapsed in
        /// Update.
        /// </summary>
        double speed;
        Color workingColor;
        Vector2 posizionePixel;
        Vector2 posizionePixel1;
        /// <summary>
        /// Origin for drawing the star: half its width and height by integer division, so a 15x15
        /// star gets (7,7) and is centred on each position.
        /// </summary>
        Vector2 centroStella;
        bool b;
        bool c;
        bool d;
        TimeSpan elapsed = TimeSpan.Zero;
        /// <summary>
        /// a, b, c and d are the phase flags for moving right, down, left and up. Exactly one is
        /// true at any time, starting with a.
        /// </summary>
        bool a = true;

        /// <summary>
        /// Manages a Quadrilatero and its Effects
        /// </summary>
        /// <param name="Pixel">The Pixel Texture</param>
        /// <param name="Top">The Distance of the Pixel from the UP</param>
        /// <param name="Left">The Distance of the Pixel from the LEFT</param>
        /// <param name="Width">The Lenght of the Pixel</param>
        /// <param name="Height">The Height of the Pixel</param>       
        /// <param name="Thickness">The Thickness of the Pixel</param>
        /// <param name="BaseColor">BaseColors</param>
        /// <param name="Star">StarTexture</param>
        /// <param name="PixelColor">Color of the Stars</param>
        /// <param name="Speed">Speed of Effect</param>
        public Quadrilatero(Texture2D Pixel, int Top, int Left, int Width, int Height, int Thickness, Color BaseColor, Texture2D Star, Color PixelColor, double Speed)
        {
            pixel = Pixel;
            star = Star;
            top = Top;
            left = Left;
            width = Width;
            height = Height;
            thickness = Thickness;
            baseColor = BaseColor;
            workingColor = PixelColor;
            speed = Speed;
            SetPosizioniPixels();
            // The star texture must not be null, because its size is read here.
            centroStella = new Vector2(star.Width / 2, star.Height / 2);
        }

        /// <summary>
        /// Places the first star at the top-left corner and the second at the top-left of the
        /// bottom-right thickness square. With left 10, top 20, width 100, height 50 and thickness
        /// 4 this gives (10,20) and (106,66). The phase flags are kept as they are.
        /// </summary>
        void SetPosizioniPixels()
        {
            posizionePixel.X = left;
            posizionePixel.Y = top;
            posizionePixel1.X = left + width - thickness;
            posizionePixel1.Y = top + height - thickness;
        }

        #region Variables Setters
        internal void SetTop(int top)
        {
            this.top = top;
            SetPosizioniPixels();
        }

        internal void SetLeft(int left)
        {
            this.left = left;
            SetPosizioniPixels();
        }

        internal void SetWidth(int width)
        {
            this.width = width;
            SetPosizioniPixels();
        }

        internal void SetHeight(int height)
        {
            this.height = height;
            SetPosizioniPixels();
        }

        internal void SetThickness(int thickness)
        {
            this.thickness = thickness;
            SetPosizioniPixels();
        }
        #endregion

        void DrawLine(int Top, int Left, int Lenght, int Thickness, Color LineColor)
        {
            Rectangle Line = new Rectangle(Left, Top, Lenght, Thickness);
            AstroMatchLite.RelativeSpriteBatch.Draw(pixel, Line, LineColor, BlendState.NonPremultiplied);
        }

        /// <summary>
        /// Updates the Logic of the Quadrilatero
        /// </summary>
        /// <param name="time">Game Elapsed Time</param>
        public void Update(GameTime time)
        {
            elapsed += time.ElapsedGameTime;
            // elapsed is reset to zero rather than reduced, so at most one step is taken per call
            // and leftover time is lost.
            if (elapsed.TotalMilliseconds >= speed)
            {
                elapsed = TimeSpan.Zero;
                if (a)
                {
                    // When a phase reaches its end, the next flag is tested later in the same
                    // call, so a, b and c hand over and move in one tick. d hands back to a, which
                    // was already tested, so that step waits for the next call.
                    if (posizionePixel.X == left + width - thickness)
                    {
                        a = false;
                        b = true;
                    }
                    else
                    {
                        posizionePixel.X += 1;
                        posizionePixel1.X -= 1;
                    }
                }
                if (b)
                {
                    if (posizionePixel.Y == top + height - thickness)
                    {
                        b = false;
                        c = true;
                    }
                    else
                    {
                        posizionePixel.Y += 1;
                        posizionePixel1.Y -= 1;
                    }
                }
                if (c)
                {
                    if (posizionePixel.X == left)
                    {
                        c = false;
                        d = true;
                    }
                    else
                    {
                        posizionePixel.X -= 1;
                        posizionePixel1.X += 1;
                    }
                }
                if (d)
                {
                    if (posizionePixel.Y == top)
                    {
                        d = false;
                        a = true;
                    }
                    else
                    {
                        posizionePixel.Y -= 1;
                        posizionePixel1.Y += 1;
                    }
                }
            }   
        }

        /// <summary>
        /// Draws the Quadrilatero Effects and Base Lines
        /// </summary>
        /// <param name="time">Gametime</param>
        public void Draw(GameTime time)
        {
            #region BasicLines
            // The top and bottom strips are width by thickness and the side strips are thickness
            // by height, so the strips overlap at the corners.
            DrawLine(top, left, width, thickness, baseColor);
            DrawLine(top, left + width - thickness, thickness, height, baseColor);
            DrawLine(top + height - thickness, left, width, thickness, baseColor);
            DrawLine(top, left, thickness, height, baseColor);
            #endregion
            AstroMatchLite.RelativeSpriteBatch.Draw(star, posizionePixel, null, workingColor, 0, centroStella, 1, SpriteEffects.None, 0);
            AstroMatchLite.RelativeSpriteBatch.Draw(star, posizionePixel1, null, workingColor, 0, centroStella, 1, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Releases the pixel texture of the Quadrilatero
        /// </summary>
        public void Dispose()
        {
            // Only drops the reference to the pixel texture. Texture2D.Dispose is not called here,
            // and the star texture is kept.
            pixel = null;
        }
    }
}
