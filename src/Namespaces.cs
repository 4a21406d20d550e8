// Namespaces that the scripts only name in `using` lines; nothing of theirs is used.
namespace Protocol.Predef { }
namespace Protocol.Types { }
namespace Protocol.ClientPackets { }
namespace ProjectTitanDataDefinitions { }
