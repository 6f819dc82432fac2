// Stand-in for the Android host (plain): the date picker dialog. It opens on the date given; the user may move it
// (UpdateDate) and presses OK, which hands the date on, or Cancel.
using System;
using Android.Content;

namespace Android.App
{
    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            UpdateDate(year, monthOfYear, dayOfMonth);
            AddChoice("OK", () => callBack?.Invoke(this, new DateSetEventArgs(Date)));
            AddChoice("Cancel", null);
        }

        // The date shown; months count from 0, as in Java.
        public DateTime Date { get; private set; }

        public void UpdateDate(int year, int month, int dayOfMonth) { Date = new DateTime(year, month + 1, dayOfMonth); }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }

            public DateTime Date { get; }
        }
    }
}
