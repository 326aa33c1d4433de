// Stand-in for Xamarin.Android's Android.Runtime.JniHandleOwnership: who owns a handle handed to a managed wrapper.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }
}
