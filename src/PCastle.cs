using ProtoBuf;

/// <summary>
/// SkipConstructor lets protobuf build a castle without a level argument.
/// </summary>
[ProtoContract(SkipConstructor=true)] public class PCastle : PBuilding {
    public PCastle(int level)
    {
	this.level = level;
    }
}
