/*
 * Animates a cursor by stepping through square frames laid side by side in one strip texture,
 * moving to the next frame once more than 200 ms of game time have passed and wrapping after 12
 * frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AstroMatchLite
{
    public class AnimatedCursor : Cursor
    {
        /// <summary>
        /// Game time in milliseconds of the last frame change. Zero means the timer has not started
        /// yet.
        /// </summary>
        double conta;
        int frame;
        const double BreakTime = 0.5;
        const int breakFrameCount = 12;

        public AnimatedCursor(string nomeAsset) : base(nomeAsset) { }
        public AnimatedCursor(Texture2D Asset) : base(Asset) { }

        public override void Update(GameTime time)
        {
            if (time != null)
            {
                if(conta == 0) conta = time.TotalGameTime.TotalMilliseconds;
                if (time.TotalGameTime.TotalMilliseconds - conta > 200)
                {
                    frame++;
                    // Frames run from 0 to 11, so the strip must hold at least 12 frames.
                    if (frame == breakFrameCount) frame = 0;
                    conta = time.TotalGameTime.TotalMilliseconds;
                }
            }
        }

        public override void Draw(RelativeSpriteBatch relativeSpriteBatch)
        {
            // Each frame is a square whose side equals the texture height. For example, with a
            // height of 32, frame 3 reads the area from x=96 to x=128.
            relativeSpriteBatch.Draw(cursorTexture, position, new Rectangle(frame * cursorTexture.Height, 0, cursorTexture.Height, cursorTexture.Height), Color.White);
        }
    }
}
