/*
 * Cycles through an array of textures as a frame animation and draws the current one at a fixed
 * position and tint. Update adds each frame's elapsed game time and moves to the next texture once
 * the total reaches the set milliseconds, so it must run every frame for the animation to move.
 * Draw uses the shared sprite batch, so that batch must already be begun.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace AstroMatchLite
{
    public class AnimatedObject : IDisposable
    {      
        Texture2D[] asset;
        double millisecondi;
        int indice;
        Vector2 posizione;
        Color colore;
        public AnimatedObject(Texture2D[] Asset, Vector2 Posizione,double Millisecondi, Color Colore)
        {
            asset = Asset;
            posizione = Posizione;
            millisecondi = Millisecondi;
            colore = Colore;
            
        }
        TimeSpan elapsed = TimeSpan.Zero;
        public void Update(GameTime time)
        {
            
            elapsed += time.ElapsedGameTime;
            // valuta se è il momento del salto nel buffer
            if (elapsed.TotalMilliseconds >= millisecondi)
            {
                // azzera il tempo
                elapsed = TimeSpan.Zero;                
                //Cambia l'immagine              
                indice++;
                // With three textures the index runs 0, 1, 2, 0.
                if (indice >= asset.Length) indice = 0;
            }
        }

        public void Draw() 
        {
            // On 4:3 screens the frame is drawn at 70% size, so a 200x100 texture fills a 140x70
            // rectangle.
            if(!AstroMatchLite.Is4_3)AstroMatchLite.RelativeSpriteBatch.Draw(asset[indice], posizione, colore);
            else ((SpriteBatch)AstroMatchLite.RelativeSpriteBatch).Draw(asset[indice], new Rectangle((int)posizione.X, (int)posizione.Y, (int)(asset[indice].Width * (double)0.7), (int)(asset[indice].Height * (double)0.7)), colore);
        }

        public void Dispose()
        {
            
            asset = null;
        }
    }
}
