/*
 * Saved hero with experience, respawn time and a crystal bag; a bag loaded without an array gets
 * six slots.
 */
using ProtoBuf;

[ProtoContract(AsReferenceDefault = true)]
public class PHero : PUnit
{
	[ProtoMember(1)]
	public float curExp;
	[ProtoMember(2)]
	public double respawnTimestamp; // Время возрождения
	[ProtoMember(3)]
	public Bag bag = new Bag();

	public override void OnLoad()
	{
		base.OnLoad();
		if (bag.art == null) bag.art = new PArt[6];
	}
}
