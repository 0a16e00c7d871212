namespace VelveTia.Business
{
    public static class OptionBLL
    {
    }
}
