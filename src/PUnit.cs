/*
 * Saved unit base with data ID and level; data searches the Data registry on every read and gives
 * null without an IUnitData match.
 */
using ProtoBuf;

[ProtoContract][ProtoInclude(10, typeof(PUniqueUnit)), ProtoInclude(20, typeof(PUnitStack)), ProtoInclude(30, typeof(PHero))]
public class PUnit : PData
{
	[ProtoMember(1)] public int id;
	[ProtoMember(2)] public int level;

	public IUnitData data { get { return Data.GetByID(id) as IUnitData; } }

	public override void OnSave() {
		base.OnSave();
	}

	public override void OnLoad() {
		base.OnLoad();
	}
}
