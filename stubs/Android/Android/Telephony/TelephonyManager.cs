// Stand-in for Android.Telephony.TelephonyManager: the network country is a device setting.
namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        internal TelephonyManager(string country) { NetworkCountryIso = country ?? ""; }
        public string NetworkCountryIso { get; }
    }
}
