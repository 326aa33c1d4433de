/*
 * Declares the greeting card kinds and the order status values, both numbered from zero in the
 * order listed.
 */
namespace MiroLia.Moblile.Shared.Enums
{
    public enum GreetingCardType { BabyCard, WeddingCard, ChristmasCard };
    public enum OrderStatus { Pending, AwaitingPayment, Canceled, Complete, PhotosDownloaded, Printed, InProgress };
}
