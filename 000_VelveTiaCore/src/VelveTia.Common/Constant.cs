namespace VelveTia.Common
{
    /// <summary>
    /// Fixed values shared by the parts.
    /// </summary>
    public static class Constant
    {
    }
}
