using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AstroMatchLite
{
    /// <summary>
    /// Animation states of board pieces; None means idle.
    /// </summary>
    public enum Animation
    {
        None,
        Breaking,
        Gone,
        Arrivo,
        Flash,
        Cade,
        Muove,
        Mischia
    }

    /// <summary>
    /// The numeric values are explicit, so entries keep their numbers if the list is reordered.
    /// </summary>
    public enum AvatarGenderNeutralAnimationPreset
    {
        //
        // Summary:
        //     Animate the avatar with a Celebrate gesture.
        Celebrate = 0,
        //
        // Summary:
        //     Animate the avatar with a Clap gesture.
        Clap = 1,
        //
        // Summary:
        //     Animate the avatar with an Angry gesture.
        Angry = 2,
        //
        // Summary:
        //     Animate the avatar with a Confused gesture.
        Confused = 3,
        //
        // Summary:
        //     Animate the avatar with a crying gesture.
        Cry = 4,
        //
        // Summary:
        //     Animate the avatar with a gesture of looking at its hand.
        CheckHand = 5,
        //
        // Summary:
        //     Animate the avatar with a gesture of looking around.
        LookAround = 6,
        //
        // Summary:
        //     Animate the avatar with a gesture of shifting its weight between feet.
        ShiftWeight = 7,
        //
        // Summary:
        //     Animate the avatar with a gesture of laughing.
        Laugh = 8,
        //
        // Summary:
        //     Animate the avatar with a Surprise gesture.
        Surprise = 9,
        //
        // Summary:
        //     Animate the avatar with a yawn gesture.
        Yawn = 10,
        //
        // Summary:
        //     Animate the avatar with a default animation: Stand0.
        Stand0 = 11,
        //
        // Summary:
        //     Animate the avatar with a default animation: Stand1.
        Stand1 = 12,
        //
        // Summary:
        //     Animate the avatar with a default animation: Stand2.
        Stand2 = 13,
        //
        // Summary:
        //     Animate the avatar with a default animation: Stand3.
        Stand3 = 14,
        //
        // Summary:
        //     Animate the avatar with a default animation: Stand4.
        Stand4 = 15,
        //
        // Summary:
        //     Animate the avatar with a default animation: Stand5.
        Stand5 = 16,
        //
        // Summary:
        //     Animate the avatar with a default animation: Stand6.
        Stand6 = 17,
        //
        // Summary:
        //     Animate the avatar with a default animation: Stand7.
        Stand7 = 18,
        //
        // Summary:
        //     Animate the avatar with a Wave gesture.
        Wave = 19
    }

    /// <summary>
    /// Cell coordinates on the board, not pixel positions.
    /// </summary>
    public struct BoardPosition
    {
        public int X;
        public int Y;
    }

    public enum Bonus
    {
        Mischia,
        Bomba,
        Distruttore,
        Riga,
        Colonna
    }

    /// <summary>
    /// Strong/VeryStrong and Frozen/ExtraFrozen are one- and two-step variants of the same
    /// obstacle, per the comments.
    /// </summary>
    public enum CellType
    {
        Hidden,     //vuota
        Final,      //Completata
        Normal ,    //Piena
        Strong,     //piombo 1
        VeryStrong, //piombo 2
        Frozen,     //gelata 1
        ExtraFrozen //gelata 2
    }
}
