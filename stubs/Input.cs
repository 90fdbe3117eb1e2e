// Stand-in for XNA Framework 3.1 (see README): keyboard and mouse as the commands on standard
// input left them (see Game.Run).
using System;

namespace Microsoft.Xna.Framework.Input
{
    public enum Keys { A, D, Q, S, W, Z, Escape, Space, Left, Right, Up, Down, PageUp, PageDown, F11, F12 }

    public enum ButtonState { Released, Pressed }

    public struct KeyboardState
    {
        Keys[] down;

        internal KeyboardState(Keys[] down)
        {
            this.down = down;
        }

        public bool IsKeyDown(Keys key)
        {
            return Array.IndexOf(down, key) >= 0;
        }

        public bool IsKeyUp(Keys key)
        {
            return !IsKeyDown(key);
        }
    }

    public static class Keyboard
    {
        internal static Keys[] keys = new Keys[0];

        internal static void Set(Keys key, bool down)
        {
            Keys[] rest = Array.FindAll(keys, k => k != key);
            if (down)
            {
                Array.Resize(ref rest, rest.Length + 1);
                rest[rest.Length - 1] = key;
            }
            keys = rest;
        }

        /// <summary>
        /// Returns the keys last set down through Set instead of polling the keyboard as XNA does;
        /// Mouse.GetState likewise returns the stored state.
        /// </summary>
        public static KeyboardState GetState()
        {
            return new KeyboardState(keys);
        }
    }

    public struct MouseState
    {
        public int X { get; internal set; }
        public int Y { get; internal set; }
        public ButtonState LeftButton { get; internal set; }
        public ButtonState MiddleButton { get; internal set; }
        public ButtonState RightButton { get; internal set; }
    }

    public static class Mouse
    {
        internal static MouseState state;

        public static MouseState GetState()
        {
            return state;
        }
    }
}
