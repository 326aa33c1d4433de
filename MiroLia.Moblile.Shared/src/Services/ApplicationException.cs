namespace MiroLia.Moblile.Shared.Services
{
    /// <summary>
    /// An error whose message is meant for the user (validation, or the server's refusal).
    /// </summary>
    public class ApplicationException : System.ApplicationException
    {
        public ApplicationException(string message) : base(message)
        {
        }
    }
}
