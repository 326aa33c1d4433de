/*
 * Holds the five canvas size codes and turns each into an inch label for display.
 */
using System;

namespace MiroLia.Moblile.Shared.Constants
{
    public static class CanvasSizeCode
    {
        public const string size12x12 = "size12x12";
        public const string size18x12 = "size18x12";
        public const string size16x16 = "size16x16";
        public const string size20x16 = "size20x16";
        public const string size24x16 = "size24x16";

        /// <summary>
        /// Maps a code to its label with inch marks, so size18x12 gives 18" x 12", keeping the
        /// order of the numbers in the code.
        /// </summary>
        public static string GetDisplaySize(string size)
        {
            switch (size)
            {
                case CanvasSizeCode.size12x12:
                    return "12\" x 12\"";
                case CanvasSizeCode.size18x12:
                    return "18\" x 12\"";
                case CanvasSizeCode.size16x16:
                    return "16\" x 16\"";
                case CanvasSizeCode.size20x16:
                    return "20\" x 16\"";
                case CanvasSizeCode.size24x16:
                    return "24\" x 16\"";
                default:
                    // Any other value, null included, throws rather than returning a blank label.
                    throw new Exception("size: " + size + " not supported");
            }
        }
    }
}
