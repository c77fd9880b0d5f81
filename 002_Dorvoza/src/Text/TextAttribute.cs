using System;

namespace Dorvoza.Text
{
    /// <summary>
    /// The display attribute of a screen cell, packed in one uint: bits 0-7 hold the foreground
    /// colour index, bits 8-15 the background colour index (0-15, 16 or more is the default colour)
    /// and the bits from 16 on the flags.
    /// </summary>
    public struct TextAttribute : IEquatable<TextAttribute>
    {
        private const uint BoldFlag = 1u << 16;
        private const uint UnderlinedFlag = 1u << 17;
        private const uint BlinkFlag = 1u << 18;
        private const uint ItalicFlag = 1u << 19;
        private const uint CrossedOutFlag = 1u << 20;
        private const uint FaintFlag = 1u << 21;
        private const uint ProtectedFlag = 1u << 22;
        private const uint ColumnFlag = 1u << 23;
        private const uint InvertedFlag = 1u << 24;
        private const uint HiddenFlag = 1u << 25;

        /// <summary>
        /// Default colours and no flags.
        /// </summary>
        public static readonly TextAttribute None = (TextAttribute)0xFFFFu;

        public TextAttribute(uint attribute)
        {
            Attribute = attribute;
        }

        public uint Attribute { get; }

        /// <summary>
        /// For example, 0x00010402 is foreground index 2, background index 4, and bold.
        /// </summary>
        public uint ForegoundIndex => Attribute & 0xFF;
        public uint BackgroundIndex => (Attribute >> 8) & 0xFF;

        /// <summary>
        /// Indexes 16 to 255 do not read the palette: they give white text and a black background.
        /// The palette must hold at least 16 colours.
        /// </summary>
        public uint ForegroundRGBColor => ForegoundIndex < 16 ? CharacterColor.Palette[ForegoundIndex] : CharacterColor.RGB_White;
        public uint BackgroundRGBColor => BackgroundIndex < 16 ? CharacterColor.Palette[BackgroundIndex] : CharacterColor.RGB_Black;
        /// <summary>
        /// Compares the resolved RGB values, so two different indexes with the same palette colour
        /// also match.
        /// </summary>
        public bool ForegroundMatchesBackground => ForegroundRGBColor == BackgroundRGBColor;

        public bool Bold => (Attribute & BoldFlag) != 0;
        public bool Underlined => (Attribute & UnderlinedFlag) != 0;
        public bool Blink => (Attribute & BlinkFlag) != 0;
        public bool Italic => (Attribute & ItalicFlag) != 0;
        public bool CrossedOut => (Attribute & CrossedOutFlag) != 0;
        public bool Faint => (Attribute & FaintFlag) != 0;
        public bool Protected => (Attribute & ProtectedFlag) != 0;
        public bool Column => (Attribute & ColumnFlag) != 0;
        public bool Inverted => (Attribute & InvertedFlag) != 0;
        public bool Hidden => (Attribute & HiddenFlag) != 0;

        public static explicit operator TextAttribute(uint attribute) => new TextAttribute(attribute);

        public static bool operator ==(TextAttribute a, TextAttribute b) => a.Attribute == b.Attribute;
        public static bool operator !=(TextAttribute a, TextAttribute b) => a.Attribute != b.Attribute;

        public bool Equals(TextAttribute other) => Attribute == other.Attribute;
        public override bool Equals(object obj) => obj is TextAttribute && Equals((TextAttribute)obj);
        /// <summary>
        /// Equality and hash use only the packed value. Two attributes that look the same still
        /// differ if their bits differ, such as default indexes 16 and 255.
        /// </summary>
        public override int GetHashCode() => (int)Attribute;
    }
}
