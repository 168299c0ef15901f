using System;
using JALNEDOR.Json;

namespace JALNEDOR
{
    /// <summary>
    /// The settings the server holds for the app.
    /// </summary>
    public class General
    {
        public void GetGeneralList(Action<GeneralJson> success, Action failure)
        {
            new JsonController<GeneralJson>(Url.General("GetGeneralList"), success, failure);
        }
    }
}
