/*
 * Draws one bonus-type icon with its count for the HUD. The count shown is the global
 * AstroMatchLite.Bonus entry for this type plus a local quantity, and the total is capped at 999.
 * Points added through AddPoints earn one more unit each time the counter reaches the threshold.
 * While selected, the icon pulses its alpha on a timer. Otherwise it shows full alpha when any
 * unit is available and half alpha when none is. The texture and text layout follow the 4:3 prefix
 * and flag from the game class.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace AstroMatchLite
{
    public class BonusIcon : IDisposable
    {
        public BonusIcon(string bonusName, Vector2 Position, int EveryMuchPoints, Bonus Tipo, bool TestoNegativo, int InizioContatore)
        {
            this.bonusName=bonusName;

            if (TestoNegativo)
                textColor=Color.Black;
            tipoBonus=Tipo;
            posizione=Position;
            everyMuchPoints=EveryMuchPoints;
            pointsCounter=InizioContatore;
            texture = AstroMatchLite.Content.Load<Texture2D>(@"Textures/" + AstroMatchLite.p43 + this.bonusName);

            // In 16:9 the count sits 5 pixels right of the icon, shifted down by half the texture
            // width minus half the line spacing of fonts[3]; in 4:3 it sits 1 pixel below the icon
            // in a smaller font.
            if (!AstroMatchLite.Is4_3)
            {
                posTesto = new Vector2(posizione.X + texture.Width + 5, posizione.Y + ((texture.Width / 2) - FontManager.fonts[3].LineSpacing / 2));
                fontTesto = FontType.AlternateGothicNo3;
            }
            else
            {
                posTesto = new Vector2(posizione.X, posizione.Y + texture.Height + 1);
                fontTesto = FontType.AlternateGothicNo3_18;
            }
            SetAlpha();
        }

        public void AddPoints(int Points)
        {
            pointsCounter+=Points;
            // The counter resets to 0 instead of carrying over. For example, with a threshold of
            // 1000, a counter at 900 plus 250 reaches 1150, grants one unit and drops the extra
            // 150, and a single call grants at most one unit.
            if (pointsCounter>=everyMuchPoints)
            {
                pointsCounter=0;
                Quantity+=1;
            }
        }

        public int PointsCounter
        {
            get { return pointsCounter; }
            set { pointsCounter=value; }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected=value;
                if(!selected)
                    SetAlpha();
            }
        }
        public Bonus TipoBonus
        {
            get { return tipoBonus; }
        }
        public int Quantity
        {
            get { return quanti; }
            set 
            { 
                quanti=value;
                // The local quantity is clamped so that the global plus local total stays between
                // 0 and 999. For example, with 995 global, setting 10 stores 4. At a total of 0
                // the icon is deselected directly, and Update restores the dim alpha.
                if(quanti+AstroMatchLite.Bonus[(int)tipoBonus]>999)
                    quanti=999-AstroMatchLite.Bonus[(int)tipoBonus];
                if(quanti<0)
                    quanti=0;
                if(quanti+AstroMatchLite.Bonus[(int)tipoBonus]  == 0)
                    selected=false;
           }
        }

        private void SetAlpha()
        {
            if(quanti+AstroMatchLite.Bonus[(int)tipoBonus] > 0)
            {
                color.A=255;
                textColor.A = 255;
            }
            else
            {
                color.A=128;
                textColor.A=128;
            }
        }

        public void Update(GameTime time)
        {
            if(selected)
            {
                elapsed += time.ElapsedGameTime;
                // Steps happen at most about every 16 ms. Adding only below 249 and subtracting
                // only above 128 keeps the byte alpha from wrapping, with results between 123 and
                // 254.
                if(elapsed.TotalSeconds>=0.016)
                {
                    elapsed=TimeSpan.Zero;
                    if(sale)
                    {
                        if(color.A<249)
                        {
                            color.A+=6;
                            textColor.A+=6;
                        }
                        else
                            sale=false;
                    }
                    else
                    {
                        if(color.A>128)
                        {                    
                            color.A-=6;
                            textColor.A-=6;
                        }
                        else
                            sale=true;
                    }
                }
            }
            else
                SetAlpha();
            
        }
        private string bonusName;
        private Texture2D texture;
        private Vector2 posizione;
        private int quanti;
        private Vector2 posTesto;
        private Color color = Color.White;
        private Color textColor = Color.White;
        private int everyMuchPoints;
        private int pointsCounter;
        private bool selected;
        private bool sale;
        private Bonus tipoBonus;
        private TimeSpan elapsed;
        private FontType fontTesto;

        public void Draw()
        {
            AstroMatchLite.RelativeSpriteBatch.Draw(texture, posizione, null, color,0,Vector2.Zero,1f,SpriteEffects.None,0.20f);
            // For example, a total of 7 is drawn as "  7", right-aligned in three characters.
            FontManager.DisplayString((AstroMatchLite.Bonus[(int)tipoBonus]+quanti).ToString("##0").PadLeft(3),posTesto,textColor,  fontTesto);
        }

        public void Dispose()
        {
            // Only references are dropped; the texture came from the shared ContentManager.
            texture = null;
            bonusName=null;
        }
    }
}
