/*
 * Draws a close-up of the loop seam around the centre column, zoomed out by powers of two. The
 * left half shows the samples that lead up to one boundary and the right half the samples that
 * follow the other. For Ordinary loops these are the samples before EndPosition and after
 * StartPosition. For Alternate loops, one boundary and its mirror image are shown, chosen by
 * Position, which the StartPosition and EndPosition setters point at whichever boundary was edited
 * last. Setting Buffer, or resizing, refreshes cached pixel columns and a min/max point list.
 * Painting runs DrawWaveform, which pulls the slices it shows from TrimWaveForDisplay.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AudioLoopMaker
{
    /// <summary>
    /// 詳細波形表示用のピクチャーボックス
    /// </summary>
    class PictureBoxWaveDetail : PictureBox
    {
        #region field

        Point? sectionBeginMoveBeginLocation = null;

        /// <summary>
        /// Pixel column of startPosition scaled across Width. It is recomputed by the StartPosition
        /// setter and on resize, provided the buffer is not empty.
        /// </summary>
        int startX;

        int startXdelta;

        Point? sectionEndMoveBeginLocation = null;

        int endX;

        int endXdelta;

        int cursorX;

        int cursorPosition = 0;

        #endregion

        #region event

        public event EventHandler SectionStartChanged;

        public event EventHandler SectionEndChanged;

        #endregion

        #region field

        /// <summary>
        /// Colours and sizes used for painting. Replacing it through WaveViewOptions does not
        /// repaint by itself.
        /// </summary>
        WaveViewOptions options = new WaveViewOptions();

        float[] buffer = new float[0];

        PointF[] waveformPoints = new PointF[0];

        float maxAmplitude = 0f;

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
                // The section is reset to the whole buffer by writing the fields directly. This
                // skips the clamping, the pixel columns and the Position update done in the
                // StartPosition and EndPosition setters.
                buffer = value;
                startPosition = 0;
                endPosition = buffer.Length;
                waveformPoints = ComputeWaveformPoints().ToArray();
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
                // Clamped to 0..endPosition, so a start beyond the current end is cut down to it.
                // To widen the section to the right, set EndPosition first.
                startPosition = value;
                startPosition = startPosition > 0 ? startPosition : 0;
                startPosition = startPosition < endPosition ? startPosition : endPosition;
                // buffer.Lengthが0 になることがあるのでガード
                if (buffer.Length != 0)
                    startX = startPosition * Width / buffer.Length;
                // Editing the start makes the Alternate view show the start boundary.
                Position = Position.Start;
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
                endPosition = value;
                endPosition = endPosition > 0 ? endPosition : 0;
                // Never below startPosition: a smaller value is raised to it.
                endPosition = endPosition < startPosition ? startPosition : endPosition;
                // buffer.Length が0 になることがあるのでガード
                if (buffer.Length != 0)
                    endX = endPosition * Width / buffer.Length;
                // Editing the end makes the Alternate view show the end boundary.
                Position = Position.End;
                Invalidate();
            }
        }

        Position position;

        internal Position Position
        {
            get => position;
            set
            {
                position = value;
                Invalidate();
            }
        }

        Loop loop;

        internal Loop Loop
        {
            get => loop;
            set
            {
                loop = value;
                Invalidate();
            }
        }

        /// <summary>
        /// サンプルの最大値（仮）
        /// </summary>
        public float MaxAmplitude
        {
            get => maxAmplitude;
            set
            {
                // DrawWaveform divides by this value, so a sample of this size reaches the top or
                // bottom edge. Zero or less draws every sample on the centre line.
                maxAmplitude = value;
                Invalidate();
            }
        }

        int zoomOutExponent = 0;

        /// <summary>
        /// 縮小率指数
        /// </summary>
        public int ZoomOutExponent
        {
            get => zoomOutExponent;
            set
            {
                // Each step doubles the number of source samples per drawn point in DrawWaveform.
                // Negative values act like 0.
                zoomOutExponent = value;
                Invalidate();
            }
        }

        #endregion

        #region protected

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The point list depends on Width and Height, so it is rebuilt for the new size before
            // the marker columns are rescaled.
            waveformPoints = ComputeWaveformPoints().ToArray();

            if (buffer.Length != 0)
            {
                startX = startPosition * Width / buffer.Length;
                endX = endPosition * Width / buffer.Length;
                cursorX = cursorPosition * Width / buffer.Length;
            }

            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            Graphics g = pe.Graphics;
            DrawWaveform(g);
        }

        #endregion

        #region private

        void DrawWaveform(Graphics g)
        {
            // clear
            g.Clear(options.Color.Background);

            // The centre line is drawn even when there are no samples. With a null or empty
            // buffer, nothing else is drawn.
            using (Pen pen = new Pen(options.Color.CenterLine, 1))
            {
                g.DrawLine(pen, 0, Height / 2, Width, Height / 2);

                if (buffer == null || buffer.Length == 0)
                    return;

                // 縮小率
                int scale = ZoomOutExponent < 0 ? 1 : (int)Math.Pow(2, ZoomOutExponent);

                // scale is 2 to the power ZoomOutExponent, so exponent 3 takes every 8th sample.
                // The reciprocal maps a sample equal to MaxAmplitude to half the height.
                var sampleScaleReciprocal = MaxAmplitude > 0 ? 1f / MaxAmplitude : 0f;

                // Rounds up, so a Width of 101 gives 51.
                int halfWidth = (Width + 1) / 2;
                int height = Height;
                // 開始位置
                int startPosition = StartPosition;
                // 終了位置
                int endPosition = EndPosition;

                // With range 0, realX and realMarginWidth both equal halfWidth. The marker lines
                // therefore fall on columns halfWidth - 1 and halfWidth, and the two waveform
                // halves meet between them.
                int range = 0;

                // 実表示起点位置
                var realX = halfWidth - range / 2 / scale;
                // 実表示長さ
                int realMarginWidth = realX + range / scale;


                using (var penSectionStart = new Pen(options.Color.SectionStart))
                using (var penSectionEnd = new Pen(options.Color.SectionEnd))
                {

                    // In Ordinary mode the end marker sits left and the start right, since playback
                    // jumps from end back to start.
                    if (Loop == Loop.Ordinary)
                    {
                        if (range != 0)
                        {
                            g.DrawLine(penSectionStart, realX - 1, 0, realX - 1, height);
                            g.DrawLine(penSectionEnd, realMarginWidth, 0, realMarginWidth, height);
                        }
                        else
                        {
                            g.DrawLine(penSectionEnd, realX - 1, 0, realX - 1, height);
                            g.DrawLine(penSectionStart, realMarginWidth, 0, realMarginWidth, height);
                        }
                    }
                    else if (Loop == Loop.Alternate)
                    {
                        // Both halves show the same boundary here, so both lines take that
                        // boundary's colour. If Position is neither Start nor End, no marker line
                        // is drawn.
                        if (Position == Position.Start)
                        {
                            g.DrawLine(penSectionStart, realX - 1, 0, realX - 1, height);
                            g.DrawLine(penSectionStart, realMarginWidth, 0, realMarginWidth, height);
                        }
                        else if (Position == Position.End)
                        {
                            g.DrawLine(penSectionEnd, realX - 1, 0, realX - 1, height);
                            g.DrawLine(penSectionEnd, realMarginWidth, 0, realMarginWidth, height);
                        }
                    }


                    // バッファ
                    var buffer = this.buffer;
                    // These empty defaults leave both halves undrawn when Loop or Position matches
                    // none of the cases below.
                    float[] bufferLeft = new float[0];
                    float[] bufferRight = new float[0];

                    if (Loop == Loop.Ordinary)
                    {
                        // Left: the samples just before endPosition, reversed so that element 0 is
                        // the one nearest the end. Right: the samples from startPosition onward.
                        // Side by side, they show the jump from end back to start.
                        bufferLeft = TrimWaveForDisplay(buffer, scale, endPosition, realMarginWidth, false, false);
                        bufferRight = TrimWaveForDisplay(buffer, scale, startPosition, Width - realX, true, true);
                    }
                    else if (Loop == Loop.Alternate)
                    {
                        if (Position == Position.Start)
                        {
                            // Both halves take the samples after startPosition. The left one is
                            // drawn right to left, which gives a mirror image about the centre.
                            bufferLeft = TrimWaveForDisplay(buffer, scale, startPosition, realMarginWidth, true, true);
                            bufferRight = TrimWaveForDisplay(buffer, scale, startPosition, Width - realX, true, true);
                        }
                        else if (Position == Position.End)
                        {
                            // Both halves take the samples before endPosition, with element 0
                            // nearest the end. The right half is therefore the mirror of the left.
                            bufferLeft = TrimWaveForDisplay(buffer, scale, endPosition, realMarginWidth, false, false);
                            bufferRight = TrimWaveForDisplay(buffer, scale, endPosition, Width - realX, false, false);
                        }
                    }

                    // 左
                    Point[] pointsLeft = new Point[bufferLeft.Length];

                    // 右
                    Point[] pointsRight = new Point[bufferRight.Length];


                    // 左
                    for (int i = 0; i < pointsLeft.Length; i++)
                    {
                        // Left points run leftward from realMarginWidth - 1, so element 0 sits
                        // next to the centre. Negating the sample puts positive values above the
                        // centre: with height 200, MaxAmplitude 0.5 and sample 0.25, y = -0.25 *
                        // 100 * 2 + 100 = 50.
                        pointsLeft[i] = new Point(realMarginWidth - 1 - i, (int)((-bufferLeft[i] * height / 2 * sampleScaleReciprocal) + (height / 2)));
                    }

                    // 右
                    for (int i = 0; i < pointsRight.Length; i++)
                    {
                        // Right points run rightward from realX and use the same vertical mapping.
                        pointsRight[i] = new Point(realX + i, (int)((-bufferRight[i] * height / 2 * sampleScaleReciprocal) + (height / 2)));
                    }



                    // DrawLines needs at least two points, hence the length checks below.
                    using (Pen penWaveform = new Pen(options.Color.Waveform, 1))
                    {
                        // 左
                        if (pointsLeft.Length > 1)
                        {
                            g.DrawLines(penWaveform, pointsLeft);
                        }

                        // 右
                        if (pointsRight.Length > 1)
                        {
                            g.DrawLines(penWaveform, pointsRight);
                        }

                    }


                }
            }



        }

        /// <summary>
        /// Returns up to samples values, taken every scaleReciprocal source samples; DrawWaveform
        /// passes its zoom step here. With isLeft, the run begins at trimBegin. Otherwise it ends
        /// just before trimBegin, starting step * samples earlier. isForward keeps source order,
        /// while false reverses it so that element 0 is the sample nearest trimBegin.
        /// </summary>
        float[] TrimWaveForDisplay(float[] buffer, double scaleReciprocal, int trimBegin, int samples, bool isLeft, bool isForward)
        {

            // 0除算を避けるためのガード
            if (scaleReciprocal <= 0d)
                scaleReciprocal = 1d;



            // A negative trimBegin is treated as 0.
            if (0 > trimBegin)
                trimBegin = 0;


            int start = 0;
            if (isLeft)
            {
                // A start past the last sample becomes buffer.Length, which the length check below
                // turns into zero samples.
                if (trimBegin > buffer.Length - 1)
                    start = buffer.Length;
                else
                    start = trimBegin;
            }
            else
            {
                // This may go negative near the start of the buffer. Those indices are skipped in
                // the loops, and their slots stay 0, which is drawn on the centre line.
                start = trimBegin - (int)(scaleReciprocal * samples);
            }

            // Shortens the run so it stops at the buffer end. For example, length 1000, trimBegin
            // 900, step 2 and samples 100 give 900 + 200 > 1000, so samples becomes 100 / 2 = 50.
            if (start + (int)(scaleReciprocal * samples) > buffer.Length)
                samples = (int)((buffer.Length - start) / scaleReciprocal);

            // 一応のガードを入れておく
            if (samples < 0)
                samples = 0;

            var result = new float[samples];

            // 左から取得しながら左から返すのと右から取得して右に返すのを分けた
            if (isForward)
                for (int i = 0; i < samples; i++)
                {
                    // Indices outside the buffer leave the slot at 0.
                    int index = (int)(i * scaleReciprocal) + start;
                    if (0 <= index && index < buffer.Length)
                        result[i] = buffer[index];
                }
            else
                for (int i = 0; i < samples; i++)
                {
                    // Filling from the back reverses the order, so the last sample read lands in
                    // element 0.
                    int index = (int)(i * scaleReciprocal) + start;
                    if (0 <= index && index < buffer.Length)
                        result[samples - 1 - i] = buffer[index];
                }

            return result;
        }

        /// <summary>
        /// Builds a point list for the current Width and Height. When there are more columns than
        /// samples, each sample gets one point. Otherwise each column gets a min point and then a
        /// max point at the same x, so DrawLines traces a vertical stroke per column.
        /// </summary>
        List<PointF> ComputeWaveformPoints()
        {
            int width = Size.Width;
            int length = buffer.Length;
            // Samples per column, rounded down. The last length % width samples fall in no column:
            // 1050 samples over 100 columns gives chunk 10, and samples 1000 to 1049 are not read.
            int chunk = width > 0 ? length / width : 0;
            MinMaxPair[] pairs = new MinMaxPair[width];
            List<PointF> points = new List<PointF>();

            if (buffer.Length == 0 || width == 0)
                return points;

            if (width > length)
            {
                // An all-zero buffer makes maxValue 0; its points then lie on 0 instead of NaN.
                var maxValue = Math.Abs(buffer.Max(value => Math.Abs(value)));
                // Maps the peak to WaveformHeightRate * Height / 2. A peak of 0.5 with rate 0.8
                // and Height 200 gives ratio 1 / 0.5 * 0.8 * 100 = 160, so a 0.5 sample becomes
                // 80.
                var ratio = (maxValue > 0 ? 1f / maxValue : 0f) * options.WaveformHeightRate * Height / 2;
                for (int i = 0; i < length; i++)
                {
                    // Spreads sample indices across the width: 50 samples over 200 pixels puts
                    // sample i at x = 4i.
                    var px = (float)i * width / length;
                    var py = buffer[i] * ratio;
                    points.Add(new PointF(px, py));
                }
                return points;
            }

            for (int i = 0; i < width; i++)
            {
                // chunk is at least 1 on this path, so every column reads at least one sample and
                // never keeps these starting values.
                var max = float.MinValue;
                var min = float.MaxValue;
                for (int j = 0; j < chunk; j++)
                {
                    max = Math.Max(max, buffer[i * chunk + j]);
                    min = Math.Min(min, buffer[i * chunk + j]);
                }
                pairs[i] = new MinMaxPair { Min = min, Max = max };
            }

            // The largest absolute value over all columns sets the scale, so the loudest column
            // reaches WaveformHeightRate of half the height.
            var maxAmplitude = pairs.Max(pair => Math.Max(Math.Abs(pair.Min), Math.Abs(pair.Max)));
            var ratioValue = (maxAmplitude > 0 ? 1f / maxAmplitude : 0f) * options.WaveformHeightRate * Height / 2;

            for (int i = 0; i < pairs.Length; i++)
            {
                var min = pairs[i].Min;
                var max = pairs[i].Max;
                points.Add(new PointF(i, min * ratioValue + Height / 2));
                points.Add(new PointF(i, max * ratioValue + Height / 2));
            }
            return points;
        }

        # endregion
    }
}
