// Stand-in of the Android platform (Android.Graphics): no renderer. A Bitmap keeps the texts drawn on it, and a
// text measures 0.6 TextSize wide a character.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;

namespace Android.Graphics
{
    public enum Color { Transparent, Black, White }

    [Flags]
    public enum PaintFlags { LinearText = 0x40 }

    public enum TypefaceStyle { Bold = 1 }

    public static class PorterDuff
    {
        public enum Mode { Clear }
    }

    public class Rect
    {
        internal int width;
        public int Width() => width;
    }

    public class Typeface : Java.Lang.Object
    {
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface();
    }

    public class Paint
    {
        public Paint(PaintFlags flags) { }
        public Color Color { get; set; }
        public float TextSize { get; set; } = 12;
        public Align TextAlign { get; set; }
        public Typeface Typeface { get; set; }
        public void SetStyle(Style style) { }
        public void SetShadowLayer(float radius, float dx, float dy, Color shadowColor) { }
        public void SetTypeface(Typeface typeface) => Typeface = typeface;
        /// <summary>
        /// Only the width is measured, from the character count, and no height or offsets are set,
        /// unlike Android, which fills the whole rectangle from the glyphs.
        /// </summary>
        public void GetTextBounds(string text, int start, int end, Rect bounds) => bounds.width = (int)Math.Ceiling(TextSize * 0.6f * (end - start));

        public enum Style { Fill }
        public enum Align { Center = 1 }
    }

    public class Bitmap
    {
        public readonly List<string> Texts = new List<string>();

        public int Width { get; private set; }
        public static Bitmap CreateBitmap(int width, int height, Config config, bool hasAlpha) => new Bitmap { Width = width };
        public void EraseColor(int color) => Texts.Clear();

        public enum Config { Argb4444 = 4 }
    }

    public class Canvas
    {
        readonly Bitmap bitmap;

        public Canvas(Bitmap bitmap) => this.bitmap = bitmap;
        public int Width => bitmap.Width;
        public void DrawColor(Color color, PorterDuff.Mode mode) => bitmap.Texts.Clear();
        public void DrawText(string text, float x, float y, Paint paint) => bitmap.Texts.Add(text);
    }

    public static class BitmapFactory
    {
        /// <summary>
        /// The id is ignored and an empty bitmap of width 0 is returned, unlike Android, which
        /// decodes the image resource.
        /// </summary>
        public static Bitmap DecodeResource(Resources res, int id) => new Bitmap();
    }
}

namespace Android.Graphics.Drawables
{
    public class Icon : Java.Lang.Object
    {
        // The texts drawn on the bitmap when the icon was made
        public string[] Texts;

        public static Icon CreateWithBitmap(Bitmap bits) => new Icon { Texts = bits.Texts.ToArray() };
    }
}
