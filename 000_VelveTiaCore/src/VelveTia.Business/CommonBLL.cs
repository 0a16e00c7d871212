namespace VelveTia.Business
{
    public static class CommonBLL
    {
    }
}
