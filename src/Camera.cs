/*
 * Keeps one shared camera pose, a position and an orientation quaternion, and derives View and
 * Projection from it. Rotate and Translate change the pose and rebuild both matrices at once,
 * while LookAt only eases the orientation, so Update must follow it. Viewport must be set before
 * Update, since its size gives the aspect ratio.
 */
namespace AstroMatchLite
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public sealed class Camera
    {
        public static Vector3 Position;
        public static Quaternion Rotation;
        public static Matrix View;
        public static Matrix Projection;
        public static Viewport Viewport;

        private Camera()
        {
        }

        public static void Initialize(Game game)
        {
            Position = new Vector3(0f, 0f, 0f);
            Rotation = new Quaternion(0f, 0f, 0f, 1f);
        }

        /// <summary>
        /// Rotates Forward toward the target by slerping a fraction speed of the way (0 keeps the
        /// current orientation, 1 snaps to it); if the target lies on the Forward line, the cross
        /// product is zero and nothing changes.
        /// </summary>
        public static void LookAt(Vector3 target, float speed)
        {
            Vector3 vector = target - Position;
            Vector3 forward = Vector3.Forward;
            if (vector != Vector3.Zero)
            {
                vector.Normalize();
                float angle = (float)Math.Acos((double)Vector3.Dot(vector, forward));
                Vector3 axis = Vector3.Cross(forward, vector);
                if (axis != Vector3.Zero)
                {
                    axis.Normalize();
                    Quaternion target2 = Quaternion.CreateFromAxisAngle(axis, angle);
                    Rotation = Quaternion.Slerp(Rotation, target2, speed);
                }
            }
        }

        public static void Update()
        {
            View = Matrix.CreateLookAt(Position, Position + Vector3.Transform(Vector3.Forward, Matrix.CreateFromQuaternion(Rotation)), Vector3.Up);
            Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.Pi / 3f, ((float)Viewport.Width) / ((float)Viewport.Height), Viewport.MinDepth, Viewport.MaxDepth);
        }

        public static void Rotate(Vector3 axis, float angle)
        {
            // Moves the axis from camera space into world space first, so the turn is about the
            // camera's own axis; normalizing the product keeps the quaternion at unit length.
            axis = Vector3.Transform(axis, Matrix.CreateFromQuaternion(Rotation));
            Rotation = Quaternion.Normalize(Quaternion.CreateFromAxisAngle(axis, angle) * Rotation);
            Update();
        }

        public static void Translate(Vector3 distance)
        {
            Position += Vector3.Transform(distance, Matrix.CreateFromQuaternion(Rotation));
            Update();
        }
    }
}
