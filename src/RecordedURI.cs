/*
 * Records a connection URI string, the argument SingleChannelMqClient.Init takes.
 */
namespace SimpleMQ.recovery
{
    public class RecordedURI : RecordedEntity
    {
        public RecordedURI(string uri)
        {
            this.URI = uri;
        }
        
		public string URI { get; set; }

    }
}
