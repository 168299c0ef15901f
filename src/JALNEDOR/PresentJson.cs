/*
 * Reply of Present's two list loads, holding the presents as PresentDto entries.
 */
using System;
using System.Collections.Generic;
using JALNEDOR.Json;

namespace JALNEDOR
{
    [Serializable]
    public class PresentJson : JsonBase
    {
        public List<PresentDto> presentList;
    }
}
