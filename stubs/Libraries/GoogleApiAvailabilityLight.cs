// Stand-in for Xamarin.GooglePlayServices.Basement (Android.Gms.Common): the device has no Play services.
using System;
using Android.Content;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    public class GoogleApiAvailabilityLight
    {
        public static GoogleApiAvailabilityLight Instance { get; } = new GoogleApiAvailabilityLight();

        public int IsGooglePlayServicesAvailable(Context context)
        {
            Console.WriteLine("Play services: missing");
            // Reports missing on every device; the real call checks the device's Play services.
            return ConnectionResult.ServiceMissing;
        }
    }
}
