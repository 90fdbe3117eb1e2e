// Stand-in for XNA Framework 3.1 (see README): XNA 3.1 keeps Color in the Graphics namespace.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Only some of XNA's named colours are defined here, and there is no PackedValue, no Vector3
    /// or Vector4 constructor or conversion and no Lerp, so code using any of those, or a named
    /// colour missing from the list below, will not compile against this stub.
    /// </summary>
    public struct Color : IEquatable<Color>
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        public Color(byte r, byte g, byte b)
            : this(r, g, b, (byte)255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
            : this()
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public Color(float r, float g, float b)
            : this(r, g, b, 1f)
        {
        }

        // Floats run from 0 to 1 and are clamped, so a byte value passed here (say 200) reads as 1.
        public Color(float r, float g, float b, float a)
            : this(ToByte(r), ToByte(g), ToByte(b), ToByte(a))
        {
        }

        static byte ToByte(float value)
        {
            return (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255f);
        }

        public static bool operator ==(Color a, Color b) { return a.R == b.R && a.G == b.G && a.B == b.B && a.A == b.A; }
        public static bool operator !=(Color a, Color b) { return !(a == b); }
        public bool Equals(Color other) { return this == other; }
        public override bool Equals(object obj) { return obj is Color && this == (Color)obj; }
        public override int GetHashCode() { return (R << 24) | (G << 16) | (B << 8) | A; }

        public static Color TransparentBlack { get { return new Color(0, 0, 0, 0); } }
        public static Color Beige { get { return new Color(245, 245, 220); } }
        public static Color Bisque { get { return new Color(255, 228, 196); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Blue { get { return new Color(0, 0, 255); } }
        public static Color BlueViolet { get { return new Color(138, 43, 226); } }
        public static Color Cornsilk { get { return new Color(255, 248, 220); } }
        public static Color Cyan { get { return new Color(0, 255, 255); } }
        public static Color DodgerBlue { get { return new Color(30, 144, 255); } }
        public static Color Firebrick { get { return new Color(178, 34, 34); } }
        public static Color Gold { get { return new Color(255, 215, 0); } }
        public static Color Goldenrod { get { return new Color(218, 165, 32); } }
        public static Color Gray { get { return new Color(128, 128, 128); } }
        public static Color Green { get { return new Color(0, 128, 0); } }
        public static Color GreenYellow { get { return new Color(173, 255, 47); } }
        public static Color LightBlue { get { return new Color(173, 216, 230); } }
        public static Color LightCoral { get { return new Color(240, 128, 128); } }
        public static Color LightGray { get { return new Color(211, 211, 211); } }
        public static Color LightGreen { get { return new Color(144, 238, 144); } }
        public static Color LightPink { get { return new Color(255, 182, 193); } }
        public static Color LightSalmon { get { return new Color(255, 160, 122); } }
        public static Color LightSeaGreen { get { return new Color(32, 178, 170); } }
        public static Color Lime { get { return new Color(0, 255, 0); } }
        public static Color MistyRose { get { return new Color(255, 228, 225); } }
        public static Color PeachPuff { get { return new Color(255, 218, 185); } }
        public static Color Pink { get { return new Color(255, 192, 203); } }
        public static Color Plum { get { return new Color(221, 160, 221); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color RosyBrown { get { return new Color(188, 143, 143); } }
        public static Color RoyalBlue { get { return new Color(65, 105, 225); } }
        public static Color Salmon { get { return new Color(250, 128, 114); } }
        public static Color SandyBrown { get { return new Color(244, 164, 96); } }
        public static Color SpringGreen { get { return new Color(0, 255, 127); } }
        public static Color SteelBlue { get { return new Color(70, 130, 180); } }
        public static Color Tan { get { return new Color(210, 180, 140); } }
        public static Color Turquoise { get { return new Color(64, 224, 208); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0); } }
        public static Color YellowGreen { get { return new Color(154, 205, 50); } }
    }
}
