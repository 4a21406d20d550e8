/*
 * Records an exchange by name, the single argument ExchangeDeclare takes.
 */
namespace SimpleMQ.recovery
{
    public class RecordedExchange : RecordedEntity
    {

        public RecordedExchange(string name)
        {
            this.Name = name;
        }


        public string Name { get; set; }
    }
}
