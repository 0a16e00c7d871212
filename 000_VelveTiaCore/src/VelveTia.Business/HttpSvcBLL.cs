namespace VelveTia.Business
{
    public static class HttpSvcBLL
    {
    }
}
