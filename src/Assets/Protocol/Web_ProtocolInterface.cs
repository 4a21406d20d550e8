/*
 * Parses replies in the "web_protocol" domain: for the "getlink" api, the JSON is wrapped in
 * PkWeb_ProtocolGetlink and passed to OnWeb_ProtocolGetlink, whose properties read a result code
 * and a url from it.
 */
namespace Protocol
{
public class PkWeb_ProtocolGetlink : Packet
{
	public PkWeb_ProtocolGetlink(LitJson.JsonData parameters) : base(parameters){}

	public int Result
	{
		get { return GetValueInteger("result", 0);	}
	}

	public string Url
	{
		get { return GetValueString("url", string.Empty);	}
	}
}

public class Web_ProtocolParser : Parser
{
	public delegate bool Web_ProtocolGetlinkDelegate(PkWeb_ProtocolGetlink packet);
	public Web_ProtocolGetlinkDelegate OnWeb_ProtocolGetlink = (PkWeb_ProtocolGetlink a) => { return true; };



	public string GetDomain()
	{
		return "web_protocol";
	}

	public bool Do(string api, LitJson.JsonData collection)
	{
		if ("getlink" == api)
		{
			OnWeb_ProtocolGetlink(new PkWeb_ProtocolGetlink(collection));
			return true;
		}

		return true;
	}
}

}  // Protocol
