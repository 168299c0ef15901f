using System;

namespace JALNEDOR
{
    /// <summary>
    /// A present: itemId is what it gives (1 小判, 2 銅貨, 3 an avatar part, 4 電将) and count how
    /// many (for a part, its AvatarMaster id).
    /// </summary>
    [Serializable]
    public class PresentDto
    {
        public int id;
        public int itemId;
        public int count;
        public string description;

        /// <summary>
        /// When the present was given, as the server writes it.
        /// </summary>
        public string start;

        public DateTime Start
        {
            get { return DateTime.Parse(start); }
        }
    }
}
