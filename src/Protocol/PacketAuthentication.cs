/*
 * Turns authentication replies into typed packets and sends authentication requests.
 * AuthenticationSender builds a NameValueCollection for each request and passes it to
 * Sender.CallAPI under a path of the form "authentication/<api>". AuthenticationParser, whose
 * GetDomain returns that same "authentication" prefix, takes an api name and its JsonData, wraps
 * the data in the matching Pk class and invokes that api's listener field. The Pk classes keep no
 * fields of their own: each property asks the Packet base for its key on every access. Callers
 * receive replies by replacing or chaining the listener fields.
 */
using LitJson;
using System;
using System.Collections.Specialized;

namespace Protocol
{
    /// <summary>
    /// Reply to createguid: a numeric result code under "result" and a guid string under "guid".
    /// </summary>
    public class PkAuthenticationCreateguid : Packet
    {
        public PkAuthenticationCreateguid(JsonData parameters)
            :base(parameters)
        {
        }
        public int Result
        {
            get
            {
                // Asks the base for the "result" key with 0 as the second argument. Nothing is
                // cached, so every get repeats the lookup on the JsonData given to the
                // constructor.
                return GetValueInteger("result", 0);
            }
        }
        public string Guid
        {
            get
            {
                return GetValueString("guid", string.Empty);
            }
        }
    }

    /// <summary>
    /// Reply to preparesession: carries result and bindtype but no guid. The "bindtype" key is read
    /// the same way as in the bindsocialuser reply.
    /// </summary>
    public class PkAuthenticationPreparesession : Packet
    {
        public PkAuthenticationPreparesession(JsonData parameters)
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
        public int Bindtype
        {
            get
            {
                return GetValueInteger("bindtype", 0);
            }
        }
    }

    /// <summary>
    /// Reply to opensession: the only reply here that exposes a "sessionid" string, alongside
    /// result and guid.
    /// </summary>
    public class PkAuthenticationOpensession : Packet
    {
        public PkAuthenticationOpensession(JsonData parameters)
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
        public string Sessionid
        {
            get
            {
                return GetValueString("sessionid", string.Empty);
            }
        }
        public string Guid
        {
            get
            {
                return GetValueString("guid", string.Empty);
            }
        }
    }

    /// <summary>
    /// Reply to bindsocialuser: result, the guid and the bindtype, read from the same keys as the
    /// other replies.
    /// </summary>
    public class PkAuthenticationBindsocialuser : Packet
    {
        public PkAuthenticationBindsocialuser(JsonData parameters)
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
        public string Guid
        {
            get
            {
                return GetValueString("guid", string.Empty);
            }
        }
        public int Bindtype
        {
            get
            {
                return GetValueInteger("bindtype", 0);
            }
        }
    }

    /// <summary>
    /// Reply to unbindsocialuser: result and guid only.
    /// </summary>
    public class PkAuthenticationUnbindsocialuser : Packet
    {
        public PkAuthenticationUnbindsocialuser(JsonData parameters)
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
        public string Guid
        {
            get
            {
                return GetValueString("guid", string.Empty);
            }
        }
    }

    public class AuthenticationParser : Parser
    {
        #region Delegates
        /// <summary>
        /// Each delegate takes one packet type and returns bool. Do discards that bool, so a
        /// listener cannot change what Do returns.
        /// </summary>
        public delegate bool AuthenticationBindsocialuserDelegate(PkAuthenticationBindsocialuser packet);
        public delegate bool AuthenticationCreateguidDelegate(PkAuthenticationCreateguid packet);
        public delegate bool AuthenticationOpensessionDelegate(PkAuthenticationOpensession packet);
        public delegate bool AuthenticationPreparesessionDelegate(PkAuthenticationPreparesession packet);
        public delegate bool AuthenticationUnbindsocialuserDelegate(PkAuthenticationUnbindsocialuser packet);
        #endregion

        #region Listeners
        /// <summary>
        /// Each default is a lambda that returns true, so Do can invoke every listener without a
        /// null check. Assigning null to one of these fields makes Do throw NullReferenceException
        /// when that api arrives. Using += chains a handler after the default.
        /// </summary>
        public AuthenticationCreateguidDelegate OnAuthenticationCreateguid = (PkAuthenticationCreateguid a) => true;
        public AuthenticationPreparesessionDelegate OnAuthenticationPreparesession = (PkAuthenticationPreparesession a) => true;
        public AuthenticationOpensessionDelegate OnAuthenticationOpensession = (PkAuthenticationOpensession a) => true;
        public AuthenticationBindsocialuserDelegate OnAuthenticationBindsocialuser = (PkAuthenticationBindsocialuser a) => true;
        public AuthenticationUnbindsocialuserDelegate OnAuthenticationUnbindsocialuser = (PkAuthenticationUnbindsocialuser a) => true;
        #endregion

        /// <summary>
        /// Returns the fixed domain "authentication", the same prefix AuthenticationSender puts in
        /// front of every api path.
        /// </summary>
        public string GetDomain()
        {
            return "authentication";
        }
        /// <summary>
        /// Compares api with ordinal, case-sensitive equality against five names, builds a fresh
        /// packet from the same collection for the match and calls its listener. Returns true on
        /// every path, including an api that matches none, so the result cannot tell handled from
        /// unknown. For example, "CreateGuid" falls through to the final return true without
        /// calling any listener.
        /// </summary>
        public bool Do(string api, JsonData collection)
        {
            if ("createguid" == api)
            {
                OnAuthenticationCreateguid(new PkAuthenticationCreateguid(collection));
                return true;
            }

            if ("preparesession" == api)
            {
                OnAuthenticationPreparesession(new PkAuthenticationPreparesession(collection));
                return true;
            }

            if ("opensession" == api)
            {
                OnAuthenticationOpensession(new PkAuthenticationOpensession(collection));
                return true;
            }

            if ("bindsocialuser" == api)
            {
                OnAuthenticationBindsocialuser(new PkAuthenticationBindsocialuser(collection));
                return true;
            }

            if ("unbindsocialuser" == api)
            {
                OnAuthenticationUnbindsocialuser(new PkAuthenticationUnbindsocialuser(collection));
                return true;
            }

            return true;
        }
    }

    /// <summary>
    /// Holds a Sender and builds one request per authentication api. The Sender property can be
    /// swapped after construction; if it is null, the failure shows only when a call method runs.
    /// </summary>
    public class AuthenticationSender
    {
        public AuthenticationSender(Sender sender)
        {
            this.Sender = sender;
        }
        public Sender Sender { get; set; }

        public bool Createguid(string device)
        {
            NameValueCollection parameters = new NameValueCollection();
            // string.Format with "{0}" turns the argument into text. A null device becomes an
            // empty string instead of throwing.
            parameters["device"] = string.Format("{0}", device);

            // Returns whatever CallAPI returns. The part of the path after "authentication/" is
            // the api name that the parser's Do matches.
            return this.Sender.CallAPI("authentication/createguid", parameters);
        }

        public bool Preparesession(string guid)
        {
            NameValueCollection parameters = new NameValueCollection();
            // The NameValueCollection indexer sets the single value for "guid", replacing any
            // earlier one.
            parameters["guid"] = string.Format("{0}", guid);

            return this.Sender.CallAPI("authentication/preparesession", parameters);
        }

        public bool Opensession(string guid, string userid)
        {
            NameValueCollection parameters = new NameValueCollection();
            parameters["guid"] = string.Format("{0}", guid);
            // Opensession sends the guid and the userid as two separate keys in one collection.
            parameters["userid"] = string.Format("{0}", userid);

            return this.Sender.CallAPI("authentication/opensession", parameters);
        }

        public bool Bindsocialuser(string guid, int bindtype, int method, string userid, string accesstoken)
        {
            NameValueCollection parameters = new NameValueCollection();
            parameters["guid"] = string.Format("{0}", guid);
            // Integers are formatted in decimal; for example, bindtype 2 is sent as "2". Bindtype
            // and method travel as separate keys.
            parameters["bindtype"] = string.Format("{0}", bindtype);
            parameters["method"] = string.Format("{0}", method);
            parameters["userid"] = string.Format("{0}", userid);
            parameters["accesstoken"] = string.Format("{0}", accesstoken);

            // Five keys go in one request: guid, bindtype, method, userid and accesstoken.
            return this.Sender.CallAPI("authentication/bindsocialuser", parameters);
        }

        public bool Unbindsocialuser(string guid)
        {
            NameValueCollection parameters = new NameValueCollection();
            parameters["guid"] = string.Format("{0}", guid);

            // Only the guid is needed to unbind, matching the guid-only reply that
            // PkAuthenticationUnbindsocialuser reads.
            return this.Sender.CallAPI("authentication/unbindsocialuser", parameters);
        }
    }
}
