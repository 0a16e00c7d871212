namespace VelveTia.Business
{
    public static class PrintQueueBLL
    {
    }
}
