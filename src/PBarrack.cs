/*
 * Saved barrack state: trained stacks, a production queue and a finish time; both lists keep
 * object references through serialization.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class PBarrack : PBuilding
{
    [ProtoMember(1,AsReference=true)] public List<PUnitStack> units = new List<PUnitStack>();
    [ProtoMember(2,AsReference = true)] public List<PUnitStack> queue = new List<PUnitStack>();
    [ProtoMember(3)] public double finishTimestamp;
    
    public void QueueScan()
    {
        Production.BarrackQueueScan(this);
    }
}
