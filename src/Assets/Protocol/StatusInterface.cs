/*
 * Turns status replies into typed packets: StatusParser matches the api name under its "status"
 * domain, wraps the JSON in PkStatusCheck or PkStatusDevice, and hands it to the matching
 * delegate.
 */
namespace Protocol
{
public class PkStatusCheck : Packet
{
	public PkStatusCheck(LitJson.JsonData parameters) : base(parameters){}

	public int Result
	{
		// Passes 0 as the fallback, which is the same value as baseConst.Result_OK.
		get { return GetValueInteger("result", 0);	}
	}
}

public class PkStatusDevice : Packet
{
	public PkStatusDevice(LitJson.JsonData parameters) : base(parameters){}

	public int Result
	{
		get { return GetValueInteger("result", 0);	}
	}

	public int Count
	{
		get { return GetValueInteger("count", 0);	}
	}
}

public class StatusParser : Parser
{
	public delegate bool StatusCheckDelegate(PkStatusCheck packet);
	/// <summary>
	/// The default handler does nothing and returns true, so a packet that arrives while no handler
	/// is assigned is built and then discarded.
	/// </summary>
	public StatusCheckDelegate OnStatusCheck = (PkStatusCheck a) => { return true; };

	public delegate bool StatusDeviceDelegate(PkStatusDevice packet);
	public StatusDeviceDelegate OnStatusDevice = (PkStatusDevice a) => { return true; };



	public string GetDomain()
	{
		return "status";
	}

	public bool Do(string api, LitJson.JsonData collection)
	{
		if ("check" == api)
		{
			OnStatusCheck(new PkStatusCheck(collection));
			return true;
		}
		else if ("device" == api)
		{
			OnStatusDevice(new PkStatusDevice(collection));
			return true;
		}

		return true;
	}
}

}  // Protocol
