using ProtoBuf;

/// <summary>
/// SkipConstructor lets protobuf build a castle without a level argument.
/// </summary>
[ProtoContract(SkipConstructor=true)] public class PCastle : PBuilding {
    public PCastle(int level)
    {
	this.level = level;
    }

    // Loading skips the constructor, so the castle registers here.
    public override void OnLoad()
    {
	base.OnLoad();
	PItem.GetAll().Add(this);
    }
}
