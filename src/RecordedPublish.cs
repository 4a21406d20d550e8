/*
 * Records a publish call's exchange, routing key and untyped body, mirroring the arguments of
 * SingleChannelMqClient.Publish.
 */
namespace SimpleMQ.recovery
{
    public class RecordedPublish : RecordedEntity
    {

        public RecordedPublish(string exchange, string key, object body)
        {
            this.ExchangeName = exchange;
            this.Key = key;
            this.Body = body;
        }

        public string ExchangeName { get; set; }
        public string Key { get; set; }

        public object Body { get; set; }

    }
}
