/*
 * Holds display options for the waveform view, with default colours, grip size and height ratio
 * set in the constructor. Colours are kept as System.Drawing.Color properties that the XML
 * serializer skips. Each one has a paired string property that converts through ColorTranslator's
 * HTML form, so colours are saved and loaded as text. When a file has a Color element,
 * XmlSerializer builds a fresh WaveViewColor. Any colour missing from that element then stays at
 * the default Color value, not the constructor's colour.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace AudioLoopMaker
{
    public class WaveViewOptions
    {
        public WaveViewOptions()
        {
            // These values apply when no settings file is loaded or when the file lacks a Color
            // element.
            this.Color = new WaveViewColor
            {
                Background = System.Drawing.Color.FromArgb(8, 16, 32),
                Waveform = System.Drawing.Color.FromArgb(0, 255, 64),
                WaveformDark = System.Drawing.Color.FromArgb(0, 192, 32),
                WaveformGray = System.Drawing.Color.FromArgb(128, 128, 128),
                WaveformGrayDark = System.Drawing.Color.FromArgb(64, 64, 64),
                Cursor = System.Drawing.Color.FromArgb(255, 255, 255),
                SectionStart = System.Drawing.Color.FromArgb(255, 0, 0),
                SectionEnd = System.Drawing.Color.FromArgb(128, 0, 255),
                CenterLine = System.Drawing.Color.FromArgb(0, 0, 192),
            };
            this.GripSize = new Size(10, 10);
            this.WaveformHeightRate = 0.8f;
        }

        public WaveViewColor Color { get; set; }
        public Size GripSize { get; set; }
        public float WaveformHeightRate { get; set; }

        public class WaveViewColor
        {
            /// <summary>
            /// Color's members are read-only, so it would not round-trip through XmlSerializer; the
            /// Html twin below is written instead.
            /// </summary>
            [XmlIgnore]
            public Color Background { get; set; }
            [XmlIgnore]
            public Color Waveform { get; set; }
            [XmlIgnore]
            public Color WaveformDark { get; set; }
            [XmlIgnore]
            public Color WaveformGray { get; set; }
            [XmlIgnore]
            public Color WaveformGrayDark { get; set; }
            [XmlIgnore]
            public Color Cursor { get; set; }
            [XmlIgnore]
            public Color SectionStart { get; set; }
            [XmlIgnore]
            public Color SectionEnd { get; set; }
            [XmlIgnore]
            public Color CenterLine { get; set; }

            public string BackgroundHtml
            {
                get { return ColorTranslator.ToHtml(this.Background); }
                // A colour built with FromArgb, such as the default background, is written as hex.
                // The default background becomes #081020. FromHtml also accepts known colour
                // names.
                set { this.Background = ColorTranslator.FromHtml(value); }
            }
            public string WaveformHtml
            {
                get { return ColorTranslator.ToHtml(this.Waveform); }
                set { this.Waveform = ColorTranslator.FromHtml(value); }
            }
            public string WaveformDarkHtml
            {
                get { return ColorTranslator.ToHtml(this.WaveformDark); }
                set { this.WaveformDark = ColorTranslator.FromHtml(value); }
            }
            public string WaveformGrayHtml
            {
                get { return ColorTranslator.ToHtml(this.WaveformGray); }
                set { this.WaveformGray = ColorTranslator.FromHtml(value); }
            }
            public string WaveformGrayDarkHtml
            {
                get { return ColorTranslator.ToHtml(this.WaveformGrayDark); }
                set { this.WaveformGrayDark = ColorTranslator.FromHtml(value); }
            }
            public string CursorHtml
            {
                get { return ColorTranslator.ToHtml(this.Cursor); }
                set { this.Cursor = ColorTranslator.FromHtml(value); }
            }
            /// <summary>
            /// The XML element is named SectionBeginHtml even though it carries SectionStart, so
            /// saved files use that name.
            /// </summary>
            public string SectionBeginHtml
            {
                get { return ColorTranslator.ToHtml(this.SectionStart); }
                set { this.SectionStart = ColorTranslator.FromHtml(value); }
            }
            public string SectionEndHtml
            {
                get { return ColorTranslator.ToHtml(this.SectionEnd); }
                set { this.SectionEnd = ColorTranslator.FromHtml(value); }
            }
            public string CenterLineHtml
            {
                get { return ColorTranslator.ToHtml(this.CenterLine); }
                set { this.CenterLine = ColorTranslator.FromHtml(value); }
            }
        }

    }
}
