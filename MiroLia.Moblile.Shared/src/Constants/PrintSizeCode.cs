/*
 * Defines the five photo print size codes and maps each to an inch label for display.
 */
using System;

namespace MiroLia.Moblile.Shared.Constants
{
    public static class PrintSizeCode
    {
        /// <summary>
        /// Most codes put the larger side first, such as size6x4, and the label keeps that order as
        /// 6" x 4"; the constant names mix X and x while the values are all lower case.
        /// </summary>
        public const string Size6X4 = "size6x4";
        public const string Size7X5 = "size7x5";
        public const string Size8x6 = "size8x6";
        public const string Size10x8 = "size10x8";
        public const string Size5x5 = "size5x5";

        public static string GetDisplaySize(string size)
        {
            switch (size)
            {
                case Size6X4:
                    return "6\" x 4\"";
                case Size7X5:
                    return "7\" x 5\"";
                case Size5x5:
                    return "5\" x 5\"";
                case Size8x6:
                    return "8\" x 6\"";
                case Size10x8:
                    return "10\" x 8\"";
                default:
                    // Anything not listed, null included, throws.
                    throw new Exception("size: " + size + " not supported");
            }
        }
    }
}
