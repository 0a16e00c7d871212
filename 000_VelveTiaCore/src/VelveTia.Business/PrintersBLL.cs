namespace VelveTia.Business
{
    public static class PrintersBLL
    {
    }
}
