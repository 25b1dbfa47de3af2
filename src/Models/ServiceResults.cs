namespace TelneNo.Models
{
    public class ServiceHeader
    {
        public bool Status { get; set; }
        public string Msg { get; set; }
    }

    /// <summary>
    /// A decrypted reply: Body is handed on as JSON only when Header.Status is true.
    /// </summary>
    public class ServiceResults
    {
        public ServiceHeader Header { get; set; }
        public object Body { get; set; }
    }
}
