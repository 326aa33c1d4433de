/*
 * Holds the message text for a photo whose resolution is too low to print well.
 */
namespace MiroLia.Moblile.Shared.Constants
{
    public static class ValidationMessages
    {
        public static string PhotoSizeTooSmallMessage = "The image resolution is too small and will result in a poor quality, blurry print. Please select a photo that is not a screen print or has not been sent via Whatsapp as these photos are too small. For best results use a photo that was taken by your camera on this device."; 
    }
}
