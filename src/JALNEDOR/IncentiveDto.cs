using System;

namespace JALNEDOR
{
    /// <summary>
    /// A reward offer: its dialog texts, and what it gives (incentiveType 1 hint keys, 2 小判,
    /// 3 銅貨) and how many.
    /// </summary>
    [Serializable]
    public class IncentiveDto
    {
        public int id;
        public string title;
        public string message;
        public string textOk;
        public string textNg;
        public int incentiveType;
        public int incentiveVolume;

        /// <summary>
        /// The page opened when the offer is taken; none when empty.
        /// </summary>
        public string url;
    }
}
