/*
 * Lists product kinds; its first nine members share order and value with the Dtos ProductsCategory
 * enum, followed by Poster, PhoneCase and PhotoBlanket.
 */
namespace MiroLia.Moblile.Shared.Entities
{
    public enum ProductCategory
    {
        PhotoPrint,
        GiftCard,
        PhotoBook,
        CreditPack,
        Unknown,
        GreetingCard,
        PhotoBlock,
        FramedPrint,
        Canvas,
        Poster,
        PhoneCase,
        PhotoBlanket
    }
}
