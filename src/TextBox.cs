using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AstroMatchLite
{
    /// <summary>
    /// Word-wrapped text confined to a rectangle, scrolled one line at a time with the stick or
    /// D-pad when it does not fit.
    /// </summary>
    public class TextBox
    {
        Rectangle mDisplayArea;
        SpriteFont mFont;
        List<TextLine> mTextLines;
        Color coloreTesto;
        Texture2D scrollTip;
        Color scrollColor = Color.White;
        bool scrolla;
        Vector2 scrollPos;

        /// <summary>
        /// Seconds between scroll steps while input is held; 0.12 gives about eight lines per
        /// second.
        /// </summary>
        double mScrollDelay = 0.12f;
        // added support for the ControllingPlayer
        PlayerIndex? controllingPlayer;
        PlayerIndex player;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="theArea"></param>
        /// <param name="theFont"></param>
        /// <param name="theText"></param>
        /// <param name="ControllingPlayer"></param>
        public TextBox(Rectangle theArea, SpriteFont theFont, string theText, Color ColoreDelTesto, PlayerIndex? ControllingPlayer)
        {
            coloreTesto = ColoreDelTesto;
            mDisplayArea = theArea;
            mFont = theFont;
            controllingPlayer = ControllingPlayer;

            CalculateTextDisplay(theText);
            scrollColor.A = 128;

            // Example: 12 lines at a LineSpacing of 30 need 360 pixels, so an area 300 high turns
            // scrolling on and loads the hint texture.
            int height = mTextLines.Count * mFont.LineSpacing;
            if (height > theArea.Height)
            {
                scrolla = true;
                scrollTip = AstroMatchLite.Content.Load<Texture2D>("Textures/Scroll");
                // The hint is pinned to the top-right corner of the area and never moves with the
                // text.
                scrollPos = new Vector2(mDisplayArea.Right - scrollTip.Width, mDisplayArea.Top);
            }
            
        }

        /// <summary>
        /// Splits the text into lines no wider than the area, breaking before the character that
        /// would overflow; each line keeps its own screen position, starting at the top of the area
        /// and one LineSpacing apart.
        /// </summary>
        private void CalculateTextDisplay(string theText)
        {
            mTextLines = new List<TextLine>();

            string currentLine = string.Empty;
            string currentWord = string.Empty;
            int displayY = mDisplayArea.Y;

            foreach (char c in theText.ToCharArray())
            {
                if (c == '\n')
                {
                    //Process current Text line.
                    currentLine += currentWord;
                    currentWord = string.Empty;
                    // A newline flushes the pending word too, so an explicit break never loses
                    // text.
                    mTextLines.Add(new TextLine(new Vector2(mDisplayArea.X, displayY), currentLine));
                    displayY += mFont.LineSpacing;
                    currentLine = string.Empty;
                    continue;
                }

                // Measure the string of the current line and the current character
                if (mFont.MeasureString(currentLine + currentWord + c).X > mDisplayArea.Width)
                {
                    // A word wider than the area alone is broken where it overflows.
                    if (currentLine == string.Empty)
                    {
                        currentLine = currentWord;
                        currentWord = string.Empty;
                    }
                    //Process current Text line.
                    mTextLines.Add(new TextLine(new Vector2(mDisplayArea.X, displayY), currentLine));

                    displayY += mFont.LineSpacing;
                    // The unfinished word stays pending and starts the new line.
                    currentLine = string.Empty;
                }
                //Add character to current word.
                currentWord = currentWord + c;
                //Check for completed word, space character. Adds current word to current line.
                if (c == ' ')
                {
                    // The space stays attached to the end of the word.
                    currentLine += currentWord;
                    currentWord = string.Empty;
                }

            }
            //Process remaining text.
            mTextLines.Add(new TextLine(new Vector2(mDisplayArea.X, displayY), currentLine + currentWord));
        }

        public void ScrollUp()
        {
            foreach (TextLine item in mTextLines)
            {
                // Moves every line, not a view offset; positions are the only scroll state.
                item.Position.Y -= mFont.LineSpacing;
            }
        }

        public void ScrollDown()
        {
            foreach (TextLine item in mTextLines)
            {
                item.Position.Y += mFont.LineSpacing;
            }
        }

        /// <summary>
        /// Reads the controlling player, or any player when it is null; a step fires only after the
        /// delay runs out, so holding the input repeats at a fixed rate.
        /// </summary>
        public void Update(GameTime theGameTime)
        {
            if (scrolla)
            {
                // Count down the scroll delay
                mScrollDelay -= theGameTime.ElapsedGameTime.TotalSeconds;

                if (mScrollDelay < 0)
                {
                    // reset the timer
                    mScrollDelay = 0.12f;


                    // Stick Y below -0.2 means pushed down; the 0.2 dead zone ignores resting
                    // drift.
                    if (InputManager.LeftStick(controllingPlayer, out player).Y < -0.2f || InputManager.IsButtonDownDPadDown(controllingPlayer, out player))
                    {
                        if (//if the last line is still on the screen
                            mTextLines[mTextLines.Count - 1].Position.Y >= mDisplayArea.Top &&
                            // and not at the bottom
                            mTextLines[mTextLines.Count - 1].Position.Y > mDisplayArea.Bottom - mFont.LineSpacing)
                            // scroll up 1 line
                            ScrollUp();
                    }
                    else if (InputManager.LeftStick(controllingPlayer, out player).Y > 0.2f || InputManager.IsButtonDownDPadUp(controllingPlayer, out player))
                    {
                        // Stops once the first line is back at the top of the area.
                        if (// if the first line is above the area
                            mTextLines[0].Position.Y < mDisplayArea.Top)
                            // scroll down 1 line
                            ScrollDown();
                    }
                }
            }
        }

        public void Draw(SpriteBatch theBatch)
        {
            if (scrolla)
                theBatch.Draw(scrollTip, scrollPos, scrollColor);
            foreach (TextLine line in mTextLines)
            {
                // Only lines fully inside the area are drawn, so partly clipped lines at the edges
                // are hidden instead of overflowing.
                if (// if the bottom of the line is someplace in the text area
                    line.Position.Y + mFont.LineSpacing <= mDisplayArea.Y + mDisplayArea.Height &&
                    // and the top of the line is someplace in the text area
                    line.Position.Y >= mDisplayArea.Y)
                {
                    // draw the text
                    theBatch.DrawString(mFont, line.Text, line.Position, coloreTesto);
                }
            }
        }
    }
}
