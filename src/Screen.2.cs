/*
 * Declares ScreenState, four values from TransitionOn to Hidden, and ScreenType, fifteen screen
 * identifiers.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Net;
using EasyStorage;
using Microsoft.Xna.Framework.Media;

namespace AstroMatchLite
{
    /// <summary>
    /// TransitionOn is zero, so an unset ScreenState field reads as TransitionOn.
    /// </summary>
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }

    public enum ScreenType
    {
        ScreenIntro,
        ScreenIntroHelp,
        ScreenMainMenu,
        ScreenMainMenuHelp,
        /// <summary>
        /// Intro and level entries alternate in pairs, so each level's value is its intro's plus
        /// one.
        /// </summary>
        ScreenGameIntro01,
        ScreenGameLevel01,
        ScreenGameIntro02,
        ScreenGameLevel02,
        ScreenGameIntro03,
        ScreenGameLevel03,
        ScreenGameHelp,
        ScreenPlayer,
        ScreenSelectLevel,
        ScreenOptions,
        ScreenEnd
    }
}
