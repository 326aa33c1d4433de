// Stand-in for org.json.JSONObject: holds a JSON text.
namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        readonly string json;
        public JSONObject(string json) { this.json = json; }
        public override string ToString() => json;
    }
}
