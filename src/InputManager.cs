/*
 * Tracks keyboard, gamepad and mouse input for four player slots and answers per-frame questions
 * about it through static methods that all read one shared instance. Update first moves every
 * current state into its last-frame slot and then reads fresh keyboard, gamepad, capability and
 * mouse states, so the pressed and clicked queries compare the two and are true only on the frame
 * a change appears. Most gamepad and keyboard queries first require the slot's pad to be connected
 * and of a type listed in AcceptableControllers, which starts empty. Methods taking a nullable
 * PlayerIndex check that one slot, or with null scan slots One to Four and report the matching
 * slot through ActivePlayer. The menu helpers combine D-pad, left stick and keyboard edges into
 * up, down, left, right, accept and back actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace AstroMatchLite
{
    /// <summary>
    /// Derives from GameComponent so the framework can call Update once per frame when the instance
    /// is in the game's component list; the constructor is private, so the only instance comes from
    /// GetInstance.
    /// </summary>
    public class InputManager : GameComponent
    {
        /// <summary>
        /// The single shared instance that every static query reads. It stays null until
        /// GetInstance runs, and any query made before then dereferences null and throws a
        /// NullReferenceException.
        /// </summary>
        private static InputManager inputManager;

        /// <summary>
        /// Each array of four is indexed by (int)PlayerIndex, with One through Four mapping to 0
        /// through 3. Keyboard state is kept per player index, and the current and last arrays form
        /// the pair that every keyboard edge check compares.
        /// </summary>
        private KeyboardState[] currentKeyboardState = new KeyboardState[4];
        private KeyboardState[] lastKeyboardState = new KeyboardState[4];

        /// <summary>
        /// Capabilities are re-read on every Update; only their GamePadType is used, and it is
        /// matched against acceptableControllers.
        /// </summary>
        private GamePadCapabilities[] gamePadCapabilities = new GamePadCapabilities[4];
        /// <summary>
        /// Button edge checks require Pressed in the current state and Released in the last one,
        /// while stick edge checks require an axis to cross 0.5 between them.
        /// </summary>
        private GamePadState[] currentGamePadState = new GamePadState[4];
        private GamePadState[] lastGamePadState = new GamePadState[4];

        /// <summary>
        /// Static list of pad types that count as usable. It is created empty in the constructor
        /// and filled by callers through AcceptableControllers; while it is empty, IsAcceptablePad
        /// is false for every slot, and every query gated by it returns false.
        /// </summary>
        private static List<GamePadType> acceptableControllers;

        /// <summary>
        /// The mouse is read once per frame and is not split by player. The initializer on the next
        /// line reads the mouse at construction, but the first Update overwrites that value with
        /// the still-default current state.
        /// </summary>
        private MouseState currentMouseState;
        private MouseState lastMouseState = Mouse.GetState();

        /// <summary>
        /// Returns the live list itself, so adding GamePadType values through it changes which pads
        /// every query accepts from then on. Reading it before GetInstance has run yields null.
        /// </summary>
        public static List<GamePadType> AcceptableControllers
        {
            get { return acceptableControllers; }
        }

        /// <summary>
        /// Private, so construction goes through GetInstance; it also replaces the static list with
        /// a new empty one.
        /// </summary>
        private InputManager(Game game)
            : base(game)
        {
            acceptableControllers = new List<GamePadType>();
        }

        /// <summary>
        /// Runs once per frame, and every copy into a last-state slot happens before any fresh
        /// read. If the reads came first, last would equal current, and every pressed, clicked and
        /// stick-crossing check would stay false.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // KeyboardState is a struct, so each assignment copies last frame's value rather than
            // sharing it with the current array.
            this.lastKeyboardState[(int)PlayerIndex.One] = this.currentKeyboardState[(int)PlayerIndex.One];
            this.lastKeyboardState[(int)PlayerIndex.Two] = this.currentKeyboardState[(int)PlayerIndex.Two];
            this.lastKeyboardState[(int)PlayerIndex.Three] = this.currentKeyboardState[(int)PlayerIndex.Three];
            this.lastKeyboardState[(int)PlayerIndex.Four] = this.currentKeyboardState[(int)PlayerIndex.Four];

            // The same shift for pad states, keeping the previous frame for the button, trigger
            // and stick edge checks.
            this.lastGamePadState[(int)PlayerIndex.One] = this.currentGamePadState[(int)PlayerIndex.One];
            this.lastGamePadState[(int)PlayerIndex.Two] = this.currentGamePadState[(int)PlayerIndex.Two];
            this.lastGamePadState[(int)PlayerIndex.Three] = this.currentGamePadState[(int)PlayerIndex.Three];
            this.lastGamePadState[(int)PlayerIndex.Four] = this.currentGamePadState[(int)PlayerIndex.Four];

            // The mouse shift feeds the Clicked checks, which look for Pressed in the last state
            // and Released in the current one.
            this.lastMouseState = this.currentMouseState;

            // Fresh reads for this frame, one keyboard state per player index.
            this.currentKeyboardState[(int)PlayerIndex.One] = Keyboard.GetState(PlayerIndex.One);
            this.currentKeyboardState[(int)PlayerIndex.Two] = Keyboard.GetState(PlayerIndex.Two);
            this.currentKeyboardState[(int)PlayerIndex.Three] = Keyboard.GetState(PlayerIndex.Three);
            this.currentKeyboardState[(int)PlayerIndex.Four] = Keyboard.GetState(PlayerIndex.Four);

            // GamePad.GetState without a dead-zone argument applies the library's default dead
            // zone, so small stick drift reads as zero.
            this.currentGamePadState[(int)PlayerIndex.One] = GamePad.GetState(PlayerIndex.One);
            this.currentGamePadState[(int)PlayerIndex.Two] = GamePad.GetState(PlayerIndex.Two);
            this.currentGamePadState[(int)PlayerIndex.Three] = GamePad.GetState(PlayerIndex.Three);
            this.currentGamePadState[(int)PlayerIndex.Four] = GamePad.GetState(PlayerIndex.Four);

            // Capabilities are refreshed together with state, so a pad swapped into a slot is
            // judged by its new type on the same frame.
            this.gamePadCapabilities[(int)PlayerIndex.One] = GamePad.GetCapabilities(PlayerIndex.One);
            this.gamePadCapabilities[(int)PlayerIndex.Two] = GamePad.GetCapabilities(PlayerIndex.Two);
            this.gamePadCapabilities[(int)PlayerIndex.Three] = GamePad.GetCapabilities(PlayerIndex.Three);
            this.gamePadCapabilities[(int)PlayerIndex.Four] = GamePad.GetCapabilities(PlayerIndex.Four);

            this.currentMouseState = Mouse.GetState();
        }

        /// <summary>
        /// True if the key was down in any of the four last-frame keyboard states. Unlike
        /// IsKeyDown(Keys), it has no pad check, so every slot is looked at.
        /// </summary>
        private static bool WasKeyDown(Keys key)
        {
            return ((inputManager.lastKeyboardState[(int)PlayerIndex.One].IsKeyDown(key)) ||
                    (inputManager.lastKeyboardState[(int)PlayerIndex.Two].IsKeyDown(key)) ||
                    (inputManager.lastKeyboardState[(int)PlayerIndex.Three].IsKeyDown(key)) ||
                    (inputManager.lastKeyboardState[(int)PlayerIndex.Four].IsKeyDown(key)));
        }

        /// <summary>
        /// With an index, it checks only that slot's last keyboard state; with null, it falls back
        /// to the all-slot form above.
        /// </summary>
        private static bool WasKeyDown(PlayerIndex? index, Keys key)
        {
            if (index != null)
            {
                return inputManager.lastKeyboardState[(int)index].IsKeyDown(key);
            }
            else
                return WasKeyDown(key);
        }

        /// <summary>
        /// With an index, it reports whether the key was up last frame in that slot and sets
        /// ActivePlayer to that slot. With null, the || chain stops at the first slot from One
        /// where the key was up, so ActivePlayer names that slot, or Four if none was up.
        /// </summary>
        private static bool WasKeyUp(PlayerIndex? index, Keys key, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return inputManager.lastKeyboardState[(int)index].IsKeyUp(key);
            }
            else
                return (WasKeyUp(PlayerIndex.One, key, out ActivePlayer) ||
                        WasKeyUp(PlayerIndex.Two, key, out ActivePlayer) ||
                        WasKeyUp(PlayerIndex.Three, key, out ActivePlayer) ||
                        WasKeyUp(PlayerIndex.Four, key, out ActivePlayer));
        }

        /// <summary>
        /// Private helper behind the public IsPadActive(PlayerIndex): true when the pad is
        /// connected and at least one listed input is away from rest. Passing by ref avoids copying
        /// the GamePadState struct, and the method does not change it.
        /// </summary>
        private static bool IsPadActive(ref GamePadState State)
        {
            if (State.IsConnected)
            {
                // If every listed input is at rest, the pad counts as idle and the method returns
                // false. Example: on a connected pad with only the left trigger at 0.1, the
                // Triggers.Left <= 0 test fails, the chain is false, and the method returns true.
                // Sticks are compared exactly with Vector2.Zero, so any non-zero value left after
                // the dead zone counts as input.
                if ((State.Buttons.A != ButtonState.Pressed) &&
                    (State.Buttons.B != ButtonState.Pressed) &&
                    (State.ThumbSticks.Left == Vector2.Zero) &&
                    (State.ThumbSticks.Right == Vector2.Zero) &&
                    (State.DPad.Up != ButtonState.Pressed) &&
                    (State.DPad.Down != ButtonState.Pressed) &&
                    (State.DPad.Left != ButtonState.Pressed) &&
                    (State.DPad.Right != ButtonState.Pressed) &&
                    (State.Buttons.X != ButtonState.Pressed) &&
                    (State.Buttons.Y != ButtonState.Pressed) &&
                    (State.Buttons.Start != ButtonState.Pressed) &&
                    (State.Buttons.Back != ButtonState.Pressed) &&
                    (State.Triggers.Left <= 0) &&
                    (State.Triggers.Right <= 0) &&
                    (State.Buttons.LeftShoulder != ButtonState.Pressed) &&
                    (State.Buttons.RightShoulder != ButtonState.Pressed) &&
                    (State.Buttons.LeftStick != ButtonState.Pressed) &&
                    (State.Buttons.RightStick != ButtonState.Pressed))
                    return false;
                return true;
            }
            // A disconnected pad is never active, whatever its state holds.
            return false;
        }

        /// <summary>
        /// Checks only the type, unlike the public IsAcceptablePad(PlayerIndex), which also
        /// requires the pad to be connected now.
        /// </summary>
        private static bool IsAcceptablePad(ref GamePadCapabilities capab)
        {
            return acceptableControllers.Contains(capab.GamePadType);
        }

        /// <summary>
        /// Reads the previous frame's state, so when it is paired with a current-state check it
        /// detects a connection change between two Updates.
        /// </summary>
        private static bool WasPadConnected(PlayerIndex index)
        {
            return inputManager.lastGamePadState[(int)index].IsConnected;
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same one on later calls, which
        /// ignore their game argument. Nothing here adds the instance to the game's component list,
        /// so Update runs only if the caller registers it or calls Update directly.
        /// </summary>
        public static InputManager GetInstance(Game game)
        {
            if (inputManager == null && inputManager == null)
                inputManager = new InputManager(game);
            return inputManager;
        }

        /// <summary>
        /// Plain pair of integer coordinates copied out of a MouseState. Because it is a value,
        /// later Updates do not change a position a caller already holds.
        /// </summary>
        public struct MousePosition
        {
            public int X;
            public int Y;

            public MousePosition(int x, int y)
            {
                X = x;
                Y = y;
            }
        }

        /// <summary>
        /// Gives the position read at the most recent Update, not at call time, so two calls in the
        /// same frame return the same values.
        /// </summary>
        public static MousePosition GetCurrentMousePosition()
        {
            return new MousePosition(inputManager.currentMouseState.X, inputManager.currentMouseState.Y);
        }

        /// <summary>
        /// Gives the position from the Update before the most recent one. Subtracting it from
        /// GetCurrentMousePosition gives the per-frame movement: for example, X at 100 then 112 is
        /// a change of 12.
        /// </summary>
        public static MousePosition GetLastMousePosition()
        {
            return new MousePosition(inputManager.lastMouseState.X, inputManager.lastMouseState.Y);
        }

        #region GamePad checks.

        /// <summary>
        /// True only if the slot holds a connected pad of an accepted type and that pad has at
        /// least one input away from rest.
        /// </summary>
        public static bool IsPadActive(PlayerIndex index)
        {
            return IsAcceptablePad(index) && IsPadActive(ref inputManager.currentGamePadState[(int)index]);
        }

        /// <summary>
        /// True when the slot's pad is connected now and its type is in the accepted list.
        /// </summary>
        public static bool IsPadConnected(PlayerIndex index)
        {
            return IsAcceptablePad(index) && inputManager.currentGamePadState[(int)index].IsConnected;
        }

        /// <summary>
        /// Holds for a single frame only: the frame after the unplug. From the next update onward,
        /// the last state also shows the pad as disconnected. Only the type is checked, as the
        /// unplugged pad is no longer connected.
        /// </summary>
        public static bool HasPadBeenDisconnected(PlayerIndex index)
        {
            return IsAcceptablePad(ref inputManager.gamePadCapabilities[(int)index]) && !IsPadConnected(index) && WasPadConnected(index);
        }

        /// <summary>
        /// Scans slots One to Four and stops at the first one holding a connected pad of an
        /// accepted type. It returns false when no slot qualifies, which includes every case where
        /// the accepted list is empty.
        /// </summary>
        public static bool IsAnyPadConnected()
        {
            return ((IsAcceptablePad(PlayerIndex.One) && inputManager.currentGamePadState[(int)PlayerIndex.One].IsConnected) ||
                    (IsAcceptablePad(PlayerIndex.Two) && inputManager.currentGamePadState[(int)PlayerIndex.Two].IsConnected) ||
                    (IsAcceptablePad(PlayerIndex.Three) && inputManager.currentGamePadState[(int)PlayerIndex.Three].IsConnected) ||
                    (IsAcceptablePad(PlayerIndex.Four) && inputManager.currentGamePadState[(int)PlayerIndex.Four].IsConnected));
        }

        /// <summary>
        /// The Down and Up checks read only the current mouse state, so they stay true for every
        /// frame the button is held or released.
        /// </summary>
        public static bool IsLeftMouseButtonDown()
        {
            return ((inputManager.currentMouseState.LeftButton == ButtonState.Pressed));
        }

        public static bool IsLeftMouseButtonUp()
        {
            return ((inputManager.currentMouseState.LeftButton == ButtonState.Released));
        }

        /// <summary>
        /// Fires on release: true on the one frame where the button is up now but was down at the
        /// previous Update. Holding the button down never triggers it until the button is let go.
        /// </summary>
        public static bool IsLeftMouseButtonClicked()
        {
            return inputManager.currentMouseState.LeftButton == ButtonState.Released &&
                   inputManager.lastMouseState.LeftButton == ButtonState.Pressed;
        }

        /// <summary>
        /// The same level check for the right button.
        /// </summary>
        public static bool IsRightMouseButtonDown()
        {
            return ((inputManager.currentMouseState.RightButton == ButtonState.Pressed));
        }

        public static bool IsRightMouseButtonUp()
        {
            return ((inputManager.currentMouseState.RightButton == ButtonState.Released));
        }

        /// <summary>
        /// The release edge for the right button, with the same one-frame timing as the left-button
        /// click.
        /// </summary>
        public static bool IsRightMouseButtonClicked()
        {
            return inputManager.currentMouseState.RightButton == ButtonState.Released &&
                   inputManager.lastMouseState.RightButton == ButtonState.Pressed;
        }

        /// <summary>
        /// The same level check for the middle button.
        /// </summary>
        public static bool IsMiddleMouseButtonDown()
        {
            return ((inputManager.currentMouseState.MiddleButton == ButtonState.Pressed));
        }

        public static bool IsMiddleMouseButtonUp()
        {
            return ((inputManager.currentMouseState.MiddleButton == ButtonState.Released));
        }

        /// <summary>
        /// The release edge for the middle button, true only on the frame after it was let go.
        /// </summary>
        public static bool IsMiddleMouseButtonClicked()
        {
            return inputManager.currentMouseState.MiddleButton == ButtonState.Released &&
                   inputManager.lastMouseState.MiddleButton == ButtonState.Pressed;
        }

        /// <summary>
        /// Checks all slots through IsKeyDown(Keys), so it inherits that method's per-slot pad
        /// gating.
        /// </summary>
        public static bool IsEscapeKeyDown()
        {
            return IsKeyDown(Keys.Escape);
        }

        /// <summary>
        /// Indexed form. With null, ActivePlayer names the first slot from One whose keyboard has
        /// Escape down while that slot holds an accepted pad.
        /// </summary>
        public static bool IsEscapeKeyDown(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            return IsKeyDown(index, Keys.Escape, out ActivePlayer);
        }

        /// <summary>
        /// Checks all slots through IsKeyUp(Keys), so only slots holding an accepted pad are
        /// considered.
        /// </summary>
        public static bool IsEscapeKeyUp()
        {
            return IsKeyUp(Keys.Escape);
        }

        /// <summary>
        /// With an index, this reads that slot's keyboard with no pad check; with null, it behaves
        /// like the parameterless form.
        /// </summary>
        public static bool IsEscapeKeyUp(PlayerIndex? index)
        {
            return IsKeyUp(index, Keys.Escape);
        }

        /// <summary>
        /// Fires on release: Escape is up now on an accepted slot and was down last frame on any
        /// keyboard. IsKeyPressed, by contrast, fires on the frame the key goes down.
        /// </summary>
        public static bool IsEscapeKeyPressed()
        {
            return IsEscapeKeyUp() && WasKeyDown(Keys.Escape);
        }

        /// <summary>
        /// True if, in any slot holding a connected pad of an accepted type, the key is up on that
        /// slot's keyboard. With no such slot it returns false.
        /// </summary>
        public static bool IsKeyUp(Keys key)
        {
            return ((IsAcceptablePad(PlayerIndex.One) && inputManager.currentKeyboardState[(int)PlayerIndex.One].IsKeyUp(key)) ||
                    (IsAcceptablePad(PlayerIndex.Two) && inputManager.currentKeyboardState[(int)PlayerIndex.Two].IsKeyUp(key)) ||
                    (IsAcceptablePad(PlayerIndex.Three) && inputManager.currentKeyboardState[(int)PlayerIndex.Three].IsKeyUp(key)) ||
                    (IsAcceptablePad(PlayerIndex.Four) && inputManager.currentKeyboardState[(int)PlayerIndex.Four].IsKeyUp(key)));

        }

        /// <summary>
        /// The indexed form reads the slot's current keyboard directly with no pad check; null
        /// delegates to the gated all-slot form.
        /// </summary>
        public static bool IsKeyUp(PlayerIndex? index, Keys key)
        {
            if (index != null)
            {
                return inputManager.currentKeyboardState[(int)index].IsKeyUp(key);
            }
            else
                return IsKeyUp(key);
        }

        /// <summary>
        /// True if any slot holding a connected pad of an accepted type has the key down on its
        /// keyboard. The pad check is made per slot, so a key held on slot Two's keyboard counts
        /// only while slot Two holds an accepted pad.
        /// </summary>
        public static bool IsKeyDown(Keys key)
        {
            return ((IsAcceptablePad(PlayerIndex.One) && inputManager.currentKeyboardState[(int)PlayerIndex.One].IsKeyDown(key)) ||
                    (IsAcceptablePad(PlayerIndex.Two) && inputManager.currentKeyboardState[(int)PlayerIndex.Two].IsKeyDown(key)) ||
                    (IsAcceptablePad(PlayerIndex.Three) && inputManager.currentKeyboardState[(int)PlayerIndex.Three].IsKeyDown(key)) ||
                    (IsAcceptablePad(PlayerIndex.Four) && inputManager.currentKeyboardState[(int)PlayerIndex.Four].IsKeyDown(key)));

        }

        /// <summary>
        /// The indexed form requires an accepted pad in that slot. With null, the || chain stops at
        /// the first slot from One to Four that matches and leaves ActivePlayer on it; if no slot
        /// matches, ActivePlayer ends as Four, the last slot tried.
        /// </summary>
        public static bool IsKeyDown(PlayerIndex? index, Keys key, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) && inputManager.currentKeyboardState[(int)index].IsKeyDown(key));
            }
            else
                return (IsKeyDown(PlayerIndex.One, key, out ActivePlayer) ||
                        IsKeyDown(PlayerIndex.Two, key, out ActivePlayer) ||
                        IsKeyDown(PlayerIndex.Three, key, out ActivePlayer) ||
                        IsKeyDown(PlayerIndex.Four, key, out ActivePlayer));
        }

        /// <summary>
        /// Fires on the frame the key goes down: it is down now on an accepted slot and was down on
        /// no keyboard last frame. Example: a key held on slot One's keyboard for two frames gives
        /// true on the first frame and false on the second, because WasKeyDown then sees it.
        /// </summary>
        public static bool IsKeyPressed(Keys key)
        {
            return IsKeyDown(key) && !WasKeyDown(key);
        }

        /// <summary>
        /// The key must have been up last frame on the keyboard of the player who has it down now,
        /// the one IsKeyDown names in ActivePlayer.
        /// </summary>
        public static bool IsKeyPressed(PlayerIndex? index, Keys key, out PlayerIndex ActivePlayer)
        {
            // The order of the two calls matters. IsKeyDown runs first and sets ActivePlayer, and
            // WasKeyUp then reads that slot; when IsKeyDown is false, the && skips WasKeyUp
            // entirely.
            return IsKeyDown(index, key, out ActivePlayer) && WasKeyUp(ActivePlayer, key, out ActivePlayer);
        }

        /// <summary>
        /// Returns the slot's current left stick as it is, with no pad-type check. With null, it
        /// returns the first non-zero stick from One to Four and names its slot in ActivePlayer; if
        /// all four are zero, it returns Vector2.Zero with ActivePlayer left at Four.
        /// </summary>
        public static Vector2 LeftStick(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return inputManager.currentGamePadState[(int)index].ThumbSticks.Left;
            }
            else
            {
                Vector2 state = LeftStick(PlayerIndex.One, out ActivePlayer);
                // A stick counts as moved when either axis is non-zero, so a slight push on one
                // axis is enough to end the scan at this slot.
                if (state.X != 0 ||
                    state.Y != 0)
                    return state;
                state = LeftStick(PlayerIndex.Two, out ActivePlayer);
                if (state.X != 0 ||
                    state.Y != 0)
                    return state;
                state = LeftStick(PlayerIndex.Three, out ActivePlayer);
                if (state.X != 0 ||
                    state.Y != 0)
                    return state;
                state = LeftStick(PlayerIndex.Four, out ActivePlayer);
                if (state.X != 0 ||
                    state.Y != 0)
                    return state;
                return Vector2.Zero;
            }
        }

        /// <summary>
        /// The same scan as LeftStick, applied to the right stick, with the same fallback to
        /// Vector2.Zero and Four.
        /// </summary>
        public static Vector2 RightStick(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return inputManager.currentGamePadState[(int)index].ThumbSticks.Right;
            }
            else
            {
                Vector2 state = RightStick(PlayerIndex.One, out ActivePlayer);
                if (state.X != 0 ||
                    state.Y != 0)
                    return state;
                state = RightStick(PlayerIndex.Two, out ActivePlayer);
                if (state.X != 0 ||
                    state.Y != 0)
                    return state;
                state = RightStick(PlayerIndex.Three, out ActivePlayer);
                if (state.X != 0 ||
                    state.Y != 0)
                    return state;
                state = RightStick(PlayerIndex.Four, out ActivePlayer);
                if (state.X != 0 ||
                    state.Y != 0)
                    return state;
                return Vector2.Zero;
            }
        }

        /// <summary>
        /// Edge check: true on the frame the trigger rises above zero from exactly zero. Example:
        /// last 0 and current 0.2 gives true, but last 0.1 and current 0.6 gives false, so the
        /// trigger must return fully to zero before it fires again.
        /// </summary>
        public static bool IsTriggerPressedLeft(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Triggers.Left > 0) &&
                        (inputManager.lastGamePadState[(int)index].Triggers.Left == 0));
            }
            // With null, the first slot from One that fires is reported, and ActivePlayer is Four
            // when none fires.
            return (IsTriggerPressedLeft(PlayerIndex.One, out ActivePlayer) ||
                    IsTriggerPressedLeft(PlayerIndex.Two, out ActivePlayer) ||
                    IsTriggerPressedLeft(PlayerIndex.Three, out ActivePlayer) ||
                    IsTriggerPressedLeft(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The right-trigger counterpart of IsTriggerPressedLeft, with the same zero-to-positive
        /// rule and the same slot scan.
        /// </summary>
        public static bool IsTriggerPressedRigth(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;

                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Triggers.Right > 0 &&
                        inputManager.lastGamePadState[(int)index].Triggers.Right == 0));
            }
            return (IsTriggerPressedRigth(PlayerIndex.One, out ActivePlayer) ||
                    IsTriggerPressedRigth(PlayerIndex.Two, out ActivePlayer) ||
                    IsTriggerPressedRigth(PlayerIndex.Three, out ActivePlayer) ||
                    IsTriggerPressedRigth(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Button edge: Pressed now and Released at the previous Update, so holding Back reports
        /// true for one frame only.
        /// </summary>
        public static bool IsButtonPressedBack(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Buttons.Back == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].Buttons.Back == ButtonState.Released));
            }
            return (IsButtonPressedBack(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedBack(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedBack(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedBack(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Gated by IsAcceptablePad, so a Start press on a pad whose type is not in the list is
        /// ignored.
        /// </summary>
        public static bool IsButtonPressedStart(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Buttons.Start == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].Buttons.Start == ButtonState.Released));
            }
            return (IsButtonPressedStart(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedStart(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedStart(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedStart(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// D-pad edge checks, used by the menu helpers below; each one fires once per press, not
        /// while the direction is held.
        /// </summary>
        public static bool IsButtonPressedDPadLeft(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].DPad.Left == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].DPad.Left == ButtonState.Released));
            }
            return (IsButtonPressedDPadLeft(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedDPadLeft(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedDPadLeft(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedDPadLeft(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The same one-frame edge for D-pad right; IsMenuRight relies on it.
        /// </summary>
        public static bool IsButtonPressedDPadRight(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].DPad.Right == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].DPad.Right == ButtonState.Released));
            }
            return (IsButtonPressedDPadRight(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedDPadRight(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedDPadRight(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedDPadRight(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The same one-frame edge for D-pad up; IsMenuUp relies on it.
        /// </summary>
        public static bool IsButtonPressedDPadUp(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].DPad.Up == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].DPad.Up == ButtonState.Released));
            }
            return (IsButtonPressedDPadUp(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedDPadUp(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedDPadUp(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedDPadUp(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The same one-frame edge for D-pad down; IsMenuDown relies on it.
        /// </summary>
        public static bool IsButtonPressedDPadDown(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].DPad.Down == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].DPad.Down == ButtonState.Released));
            }
            return (IsButtonPressedDPadDown(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedDPadDown(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedDPadDown(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedDPadDown(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Level checks: true on every frame the D-pad direction is held, unlike the Pressed
        /// variants above, which fire only on the first frame.
        /// </summary>
        public static bool IsButtonDownDPadLeft(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].DPad.Left == ButtonState.Pressed));
            }
            return (IsButtonDownDPadLeft(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonDownDPadLeft(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonDownDPadLeft(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonDownDPadLeft(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The level check for D-pad right, true while it is held on an accepted pad.
        /// </summary>
        public static bool IsButtonDownDPadRight(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].DPad.Right == ButtonState.Pressed));
            }
            return (IsButtonDownDPadRight(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonDownDPadRight(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonDownDPadRight(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonDownDPadRight(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The level check for D-pad up.
        /// </summary>
        public static bool IsButtonDownDPadUp(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].DPad.Up == ButtonState.Pressed));
            }
            return (IsButtonDownDPadUp(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonDownDPadUp(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonDownDPadUp(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonDownDPadUp(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The level check for D-pad down.
        /// </summary>
        public static bool IsButtonDownDPadDown(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].DPad.Down == ButtonState.Pressed));
            }
            return (IsButtonDownDPadDown(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonDownDPadDown(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonDownDPadDown(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonDownDPadDown(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// IsMenuAccept uses this; it fires only on the frame A goes down on an accepted pad.
        /// </summary>
        public static bool IsButtonPressedA(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Buttons.A == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].Buttons.A == ButtonState.Released));
            }
            return (IsButtonPressedA(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedA(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedA(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedA(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// IsMenuGoBack uses this; it is a one-frame edge like the other face buttons.
        /// </summary>
        public static bool IsButtonPressedB(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Buttons.B == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].Buttons.B == ButtonState.Released));
            }
            return (IsButtonPressedB(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedB(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedB(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedB(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The one-frame edge for X, with the same slot scan as the other buttons.
        /// </summary>
        public static bool IsButtonPressedX(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Buttons.X == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].Buttons.X == ButtonState.Released));
            }
            return (IsButtonPressedX(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedX(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedX(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedX(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The one-frame edge for Y.
        /// </summary>
        public static bool IsButtonPressedY(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Buttons.Y == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].Buttons.Y == ButtonState.Released));
            }
            return (IsButtonPressedY(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedY(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedY(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedY(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The one-frame edge for the left shoulder button.
        /// </summary>
        public static bool IsButtonPressedLeftShoulder(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Buttons.LeftShoulder == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].Buttons.LeftShoulder == ButtonState.Released));
            }
            return (IsButtonPressedLeftShoulder(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedLeftShoulder(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedLeftShoulder(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedLeftShoulder(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The one-frame edge for the right shoulder button.
        /// </summary>
        public static bool IsButtonPressedRightShoulder(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Buttons.RightShoulder == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].Buttons.RightShoulder == ButtonState.Released));
            }
            return (IsButtonPressedRightShoulder(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedRightShoulder(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedRightShoulder(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedRightShoulder(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Reads a click of the left stick itself as a button, not its tilt.
        /// </summary>
        public static bool IsButtonPressedLeftStick(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Buttons.LeftStick == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].Buttons.LeftStick == ButtonState.Released));
            }
            return (IsButtonPressedLeftStick(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedLeftStick(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedLeftStick(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedLeftStick(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Reads a click of the right stick itself as a button.
        /// </summary>
        public static bool IsButtonPressedRightStick(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].Buttons.RightStick == ButtonState.Pressed &&
                        inputManager.lastGamePadState[(int)index].Buttons.RightStick == ButtonState.Released));
            }
            return (IsButtonPressedRightStick(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedRightStick(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedRightStick(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedRightStick(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Treats the stick as a digital button: it fires when Y moves above 0.5 from at or below
        /// it. Example: last 0.3 and current 0.7 gives true; the next frame at 0.8 gives false,
        /// because last is already 0.7, so the stick must drop to 0.5 or less before it fires
        /// again.
        /// </summary>
        public static bool IsButtonPressedLeftStickUp(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].ThumbSticks.Left.Y > 0.5f &&
                        inputManager.lastGamePadState[(int)index].ThumbSticks.Left.Y <= 0.5f));
            }
            return (IsButtonPressedLeftStickUp(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedLeftStickUp(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedLeftStickUp(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedLeftStickUp(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Mirror of the up check: Y must cross below -0.5 from -0.5 or above, so a value of
        /// exactly -0.5 does not count as down.
        /// </summary>
        public static bool IsButtonPressedLeftStickDown(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].ThumbSticks.Left.Y < -0.5f &&
                        inputManager.lastGamePadState[(int)index].ThumbSticks.Left.Y >= -0.5f));
            }
            return (IsButtonPressedLeftStickDown(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedLeftStickDown(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedLeftStickDown(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedLeftStickDown(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The X-axis version: fires when X drops below -0.5 after being at -0.5 or above.
        /// </summary>
        public static bool IsButtonPressedLeftStickLeft(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].ThumbSticks.Left.X < -0.5f &&
                        inputManager.lastGamePadState[(int)index].ThumbSticks.Left.X >= -0.5f));
            }
            return (IsButtonPressedLeftStickLeft(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedLeftStickLeft(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedLeftStickLeft(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedLeftStickLeft(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Fires when X rises above 0.5 after being at 0.5 or below.
        /// </summary>
        public static bool IsButtonPressedLeftStickRight(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].ThumbSticks.Left.X > 0.5f &&
                        inputManager.lastGamePadState[(int)index].ThumbSticks.Left.X <= 0.5f));
            }
            return (IsButtonPressedLeftStickRight(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedLeftStickRight(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedLeftStickRight(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedLeftStickRight(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The right stick uses the same 0.5 crossing thresholds as the left-stick checks above.
        /// </summary>
        public static bool IsButtonPressedRightStickUp(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].ThumbSticks.Right.Y > 0.5f &&
                        inputManager.lastGamePadState[(int)index].ThumbSticks.Right.Y <= 0.5f));
            }
            return (IsButtonPressedRightStickUp(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedRightStickUp(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedRightStickUp(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedRightStickUp(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Fires when the right stick's Y drops below -0.5 from -0.5 or above.
        /// </summary>
        public static bool IsButtonPressedRightStickDown(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].ThumbSticks.Right.Y < -0.5f &&
                        inputManager.lastGamePadState[(int)index].ThumbSticks.Right.Y >= -0.5f));
            }
            return (IsButtonPressedRightStickDown(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedRightStickDown(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedRightStickDown(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedRightStickDown(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Fires when the right stick's X drops below -0.5 from -0.5 or above.
        /// </summary>
        public static bool IsButtonPressedRightStickLeft(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].ThumbSticks.Right.X < -0.5f &&
                        inputManager.lastGamePadState[(int)index].ThumbSticks.Right.X >= -0.5f));
            }
            return (IsButtonPressedRightStickLeft(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedRightStickLeft(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedRightStickLeft(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedRightStickLeft(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Fires when the right stick's X rises above 0.5 from 0.5 or below.
        /// </summary>
        public static bool IsButtonPressedRightStickRight(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsAcceptablePad((PlayerIndex)index) &&
                        (inputManager.currentGamePadState[(int)index].ThumbSticks.Right.X > 0.5f &&
                        inputManager.lastGamePadState[(int)index].ThumbSticks.Right.X <= 0.5f));
            }
            return (IsButtonPressedRightStickRight(PlayerIndex.One, out ActivePlayer) ||
                    IsButtonPressedRightStickRight(PlayerIndex.Two, out ActivePlayer) ||
                    IsButtonPressedRightStickRight(PlayerIndex.Three, out ActivePlayer) ||
                    IsButtonPressedRightStickRight(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Requires the slot's pad to be connected now and its capability type to be in
        /// acceptableControllers, both taken from the latest Update; every gated query above goes
        /// through this.
        /// </summary>
        public static bool IsAcceptablePad(PlayerIndex index)
        {
            return ((inputManager.currentGamePadState[(int)index].IsConnected) &&
                    (acceptableControllers.Contains(inputManager.gamePadCapabilities[(int)index].GamePadType)));
        }

        /// <summary>
        /// With an index, any of D-pad up, the left stick crossing up, or the Up key going down on
        /// that slot's keyboard counts. ActivePlayer always ends as that index, because each inner
        /// call sets it to the same slot. The keyboard path also needs an accepted pad in the slot,
        /// through IsKeyDown.
        /// </summary>
        public static bool IsMenuUp(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsButtonPressedDPadUp((PlayerIndex)index, out ActivePlayer) ||
                        IsButtonPressedLeftStickUp((PlayerIndex)index, out ActivePlayer) ||
                        IsKeyPressed((PlayerIndex)index, Keys.Up, out ActivePlayer));
            }
            // With null, slots are tried from One to Four, and the first one that reports up is
            // named in ActivePlayer.
            return (IsMenuUp(PlayerIndex.One, out ActivePlayer) ||
                    IsMenuUp(PlayerIndex.Two, out ActivePlayer) ||
                    IsMenuUp(PlayerIndex.Three, out ActivePlayer) ||
                    IsMenuUp(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// The downward counterpart of IsMenuUp, using D-pad down, the left stick crossing below
        /// -0.5, or the Down key.
        /// </summary>
        public static bool IsMenuDown(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsButtonPressedDPadDown((PlayerIndex)index, out ActivePlayer) ||
                        IsButtonPressedLeftStickDown((PlayerIndex)index, out ActivePlayer) ||
                        IsKeyPressed((PlayerIndex)index, Keys.Down, out ActivePlayer));
            }
            return (IsMenuDown(PlayerIndex.One, out ActivePlayer) ||
                    IsMenuDown(PlayerIndex.Two, out ActivePlayer) ||
                    IsMenuDown(PlayerIndex.Three, out ActivePlayer) ||
                    IsMenuDown(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Left navigation from D-pad left, the left stick crossing left, or the Left key going
        /// down.
        /// </summary>
        public static bool IsMenuLeft(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsButtonPressedDPadLeft((PlayerIndex)index, out ActivePlayer) ||
                        IsButtonPressedLeftStickLeft((PlayerIndex)index, out ActivePlayer) ||
                        IsKeyPressed((PlayerIndex)index, Keys.Left, out ActivePlayer));
            }
            return (IsMenuLeft(PlayerIndex.One, out ActivePlayer) ||
                    IsMenuLeft(PlayerIndex.Two, out ActivePlayer) ||
                    IsMenuLeft(PlayerIndex.Three, out ActivePlayer) ||
                    IsMenuLeft(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Right navigation from D-pad right, the left stick crossing right, or the Right key going
        /// down.
        /// </summary>
        public static bool IsMenuRight(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsButtonPressedDPadRight((PlayerIndex)index, out ActivePlayer) ||
                        IsButtonPressedLeftStickRight((PlayerIndex)index, out ActivePlayer) ||
                        IsKeyPressed((PlayerIndex)index, Keys.Right, out ActivePlayer));
            }
            return (IsMenuRight(PlayerIndex.One, out ActivePlayer) ||
                    IsMenuRight(PlayerIndex.Two, out ActivePlayer) ||
                    IsMenuRight(PlayerIndex.Three, out ActivePlayer) ||
                    IsMenuRight(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Back comes from a B button edge, a B key edge on that slot, or an Escape release.
        /// IsEscapeKeyPressed takes no index, so it checks every slot's keyboard whatever index is
        /// given; with null, an Escape release is reported for slot One, the first slot tried.
        /// </summary>
        public static bool IsMenuGoBack(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsButtonPressedB((PlayerIndex)index, out ActivePlayer) ||
                        IsKeyPressed((PlayerIndex)index, Keys.B, out ActivePlayer) ||
                        IsEscapeKeyPressed());
            }
            return (IsMenuGoBack(PlayerIndex.One, out ActivePlayer) ||
                    IsMenuGoBack(PlayerIndex.Two, out ActivePlayer) ||
                    IsMenuGoBack(PlayerIndex.Three, out ActivePlayer) ||
                    IsMenuGoBack(PlayerIndex.Four, out ActivePlayer));
        }

        /// <summary>
        /// Accept comes from an A button edge, or from the A or Enter key going down on that slot's
        /// keyboard. These keyboard paths fire on the down frame, while the Escape path in
        /// IsMenuGoBack fires on release.
        /// </summary>
        public static bool IsMenuAccept(PlayerIndex? index, out PlayerIndex ActivePlayer)
        {
            if (index != null)
            {
                ActivePlayer = (PlayerIndex)index;
                return (IsButtonPressedA((PlayerIndex)index, out ActivePlayer) ||
                        IsKeyPressed((PlayerIndex)index, Keys.A, out ActivePlayer) ||
                        IsKeyPressed((PlayerIndex)index, Keys.Enter, out ActivePlayer));
            }
            return (IsMenuAccept(PlayerIndex.One, out ActivePlayer) ||
                    IsMenuAccept(PlayerIndex.Two, out ActivePlayer) ||
                    IsMenuAccept(PlayerIndex.Three, out ActivePlayer) ||
                    IsMenuAccept(PlayerIndex.Four, out ActivePlayer));
        }

        #endregion
    }
}
