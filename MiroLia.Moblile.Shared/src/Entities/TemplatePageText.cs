/*
 * Describes one text placeholder on a template page: its code, placeholder text, box position and
 * size, font style, colour, alignment, height, bold and italic flags, a character limit and
 * whether it may span several lines.
 */
using MiroLia.Moblile.Shared.Constants;
using MiroLia.Moblile.Shared.Dtos;

namespace MiroLia.Moblile.Shared.Entities
{
    public class TemplatePageText
    {
        public int TemplatePageTextId { get; set; }
        public string PlaceholderText { get; set; }
        public string FontStyle { get; set; }
        public string FontColor { get; set; }
        /// <summary>
        /// Plain string with no check here against the codes TemplatePageTextCode defines.
        /// </summary>
        public string TemplatePageTextCode { get; set; }

        public int PositionX { get; set; }
        public int PositionY { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string FontAlignment { get; set; }
        public int FontHeight { get; set; }
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public int MaxCharacterCount { get; set; }
        public bool MultiLine { get; set; }
    }
}
