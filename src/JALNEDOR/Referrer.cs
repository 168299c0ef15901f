namespace JALNEDOR
{
    /// <summary>
    /// Tells the server where the user came from when installing the app.
    /// </summary>
    public class Referrer
    {
        public void SendReferrerTypeUser(string generateId)
        {
            throw new System.NotImplementedException("GAP #8");
        }
    }
}
