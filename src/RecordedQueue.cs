/*
 * Records a queue under two names; RecoverName starts equal to the ack name and can be reassigned
 * on its own later.
 */
namespace SimpleMQ.recovery
{
    public class RecordedQueue : RecordedEntity
    {

        public RecordedQueue(string req_name, string ack_name)
        {
            this.ReqName = req_name;
            this.AckName = ack_name;
            this.RecoverName = ack_name;
        }
        
        public string ReqName { get; set; }
        public string AckName { get; set; }
        public string RecoverName { get; set; }
    }
}
