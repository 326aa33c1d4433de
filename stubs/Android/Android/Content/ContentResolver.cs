// Stand-in for Android.Content.ContentResolver: the media store over the device's storage folder, and file/content streams.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Database;

namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        static readonly Dictionary<string, string> Mime = new Dictionary<string, string>
        {
            [".jpg"] = "image/jpeg", [".jpeg"] = "image/jpeg", [".png"] = "image/png", [".gif"] = "image/gif", [".webp"] = "image/webp", [".bmp"] = "image/bmp",
            [".mp4"] = "video/mp4", [".3gp"] = "video/3gpp",
        };
        readonly AndroidDevice.Device device;
        readonly Dictionary<string, long> ids = new Dictionary<string, long>();

        internal ContentResolver(AndroidDevice.Device device) { this.device = device; }

        static int JavaHash(string s) { var h = 0; foreach (var c in s) h = unchecked(31 * h + c); return h; }

        /// <summary>The media store's rows: every file under the storage folder (images only for the images table).</summary>
        List<Dictionary<string, object>> Rows(bool imagesOnly)
        {
            var root = device.Settings.StorageFolder;
            var files = Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal).ToList();
            lock (ids) foreach (var f in files) if (!ids.ContainsKey(f)) ids[f] = ids.Count + 1;
            var rows = new List<Dictionary<string, object>>();
            foreach (var f in files)
            {
                var mime = Mime.TryGetValue(Path.GetExtension(f).ToLowerInvariant(), out var m) ? m : null;
                var type = mime == null ? 0 : mime.StartsWith("image") ? 1 : 3;
                if (imagesOnly && type != 1) continue;
                var dir = Path.GetDirectoryName(f);
                var time = new DateTimeOffset(File.GetLastWriteTimeUtc(f));
                rows.Add(new Dictionary<string, object>
                {
                    ["_id"] = ids[f], ["_data"] = f, ["_display_name"] = Path.GetFileName(f), ["title"] = Path.GetFileNameWithoutExtension(f),
                    ["mime_type"] = mime, ["media_type"] = (long)type,
                    ["bucket_id"] = (long)JavaHash(dir.ToLowerInvariant()), ["bucket_display_name"] = dir == root ? "0" : Path.GetFileName(dir),
                    ["datetaken"] = time.ToUnixTimeMilliseconds(), ["date_added"] = time.ToUnixTimeSeconds(),
                });
            }
            return rows;
        }

        (bool images, long? id) Table(Android.Net.Uri uri)
        {
            var p = string.Join("/", uri.PathSegments);
            var m = Regex.Match(p, "^external/(images/media|file)(?:/(\\d+))?$");
            if (uri.Scheme != "content" || uri.Host != "media" || !m.Success) throw new Java.Lang.IllegalArgumentException("Unknown URL " + uri);
            return (m.Groups[1].Value != "file", m.Groups[2].Success ? long.Parse(m.Groups[2].Value) : (long?)null);
        }

        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var (images, id) = Table(uri);
            IEnumerable<Dictionary<string, object>> rows = Rows(images);
            if (id != null) rows = rows.Where(r => (long)r["_id"] == id);
            var args = new Queue<string>(selectionArgs ?? new string[0]);
            foreach (var clause in string.IsNullOrWhiteSpace(selection) ? new string[0] : Regex.Split(selection.Trim(), "\\s+AND\\s+", RegexOptions.IgnoreCase))
            {
                // Only clauses of a column, one operator and one value, joined by AND, are
                // understood; anything else, such as OR, IN or IS NULL, is refused as a syntax
                // error, though SQLite accepts them.
                var c = Regex.Match(clause.Trim().Trim('(', ')'), "^(\\w+)\\s*(=|!=|<>|LIKE)\\s*(\\?|'[^']*'|-?\\d+)$", RegexOptions.IgnoreCase);
                if (!c.Success) throw new Java.Lang.IllegalArgumentException("near \"" + clause + "\": syntax error");
                var col = c.Groups[1].Value;
                var value = c.Groups[3].Value == "?" ? args.Dequeue() : c.Groups[3].Value.Trim('\'');
                var op = c.Groups[2].Value.ToUpperInvariant();
                // LIKE here treats only % as a wildcard and matches the whole value without regard
                // to case, whereas SQLite's LIKE also takes _ as any single character.
                rows = rows.Where(r => r.TryGetValue(col, out var v) ? (op == "=" ? Equals(v, value) : op == "LIKE" ? Regex.IsMatch(Convert.ToString(v) ?? "", "^" + Regex.Escape(value).Replace("%", ".*") + "$", RegexOptions.IgnoreCase) : !Equals(v, value)) : throw new Java.Lang.IllegalArgumentException("no such column: " + col)).ToList();
            }
            if (!string.IsNullOrWhiteSpace(sortOrder))
            {
                IOrderedEnumerable<Dictionary<string, object>> sorted = null;
                foreach (var part in sortOrder.Split(','))
                {
                    var w = part.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    var desc = w.Length > 1 && w[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
                    Func<Dictionary<string, object>, object> key = r => r.TryGetValue(w[0], out var v) ? v : throw new Java.Lang.IllegalArgumentException("no such column: " + w[0]);
                    sorted = sorted == null ? (desc ? rows.OrderByDescending(key) : rows.OrderBy(key)) : (desc ? sorted.ThenByDescending(key) : sorted.ThenBy(key));
                }
                rows = sorted;
            }
            var list = rows.ToList();
            var cols = projection ?? (list.FirstOrDefault()?.Keys.ToArray() ?? new[] { "_id", "_data" });
            var cursor = new MatrixCursor(cols);
            foreach (var r in list) cursor.AddRow(cols.Select(c => r.TryGetValue(c, out var v) ? v : throw new Java.Lang.IllegalArgumentException("Invalid column " + c)).ToArray());
            return cursor;
        }

        static bool Equals(object v, string value) => v is long n ? long.TryParse(value, out var m) && n == m : string.Equals(Convert.ToString(v), value);

        /// <summary>The file behind a file:// URI or a media store content:// URI.</summary>
        internal string PathOf(Android.Net.Uri uri)
        {
            if (uri.Scheme == "file") return uri.Path;
            var (images, id) = Table(uri);
            return (id == null ? null : Rows(images).FirstOrDefault(r => (long)r["_id"] == id)?["_data"] as string) ?? throw new Java.IO.FileNotFoundException("No entry for content " + uri);
        }

        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(PathOf(uri));
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception { public IOException(string m) : base(m) { } }
    public class FileNotFoundException : IOException { public FileNotFoundException(string m) : base(m) { } }
}
