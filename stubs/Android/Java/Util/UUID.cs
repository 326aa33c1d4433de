// Stand-in for Java.Util (the app imports the namespace): UUID.
namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        readonly System.Guid g;
        UUID(System.Guid g) { this.g = g; }
        public static UUID RandomUUID() => new UUID(System.Guid.NewGuid());
        public override string ToString() => g.ToString();
    }
}
