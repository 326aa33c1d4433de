using MiroLia.Moblile.Shared;

namespace MiroLia.Mobile.Droid
{
    /// <summary>
    /// The services open a second LiteDatabase on the file while one is open, so the connection is
    /// shared; in direct mode the outer one would read stale data.
    /// </summary>
    public class Settings : ISettings
    {
        public string LocalDatabasePath { get; set; } =
            $"Filename={Android.App.Application.Context.FilesDir.AbsolutePath}/mirolia.db;Connection=shared";

        public bool ReleaseMode => false;

        public ILogger Logger { get; } = new ConsoleLogger();
    }
}
