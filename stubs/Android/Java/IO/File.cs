// Stand-in for Java.IO.File: a path on the device's file system.
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        /// <summary>
        /// Unlike Java's File, this also collapses . and .. segments.
        /// </summary>
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }

        public string AbsolutePath { get; }
        public long Length() => System.IO.File.Exists(AbsolutePath) ? new System.IO.FileInfo(AbsolutePath).Length : 0;
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);
        public override string ToString() => AbsolutePath;
    }
}
