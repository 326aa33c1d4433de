using Android.Provider;

namespace MiroLia.Mobile.Droid.Helpers
{
    public static class MediaHelper
    {
        // The gallery's images; an image's uri is this plus "/" and its media id.
        public static Android.Net.Uri ExternalContentUri => MediaStore.Images.Media.ExternalContentUri;
    }
}
