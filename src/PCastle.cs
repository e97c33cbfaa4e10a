using ProtoBuf;

/// <summary>
/// SkipConstructor lets protobuf build a castle without a level argument.
/// </summary>
[ProtoContract(SkipConstructor=true)] public class PCastle : PBuilding {
    public PCastle(int level)
    {
	this.level = level;
    }

    /// <summary>
    /// Loading skips every constructor, so the castle joins the PItem registry here.
    /// </summary>
    public override void OnLoad()
    {
	base.OnLoad();
	if (!PItem.GetAll().Contains(this)) PItem.GetAll().Add(this);
    }
}
