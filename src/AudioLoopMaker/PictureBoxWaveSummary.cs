/*
 * Draws the whole buffer as a min/max envelope fitted to the control. Over it go a half-height
 * copy in a darker colour, a cursor line and two draggable section markers. The start grip hangs
 * from the top to the right of the start line; the end grip sits at the bottom to the left of the
 * end line. OnMouseDown hit-tests the grips and stores the offset. OnMouseMove turns the dragged
 * column into a sample position and raises SectionStartChanged or SectionEndChanged on each
 * accepted move. OnMouseUp raises that event once more and ends the drag.
 * ComputeWaveformDarkPoints reads waveformPoints, so it is always called after
 * ComputeWaveformPoints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AudioLoopMaker
{
    class PictureBoxWaveSummary : PictureBox
    {
        #region field

        Point? sectionBeginMoveBeginLocation = null;

        int startX;

        int startXdelta;

        Point? sectionEndMoveBeginLocation = null;

        int endX;

        int endXdelta;

        int cursorX;

        #endregion

        #region event

        public event EventHandler SectionStartChanged;

        public event EventHandler SectionEndChanged;

        #endregion

        #region field

        WaveViewOptions options = new WaveViewOptions();

        float[] buffer = new float[0];

        PointF[] waveformPoints = new PointF[0];

        /// <summary>
        /// A copy of waveformPoints with every distance from the centre halved.
        /// </summary>
        PointF[] waveformDarkPoints = new PointF[0];

        #endregion

        #region PublicProperty

        internal WaveViewOptions WaveViewOptions
        {
            get => options;
            set => options = value;
        }

        /// <summary>
        /// サンプルデータ
        /// </summary>
        public float[] Buffer
        {
            get => buffer;
            set
            {
                // The start is reset first, so the new end is not held up by a stale start. If an
                // old start of 5000 were kept, an end of 1000 would be raised to 5000.
                buffer = value;
                StartPosition = 0;
                EndPosition = buffer.Length;
                waveformPoints = ComputeWaveformPoints().ToArray();
                ComputeWaveformDarkPoints();
                Invalidate();
            }
        }

        int startPosition = 0;

        /// <summary>
        /// 開始位置
        /// </summary>
        public int StartPosition
        {
            get => startPosition;
            set
            {
                // Clamped to 0..endPosition, then mapped to a column in double arithmetic. With
                // width 640 and 44100 samples, a start of 22050 gives column 320.
                startPosition = value;
                startPosition = startPosition > 0 ? startPosition : 0;
                startPosition = startPosition < endPosition ? startPosition : endPosition;
                // buffer.Lengthが0になることがあるのでガード
                if (buffer.Length != 0)
                    startX = (int)(((double)startPosition * Width) / buffer.Length);
                Invalidate();
            }
        }

        int endPosition = 0;

        /// <summary>
        /// 終了位置
        /// </summary>
        public int EndPosition
        {
            get => endPosition;
            set
            {
                // Never below startPosition: a smaller value is raised to it.
                endPosition = value;
                endPosition = endPosition > 0 ? endPosition : 0;
                endPosition = endPosition < startPosition ? startPosition : endPosition;
                // buffer.Lengthが0になることがあるのでガード
                if (buffer.Length != 0)
                    endX = (int)(((double)endPosition * Width) / buffer.Length);
                Invalidate();
            }
        }

        int cursorPosition = 0;

        /// <summary>
        /// カーソル位置
        /// </summary>
        public int CursorPosition
        {
            get => cursorPosition;
            set
            {
                // Only negative values are clamped. There is no upper bound against the buffer
                // length.
                cursorPosition = value;
                cursorPosition = cursorPosition > 0 ? cursorPosition : 0;
                // buffer.Lengthが0になることがあるのでガード
                if (buffer.Length != 0)
                    cursorX = (int)(((double)cursorPosition * Width) / buffer.Length);
                Invalidate();
            }
        }

        #endregion

        #region protected

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The dark copy is derived from the freshly rebuilt waveformPoints, so this order is
            // required.
            waveformPoints = ComputeWaveformPoints().ToArray();
            ComputeWaveformDarkPoints();

            if (buffer.Length != 0)
            {
                startX = (int)(((double)startPosition * Width) / buffer.Length);
                endX = (int)(((double)endPosition * Width) / buffer.Length);
                cursorX = (int)(((double)cursorPosition * Width) / buffer.Length);
            }
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // The start grip spans columns startX to startX + grip width - 1 and rows 0 to grip
            // height - 1. It is tested first, so it wins where the two grips overlap.
            if (e.X >= startX && e.X < startX + options.GripSize.Width)
            {
                if (e.Y >= 0 && e.Y < options.GripSize.Height)
                {
                    sectionBeginMoveBeginLocation = e.Location;
                    // The offset keeps the line from jumping to the pointer when the grip is
                    // grabbed off-centre.
                    startXdelta = startX - e.X;
                    return;
                }
            }

            // The end grip spans columns endX - grip width to endX and the bottom grip-height
            // rows.
            if (e.X >= endX - options.GripSize.Width && e.X <= endX)
            {
                if (e.Y >= Height - options.GripSize.Height && e.Y < Height)
                {
                    sectionEndMoveBeginLocation = e.Location;
                    endXdelta = endX - e.X;
                    return;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Size gripSizeSection = options.GripSize;

            if (sectionBeginMoveBeginLocation != null)
            {
                int x = e.X + startXdelta;
                // The start stays within 0..endX. A move outside that range leaves the marker
                // where it was, though the drag continues.
                if (0 <= x && x <= endX)
                {
                    startX = x;
                    // The field is written directly, bypassing the setter's clamping.
                    startPosition = (int)(((double)startX * buffer.Length) / Width);
                    SectionStartChanged?.Invoke(this, EventArgs.Empty);
                    Invalidate();
                }
                return;
            }

            if (sectionEndMoveBeginLocation != null)
            {
                int x = e.X + endXdelta;
                if (startX <= x && x < Width)
                {
                    endX = x;
                    // The end counts the whole of column endX, so the last column maps to exactly
                    // buffer.Length. With width 640 and 64000 samples, endX 319 gives 32000 and
                    // endX 639 gives 64000.
                    if (endX < Width - 1)
                        endPosition = (int)(((double)(endX + 1) * buffer.Length) / Width);
                    else
                        endPosition = buffer.Length;
                    SectionEndChanged?.Invoke(this, EventArgs.Empty);
                    Invalidate();
                }
                return;
            }

            // Gripの上にマウスがあれば、カーソルを手の形に変更する
            if (e.X >= startX && e.X < startX + gripSizeSection.Width && e.Y >= 0 && e.Y < gripSizeSection.Height)
            {
                Cursor = Cursors.Hand;
                return;
            }

            if (e.X >= endX - gripSizeSection.Width && e.X <= endX && e.Y >= Height - gripSizeSection.Height && e.Y < Height)
            {
                Cursor = Cursors.Hand;
                return;
            }

            Cursor = Cursors.Default;

        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            Cursor = Cursors.Default;

            // The final event fires once on release, even if no move was accepted.
            if (sectionBeginMoveBeginLocation != null)
            {
                SectionStartChanged?.Invoke(this, EventArgs.Empty);
            }
            else if (sectionEndMoveBeginLocation != null)
            {
                SectionEndChanged?.Invoke(this, EventArgs.Empty);
            }

            // Both are cleared, so the next press must hit a grip again to start a drag.
            sectionBeginMoveBeginLocation = null;
            sectionEndMoveBeginLocation = null;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            Graphics g = pe.Graphics;

            // clear
            g.Clear(options.Color.Background);

            // waveform
            if (waveformPoints.Length > 1)
            {
                // Drawing order puts the dark copy over the full envelope, and the cursor and
                // markers over both.
                using (Pen pen = new Pen(options.Color.Waveform, 1f))
                {
                    g.DrawLines(pen, waveformPoints);
                }
            }
            if (waveformDarkPoints.Length > 1)
            {
                using (Pen pen = new Pen(options.Color.WaveformDark, 1f))
                {
                    g.DrawLines(pen, waveformDarkPoints);
                }
            }

            // cursor
            using (Pen pen = new Pen(options.Color.Cursor, 1f))
            {
                g.DrawLine(pen, cursorX, 0, cursorX, Height);
            }


            // position
            using (SolidBrush brush = new SolidBrush(options.Color.SectionStart))
            using (Pen pen = new Pen(options.Color.SectionStart, 1f))
            using (SolidBrush brush2 = new SolidBrush(options.Color.SectionEnd))
            using (Pen pen2 = new Pen(options.Color.SectionEnd, 1f))
            {
                int width = options.GripSize.Width;
                int height = options.GripSize.Height;
                // Grips are filled rectangles: the start grip at the top right of its line, the
                // end grip at the bottom left of its line.
                g.FillRectangle(brush, startX, 0, width, height);
                g.DrawLine(pen, startX, 0, startX, Height);
                g.FillRectangle(brush2, endX - width, Height - height, width, height);
                g.DrawLine(pen2, endX, 0, endX, Height);
            }
        }

        #endregion

        #region private

        /// <summary>
        /// Same min/max reduction as the detail view, but negated about Height / 2 so positive
        /// samples go up. Columns drop the last length % width samples.
        /// </summary>
        List<PointF> ComputeWaveformPoints()
        {
            int width = Size.Width;
            int length = buffer.Length;
            int chunk = width > 0 ? length / width : 0;
            MinMaxPair[] pairs = new MinMaxPair[width];
            List<PointF> points = new List<PointF>();

            if (buffer.Length == 0 || width == 0)
                return points;

            if (width > length)
            {
                var maxValue = Math.Abs(buffer.Max(value => Math.Abs(value)));
                // A silent buffer has no peak to scale by, so it is drawn flat on the centre line.
                var ratio = (maxValue > 0 ? 1f / maxValue : 0f) * options.WaveformHeightRate * Height / 2;
                for (int i = 0; i < length; i++)
                {
                    // Dividing by length - 1 places the last sample at x = width. For example, 50
                    // samples over 200 pixels puts sample i at i * 200 / 49.
                    var px = ((float)i * width) / (length - 1);
                    // A sample equal to the peak lands WaveformHeightRate * Height / 2 above the
                    // centre.
                    var py = -buffer[i] * ratio + Height / 2;
                    points.Add(new PointF(px, py));
                }
                return points;
            }

            for (int i = 0; i < width; i++)
            {
                var max = float.MinValue;
                var min = float.MaxValue;
                for (int j = 0; j < chunk; j++)
                {
                    max = Math.Max(max, buffer[i * chunk + j]);
                    min = Math.Min(min, buffer[i * chunk + j]);
                }
                pairs[i] = new MinMaxPair { Min = min, Max = max };
            }

            // The largest absolute value over all columns sets the scale for every column.
            var maxAmplitude = pairs.Max(pair => Math.Max(Math.Abs(pair.Min), Math.Abs(pair.Max)));
            var ratioValue = (maxAmplitude > 0 ? 1f / maxAmplitude : 0f) * options.WaveformHeightRate * Height / 2;

            for (int i = 0; i < pairs.Length; i++)
            {
                var min = pairs[i].Min;
                var max = pairs[i].Max;
                points.Add(new PointF(i, -min * ratioValue + Height / 2));
                points.Add(new PointF(i, -max * ratioValue + Height / 2));
            }
            return points;
        }

        /// <summary>
        /// Builds a mirror of waveformPoints with each y pulled halfway toward the centre, keeping
        /// x.
        /// </summary>
        void ComputeWaveformDarkPoints()
        {
            int length = waveformPoints.Length;
            waveformDarkPoints = new PointF[waveformPoints.Length];
            for (int i = 0; i < length; i++)
            {
                var px = waveformPoints[i].X;
                // With Height 200, a y of 40 becomes (40 - 100) * 0.5 + 100 = 70.
                var py = (waveformPoints[i].Y - Height / 2) * 0.5f + Height / 2;
                waveformDarkPoints[i] = new PointF(px, py);
            }
        }

        #endregion
    }
}
