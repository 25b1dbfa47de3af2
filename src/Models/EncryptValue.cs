namespace TelneNo.Models
{
    /// <summary>
    /// The envelope of every request and reply: the encrypted JSON and the API it is for.
    /// </summary>
    public class EncryptValue
    {
        public string EncryptedValues { get; set; }
        public string APIName { get; set; }
    }
}
