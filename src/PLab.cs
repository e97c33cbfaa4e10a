/*
 * Saved lab state: one queued upgrade, defaulting to ID.None and 0, and its finish time.
 */
using System.Collections.Generic;

using ProtoBuf;

[ProtoContract]
public class PLab : PBuilding {
	[ProtoMember(1)] public KeyValuePair<ID,int> queuedUpgrade = new KeyValuePair<ID, int>(ID.None,0);
    [ProtoMember(2)] public double finishTimestamp;
    
    public void QueueScan()
    {
        Production.QueueScan(this);
    }
}
