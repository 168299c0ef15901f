using System;

namespace JALNEDOR
{
    /// <summary>
    /// The settings the server holds for the app.
    /// </summary>
    public class General
    {
        public void GetGeneralList(Action<GeneralJson> success, Action failure)
        {
            throw new System.NotImplementedException("GAP #8");
        }
    }
}
