/*
 * Parses replies for the "server" domain. ServerParser matches the api name "gameserver" or
 * "chatserver", wraps the JsonData in the matching packet class and hands it to that api's
 * listener field.
 */
using LitJson;
using System;

namespace Protocol
{
    public class PkServerGameserver : Packet
    {
        public PkServerGameserver(JsonData parameters)
            :base(parameters)
        {
        }
        public int Result
        {
            get
            {
                return GetValueInteger("result", 0);
            }
        }
        /// <summary>
        /// Reads the "ip" key from the base on every access, with string.Empty as the second
        /// argument.
        /// </summary>
        public string Ip
        {
            get
            {
                return GetValueString("ip", string.Empty);
            }
        }
    }

    public class PkServerChatserver : Packet
    {
        public PkServerChatserver(JsonData parameters)
            :base(parameters)
        {
        }
        public int Result
        {
            get
            {
                return GetValueInteger("result", 0);
            }
        }
        public string Uri
        {
            get
            {
                return GetValueString("uri", string.Empty);
            }
        }
    }

    public class ServerParser : Parser
    {
        #region Delegates
        public delegate bool ServerGameserverDelegate(PkServerGameserver packet);
        public delegate bool ServerChatserverDelegate(PkServerChatserver packet);
        #endregion

        #region Listeners
        /// <summary>
        /// The defaults return true so Do can invoke them without a null check; assigning null
        /// makes Do throw when that api arrives.
        /// </summary>
        public ServerGameserverDelegate OnServerGameserver = (PkServerGameserver a) => true;
        public ServerChatserverDelegate OnServerChatserver = (PkServerChatserver a) => true;
        #endregion

        public string GetDomain()
        {
            return "server";
        }
        /// <summary>
        /// Ordinal, case-sensitive match with one fresh packet per call. The listener's bool is
        /// discarded, and true is returned even when neither name matches.
        /// </summary>
        public bool Do(string api, JsonData collection)
        {
            if ("gameserver" == api)
            {
                OnServerGameserver(new PkServerGameserver(collection));
                return true;
            }

            if ("chatserver" == api)
            {
                OnServerChatserver(new PkServerChatserver(collection));
                return true;
            }

            return true;
        }
    }
}
