namespace VelveTia.Business
{
    public static class UsersBLL
    {
    }
}
