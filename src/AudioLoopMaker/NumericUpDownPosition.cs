/*
 * A NumericUpDown whose value can also be changed with the mouse. After a press, dragging
 * vertically moves the value by 10 per pixel from the value it had at press time, and the side
 * buttons step it by 100. These changes all go through the hiding Value property, which clamps
 * into Minimum..Maximum rather than passing an out-of-range value to the base control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AudioLoopMaker
{
    class NumericUpDownPosition : NumericUpDown
    {
        #region field

        bool bypassEvent = false;

        EventHandler eventHandler = null;

        #endregion

        #region event

        public new event EventHandler ValueChanged
        {
            add
            {
                eventHandler += value;
                base.ValueChanged += value;
            }
            remove
            {
                eventHandler -= value;
                base.ValueChanged -= value;
            }
        }

        #endregion

        #region property

        /// <summary>
        /// Because this hides the base property rather than overriding it, only assignments made
        /// through a NumericUpDownPosition reference are clamped. For example, with Maximum 1000,
        /// setting 1250 stores 1000.
        /// </summary>
        public new decimal Value
        {
            get => base.Value;

            set
            {
                if (value > Maximum)
                {
                    base.Value = Maximum;
                    return;
                }

                if (value < Minimum)
                {
                    base.Value = Minimum;
                    return;
                }

                base.Value = value;
            }
        }

        #endregion

        #region protected

        Point? mouseDownLocation = null;

        decimal mouseDownValue;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mouseDownLocation = e.Location;
            mouseDownValue = Value;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (mouseDownLocation != null)
            {
                // Y shrinks as the mouse moves up, so dragging 3 pixels up from the press point
                // adds 30. Dragging below the press point subtracts.
                Value = mouseDownValue + (10 * (mouseDownLocation.Value.Y - e.Y));
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            mouseDownLocation = null;

            // XButton1 and XButton2 are the extra side buttons. A result outside the range is
            // clamped by Value.
            switch (mevent.Button)
            {
                case MouseButtons.XButton1:
                    Value -= 100;
                    break;
                case MouseButtons.XButton2:
                    Value += 100;
                    break;
            }
        }

        #endregion
    }
}
