namespace VelveTia.Business
{
    public static class ServersBLL
    {
    }
}
