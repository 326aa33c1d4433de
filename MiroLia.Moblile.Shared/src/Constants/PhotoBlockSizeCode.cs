/*
 * Defines the eight photo block size codes and maps each to a display label in inches.
 */
using System;

namespace MiroLia.Moblile.Shared.Constants
{
    public static class PhotoBlockSizeCode
    {
       
        /// <summary>
        /// Each value repeats its constant name, and the label keeps the two numbers in the same
        /// order, so size8x12 displays as 8" x 12".
        /// </summary>
        public const string size5x7 = "size5x7";
        public const string size6x8 = "size6x8";
        public const string size8x8 = "size8x8";
        public const string size8x10 = "size8x10";
        public const string size8x12 = "size8x12";
        public const string size12x16 = "size12x16";
        public const string size12x18 = "size12x18";
        public const string size16x20 = "size16x20";

        /// <summary>
        /// Needs an exact, case-sensitive match, since a switch on a string compares ordinally.
        /// </summary>
        public static string GetDisplaySize(string size)
        {
            switch (size)
            {
                case PhotoBlockSizeCode.size5x7:
                    return "5\" x 7\"";
                case PhotoBlockSizeCode.size6x8:
                    return "6\" x 8\"";
                case PhotoBlockSizeCode.size8x8:
                    return "8\" x 8\"";
                case PhotoBlockSizeCode.size8x10:
                    return "8\" x 10\"";
                case PhotoBlockSizeCode.size8x12:
                    return "8\" x 12\"";
                case PhotoBlockSizeCode.size12x16:
                    return "12\" x 16\"";
                case PhotoBlockSizeCode.size12x18:
                    return "12\" x 18\"";
                case PhotoBlockSizeCode.size16x20:
                    return "16\" x 20\"";
                default:
                    // Unlisted codes, including null, throw with the rejected value in the
                    // message.
                    throw new Exception("size: " + size + " not supported");
            }
        }
    }
}
