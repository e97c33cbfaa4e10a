/*
 * Holds the static Item asset list and is the protobuf root for player saves. LoadDB pushes the
 * asset's items into the Item registry; SerializePlayer runs OnSave on every registered PItem and
 * writes them as Base64, and DeserializePlayer clears the registry, reads them back and runs
 * OnLoad on each.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;

using UnityEngine;

[Serializable][ProtoContract]
public class Serializer : ScriptableObject
{
 
    [SerializeField]
    private List<Item> Items;
    [ProtoMember(1, AsReference = true)]
    public List<PItem> PItems;
    public static Serializer instance;

    public void OnEnable()
    {
        // Registers Vector3 once with x, y and z as fields 1, 2 and 3; these numbers must stay
        // fixed for saved data to read back.
        if(RuntimeTypeModel.Default.CanSerialize(typeof(Vector3)) == false)
        {
            RuntimeTypeModel.Default.Add(typeof(Vector3), false)
            .Add(1, "x")
            .Add(2, "y")
            .Add(3, "z");
        }
        
        RuntimeTypeModel.Default[typeof(PPlayer)][12].SupportNull = true; // pvpEnemies = null
        // Keeps null slots in the crystal array, so slot positions survive a round trip.
        RuntimeTypeModel.Default[typeof(Bag)][1].SupportNull = true;
        
        if (Items == null) Items = new List<Item>();
    }
    
	public static void SaveToDB(Item item)
	{
	}
	
	public static void RemoveFromDB(Item item)
	{	
	}

	public static void LoadDB()
	{
		Serializer ser = Resources.Load<Serializer>("data");
		if (ser != null && ser.Items != null)
		{
			Item.Push(ser.Items);
		} else
		{
			Debug.Log("ser Null!");
		}
	}
    
    public static byte[] serialize<T>(T obj) {
        MemoryStream ms = new MemoryStream();
        ProtoBuf.Serializer.Serialize(ms, obj);
        return ms.ToArray();
    }
    
    public static T deserialize<T>(byte[] obj) {
        MemoryStream ms = new MemoryStream(obj);
        return ProtoBuf.Serializer.Deserialize<T>(ms);
    }
    
    public static String SerializePlayer()
    {
        if (instance == null) instance = new Serializer();
        instance.PItems = PItem.GetAll();
        foreach (PItem t in instance.PItems) t.OnSave();
        MemoryStream ms = new MemoryStream();
        ProtoBuf.Serializer.Serialize(ms, instance);
        // GetBuffer may be longer than the data, so only Length bytes are encoded.
        string base64 = Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
        instance.PItems = null;
        return base64;
    }
    
    public static Serializer DeserializePlayer(string base64string, bool clearCurrent = true)
    {
        byte[] buffer = Convert.FromBase64String(PadBase64(base64string));
        MemoryStream ms = new MemoryStream(buffer);
        // Clearing first matters because deserialized items register themselves while being built.
        if (clearCurrent) PItem.RemoveAll();
        Serializer loaded = ProtoBuf.Serializer.Deserialize<Serializer>(ms);
        if (loaded != null && loaded.PItems != null && clearCurrent)
        {
            // Iterates the loaded list, not the registry, so items that remove themselves in
            // OnLoad do not disturb the loop.
            foreach (PItem t in loaded.PItems) t.OnLoad();
        }
        else
        {
            Debug.Log("Player Data is null");
        }
        return loaded;
    }

    public static string PadBase64(string data)
    {
        string base64EncodedStr = data;
        // A 10-character string gets two '=' to reach 12; lengths divisible by four are left as
        // they are.
        if (base64EncodedStr.Length % 4 > 0)
        {
            base64EncodedStr = base64EncodedStr.PadRight(
                 base64EncodedStr.Length + 4 - base64EncodedStr.Length % 4, '=');
        }
        return base64EncodedStr;
    }
    
}
