namespace VelveTia.Business
{
    public static class ConfigsBLL
    {
    }
}
