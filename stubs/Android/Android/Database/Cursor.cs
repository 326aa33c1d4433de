// Stand-in for Android.Database.ICursor: rows of named columns.
using System;
using System.Collections.Generic;

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int Count { get; }
        int Position { get; }
        bool MoveToFirst();
        bool MoveToNext();
        bool MoveToPosition(int position);
        int GetColumnIndex(string columnName);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        void Close();
    }

    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<object[]> rows = new List<object[]>();

        public MatrixCursor(string[] columnNames) { columns = columnNames; }
        public void AddRow(object[] values) => rows.Add(values);

        public int Count => rows.Count;
        public int Position { get; private set; } = -1;
        public bool MoveToPosition(int position) { Position = Math.Max(-1, Math.Min(position, rows.Count)); return Position >= 0 && Position < rows.Count; }
        public bool MoveToFirst() => MoveToPosition(0);
        public bool MoveToNext() => MoveToPosition(Position + 1);
        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
        object Cell(int i)
        {
            if (IsClosed) throw new Java.Lang.IllegalStateException("attempt to re-open an already-closed object");
            if (Position < 0 || Position >= rows.Count) throw new CursorIndexOutOfBoundsException($"Index {Position} requested, with a size of {rows.Count}");
            return rows[Position][i];
        }
        public string GetString(int columnIndex) => Cell(columnIndex) is object v ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : null;
        /// <summary>
        /// Text that is not a number gives 0 here, where Android's MatrixCursor throws a
        /// NumberFormatException.
        /// </summary>
        public long GetLong(int columnIndex) => Cell(columnIndex) is object v && long.TryParse(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture), out var n) ? n : 0;
        public int GetInt(int columnIndex) => (int)GetLong(columnIndex);
        bool IsClosed;
        public void Close() => IsClosed = true;
        protected override void Dispose(bool disposing) => Close();
    }

    public class CursorIndexOutOfBoundsException : Java.Lang.RuntimeException { public CursorIndexOutOfBoundsException(string m) : base(m) { } }
}
