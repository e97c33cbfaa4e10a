/*
 * Saved storage building recording which resource type it holds.
 */
using ProtoBuf;

[ProtoContract]
public class PStore : PBuilding
{
    [ProtoMember(1)] public ResourceType type;
}
