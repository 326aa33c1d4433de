// Stand-in for Java.Util (the app imports the namespace; nothing of it is called).
namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object { }
}
