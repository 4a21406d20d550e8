/*
 * Plain chat payload pairing a name with message text.
 */
namespace SimpleMQ.protocols
{
    public class ChatMessage
    {
        public string Name { get; set; }

        public string Message { get; set; }
    }
}
