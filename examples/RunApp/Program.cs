// Boots the stand-in device with the app and reads console commands: RunApp [--storage DIR] [--data DIR] [--country CC]
using System;
using System.IO;
using AndroidDevice;

var settings = new DeviceSettings
{
    AppAssembly = typeof(MiroLia.Mobile.Droid.App).Assembly,
    StorageFolder = Path.Combine(Path.GetTempPath(), "mirolia-device", "storage"),
    DataFolder = Path.Combine(Path.GetTempPath(), "mirolia-device", "data"),
};
for (var i = 0; i < args.Length; i += 2)
{
    var value = i + 1 < args.Length ? args[i + 1] : null;
    switch (value == null ? null : args[i])
    {
        case "--storage": settings.StorageFolder = value; break;
        case "--data": settings.DataFolder = value; break;
        case "--country": settings.NetworkCountry = value; break;
        default: Console.Error.WriteLine($"bad option {args[i]}; use --storage DIR --data DIR --country CC"); return 2;
    }
}
using var device = new Device(settings);
device.RunConsole(Console.In, device.Output);
return 0;
