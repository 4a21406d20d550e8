/*
 * A parser names its domain and takes an API name with JSON data.
 */
namespace Protocol
{
	public interface Parser
	{
		string GetDomain();
		bool Do(string api, LitJson.JsonData collection);
	}
}
