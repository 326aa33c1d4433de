// Stand-in for the Stripe test environment: only a test's own call makes the billing stand-in approve or ask for authentication.
namespace Stripe
{
    public static class StripeTestSwitch
    {
        public enum Answer { Decline, Approve, Authenticate }

        private static readonly object gate = new object();
        private static (Answer, string) current = (Answer.Decline, null);

        internal static (Answer Answer, string Url) Current { get { lock (gate) return current; } }

        public static void Decline() => Set(Answer.Decline, null);
        public static void Approve() => Set(Answer.Approve, null);
        public static void RequireAuthentication(string redirectUrl) => Set(Answer.Authenticate, redirectUrl);

        private static void Set(Answer answer, string url) { lock (gate) current = (answer, url); }
    }
}
