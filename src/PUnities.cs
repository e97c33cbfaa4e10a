/*
 * Root of every saved object: each PItem joins one static registry as it is constructed, and
 * protobuf-net picks subtypes by ProtoInclude tags and tracks references. Serializer calls the
 * OnSave and OnLoad hooks on each item, and subclasses can leave the registry with Remove.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

[ProtoContract][ProtoInclude(40, typeof(PArt)), ProtoInclude(10, typeof(PUnit)), ProtoInclude(20, typeof(PPlayer)),ProtoInclude(30,typeof(PScenario))]
public class PData : PItem
{

}

[ProtoContract(AsReferenceDefault = true)][ProtoInclude(10, typeof(PData))]
public class PItem
{
    private static List<PItem> allItems = new List<PItem>();

    public PItem()
    {
        // Deserialized items run this constructor too, so loading registers them unless the
        // contract skips constructors.
        allItems.Add(this);
    }

    public virtual void OnSave() {

    }

    public virtual void OnLoad() {

    }

    public static List<T> GetAll<T>()
    {
        Type type = typeof(T);
        List<T> _items = new List<T>();
        for (int i = allItems.Count, j = 0; j < i; j++)
        {
            Type t = allItems[j].GetType();
            if (t == type || t.IsSubclassOf(type)) _items.Add((T)(object)allItems[j]);
        }
        return _items;
    }

    public static List<T> GetAll<T>(List<PItem> from)
    {
        Type type = typeof(T);
        List<T> _items = new List<T>();
        for (int i = from.Count, j = 0; j < i; j++)
        {
            Type t = from[j].GetType();
            if (t == type || t.IsSubclassOf(type)) _items.Add((T)(object)from[j]);
        }
        return _items;
    }

    public static List<PItem> GetAll(Type type)
    {
        return allItems.FindAll(itm => itm.GetType() == type || itm.GetType().IsSubclassOf(type));
    }

    public static List<PItem> GetAll()
    {
        // Returns the live list itself, unlike the typed queries, so changes through it alter the
        // registry.
        return allItems;
    }

    public static void RemoveAll()
    {
        allItems = new List<PItem>();
    }

    public static void Remove(PItem item)
    {
        allItems.Remove(item);
    }

    public virtual void Remove()
    {
        allItems.Remove(this);
    }
}
