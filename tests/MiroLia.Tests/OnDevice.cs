using AndroidDevice;
using ApiServer;
using Microsoft.AspNetCore.Builder;
using SkiaSharp;

namespace MiroLia.Tests;

/// <summary>
/// The app on a device with fresh storage and data folders, against a fresh API stand-in on loopback.
/// Run() drives it with the console's commands, as a person would.
/// </summary>
public sealed class OnDevice : IDisposable
{
    public readonly WebApplication Api = ShopApi.Start("http://127.0.0.1:0");
    public readonly ShopState State = ShopApi.State;
    readonly string root = Path.Combine(Path.GetTempPath(), "mirolia-" + Guid.NewGuid().ToString("N"));
    public readonly Device Device;
    public string Screen;

    public OnDevice(string country = "ie")
    {
        Environment.SetEnvironmentVariable("MIROLIA_API_ENDPOINT", Api.Urls.First() + "/");
        Device = new Device(new DeviceSettings
        {
            AppAssembly = typeof(MiroLia.Mobile.Droid.App).Assembly,
            StorageFolder = Path.Combine(root, "storage"),
            DataFolder = Path.Combine(root, "data"),
            NetworkCountry = country,
        });
    }

    public string Endpoint => Api.Urls.First() + "/";

    /// <summary>A test-made JPEG in the gallery, e.g. Image("Camera/a.jpg", 1800, 1200).</summary>
    public OnDevice Image(string path, int width, int height)
    {
        var file = Path.Combine(root, "storage", path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using var bitmap = new SKBitmap(width, height);
        bitmap.Erase(new SKColor((byte)(width % 255), 120, (byte)(height % 255)));
        using var stream = File.Create(file);
        bitmap.Encode(stream, SKEncodedImageFormat.Jpeg, 90);
        return this;
    }

    public string Start() => Screen = Device.Start();

    public string Run(params string[] commands)
    {
        foreach (var command in commands) Screen = Device.Execute(command);
        return Screen;
    }

    /// <summary>First start, the country chosen (1 Ireland, 2 the United Kingdom): the home screen.</summary>
    public string ToHome(int lab = 1) { Start(); return Run($"tap labLayout{lab}", "tap letsGoButton"); }

    public void Dispose()
    {
        Stripe.StripeTestSwitch.Decline();
        Device.Dispose();
        Api.StopAsync().Wait();
        Api.DisposeAsync().AsTask().Wait();
        try { Directory.Delete(root, true); } catch (IOException) { }
    }
}
