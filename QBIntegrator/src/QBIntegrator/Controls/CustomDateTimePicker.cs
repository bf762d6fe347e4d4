/*
 * A date picker that can look blank: while _isEmpty is true the custom format is a single space,
 * so no date text is drawn. The first value change, or closing the calendar, switches the format
 * to MM/dd/yyyy and clears the flag. SetEmpty, or pressing Backspace or Delete, brings the blank
 * look back. IsEmpty tells callers whether the field is blank, since Value itself still holds a
 * date either way.
 */
using System;
using System.Windows.Forms;

namespace QBIntegrator.Controls
{
    public class CustomDateTimePicker : DateTimePicker
    {
        /// <summary>
        /// Format used for the blank look; a lone space renders as empty text.
        /// </summary>
        private string _customFormat = " ";
        private bool _isEmpty = true;

        public CustomDateTimePicker()
        {
            this.Format = DateTimePickerFormat.Custom;
            this.CustomFormat = _customFormat;
            this.ValueChanged += CustomDateTimePicker_ValueChanged;
            this.Size = new System.Drawing.Size(100, 40);
        }

        private void CustomDateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (_isEmpty)
            {
                _isEmpty = false;
                this.Format = DateTimePickerFormat.Custom;
                this.CustomFormat = "MM/dd/yyyy";
            }
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            // Picking the date already held raises no value change, so closing the calendar shows it too.
            CustomDateTimePicker_ValueChanged(this, EventArgs.Empty);
            base.OnCloseUp(eventargs);
        }

        public void SetEmpty()
        {
            _isEmpty = true;
            this.Format = DateTimePickerFormat.Custom;
            this.CustomFormat = _customFormat;
        }

        public bool IsEmpty()
        {
            return _isEmpty;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                SetEmpty();
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }
    }
}
