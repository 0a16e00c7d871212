namespace VelveTia.Common.DataStructure
{
    /// <summary>
    /// One "column = value" condition of a query; Name is the column name with its "Pu_" prefix.
    /// </summary>
    public class Param
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
