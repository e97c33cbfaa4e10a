/*
 * Holds one static list of all registered Item records. Typed queries return new lists with the
 * exact type and its subclasses, and Push adds without checking for duplicates.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class Item : ScriptableObject
{
    private static List<Item> allItems = new List<Item>();
	
    public static List<T> GetAll<T>()
    {
        Type type = typeof(T);
        List<T> _items = new List<T>();
		
        for (int i = allItems.Count, j = 0; j < i; j++)
        {
            Type t = allItems[j].GetType();
            // IsSubclassOf is false for interfaces, so an interface T matches nothing.
            if (t == type || t.IsSubclassOf(type)) _items.Add((T)(object)allItems[j]);
        }
        return _items;
    }
	
	public static List<Item> GetAll(Type type) {
		return allItems.FindAll(itm => itm.GetType() == type || itm.GetType().IsSubclassOf(type));
	}
    
    public static void Push(Item item)
    {
        allItems.Add(item);
    }

    public static void Push(List<Item> items)
    {
        allItems.AddRange(items);
    }

    public static void Remove(Item item)
    {
        allItems.Remove(item);
    }

    public static void RemoveAll()
    {
        // Drops every record, including those LoadDB pushed.
        allItems = new List<Item>();
    }
}
