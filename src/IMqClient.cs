/*
 * Declares a message-queue client: exchanges, queues, bindings between them by key, publishing,
 * and message handlers registered under a type argument.
 */
namespace SimpleMQ
{
	/// <summary>
	/// Handlers get the client the message arrived through, with the message.
	/// </summary>
	public delegate void MessageHandler(IMqClient client, Message msg);

	public interface IMqClient
	{
		bool IsClosed { get; }

		bool IsOpen { get; }

		void Init(string uri);

		void ExchangeDeclare(string name);

		// An empty name lets the broker name the queue.
		string QueueDeclare(string name = "");

		void Bind(string queuename, string exchange, string key);

		void Unbind(string queuename, string exchange, string key);

		void Publish(string exchange, string key, object body);

		void SetHandler<T>(MessageHandler handler);

		void Process();

		void Shutdown();
	}
}
