/*
 * Loads a 3D model, a shader, a cube environment map and textures through the game's content
 * manager, then draws the model with per-mesh world matrices, optionally spinning it about Y over
 * time. The constructors only store asset names, defaults and a random time offset. LoadContent
 * must run before Draw, which reads the Mesh, effect and boneTransforms that LoadContent fills.
 * Draw sets each shader parameter only if the loaded effect declares it, so one class can drive
 * shaders that use different parameter names. View, projection and camera position are read from
 * Camera.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace AstroMatchLite
{
    public class Gemma
    {
        public enum TipoGemma { Altra, Disco, Gemma,Penta, Quadrato, Losanga }
        private String modelAsset = "";
        private String effectAsset = "";
        private String envAsst = "";
        private TextureCube env = null;
        private Texture2D fresnel = null, normal = null, color = null;
        private double offsetTempo = 0;
        private Model Mesh;
        private Effect effect;
        public Vector3 Position;
        public Vector3 Scale;
        public Quaternion Rotation;
        public Color Tint = Color.White; 
        public Color AmbientColor = Color.Silver;
        public float AmbientIntensity = 1.0f;
        public Vector3 LightPosition = Vector3.Up * 50;
        public float RefractionIndex = 2.77f;
        public float refractStrength = 0.5f;
        public float reflectStrength = 3.5f;

        /// <summary>
        /// Names in the same order as the TipoGemma members, so index i here matches member i of
        /// the enum.
        /// </summary>
        public static String[] Nomi = { "altra", "disco", "gemma", "penta", "quadrato", "losanga" };
        private Game game;
        /// <summary>
        /// Sized to the model's bone count in LoadContent and refilled at the start of each Draw.
        /// </summary>
        private Matrix[] boneTransforms;
        /// <summary>
        /// When true, Draw adds a time-driven spin about the model's Y axis.
        /// </summary>
        private Boolean ruota;

        public Gemma(String ModelAsset, String EffectAsset, String EnvironmentAsset)
        {
            // Without the flag the gem rotates by default.
            _gemma(ModelAsset, EffectAsset, EnvironmentAsset, true);
        }

        public Gemma(String ModelAsset, String EffectAsset, String EnvironmentAsset, Boolean Ruota)
        {
            _gemma(ModelAsset, EffectAsset, EnvironmentAsset, Ruota);
        }

        private void _gemma(String ModelAsset, String EffectAsset, String EnvironmentAsset, Boolean Ruota)
        {
            ruota = Ruota;
            modelAsset = ModelAsset;
            effectAsset = EffectAsset;
            envAsst = EnvironmentAsset;
            // The game is taken from the screen manager at construction, so that manager must
            // already be set before any Gemma is built.
            game = AstroMatchLite.TheScreenManager.Game;
            Position = Vector3.Zero;
            Scale = Vector3.One;
            // Identity quaternion, meaning no extra orientation.
            Rotation = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);

            // Added to game time in Draw so gems built together start at different spin angles.
            offsetTempo = AstroMatchLite.rnd.Next(10, 100);
        }

        public void LoadContent()
        {
            Mesh = game.Content.Load<Model>(modelAsset);

            effect = game.Content.Load<Effect>(effectAsset);
            env = game.Content.Load<TextureCube>(envAsst);
            color = game.Content.Load<Texture2D>("Effects/bumpMap2");
            normal = game.Content.Load<Texture2D>("Effects/bumpMap2");
            fresnel = game.Content.Load<Texture2D>("Effects/Fresnel");

            // CopyAbsoluteBoneTransformsTo fills this array, and Draw indexes it by each mesh's
            // ParentBone.Index.
            boneTransforms = new Matrix[Mesh.Bones.Count];
        }



        /// <summary>
        /// After this call Mesh and effect are null, so Draw must not run until LoadContent is
        /// called again. The effect stays with the shared content manager, which other gems use.
        /// </summary>
        public void UnloadContent()
        {
            Mesh = null;
            effect = null;
        }

        public void Draw(GameTime gameTime)
        {
            // Refreshed every frame so the absolute bone matrices match the model's current bones.
            Mesh.CopyAbsoluteBoneTransformsTo(boneTransforms);
            Matrix RotaThroughTime = Matrix.Identity;
            if (ruota)
            {
                // The angle in radians is total seconds plus the offset. With an offset of 40 at
                // 2.5 s the angle is 42.5 rad, so one full turn takes about 6.28 s.
                RotaThroughTime = Matrix.CreateRotationY((float)(gameTime.TotalGameTime.TotalSeconds + offsetTempo));
            }


            // The mesh loop runs once for each pass of each technique, with that technique set as
            // current; j only counts iterations.
            for (int i = 0; i < effect.Techniques.Count; i++)
            {
                effect.CurrentTechnique = effect.Techniques[i];
                for (int j = 0; j < effect.CurrentTechnique.Passes.Count; j++)
                {
                    for (int mesh = 0; mesh < Mesh.Meshes.Count; mesh++)
                    {
                        ModelMesh MP = Mesh.Meshes[mesh];
                        // XNA multiplies row vectors, so the leftmost matrix applies first: bone,
                        // then spin in model space, then scale, orientation and translation.
                        Matrix worldMatrix = boneTransforms[MP.ParentBone.Index] * RotaThroughTime * Matrix.CreateScale(Scale) * Matrix.CreateFromQuaternion(Rotation) *  Matrix.CreateTranslation(Position);
                        Matrix worldViewProjection = worldMatrix * Camera.View * Camera.Projection;

                        for (int e = 0; e < MP.MeshParts.Count; e++)
                        {
                            // Assigned on every draw, so the mesh parts render with this gem's
                            // effect and not with the one they were loaded with.
                            MP.MeshParts[e].Effect = effect;
                        }

                        // Each null check lets shaders that lack a parameter skip it instead of
                        // failing.
                        if (effect.Parameters["world"] != null) { effect.Parameters["world"].SetValue(worldMatrix); }
                        if (effect.Parameters["wvp"] != null) { effect.Parameters["wvp"].SetValue(worldViewProjection); }
                        // The inverse transpose keeps normals correct when Scale is not uniform.
                        if (effect.Parameters["worldIT"] != null) { effect.Parameters["worldIT"].SetValue(Matrix.Invert(Matrix.Transpose(worldMatrix))); }
                        // The inverse of the view matrix is the camera's world transform, which
                        // the shader can use for reflection vectors.
                        if (effect.Parameters["viewI"] != null) { effect.Parameters["viewI"].SetValue(Matrix.Invert(Camera.View)); }
                        if (effect.Parameters["cubeMap"] != null) { effect.Parameters["cubeMap"].SetValue(env); }
                        if (effect.Parameters["EnvironmentMap"] != null) { effect.Parameters["EnvironmentMap"].SetValue(env); }
                        if (effect.Parameters["tint"] != null) { effect.Parameters["tint"].SetValue(Tint.ToVector4()); }
                        if (effect.Parameters["fresnelTex"] != null) { effect.Parameters["fresnelTex"].SetValue(fresnel); }
                        if (effect.Parameters["reflectStrength"] != null) { effect.Parameters["reflectStrength"].SetValue(reflectStrength); }
                        if (effect.Parameters["refractStrength"] != null) { effect.Parameters["refractStrength"].SetValue(refractStrength); }
                        if (effect.Parameters["RefractionIndex"] != null) { effect.Parameters["RefractionIndex"].SetValue(RefractionIndex); }

                        if (effect.Parameters["ColorTexture"] != null) { effect.Parameters["ColorTexture"].SetValue(color); }
                        if (effect.Parameters["MaterialTexture"] != null) { effect.Parameters["MaterialTexture"].SetValue(color); }
                        if (effect.Parameters["NormalTexture"] != null) { effect.Parameters["NormalTexture"].SetValue(normal); }

                        // Fixed bump settings: full bump, unit height and no bias.
                        if (effect.Parameters["Bumpy"] != null) { effect.Parameters["Bumpy"].SetValue(1.0f); }
                        if (effect.Parameters["Height"] != null) { effect.Parameters["Height"].SetValue(1.0f); }
                        if (effect.Parameters["Bias"] != null) { effect.Parameters["Bias"].SetValue(0.0f); }
                        if (effect.Parameters["View"] != null) { effect.Parameters["View"].SetValue(Camera.View); }
                        if (effect.Parameters["WorldXf"] != null) { effect.Parameters["WorldXf"].SetValue(worldMatrix); }
                        if (effect.Parameters["Projection"] != null) { effect.Parameters["Projection"].SetValue(Camera.Projection); }
                        if (effect.Parameters["CameraPos"] != null) { effect.Parameters["CameraPos"].SetValue(Camera.Position); }
                        if (effect.Parameters["SurfColor"] != null) { effect.Parameters["SurfColor"].SetValue(Tint.ToVector3()); }

                        // The mesh is drawn with the parameter values set just above. Since the
                        // effect object is shared, each mesh and each gem overwrites the values
                        // left by the one before.
                        MP.Draw();
                    }
                }
            }
        }
    }
}
