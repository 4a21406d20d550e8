/*
 * Contracts for writing to and reading from packet streams, each returning an int.
 */
namespace Protocol
{
	public interface ISerializeInterface
	{
		int Serialize(PacketWriteStream stream);
	}

	public interface IDeserializeInterface
	{
		int Deserialize(PacketReadStream stream);
	}
}
