using System;
using System.Collections.Generic;

namespace Synchronization
{
    // one awaited answer (or stream of answers) keyed by an id sent with the request
    public abstract class Channel
    {
        // hands what was pushed to the reader; false when the channel is done
        public abstract bool Update();
    }

    public class Channel<T> : Channel
    {
        private Queue<T> mValues = new Queue<T>();
        private Func<T, bool> mReader;

        public void Push(T value)
        {
            mValues.Enqueue(value);
        }

        // the reader gets each pushed value on Channels.Update(); it returns true to wait for more
        public void GetAsync(Func<T, bool> reader)
        {
            mReader = reader;
        }

        public override bool Update()
        {
            while (mReader != null && 0 < mValues.Count)
            {
                if (mReader(mValues.Dequeue()) == false)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Channels
    {
        private Dictionary<int, Channel> mChannels = new Dictionary<int, Channel>();

        public Channel<T> CreateChannel<T>(int id)
        {
            Channel<T> channel = new Channel<T>();
            mChannels[id] = channel;
            return channel;
        }

        public Channel FindChannel(int id)
        {
            Channel channel;
            mChannels.TryGetValue(id, out channel);
            return channel;
        }

        public void Update()
        {
            // a reader may open another channel
            foreach (KeyValuePair<int, Channel> pair in new List<KeyValuePair<int, Channel>>(mChannels))
            {
                if (pair.Value.Update() == false)
                {
                    mChannels.Remove(pair.Key);
                }
            }
        }
    }
}
