/*
 * Turns a framed print size code into a display label giving size and frame colour.
 */
namespace MiroLia.Moblile.Shared.Constants
{
    public static class FramedPrintSizeCode
    {
        public static string GetDisplaySize(string size)
        {
            if (size == "8x10white")
            {
                return "8\" x 10\" White Frame";
            }
            else if (size == "8x10black")
            {
                return "8\" x 10\" Black Frame";
            }
            else
            {
                // Unknown codes give an empty string instead of throwing, unlike the other size
                // code classes here.
                return "";
            }
        }
    }
}
