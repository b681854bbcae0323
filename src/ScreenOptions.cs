/*
 * Options menu with three entries, music volume, effects volume and vibration, edited on private
 * copies of the stored settings. LoadContent copies the values out of AstroMatchLite.TheSettings.
 * Y changes the highlighted entry, A writes the copies back and saves, and B or Escape leave
 * without writing them; both exits go through LoadingScreen to a new main menu. Volume changes
 * also go to GameManager at once. Draw shows the background, an animated cursor at the selected
 * row and the current values, using one of two coordinate sets chosen by Is4_3.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AstroMatchLite
{
    public class ScreenOptions : Screen
    {
        /// <summary>
        /// Number of rows; the up/down wrap-around depends on it matching the three cases in both
        /// switches.
        /// </summary>
        private const int menuItems = 3;

        private int menuSelection = 0;

        /// <summary>
        /// Seconds this screen has been active; it only grows while IsActive and drives the cursor
        /// animation.
        /// </summary>
        private float menuTime = 0;

        /// <summary>
        /// Working copies edited by the menu; they reach TheSettings only when A is pressed.
        /// </summary>
        private bool Vibra;
        private int VolumeMusica;
        private int VolumeEffetti;

        private Texture2D sfondo;

        private Texture2D textureCursorAnim;
        private Texture2D textureCursorBullet;
        private Texture2D textureCursorArrow;

        public ScreenOptions()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Stored settings are read here, before LoadContent copies the values out of
            // TheSettings.
            Settings.Load();
        }

        public override void LoadContent()
        {
            base.LoadContent();

            sfondo = AstroMatchLite.Content.Load<Texture2D>("Textures/" + AstroMatchLite.p43 + "Options" + AstroMatchLite.Lingua);

            textureCursorAnim = AstroMatchLite.Content.Load<Texture2D>("Textures/cursor_anim");
            textureCursorArrow = AstroMatchLite.Content.Load<Texture2D>("Textures/cursor_arrow");
            textureCursorBullet = AstroMatchLite.Content.Load<Texture2D>("Textures/cursor_bullet");

            Vibra = AstroMatchLite.TheSettings.Vibrazione;
            VolumeMusica = AstroMatchLite.TheSettings.VolumeMusica;
            VolumeEffetti = AstroMatchLite.TheSettings.VolumeEffetti;

            // Stays raised while this screen's content is loaded; UnloadContent clears it.
            AstroMatchLite.OptionsOn = true;
        }

        public override void UnloadContent()
        {
            sfondo = null;

            textureCursorAnim = null;
            textureCursorArrow = null;
            textureCursorBullet = null;

            AstroMatchLite.OptionsOn = false;

            base.UnloadContent();
        }

        public override void ProcessInput(GameTime gameTime)
        {
            base.ProcessInput(gameTime);

            // Leaves without copying the working values back, so TheSettings keeps its old values;
            // volumes already sent to GameManager are not reverted here.
            if (InputManager.IsButtonPressedB(ControllingPlayer, out activePlayer) || InputManager.IsEscapeKeyPressed())
            {
                LoadingScreen.Load(false, ControllingPlayer, new ScreenMainMenu());
            }

            if (InputManager.IsButtonPressedA(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.A, out activePlayer))
            {
                AstroMatchLite.TheSettings.Vibrazione = Vibra;
                AstroMatchLite.TheSettings.VolumeMusica = VolumeMusica;
                AstroMatchLite.TheSettings.VolumeEffetti = VolumeEffetti;

                // Save runs after the three assignments, so the stored settings include this
                // screen's edits.
                Settings.Save();

                LoadingScreen.Load(false, ControllingPlayer, new ScreenMainMenu());
            }

            if (InputManager.IsButtonPressedY(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.Y, out activePlayer))
            {
                switch (menuSelection)
                {
                    case 0: //VOLUME MUSICA
                        // Steps by 20 and wraps to 0 once past 100: 80, 100, 0, 20. A value off
                        // the step, such as 50, goes 70, 90, then 110 wraps to 0.
                        VolumeMusica += 20;

                        if (VolumeMusica > 100)
                        {
                            VolumeMusica = 0;
                        }

                        // Sent to GameManager at once, so the new level is heard before anything
                        // is saved.
                        AstroMatchLite.GameManager.VolumeMusica = VolumeMusica;
                        break;

                    case 1: //VOLUME EFFETTI

                        VolumeEffetti += 20;

                        if (VolumeEffetti > 100)
                        {
                            VolumeEffetti = 0;
                        }

                        AstroMatchLite.GameManager.VolumeEffetti = VolumeEffetti;
                        break;

                    case 2: //VIBRAZIONE
                        // Unlike the volumes, vibration is not sent to GameManager; it only
                        // changes the working copy.
                        Vibra = !Vibra;
                        break;
                }

                AstroMatchLite.GameManager.PlayEffect("menu_select");
            }

            //menu navigation
            if (InputManager.IsButtonPressedDPadUp(ControllingPlayer, out activePlayer) || InputManager.IsButtonPressedLeftStickUp(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.Up, out activePlayer))
            {
                // Wraps upward: from row 0 the selection jumps to row 2, the last one.
                menuSelection = (menuSelection == 0) ? (menuItems - 1) : (menuSelection - 1);
                AstroMatchLite.GameManager.PlayEffect("menu_change");
            }
            if (InputManager.IsButtonPressedDPadDown(ControllingPlayer, out activePlayer) || InputManager.IsButtonPressedLeftStickDown(ControllingPlayer, out activePlayer) || InputManager.IsKeyPressed(ControllingPlayer, Keys.Down, out activePlayer))
            {
                // Wraps downward through the modulo: row 2 plus one is 3, and 3 % 3 is 0.
                menuSelection = (menuSelection + 1) % menuItems;
                AstroMatchLite.GameManager.PlayEffect("menu_change");
            }
           
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                menuTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        public override void Draw(GameTime gameTime)
        {

            AstroMatchLite.GraphicsDevice.Clear(Color.Black);

            AstroMatchLite.RelativeSpriteBatch.Begin();

            AstroMatchLite.RelativeSpriteBatch.Draw(sfondo, Vector2.Zero, Color.White);

            AstroMatchLite.RelativeSpriteBatch.End();


            switch (menuSelection)
            {
                case 0: //VOLUME MUSICA
                    // Cursor centre per row; the first value of each pair is for a non-4:3 screen
                    // and the second for a 4:3 one, so rows are about 77 or 67 units apart.
                    DrawCursor(AstroMatchLite.Is4_3 == false ? 150 : 105, AstroMatchLite.Is4_3 == false ? 190 : 153);
                    break;
                case 1: //VOLUME EFFETTI
                    DrawCursor(AstroMatchLite.Is4_3 == false ? 150 : 105, AstroMatchLite.Is4_3 == false ? 267 : 220);
                    break;
                case 2: //VIBRAZIONE
                    DrawCursor(AstroMatchLite.Is4_3 == false ? 150 : 105, AstroMatchLite.Is4_3 == false ? 345 : 287);
                    break;
            }


            Color highlight = Color.Yellow;

            AstroMatchLite.RelativeSpriteBatch.Begin();

            // Values are drawn at fixed positions that line up with the rows of the background for
            // the current layout.
            if (AstroMatchLite.Is4_3 == false)
            {
                FontManager.DisplayString(VolumeMusica.ToString(), new Vector2(720, 160), highlight, FontType.HoboStd36);
                FontManager.DisplayString(VolumeEffetti.ToString(), new Vector2(720, 237), highlight, FontType.HoboStd36);

                if (Vibra)
                {
                    FontManager.DisplayString(Strings.Yes, new Vector2(720, 314), highlight, FontType.HoboStd36);
                }
                else
                {
                    FontManager.DisplayString(Strings.No, new Vector2(720, 314), highlight, FontType.HoboStd36);
                }
            }
            else
            {
                FontManager.DisplayString(VolumeMusica.ToString(), new Vector2(476, 130), highlight, FontType.HoboStd36);
                FontManager.DisplayString(VolumeEffetti.ToString(), new Vector2(476, 197), highlight, FontType.HoboStd36);

                if (Vibra)
                {
                    FontManager.DisplayString(Strings.Yes, new Vector2(476, 260), highlight, FontType.HoboStd36);
                }
                else
                {
                    FontManager.DisplayString(Strings.No, new Vector2(476, 260), highlight, FontType.HoboStd36);
                }
            }

            AstroMatchLite.RelativeSpriteBatch.End();

            base.Draw(gameTime);
        }

        private void DrawCursor(int x, int y)
        {
            Rectangle coords = new Rectangle(0, 0, 0, 0);

            // Grows with time on screen; after 2 active seconds, 3.0 is passed to the animated
            // layer's draw call.
            float scale = menuTime * 1.5f;

            // Each layer is centred on (x, y) by subtracting half its texture size; integer
            // division drops an odd pixel.
            coords.X = x - textureCursorAnim.Width / 2;
            coords.Y = y - textureCursorAnim.Height / 2;
            coords.Width = textureCursorAnim.Width;
            coords.Height = textureCursorAnim.Height;

            // Layers are drawn animation first, then bullet, then arrow, so later ones sit on top.
            AstroMatchLite.RelativeSpriteBatch.Draw(textureCursorAnim, coords, scale, Color.White, BlendState.NonPremultiplied);

            coords.X = x - textureCursorBullet.Width / 2;
            coords.Y = y - textureCursorBullet.Height / 2;
            coords.Width = textureCursorBullet.Width;
            coords.Height = textureCursorBullet.Height;

            AstroMatchLite.RelativeSpriteBatch.Draw(textureCursorBullet, coords, Color.White, BlendState.NonPremultiplied);

            // Only the arrow is shifted, 32 units right of the centre.
            coords.X = x - textureCursorArrow.Width / 2 + 32;
            coords.Y = y - textureCursorArrow.Height / 2;
            coords.Width = textureCursorArrow.Width;
            coords.Height = textureCursorArrow.Height;

            AstroMatchLite.RelativeSpriteBatch.Draw(textureCursorArrow, coords, Color.White, BlendState.NonPremultiplied);
        }
    }
}
