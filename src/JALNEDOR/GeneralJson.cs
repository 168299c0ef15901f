/*
 * Reply to General.GetGeneralList, holding one GeneralDto for each server setting.
 */
using System;
using System.Collections.Generic;
using JALNEDOR.Json;

namespace JALNEDOR
{
    [Serializable]
    public class GeneralJson : JsonBase
    {
        public List<GeneralDto> generalList;
    }
}
