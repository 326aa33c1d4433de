// Stand-in for Stripe.net (the Stripe billing client): payment intents are declined unless StripeTestSwitch says otherwise.
using System;
using System.Threading.Tasks;

namespace Stripe
{
    public static class StripeConfiguration
    {
        public static string ApiKey { get; set; }
    }

    public class StripeException : Exception
    {
        public StripeException(string message) : base(message) { }
    }

    public class StripeClient
    {
        public StripeClient(string apiKey) { ApiKey = apiKey; }
        public string ApiKey { get; }
    }

    public class PaymentMethodCardCreateOptions
    {
        public string Number { get; set; }
        public long? ExpMonth { get; set; }
        public long? ExpYear { get; set; }
        public string Cvc { get; set; }
    }

    public class BillingDetailsOptions
    {
        public string Name { get; set; }
    }

    public class PaymentIntentPaymentMethodDataOptions
    {
        public string Type { get; set; }
        public PaymentMethodCardCreateOptions Card { get; set; }
        public BillingDetailsOptions BillingDetails { get; set; }
    }

    public class PaymentIntentConfirmOptions
    {
        public string ClientSecret { get; set; }
        public PaymentIntentPaymentMethodDataOptions PaymentMethodData { get; set; }
        public string ReturnUrl { get; set; }
    }

    public class PaymentIntentNextActionRedirectToUrl
    {
        public string Url { get; set; }
    }

    public class PaymentIntentNextAction
    {
        public string Type { get; set; }
        public PaymentIntentNextActionRedirectToUrl RedirectToUrl { get; set; }
    }

    public class PaymentIntent
    {
        public PaymentIntentNextAction NextAction { get; set; }
    }

    public class PaymentIntentService
    {
        private readonly StripeClient client;

        public PaymentIntentService(StripeClient client) { this.client = client; }

        /// <summary>Declines unless a test has switched the stand-in to approve or to ask for authentication.</summary>
        public Task<PaymentIntent> ConfirmAsync(string id, PaymentIntentConfirmOptions options) => Task.Run(() => Confirm(id, options));

        PaymentIntent Confirm(string id, PaymentIntentConfirmOptions options)
        {
            if (string.IsNullOrEmpty(client?.ApiKey ?? StripeConfiguration.ApiKey))
                throw new StripeException("No API key provided.");
            // Card data is required here, while Stripe also confirms an intent whose payment
            // method is already attached.
            if (string.IsNullOrEmpty(id) || options?.PaymentMethodData?.Card == null)
                throw new StripeException("Missing required param: payment_method_data.");
            Console.WriteLine($"Stripe: confirm payment intent {id}");
            var (answer, url) = StripeTestSwitch.Current;
            if (answer == StripeTestSwitch.Answer.Approve)
                return new PaymentIntent();
            if (answer == StripeTestSwitch.Answer.Authenticate)
                return new PaymentIntent
                {
                    NextAction = new PaymentIntentNextAction { Type = "redirect_to_url", RedirectToUrl = new PaymentIntentNextActionRedirectToUrl { Url = url } }
                };
            throw new StripeException("Your card was declined.");
        }
    }

    public class CreditCardOptions
    {
        public string Number { get; set; }
        public long? ExpMonth { get; set; }
        public long? ExpYear { get; set; }
        public string Cvc { get; set; }
        public string Currency { get; set; }
    }

    public class TokenCreateOptions
    {
        public CreditCardOptions Card { get; set; }
    }

    public class Token
    {
        public string Id { get; set; }
    }

    public class TokenService
    {
        /// <summary>A token only stands for the card; it charges nothing.</summary>
        public Task<Token> CreateAsync(TokenCreateOptions options) => Task.Run(() =>
        {
            if (string.IsNullOrEmpty(StripeConfiguration.ApiKey))
                throw new StripeException("No API key provided.");
            if (string.IsNullOrEmpty(options?.Card?.Number))
                throw new StripeException("Missing required param: card[number].");
            // The id is made locally at random; Stripe creates tokens on its servers.
            return new Token { Id = "tok_" + Guid.NewGuid().ToString("N").Substring(0, 24) };
        });
    }
}
