/*
 * App settings: local database path, release mode flag and the logger to use.
 */
namespace MiroLia.Moblile.Shared
{
    public interface ISettings
    {
        string LocalDatabasePath { get; set; }
        bool ReleaseMode { get; }

        ILogger Logger { get; }
    }
}
