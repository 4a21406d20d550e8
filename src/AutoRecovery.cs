/*
 * Wraps another IMqClient so that the connection URI, exchange and queue declarations and bindings
 * made through it are kept in one ordered list and replayed after the connection drops. Process
 * checks the inner client on each call. While the client is open it forwards to the inner Process.
 * Once it is closed after Init, it sets m_recovering and starts a background thread running
 * DoRecovery. While that flag is set, the setup calls are dropped without being recorded or
 * forwarded, and Publish only buffers messages. DoRecovery reconnects, redeclares, rebinds,
 * flushes the buffer and then clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;

namespace SimpleMQ
{
	using SimpleMQ.recovery;

// 1. Tcp 연결이 실패할 경우 처리하기 위한 용도로 쓴다.
	public class AutoRecovery : IMqClient
	{
		public bool IsClosed {
			get { return this.Client.IsClosed; }
		}

		public bool IsOpen {
			get { return this.Client.IsOpen; }
		}

        /// <summary>
        /// Private, so instances come only from Get; both record lists start empty and the wrapper
        /// is neither initialised nor recovering.
        /// </summary>
        private AutoRecovery(IMqClient client)
        {
            Client = client;
            m_recorded_prop = new List<RecordedEntity>();
            m_recorded_publish = new List<RecordedPublish>();

            m_recovering = false;
            m_init = false;
        }

        public static IMqClient Get(IMqClient client)
        {
            return new AutoRecovery(client);
        }

		/// <summary>
		/// Each call appends another RecordedURI, and DoRecovery calls the inner Init once for
		/// every recorded URI in order. Setting m_init is what allows Process to start recovery
		/// later.
		/// </summary>
		public void Init (string uri)
		{
            if (m_recovering) return;
            
            m_init = true;
            m_recorded_prop.Add(new RecordedURI(uri));
            Client.Init(uri);
        }

		public void ExchangeDeclare (string name)
		{
            if (m_recovering) return;
            m_recorded_prop.Add(new RecordedExchange(name));
            Client.ExchangeDeclare(name);
		}

		/// <summary>
		/// Returns null while recovering. The record keeps both the requested name and the name the
		/// inner client returned. Bind and Unbind find the queue by its AckName and act on its
		/// RecoverName, which DoRecovery replaces with the name from a fresh declaration.
		/// </summary>
		public string QueueDeclare (string name)
		{
            if (m_recovering) return null;
            string real_name = Client.QueueDeclare(name);
            m_recorded_prop.Add(new RecordedQueue(name, real_name));
            return real_name;
		}

		/// <summary>
		/// A binding is recorded and sent only when a matching queue was declared through this
		/// wrapper; otherwise the call does nothing. The inner client receives the queue's
		/// RecoverName, so after recovery the binding targets the redeclared queue.
		/// </summary>
		public void Bind (string queuename, string exchange, string key)
		{
            if (m_recovering) return;
            
            RecordedQueue recordedQueue = m_recorded_prop.Find(re =>
            {
                if (re is RecordedQueue)
                    return (re as RecordedQueue).AckName == queuename;
                else
                    return false;
            }) as RecordedQueue;
            if (recordedQueue == null) return;
            m_recorded_prop.Add(new RecordedBind(queuename, exchange, key));
            Client.Bind(recordedQueue.RecoverName, exchange, key);
		}

		public void Unbind (string queuename, string exchange, string key)
		{
            if (m_recovering) return;
            RecordedQueue recordedQueue = m_recorded_prop.Find(re =>
            {
                if (re is RecordedQueue)
                    return (re as RecordedQueue).AckName == queuename;
                else
                    return false;
            }) as RecordedQueue;
            if (recordedQueue == null) return;
            
            // Removes every recorded binding with the same queue, exchange and key, so duplicates
            // left by repeated Bind calls are all dropped and none is replayed.
            m_recorded_prop.RemoveAll(re =>
            {
                if (re is RecordedBind)
                {
                    RecordedBind rb = re as RecordedBind;
                    return rb.QueueName == queuename && rb.ExchangeName == exchange && rb.RoutingKey == key;
                }
                else
                    return false;
            });
            Client.Unbind(recordedQueue.RecoverName, exchange, key);
		}

		/// <summary>
		/// While recovering, messages are only buffered under m_publish_lock, because DoRecovery
		/// swaps the buffer from its own thread. After recovery, any messages still buffered are
		/// sent before the new one, keeping their order.
		/// </summary>
		public void Publish (string exchange, string key, object body )
		{
            if (m_recovering)
            {                
                lock (m_publish_lock)
                    m_recorded_publish.Add(new RecordedPublish(exchange, key, body));
                return;
            }

            if (0 < m_recorded_publish.Count)
            {
                foreach (RecordedPublish re in m_recorded_publish)
                    Client.Publish(re.ExchangeName, re.Key, re.Body);

                m_recorded_publish.Clear();
            }
            
            Client.Publish(exchange, key, body);
		}

		public void SetHandler<H> (MessageHandler handler)
		{
			this.Client.SetHandler<H> (handler);
		}

		/// <summary>
		/// Must be called repeatedly to drive both message processing and recovery. Before Init, a
		/// closed client starts nothing; after Init, each call that finds the client closed while
		/// not recovering starts one new thread.
		/// </summary>
		public void Process ()
		{
            if (m_recovering)
                return;

			if (IsOpen) 
			{
                Client.Process();                
			}
            else
            {
                if (m_init)
                {
                    m_recovering = true;
                    var thread = new Thread(new ThreadStart(DoRecovery));
                    thread.Start();                    
                }
            }
		}

        /// <summary>
        /// Steps run in dependency order: connect, exchanges, queues, bindings, then buffered
        /// publishes. Bindings are matched against the queue list from this run, so each uses the
        /// RecoverName just assigned. An exception abandons the remaining steps, but finally still
        /// clears m_recovering, so the next Process that finds the client closed starts another
        /// attempt.
        /// </summary>
        private void DoRecovery()
        {
            if (IsDisposed) return;

            try
            {                
                // Find recorded client and try connect
                var recorded_uri = m_recorded_prop.FindAll(r => r is RecordedURI);
                if (recorded_uri.Count is 0) return;
                foreach (var re in recorded_uri)
                {
                    var uri = re as RecordedURI;
                    Client.Init(uri.URI);
                }

                // Find recorded exchange and declare
                var recorded_exchange = m_recorded_prop.FindAll(r => r is RecordedExchange);
                foreach (var re in recorded_exchange)
                {
                    var exchange = re as RecordedExchange;
                    Client.ExchangeDeclare(exchange.Name);
                }

                // Find recorded queue and declare
                var recorded_queue = m_recorded_prop.FindAll(r => r is RecordedQueue);
                foreach (var re in recorded_queue)
                {
                    var queue = re as RecordedQueue;
                    queue.RecoverName = Client.QueueDeclare(queue.ReqName);
                }

                // Find recorded bind and bind each other
                var recorded_bind = m_recorded_prop.FindAll(r => r is RecordedBind);
                foreach (var re in recorded_bind)
                {
                    var bind = re as RecordedBind;
                    var queue = recorded_queue.Find(re1 => (re1 as RecordedQueue).AckName == bind.QueueName) as RecordedQueue;
                    if (queue is null)
                    {
                        // error
                        continue;
                    }

                    Client.Bind(queue.RecoverName, bind.ExchangeName, bind.RoutingKey);
                }

                // Send messages published while recovering
                List<RecordedPublish> recorded_publish;
                // The buffer is swapped for a fresh list under the lock, so Publish calls arriving
                // meanwhile go into the new list, not the one being sent.
                lock (m_publish_lock)
                {
                    recorded_publish = m_recorded_publish;
                    m_recorded_publish = new List<RecordedPublish>();
                }
                foreach (var pub in recorded_publish)
                {
                    Client.Publish(pub.ExchangeName, pub.Key, pub.Body);
                }
                recorded_publish.Clear();
            }
            catch (Exception)
            {
                // Recovery is retried on the next Process call
            }
            finally
            {
                m_recovering = false;
            }
        }

		public void Shutdown ()
		{
            // Set before shutting down, so a recovery thread that starts afterwards returns at
            // once.
            IsDisposed = true;
            Client.Shutdown ();
		}

        private IMqClient Client;

        private bool m_init;
        private bool m_recovering;

        private List<RecordedEntity> m_recorded_prop;
        private List<RecordedPublish> m_recorded_publish;
        private readonly object m_publish_lock = new object();
        private bool IsDisposed;

    }
}
