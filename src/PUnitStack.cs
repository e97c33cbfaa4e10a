/*
 * Saved stack of units with an amount, shared by reference when serialized.
 */
using ProtoBuf;

[ProtoContract(AsReferenceDefault = true)]
public class PUnitStack : PUnit
{
	[ProtoMember(1)]
	public int amount;
	
	public UnityEngine.Sprite face { get {return null;} }
}
