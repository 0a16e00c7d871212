namespace VelveTia.Business
{
    public static class PrintLogsBLL
    {
    }
}
