/*
 * Plays a queue of avatar animations with a short cross-fade between each one and the next. Every
 * Update advances the current animation. Until its final second it copies that animation's bones
 * straight into a 71-entry array. In the final second it takes the next queued animation, if there
 * is one, restarts it, and blends each bone toward it over 250 ms before making it current. Play
 * only appends to the queue. The read-only bone collection wraps the same array, so callers see
 * each update without fetching it again.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace AstroMatchLite
{
    public class AvatarBlendedAnimation
    {
        private System.Collections.ObjectModel.ReadOnlyCollection<Matrix> boneTransforms;
        private AvatarAnimation currentAnimation;
        private AvatarAnimation targetAnimation;
        private TimeSpan blendCurrentTime;

        public System.Collections.ObjectModel.ReadOnlyCollection<Matrix> BoneTransforms
        {
            get { return boneTransforms; }
        }

        public AvatarExpression Expression
        {
            get { return this.currentAnimation.Expression; }
        }

        public AvatarBlendedAnimation(AvatarAnimation startingAnimation)
        {
            this.currentAnimation = startingAnimation;
            // Field initializers run before the constructor body, so avatarBones already holds 71
            // matrices when it is wrapped here.
            this.boneTransforms = new System.Collections.ObjectModel.ReadOnlyCollection<Matrix>(avatarBones);
        }

        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            this.currentAnimation.Update(elapsedAnimationTime, loop);
            // The blend starts once less than one second of the current animation remains.
            if (currentAnimation.CurrentPosition.TotalSeconds > currentAnimation.Length.TotalSeconds - 1)
            {
                if (targetAnimation == null)
                {
                    if (elenco.Count > 0)
                    {
                        targetAnimation = elenco[0];

                        elenco.RemoveAt(0);
                        targetAnimation.CurrentPosition = TimeSpan.Zero;
                        blendCurrentTime = TimeSpan.Zero;
                    }
                    else
                    {
                        // With nothing queued, the current animation keeps playing alone, looping
                        // if loop is true, and its bones are copied out unchanged.
                        currentAnimation.BoneTransforms.CopyTo(this.avatarBones, 0);
                        return;
                    }

                }
                this.targetAnimation.Update(elapsedAnimationTime, loop);

                System.Collections.ObjectModel.ReadOnlyCollection<Matrix> fromTransforms = this.currentAnimation.BoneTransforms;
                System.Collections.ObjectModel.ReadOnlyCollection<Matrix> toTransforms = this.targetAnimation.BoneTransforms;

                this.blendCurrentTime += elapsedAnimationTime;
                // For example, with 0.1 s frames the blend amount is 0.4, then 0.8, then 1.2,
                // which is clamped to 1.0 and ends the blend.
                float currentBlendAmount =
                    (float)(this.blendCurrentTime.TotalSeconds / this.blendTotalTime.TotalSeconds);
                if (currentBlendAmount >= 1.0f)
                {
                    // After the swap this frame still blends the transforms fetched earlier at
                    // amount 1, so the output equals the target's bones.
                    this.currentAnimation = this.targetAnimation;
                    this.targetAnimation = null;
                    currentBlendAmount = 1.0f;
                }

                // Rotations are spherically interpolated and translations linearly, and each bone
                // is rebuilt from the two as rotation times translation.
                for (int i = 0; i < this.avatarBones.Length; ++i)
                {
                    Quaternion rotationA = Quaternion.CreateFromRotationMatrix(fromTransforms[i]);
                    Quaternion rotationB = Quaternion.CreateFromRotationMatrix(toTransforms[i]);
                    Quaternion q;
                    Quaternion.Slerp(ref rotationA, ref rotationB, currentBlendAmount, out q);
                    Vector3 fromTranslation = fromTransforms[i].Translation;
                    Vector3 toTranslation = toTransforms[i].Translation;
                    Vector3 t;
                    Vector3.Lerp(
                      ref fromTranslation,
                      ref toTranslation,
                      currentBlendAmount,
                      out t);
                    this.avatarBones[i] =
                      Matrix.CreateFromQuaternion(q) * Matrix.CreateTranslation(t);
                }

            }
            else
            {

                currentAnimation.BoneTransforms.CopyTo(this.avatarBones, 0);
                return;
            }
        }

        public void Play(AvatarAnimation nextAnimation)
        {
            // A null animation is ignored; queued animations start only when the current one nears
            // its end.
            if (nextAnimation != null)
                elenco.Add(nextAnimation);
        }

        private Matrix[] avatarBones = new Matrix[71];
        private TimeSpan blendTotalTime = new TimeSpan(0, 0, 0, 0, 250);
        List<AvatarAnimation> elenco= new List<AvatarAnimation>();
     }
}
