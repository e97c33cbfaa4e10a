/*
 * Saved mage tower with three spell slots by default; OverwriteList makes a loaded array replace
 * that default instead of extending it.
 */
using System.Collections.Generic;

using ProtoBuf;

[ProtoContract]
public class PMageTower : PBuilding {
    [ProtoMember(1, OverwriteList = true)] public int[] availableSpells = new int[3];
    [ProtoMember(2)] public KeyValuePair<ID, int> queuedUpgrade = new KeyValuePair<ID,int>(ID.None, 0);
    [ProtoMember(3)] public double finishTimestamp;
    
    public void QueueScan()
    {
        Production.QueueScan(this);
    }
}
