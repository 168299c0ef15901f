using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// Tells the server where the user came from when installing the app.
    /// </summary>
    public class Referrer
    {
        public void SendReferrerTypeUser(string generateId)
        {
            new JsonController<JsonBase>(Url.Referrer("SendReferrerTypeUser"), null, null, "generate_id", generateId);
        }
    }
}
