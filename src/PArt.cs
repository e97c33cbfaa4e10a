using ProtoBuf;
using UnityEngine;

/// <summary>
/// A crystal entry kept in a Bag slot.
/// </summary>
[SerializeField][ProtoContract]
public class PArt : PData
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public int level;
    [ProtoMember(3)]
    public int grade; 

    // Bags hold their crystals by value, so the copy read from the item list leaves the registry.
    public override void OnLoad()
    {
        base.OnLoad();
        Remove();
    }
}
