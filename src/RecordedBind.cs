/*
 * Records a binding as queue name, exchange name and routing key, the same three arguments
 * SingleChannelMqClient.Bind takes.
 */
namespace SimpleMQ.recovery
{
    public class RecordedBind : RecordedEntity
    {

        public RecordedBind(string queue_name, string exchange_name, string routing_key)
        {
            this.QueueName = queue_name;
            this.ExchangeName = exchange_name;
            this.RoutingKey = routing_key;
        }

        public string QueueName { get; set; }
        public string ExchangeName { get; set; }
        public string RoutingKey { get; set; }
    }
}
