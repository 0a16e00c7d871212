namespace VelveTia.BO
{
    /// <summary>
    /// Message posted as JSON to a print server's HTTP service, e.g. {"MsgType":"Compress","Value":""}.
    /// </summary>
    public class HttpMsg
    {
        public string MsgType { get; set; }
        public string Value { get; set; }
    }
}
