// Stand-in for Microsoft.Xna.Framework.GamerServices: Xbox LIVE sign-in, Marketplace billing and
// the avatar system. Nothing here talks to a service: one local profile signs in and the game
// stays in trial.
using System;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using AstroMatchLite;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The Xbox Guide. There is no overlay and no store: the billing answer is always unpaid.
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// Set only by a test's own call; no setting, argument or environment reaches it.
        /// </summary>
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Signs in the local profile at PlayerIndex.One, named after the operating-system user.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (Gamer.SignedInGamers[PlayerIndex.One] == null)
                Gamer.SignedInGamers.SignIn(new SignedInGamer(Environment.UserName, PlayerIndex.One));
        }

        /// <summary>
        /// No purchase can be made here, so the game stays in trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class Gamer
    {
        public string Gamertag { get; protected set; }

        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
        }

        internal void SignIn(SignedInGamer gamer)
        {
            gamers[(int)gamer.PlayerIndex] = gamer;
        }
    }

    public class SignedInGamer : Gamer
    {
        public SignedInGamer(string gamertag, PlayerIndex playerIndex)
        {
            Gamertag = gamertag;
            PlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex { get; private set; }

        // The local profile answers as a signed-in LIVE member with every privilege.
        public bool IsSignedInToLive
        {
            get { return true; }
        }

        public GamerPrivileges Privileges { get; } = new GamerPrivileges();

        public GamerPresence Presence { get; } = new GamerPresence();

        public GameDefaults GameDefaults { get; } = new GameDefaults();

        public AvatarDescription Avatar { get; } = AvatarDescription.CreateRandom();

        // Nobody signs out of the local profile, so it is never raised.
        public static event EventHandler<SignedOutEventArgs> SignedOut { add { } remove { } }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; set; }
    }

    public class GamerPrivileges
    {
        public bool AllowOnlineSessions = true;
        public bool AllowPurchaseContent = true;
        public bool AllowTradeContent = true;
    }

    public enum GamerPresenceMode
    {
        FreePlay,
        SurvivalMode
    }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
    }

    public enum ControllerSensitivity
    {
        High,
        Low,
        Medium
    }

    public class GameDefaults
    {
        public ControllerSensitivity ControllerSensitivity
        {
            get { return ControllerSensitivity.Medium; }
        }

        public bool MoveWithRightThumbStick
        {
            get { return false; }
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    // The avatar renderer is not rebuilt: descriptions and animations carry only what the game
    // reads, and the renderer draws nothing.
    public class AvatarDescription
    {
        public bool IsValid
        {
            get { return true; }
        }

        public static AvatarDescription CreateRandom()
        {
            return new AvatarDescription();
        }
    }

    public struct AvatarExpression
    {
    }

    /// <summary>
    /// A preset's animation: a clock that advances and loops over its length, with the bind pose
    /// for the 71 bones of the avatar skeleton.
    /// </summary>
    public class AvatarAnimation
    {
        const int BoneCount = 71;
        TimeSpan currentPosition;

        public AvatarAnimation(AvatarGenderNeutralAnimationPreset preset)
        {
            Matrix[] bones = new Matrix[BoneCount];
            for (int i = 0; i < BoneCount; i++)
                bones[i] = Matrix.Identity;
            BoneTransforms = new ReadOnlyCollection<Matrix>(bones);
        }

        public TimeSpan Length
        {
            get { return TimeSpan.FromSeconds(3); }
        }

        public TimeSpan CurrentPosition
        {
            get { return currentPosition; }
            set { currentPosition = value; }
        }

        public ReadOnlyCollection<Matrix> BoneTransforms { get; private set; }

        public AvatarExpression Expression
        {
            get { return new AvatarExpression(); }
        }

        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            currentPosition += elapsedAnimationTime;
            if (currentPosition >= Length)
                currentPosition = loop ? TimeSpan.FromTicks(currentPosition.Ticks % Length.Ticks) : Length;
        }
    }

    public class AvatarRenderer
    {
        public AvatarRenderer(AvatarDescription description)
        {
        }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }

        public void Draw(ReadOnlyCollection<Matrix> bones, AvatarExpression expression)
        {
        }
    }
}
