// The player's avatar shown during play: AvatarBlendedAnimation animates it, the avatar renderer draws it.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace AstroMatchLite
{
    /// <summary>
    /// One avatar at a position, rotation and view; the projection is shared by all of them.
    /// </summary>
    public class Avatar
    {
        private static Matrix projection;

        private AvatarRenderer renderer;
        private AvatarBlendedAnimation animazione;
        private bool loop = true;

        public AvatarDescription Description;
        public Vector3 Position;
        public Vector3 Rotation;
        public Matrix View;

        /// <summary>
        /// Sets the projection from the device's viewport; calling it again only recomputes it.
        /// </summary>
        public static void Initialize(GraphicsDevice graphicsDevice, ContentManager content)
        {
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, graphicsDevice.Viewport.AspectRatio, 0.01f, 200.0f);
        }

        public Avatar(AvatarDescription description)
        {
            Description = description;
            renderer = new AvatarRenderer(description);
            animazione = new AvatarBlendedAnimation(new AvatarAnimation(AvatarGenderNeutralAnimationPreset.Stand0));
        }

        /// <summary>
        /// Queues the preset's animation; it takes over at the end of the current one.
        /// </summary>
        public void StartAnimation(AvatarGenderNeutralAnimationPreset preset, bool loopAnimation)
        {
            loop = loopAnimation;
            animazione.Play(new AvatarAnimation(preset));
        }

        public void Update(GameTime gameTime)
        {
            animazione.Update(gameTime.ElapsedGameTime, loop);
        }

        public void Draw()
        {
            renderer.World = Matrix.CreateFromYawPitchRoll(Rotation.Y, Rotation.X, Rotation.Z) * Matrix.CreateTranslation(Position);
            renderer.View = View;
            renderer.Projection = projection;
            renderer.Draw(animazione.BoneTransforms, animazione.Expression);
        }
    }
}
