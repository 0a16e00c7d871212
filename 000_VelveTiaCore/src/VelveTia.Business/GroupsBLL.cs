namespace VelveTia.Business
{
    public static class GroupsBLL
    {
    }
}
