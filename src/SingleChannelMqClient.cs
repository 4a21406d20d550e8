/*
 * Wraps one RabbitMQ connection and channel to declare topic exchanges and queues, bind them,
 * publish objects as JSON and poll for received messages. Init must run first, because every
 * operation uses the Channel it creates. Each declared queue gets a consumer kept in ConsumerList.
 * Process drains those consumers without blocking and passes each message to the handler that
 * SetHandler registered under the message's type name. Publish stamps the body's class name as
 * that type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using LitJson;

namespace SimpleMQ
{
	public class SingleChannelMqClient : IMqClient
	{
		public bool IsClosed { 
			get{ return Channel is null ? true : Channel.IsClosed; }
		}

		public bool IsOpen { 
			get{ return Channel is null ? false : Channel.IsOpen; }
		}

        public SingleChannelMqClient ()
		{
			Factory = new ConnectionFactory ();

			ConsumerList = new List<QueueingBasicConsumer>();
			MessageHandlers = new Dictionary<string, MessageHandler>();
		}

		protected ConnectionFactory Factory { get; private set; }

		protected IConnection Connection { get; private set; }

		protected IModel Channel { get; private set; }


		public void Init (string uri)
		{
			this.Factory.Uri = new Uri(uri);
			
			this.ConsumerList.Clear ();
			
			this.Connection = Factory.CreateConnection ();
			this.Channel = Connection.CreateModel ();
		}

		public void ExchangeDeclare (string name)
		{
			// The third argument marks the exchange durable.
			this.Channel.ExchangeDeclare (name, "topic", true);
		}

		public string QueueDeclare (string name)
		{
			// The queue is non-durable, non-exclusive and auto-delete. Consumption starts with
			// manual acknowledgement, so Process must ack each delivery itself.
			var ok = this.Channel.QueueDeclare (name, false, false, true, null );			
			if( !(ok is null) ){
				var consumer = new QueueingBasicConsumer (Channel);
				this.Channel.BasicConsume (name, false, consumer);
				
				this.ConsumerList.Add( consumer );

				return ok.QueueName;
			}

			return null;
		}

		public void Bind (string queuename, string exchange, string key)
		{
			this.Channel.QueueBind (queuename, exchange, key);
		}

		public void Unbind (string queuename, string exchange, string key)
		{	
			this.Channel.QueueUnbind (queuename, exchange, key, null);
		}

		public void Publish (string exchange, string key, object body )
		{
			IBasicProperties props = this.Channel.CreateBasicProperties();
			// DeliveryMode 2 marks the message persistent.
			props.DeliveryMode = 2;
			// The simple class name, without namespace, becomes the type that Process looks up in
			// MessageHandlers.
			props.Type = body.GetType().Name;
			
			string jsondata = JsonMapper.ToJson( body );
			
			byte[] body_bytes = Encoding.UTF8.GetBytes( jsondata );
			this.Channel.BasicPublish (exchange, key, props, body_bytes);
		}

		public void SetHandler<T> (MessageHandler handler)
		{
			string name = typeof(T).Name;
			
			// Registering again under the same type name replaces the earlier handler.
			this.MessageHandlers[name] = handler;
		}

		public void Process ()
		{
			foreach( QueueingBasicConsumer consumer in this.ConsumerList ){
				
				BasicDeliverEventArgs ea = null;
				// DequeueNoWait returns null once a consumer's queue is empty, so Process never
				// waits for new messages.
				while( !((ea = consumer.Queue.DequeueNoWait(null)) is null) ){
					// The ack is sent before dispatch, so a message is acknowledged even when no
					// handler matches or the handler throws.
					this.Channel.BasicAck( ea.DeliveryTag, false );
				
					Message msg = new Message();
					msg.Type = ea.BasicProperties.Type;
					msg.Body = Encoding.UTF8.GetString( ea.Body );
					
					if( this.MessageHandlers.ContainsKey( msg.Type )){
						this.MessageHandlers[msg.Type]( this, msg );
					}
				}
			}
		}

		public void Shutdown ()
		{
			if (Connection.IsOpen) {
				this.Connection.Close ();
			}
		}

		private List<RabbitMQ.Client.QueueingBasicConsumer> ConsumerList;
		private Dictionary<string, MessageHandler> MessageHandlers;
	}
}
