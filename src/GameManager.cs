/*
 * Wraps the XACT audio and the pad vibration. Effect and music volumes on a 0–100 scale go to the
 * "Default" and "Music" categories as 0–1. One music cue is held at a time and stopped and
 * disposed before it is replaced, while effects are played as fire-and-forget cues. Each of the
 * four pads has a vibration timer: a positive value drives the left motor, a negative one the
 * right, and each Update decays the timer toward zero. The game class calls Update every active
 * frame and pushes volume changes from the settings.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace AstroMatchLite
{
    public class GameManager : IDisposable
    {
        public int VolumeEffetti
        {
            get { return volumeEffetti; }
            set {
                volumeEffetti = value;
                // For example, a value of 75 sets the "Default" category to 0.75.
                engine.GetCategory("Default").SetVolume(value/100.0f );
            }
        }

         public int VolumeMusica
        {
            get { return volumeMusica; }
            set
            {
                volumeMusica = value;
                engine.GetCategory("Music").SetVolume(value / 100.0f);
            }
        }

         public bool Effetti
         {
             get { return effetti; }
             set { 
                 effetti=value; }
         }

         public bool Musica
         {
             get { return musica; }
             set { 

                 musica=value;
                 // Turning music off disposes and clears the cue, so turning it back on plays
                 // nothing until PlayMusic supplies a new cue.
                 if(musica)
                 {

                    if((current!=null)&&(!current.IsPlaying))
                    {
                        current.Play();
                    }
                 }
                 else
                 {
                    if(current!=null)
                    {
                        current.Stop(AudioStopOptions.Immediate);
                        current.Dispose();
                        current=null;
                    }
                 }
             }
         }

         public GameMode GameMode
         {
             get { return gameMode; }
             set {
                 
                 gameMode=value; }
         }

         public void StopMusic()
         {
             if(current!=null)
             {   
                current.Stop(AudioStopOptions.Immediate);
                current.Dispose();
                current=null;
             }
         }

         public void StartMusic()
         {
             // Resume only affects an existing cue; after StopMusic there is none, so this does
             // nothing.
             if (current != null)
             {
                 current.Resume();
             }
         }

        Microsoft.Xna.Framework.Audio.SoundBank   audio;
        Microsoft.Xna.Framework.Audio.AudioEngine engine;
        private Microsoft.Xna.Framework.Audio.Cue current;

         
        /// <summary>
        /// One timer in seconds per pad, indexed by player 0 to 3; the sign picks the motor.
        /// </summary>
        float[] vibrationTime = new float[4];


        GameMode gameMode = GameMode.SinglePlayerMarina;

        bool musica = true;
        bool effetti = true;
        int volumeMusica = 100;
        int volumeEffetti = 100;

        public GameManager(Microsoft.Xna.Framework.Audio.SoundBank soundBank, Microsoft.Xna.Framework.Audio.AudioEngine motore)
        {
            audio = soundBank;
            engine=motore;
           
         }
 
        public void LoadFiles(ContentManager content)
        {
        }

        public void UnloadFiles()
        {
        }

        public void PlayMusic(string soundName)
        {
            if(current!=null)
            {
                current.Stop(AudioStopOptions.Immediate);
                current.Dispose();
                current=null;
             }

            // Any previous cue is stopped and disposed first, so only one music cue plays.
            current = audio.GetCue(soundName);
            current.Play();
        }


        public void PlayEffect(string effectName)
        {
            audio.PlayCue(effectName);
        }

        public void SetVibration(int player, float Tempo)
        {
            // TheSettings must be loaded when this is called; the value is stored only when
            // vibration is enabled. A player index outside 0 to 3 throws.
            if (AstroMatchLite.TheSettings.Vibrazione)
            vibrationTime[player] = Tempo;
        }

        public void ProcessInput(float elapsedTime)
        {
        }

        public void Update(GameTime gameTime)
        {

            if (AstroMatchLite.TheSettings != null)
            {

                // With the guide up or vibration off, every pad is written at zero and the timers
                // wait, so no motor is left running.
                bool vibra = !Guide.IsVisible && AstroMatchLite.TheSettings.Vibrazione;
                for (int i = 0; i < 4; ++i)
                {
                    float left = 0, right = 0;

                    if (vibra && vibrationTime[i] > 0)
                    {
                        // Strength is 0.5 and ramps down over the last 0.2 s. For example, with
                        // 0.1 s remaining the left motor gets 0.5 * 0.5 = 0.25. The timer is
                        // clamped at zero so the sign never flips.
                        left = 0.5f * Math.Min(1, vibrationTime[i] / 0.2f);
                        vibrationTime[i] = Math.Max(0, vibrationTime[i] - (float)gameTime.ElapsedGameTime.TotalSeconds);
                    }
                    else if (vibra && vibrationTime[i] < 0)
                    {
                        // This mirrors the left case for negative timers; for example, -0.1 gives
                        // the right motor 0.25 while the timer rises toward zero.
                        right = 0.5f * Math.Min(1, -vibrationTime[i] / 0.2f);
                        vibrationTime[i] = Math.Min(0, vibrationTime[i] + (float)gameTime.ElapsedGameTime.TotalSeconds);
                    }

                    // Every pad is written each frame, so a pad whose timer reached zero is
                    // switched off.
                    GamePad.SetVibration((PlayerIndex)i, left, right);
                }
            }
        }

        public void Draw()
        { }

        private bool isDisposed;

        /// <summary>
        /// Flags if this has been disposed.
        /// </summary>
        public bool IsDisposed
        {
            get { return isDisposed; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (isDisposed)
                    return;
            }
        }

        internal void UnloadContent()
        {
        }        
    }

}
