using System;

namespace JALNEDOR
{
    /// <summary>
    /// One setting row: id says which setting, the numbers and strings are its values.
    /// </summary>
    [Serializable]
    public class GeneralDto
    {
        public int id;
        public int int1;
        public int int2;
        public int int3;
        public int int4;
        public string string1;
        public string string2;
        public string string3;
        public string string4;
    }
}
