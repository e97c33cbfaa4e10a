/*
 * Reads and writes the game's saved object graph in the protocol buffer wire format through
 * protobuf-net's TypeModel, with one static Write and one static Read for each supported type. The
 * library calls GetKeyImpl to turn a runtime type into an integer key, then calls Serialize or
 * Deserialize, which switch on that key to the matching method. Classes derived from PItem are
 * stored as a chain of nested sub-messages. Each level puts the next subtype under its own field
 * number before that level's own fields, and reading descends the same chain to build the most
 * derived instance. Enums pass through explicit number tables, and collections read from a stream
 * are added to whatever the target object already holds.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;

/// <summary>
/// A sealed TypeModel whose only state is the static knownTypes table. Every Write/Read pair below
/// must agree on field numbers and wire types, because bytes written by one Write can only be
/// decoded by the Read that uses the same layout. Write methods take the value by in-reference and
/// emit its fields. Read methods take an existing instance or null, fill it from the reader and
/// return the instance the caller should keep. That instance can be a new object, so callers always
/// use the return value.
/// </summary>
public sealed class GameDataSerializer : TypeModel
{
    /// <summary>
    /// Maps each supported type to the key passed to Serialize and Deserialize. Every class in the
    /// PItem hierarchy maps to 19, so any of them enters at the PItem root; a PHero, for example,
    /// is written as the nested chain PItem, PData, PUnit, PHero. The other types get their own
    /// keys 17, 18 and 20 to 33. Lookup is by exact type, so a class missing from the table gets -1
    /// from GetKeyImpl even when its base class is listed. The capacity of 34 equals the number of
    /// entries.
    /// </summary>
    private static readonly Dictionary<global::System.Type, int> knownTypes = new Dictionary<global::System.Type, int>(34){
        {typeof(global::PData), 19},
        {typeof(global::PScenario), 19},
        {typeof(global::PExploreScenario), 19},
        {typeof(global::PPlayer), 19},
        {typeof(global::PUnit), 19},
        {typeof(global::PUniqueUnit), 19},
        {typeof(global::PBuilding), 19},
        {typeof(global::PBarrack), 19},
        {typeof(global::PStore), 19},
        {typeof(global::PMine), 19},
        {typeof(global::PLab), 19},
        {typeof(global::PHeroCamp), 19},
        {typeof(global::PCastle), 19},
        {typeof(global::PMageTower), 19},
        {typeof(global::PUnitStack), 19},
        {typeof(global::PHero), 19},
        {typeof(global::PArt), 19},
        {typeof(global::UnityEngine.Vector3), 17},
        {typeof(global::Serializer), 18},
        {typeof(global::PItem), 19},
        {typeof(global::PvpInfo), 20},
        {typeof(global::SwagInfo), 21},
        {typeof(global::Bag), 22},
        {typeof(global::System.Collections.Generic.KeyValuePair<global::ID, int>), 23},
        {typeof(global::ResourceType), 24},
        {typeof(global::System.Collections.Generic.KeyValuePair<int, int>), 25},
        {typeof(global::System.Collections.Generic.KeyValuePair<global::ResourceType, int>), 26},
        {typeof(global::System.Collections.Generic.KeyValuePair<string, global::PScenario>), 27},
        {typeof(global::System.Collections.Generic.KeyValuePair<global::TutorialLines, bool>), 28},
        {typeof(global::System.Collections.Generic.KeyValuePair<string, double>), 29},
        {typeof(global::AltarState), 30},
        {typeof(global::System.Collections.Generic.KeyValuePair<global::ResourceType, float>), 31},
        {typeof(global::ID), 32},
        {typeof(global::TutorialLines), 33}
    };
    /// <summary>
    /// Writes the three components as fields 1 to 3 with the fixed 32-bit wire type, even when they
    /// are zero. A vector therefore always costs 15 bytes: three one-byte headers plus three 4-byte
    /// floats. The method writes no header or length for itself, so callers wrap it in a sub-item,
    /// as PExploreScenario and PUniqueUnit do.
    /// </summary>
    private static void Write(in global::UnityEngine.Vector3 obj, ProtoWriter writer)
    {
        global::System.Single value = obj.x;
        // A Fixed32 header must be followed by exactly four bytes, and WriteSingle supplies them.
        // Changing either the wire type or the writer call alone would leave a field that the
        // reader cannot decode.
        ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(value, writer);

        value = obj.y;
        ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(value, writer);

        value = obj.z;
        ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(value, writer);
    }
    /// <summary>
    /// Vector3 is a struct, so obj is a copy. The loop sets components on that copy and returns it,
    /// and callers must assign the result back to their field. A component missing from the stream
    /// keeps its input value: for input (1, 2, 3) and a stream holding only field 2 with value 5,
    /// the result is (1, 5, 3).
    /// </summary>
    private static global::UnityEngine.Vector3 Read(global::UnityEngine.Vector3 obj, ProtoReader reader)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current sub-item or stream, which ends the
        // loop. Fields may arrive in any order, and a repeated field overwrites the value read
        // earlier.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            switch (fieldNumber)
            {
                case 1:
                    global::System.Single value = reader.ReadSingle();
                    obj.x = value;
                    break;
                case 2:
                    value = reader.ReadSingle();
                    obj.y = value;
                    break;
                case 3:
                    value = reader.ReadSingle();
                    obj.z = value;
                    break;
                default:
                    // Unknown field numbers are skipped according to their wire type rather than
                    // rejected, so a stream with extra fields still decodes the fields this method
                    // knows.
                    reader.SkipField();
                    break;
            }
        }

        return obj;
    }
    /// <summary>
    /// Writes the Serializer container. Each entry of PItems becomes its own field-1 record holding
    /// a net object, so the list is stored as a repeated field with one header per item, not as one
    /// packed block.
    /// </summary>
    private static void Write(in global::Serializer obj, ProtoWriter writer)
    {
        // The exact type check makes a subclass of Serializer throw instead of being written
        // without the data its subclass adds. The same guard opens most of the class writers
        // below.
        if (obj.GetType() != typeof(global::Serializer)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Serializer), obj.GetType());

        List<global::PItem> items = obj.PItems;
        // A null list and an empty list both produce no field 1 at all. After reading, the two
        // cases look the same, and PItems keeps whatever value the Serializer constructor gave it.
        if (items != null)
        {
            foreach (global::PItem item in items)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // WriteNetObject writes the item through model key 19, the PItem root writer. With
                // AsReference, an item instance that appears a second time in the same write is
                // emitted as a reference to the first copy instead of in full. UseConstructor asks
                // the reader to create new instances through their constructors.
                BclHelpers.WriteNetObject(item, writer, 19, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
            }
        }
    }
    /// <summary>
    /// Reads the container. Field 1 is the only field it recognises, and the Serializer is created
    /// when the first field of any kind arrives, so an object always exists to register with the
    /// reader.
    /// </summary>
    private static global::Serializer Read(global::Serializer obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        // The Serializer is created only when the first field arrives and is
                        // registered with NoteObject at once. This places it in the reader's
                        // object tracking before any nested net object is read.
                        if (obj == null)
                        {
                            obj = new global::Serializer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        List<global::PItem> items = obj.PItems;
                        List<global::PItem> oldItems = items;
                        // An existing list is added to rather than replaced. A Serializer that
                        // already holds 2 items and reads 3 more ends with 5 items in the same
                        // list, with the new ones after the old.
                        if (items == null)
                        {
                            items = new List<global::PItem>();
                        }

                        // The field number is kept so that TryReadFieldHeader consumes further
                        // headers only while they repeat field 1. The first header for a different
                        // field is left for the outer loop to handle.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            // Each element is read with no existing instance. With AsReference,
                            // every entry is either a newly built PItem subtype or the same
                            // instance as an earlier entry that carried the full data.
                            items.Add((global::PItem)BclHelpers.ReadNetObject(null, reader, 19, typeof(global::PItem), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor));
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        // The property is assigned only when a new list was created above. A list
                        // that already existed was filled in place and needs no setter call.
                        List<global::PItem> newItems = ReferenceEquals(oldItems, items) ? null : items;
                        if (newItems != null)
                        {
                            obj.PItems = newItems;
                        }
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::Serializer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        // An empty message, with no fields at all, still returns a newly created and registered
        // Serializer instead of null.
        if (obj == null)
        {
            obj = new global::Serializer();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Root of the PItem hierarchy. A PData instance is written as field 10, holding a sub-message
    /// built by the PData writer, and a plain PItem writes no fields. PItem has no fields of its
    /// own here, so field 10 is the entire content of every hierarchy object written through key
    /// 19.
    /// </summary>
    private static void Write(in global::PItem obj, ProtoWriter writer)
    {
        // The pattern match sends every PData-derived object down the chain. Any other
        // PItem-derived class that is not PItem itself reaches the type check below and throws.
        if (obj is global::PData data)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            // StartSubItem with null begins a length-delimited sub-message without handing over
            // the instance. EndSubItem closes it and fills in the length, so every Start must be
            // matched by its End even when the nested writer writes nothing.
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(data, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj.GetType() != typeof(global::PItem)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PItem), obj.GetType());
    }
    /// <summary>
    /// Reads field 10 into the PData level and returns whatever object the chain built. The result
    /// can be a different object from the one passed in, for example a new PHero when null was
    /// passed, so callers must use the return value.
    /// </summary>
    private static global::PItem Read(global::PItem obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 10:
                    {
                        // This runs when an object already exists but is not a PData, for example
                        // a plain PItem created because an unknown field came before field 10. A
                        // PData is then created, registered, filled by Merge with the data already
                        // read, and it replaces obj. When obj is null the block is skipped and the
                        // nested reader creates the object itself.
                        if (obj != null && !(obj is global::PData))
                        {
                            global::PData root = new global::PData();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PItem)ProtoReader.Merge(reader, obj, root);
                        }
                        // StartSubItem limits the reader to the length of the nested message so
                        // that the nested Read stops at its end. EndSubItem then restores the
                        // outer limit and checks that the nested message was fully consumed.
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // The cast cannot fail here, because obj is either null or already a PData
                        // after the block above.
                        obj = Read((global::PData)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            // An unknown field still creates a plain PItem, so the method never
                            // returns null for a message that had any fields.
                            obj = new global::PItem();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        // A zero-length message also yields a new, registered plain PItem rather than null.
        if (obj == null)
        {
            obj = new global::PItem();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes the subtype of PData: a PUnit goes in field 10, a PPlayer in 20, a PScenario in 30
    /// and a PArt in 40, each as its own nested sub-message. At most one branch writes anything.
    /// PData contributes no fields of its own, so a plain PData is an empty message. Read(PData)
    /// maps the same four numbers back to the same types.
    /// </summary>
    private static void Write(in global::PData obj, ProtoWriter writer)
    {
        if (obj is global::PUnit unit)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(unit, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj is global::PPlayer player)
        {
            ProtoWriter.WriteFieldHeader(20, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(player, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj is global::PScenario scenario)
        {
            ProtoWriter.WriteFieldHeader(30, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(scenario, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj is global::PArt art)
        {
            ProtoWriter.WriteFieldHeader(40, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(art, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj.GetType() != typeof(global::PData)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PData), obj.GetType());
    }
    /// <summary>
    /// Reads one of the four subtype fields and descends into that subtype's reader. Each case
    /// follows the same pattern: an existing object of the wrong kind is replaced through Merge,
    /// then the nested message is read into the subtype, which creates the object when obj is null.
    /// </summary>
    private static global::PData Read(global::PData obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 10:
                    {
                        // This runs only when an earlier field already produced an object of
                        // another kind. When a stream written by this class is read into a fresh
                        // object, the subtype field is the only field at this level, so obj is
                        // still null and the nested reader creates the PUnit.
                        if (obj != null && !(obj is global::PUnit))
                        {
                            global::PUnit root = new global::PUnit();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PData)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PUnit)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                case 20:
                    {
                        if (obj != null && !(obj is global::PPlayer))
                        {
                            global::PPlayer root = new global::PPlayer();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PData)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Trace for a PPlayer written by this class: the PItem level finds field
                        // 10, this level finds field 20, and Read(PPlayer) receives null. It
                        // creates the PPlayer on its first field and returns it back up through
                        // both levels.
                        obj = Read((global::PPlayer)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                case 30:
                    {
                        if (obj != null && !(obj is global::PScenario))
                        {
                            global::PScenario root = new global::PScenario();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PData)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // A saved scenario arrives here as field 30. When it is a
                        // PExploreScenario, Read(PScenario) descends one more level through its
                        // own field 10.
                        obj = Read((global::PScenario)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                case 40:
                    {
                        if (obj != null && !(obj is global::PArt))
                        {
                            global::PArt root = new global::PArt();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PData)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Bag slots decode through this case, because Bag writes each art through
                        // the PItem root, which puts it under PData field 40.
                        obj = Read((global::PArt)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PData();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        // An empty PData message, which is what a plain PData writes, reads back as a new plain
        // PData.
        if (obj == null)
        {
            obj = new global::PData();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes the PExploreScenario subtype as field 10 first, then the base sceneName as field 1.
    /// Putting the subtype first means the reader meets it before any base field. The reader then
    /// creates the PExploreScenario directly without needing Merge, and the base field later lands
    /// on that same instance.
    /// </summary>
    private static void Write(in global::PScenario obj, ProtoWriter writer)
    {
        if (obj is global::PExploreScenario exploreScenario)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(exploreScenario, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj.GetType() != typeof(global::PScenario)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PScenario), obj.GetType());

        // A null sceneName is omitted. On reading, an absent field 1 leaves sceneName as the
        // constructor set it.
        System.String sceneName = obj.sceneName;
        if (sceneName != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(sceneName, writer);
        }
    }
    /// <summary>
    /// Reads base field 1 and subtype field 10 in any order. If field 1 comes first, a plain
    /// PScenario is created for it, and that object is later converted through Merge when field 10
    /// arrives.
    /// </summary>
    private static global::PScenario Read(global::PScenario obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Each field 1 overwrites sceneName, so if the field repeats, the last
                        // value read wins.
                        System.String sceneName = reader.ReadString();
                        if (sceneName != null)
                            obj.sceneName = sceneName;
                    }
                    break;
                case 10:
                    {
                        // Converts an existing plain PScenario into a PExploreScenario. The new
                        // instance is registered first, then Merge copies into it the data already
                        // read, such as sceneName, and the new instance replaces obj.
                        if (obj != null && !(obj is global::PExploreScenario))
                        {
                            global::PExploreScenario root = new global::PExploreScenario();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PScenario)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PExploreScenario)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PScenario();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes the explore state as fields 1 to 10 of its own sub-message. Positions and the int
    /// fields are always written. The three bool lists and the road list are written as repeated
    /// values with one header each, and are omitted when null. The exact type check throws for any
    /// subclass.
    /// </summary>
    private static void Write(in global::PExploreScenario obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PExploreScenario)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PExploreScenario), obj.GetType());

        // Each position is a nested 15-byte Vector3 message behind its own field header and length
        // prefix, and it is written even for the zero vector.
        global::UnityEngine.Vector3 value = obj.playerPos;
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(null, writer);
        GameDataSerializer.Write(value, writer);
        ProtoWriter.EndSubItem(token, writer);

        value = obj.sidekickPos;
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        token = ProtoWriter.StartSubItem(null, writer);
        GameDataSerializer.Write(value, writer);
        ProtoWriter.EndSubItem(token, writer);

        // sceneStep, seed, genEp and genStep are plain varint int32 fields with no zero check. A
        // negative value written as int32 takes ten bytes on the wire.
        System.Int32 sceneStep = obj.sceneStep;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        ProtoWriter.WriteInt32(sceneStep, writer);

        // Each bool gets its own field-4 header, so [true, false] is written as the four bytes
        // 0x20 0x01 0x20 0x00. A null or empty list writes nothing at all.
        List<global::System.Boolean> enemies = obj.enemies;
        if (enemies != null)
        {
            foreach (global::System.Boolean enemy in enemies)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(enemy, writer);
            }
        }

        List<global::System.Boolean> looted = obj.looted;
        if (looted != null)
        {
            foreach (global::System.Boolean item in looted)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(item, writer);
            }
        }

        // Roads are written as repeated field 6, with the AltarState values mapped to 0, 1 and 2.
        // A value outside the three named states throws instead of being written.
        List<global::AltarState> roads = obj.roads;
        if (roads != null)
        {
            foreach (global::AltarState road in roads)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
                switch (road)
                {
                    case global::AltarState.empty:
                        ProtoWriter.WriteInt32(0, writer);
                        break;
                    case global::AltarState.off:
                        ProtoWriter.WriteInt32(1, writer);
                        break;
                    case global::AltarState.on:
                        ProtoWriter.WriteInt32(2, writer);
                        break;
                    default:
                        ProtoWriter.ThrowEnumException(writer, road);
                        break;
                }
            }
        }

        global::System.Int32 seed = obj.seed;
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
        ProtoWriter.WriteInt32(seed, writer);

        global::System.Int32 genEp = obj.genEp;
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
        ProtoWriter.WriteInt32(genEp, writer);

        global::System.Int32 genStep = obj.genStep;
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
        ProtoWriter.WriteInt32(genStep, writer);

        // Field 10 here is the buildings list inside the PExploreScenario message. It does not
        // clash with field 10 of PScenario, which marks the subtype in the enclosing message.
        List<global::System.Boolean> buildings = obj.buildings;
        if (buildings != null)
        {
            foreach (global::System.Boolean building in buildings)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
                ProtoWriter.WriteBoolean(building, writer);
            }
        }
    }
    /// <summary>
    /// Reads the explore fields in any order into an existing or new PExploreScenario. Lists are
    /// added to rather than replaced. Each list field accepts both the one-header-per-value form
    /// the writer produces and the packed form.
    /// </summary>
    private static global::PExploreScenario Read(global::PExploreScenario obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PExploreScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // The position is copied out, merged with the nested fields and then
                        // assigned back. A component absent from the stream therefore keeps the
                        // object's current value.
                        global::UnityEngine.Vector3 playerPos = obj.playerPos;

                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::UnityEngine.Vector3 value = Read(playerPos, reader);
                        ProtoReader.EndSubItem(token, reader);

                        obj.playerPos = value;
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::PExploreScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        global::UnityEngine.Vector3 sidekickPos = obj.sidekickPos;

                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::UnityEngine.Vector3 value = Read(sidekickPos, reader);
                        ProtoReader.EndSubItem(token, reader);

                        // Assigning back is required because Vector3 is a struct. Changing only
                        // the local copy would leave sidekickPos unchanged.
                        obj.sidekickPos = value;
                    }
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            obj = new global::PExploreScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 sceneStep = reader.ReadInt32();
                        obj.sceneStep = sceneStep;
                    }
                    break;
                case 4:
                    {
                        if (obj == null)
                        {
                            obj = new global::PExploreScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }

                        // Reading into an object that already holds enemies adds to them: 3
                        // existing flags plus 2 read from the stream give 5, with the new flags
                        // after the old ones.
                        List<global::System.Boolean> enemies = obj.enemies;
                        List<global::System.Boolean> oldEnemies = enemies;
                        if (enemies == null)
                        {
                            enemies = new List<global::System.Boolean>();
                        }

                        // A wire type other than length-delimited means one value per header,
                        // which is the form the writer produces. A length-delimited field means a
                        // packed run of varints, which the else branch handles.
                        if (reader.WireType != WireType.String)
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                enemies.Add(reader.ReadBoolean());
                            }
                            while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        else // packed
                        {
                            // In the packed form all values share one length prefix, and
                            // HasSubValue returns true until that length is used up.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                enemies.Add(reader.ReadBoolean());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }

                        // Only a list created above needs to be assigned. A list that already
                        // existed was filled in place.
                        List<global::System.Boolean> newEnemies = ReferenceEquals(oldEnemies, enemies) ? null : enemies;
                        if (newEnemies != null)
                        {
                            obj.enemies = newEnemies;
                        }
                    }
                    break;
                case 5:
                    {
                        if (obj == null)
                        {
                            obj = new global::PExploreScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }

                        // looted follows the same rules as enemies: it is added to, read in either
                        // encoding, and assigned only when newly created.
                        List<global::System.Boolean> looted = obj.looted;
                        List<global::System.Boolean> oldLooted = looted;
                        if (looted == null)
                        {
                            looted = new List<global::System.Boolean>();
                        }

                        if (reader.WireType != WireType.String)
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                looted.Add(reader.ReadBoolean());
                            }
                            while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        else // packed
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                looted.Add(reader.ReadBoolean());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }

                        List<global::System.Boolean> newLooted = ReferenceEquals(oldLooted, looted) ? null : looted;
                        if (newLooted != null)
                        {
                            obj.looted = newLooted;
                        }
                    }
                    break;
                case 6:
                    {
                        if (obj == null)
                        {
                            obj = new global::PExploreScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }

                        // Roads are read like the bool lists, except that each varint is first
                        // mapped to an AltarState.
                        List<global::AltarState> roads = obj.roads;
                        List<global::AltarState> oldRoads = roads;
                        if (roads == null)
                        {
                            roads = new List<global::AltarState>();
                        }

                        // Every accepted number assigns state before it is added to the list. A
                        // number other than 0, 1 or 2 goes to ThrowEnumException.
                        global::AltarState state = AltarState.empty;
                        if (reader.WireType != WireType.String)
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                int number = reader.ReadInt32();
                                switch (number)
                                {
                                    case 0:
                                        state = global::AltarState.empty;
                                        break;
                                    case 1:
                                        state = global::AltarState.off;
                                        break;
                                    case 2:
                                        state = global::AltarState.on;
                                        break;
                                    default:
                                        reader.ThrowEnumException(typeof(global::AltarState), number);
                                        break;
                                }
                                roads.Add(state);
                            }
                            while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        else // packed
                        {
                            // The packed branch uses the same mapping from 0 to 2, so both
                            // encodings of [on, off] produce the same list.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                int number = reader.ReadInt32();
                                switch (number)
                                {
                                    case 0:
                                        state = global::AltarState.empty;
                                        break;
                                    case 1:
                                        state = global::AltarState.off;
                                        break;
                                    case 2:
                                        state = global::AltarState.on;
                                        break;
                                    default:
                                        reader.ThrowEnumException(typeof(global::AltarState), number);
                                        break;
                                }
                                roads.Add(state);
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }

                        List<global::AltarState> newRoads = ReferenceEquals(oldRoads, roads) ? null : roads;
                        if (newRoads != null)
                        {
                            obj.roads = newRoads;
                        }
                    }
                    break;
                case 7:
                    {
                        if (obj == null)
                        {
                            obj = new global::PExploreScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Seed and the two gen fields are overwritten each time they appear, so a
                        // later repeat of field 7 replaces an earlier one.
                        System.Int32 seed = reader.ReadInt32();
                        obj.seed = seed;
                    }
                    break;
                case 8:
                    {
                        if (obj == null)
                        {
                            obj = new global::PExploreScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 genEp = reader.ReadInt32();
                        obj.genEp = genEp;
                    }
                    break;
                case 9:
                    {
                        if (obj == null)
                        {
                            obj = new global::PExploreScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 genStep = reader.ReadInt32();
                        obj.genStep = genStep;
                    }
                    break;
                case 10:
                    {
                        if (obj == null)
                        {
                            obj = new global::PExploreScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }

                        // buildings, field 10, follows the same rules as enemies and looted: it is
                        // added to, read in either encoding, and assigned only when newly created.
                        List<global::System.Boolean> buildings = obj.buildings;
                        List<global::System.Boolean> oldBuildings = buildings;
                        if (buildings == null)
                        {
                            buildings = new List<global::System.Boolean>();
                        }

                        if (reader.WireType != WireType.String)
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                buildings.Add(reader.ReadBoolean());
                            }
                            while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        else // packed
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                buildings.Add(reader.ReadBoolean());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }

                        List<global::System.Boolean> newBuildings = ReferenceEquals(oldBuildings, buildings) ? null : buildings;
                        if (newBuildings != null)
                        {
                            obj.buildings = newBuildings;
                        }
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PExploreScenario();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        // A zero-length PExploreScenario message still returns a new instance, with its fields as
        // the constructor set them.
        if (obj == null)
        {
            obj = new global::PExploreScenario();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes the player record as fields 1 to 14: scalars, five dictionaries written entry by
    /// entry, the name, the PvP array as groups and two bags. Fields are written in field-number
    /// order. Each collection or reference is skipped when null, and the doubles are skipped when
    /// zero.
    /// </summary>
    private static void Write(in global::PPlayer obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PPlayer)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PPlayer), obj.GetType());

        global::System.Double lastVisitTime = obj._lastVisitTime;
        // A zero lastVisitTime is not written, and neither is -0.0, because it compares equal to
        // 0. NaN compares unequal and is written. On reading, an absent field 1 leaves the value
        // the PPlayer constructor gave.
        if (lastVisitTime != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(lastVisitTime, writer);
        }

        global::System.Int32 castleLevel = obj._castleLevel;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(castleLevel, writer);

        Dictionary<global::System.Int32, global::System.Int32> unitGrades = obj._unitGrades;
        if (unitGrades != null)
        {
            // Each dictionary entry becomes its own field-3 sub-message, with the key as field 1
            // and the value as field 2, in the dictionary's enumeration order. A dictionary of 4
            // entries yields 4 separate field-3 records.
            foreach (KeyValuePair<global::System.Int32, global::System.Int32> entry in unitGrades)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                GameDataSerializer.Write(entry, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        // Both flags are always written, so false costs a header plus a single 0 byte rather than
        // being omitted.
        global::System.Boolean man = obj._man;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(man, writer);

        global::System.Boolean firstStart = obj._firstStart;
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(firstStart, writer);

        // Resource keys go through the ResourceType table in the pair writer, so a key outside the
        // eleven named values throws during the write.
        Dictionary<global::ResourceType, global::System.Int32> resources = obj._resources;
        if (resources != null)
        {
            foreach (KeyValuePair<global::ResourceType, global::System.Int32> entry in resources)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                GameDataSerializer.Write(entry, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        Dictionary<global::System.Int32, global::System.Int32> episodeProgress = obj._episodeProgress;
        if (episodeProgress != null)
        {
            foreach (KeyValuePair<global::System.Int32, global::System.Int32> entry in episodeProgress)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                GameDataSerializer.Write(entry, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        // Saved scenarios are written as key/value sub-messages whose value goes through the PItem
        // root. An explore scenario therefore keeps its subtype through the PItem, PData and
        // PScenario levels.
        Dictionary<global::System.String, global::PScenario> savedScenarios = obj._savedScenarios;
        if (savedScenarios != null)
        {
            foreach (KeyValuePair<global::System.String, global::PScenario> entry in savedScenarios)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                GameDataSerializer.Write(entry, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        // Tutorial keys include negative codes, which the pair writer writes as ten-byte varints.
        Dictionary<global::TutorialLines, global::System.Boolean> tutorialComplete = obj._tutorialComplete;
        if (tutorialComplete != null)
        {
            foreach (KeyValuePair<global::TutorialLines, global::System.Boolean> entry in tutorialComplete)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                GameDataSerializer.Write(entry, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        // Unlock times are doubles that the pair writer writes even when zero, unlike
        // lastVisitTime at this level.
        Dictionary<global::System.String, global::System.Double> scenariosUnlock = obj._scenariosUnlock;
        if (scenariosUnlock != null)
        {
            foreach (KeyValuePair<global::System.String, global::System.Double> entry in scenariosUnlock)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                GameDataSerializer.Write(entry, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        System.String name = obj._name;
        if (name != null)
        {
            ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
            ProtoWriter.WriteString(name, writer);
        }

        // Each array slot is written as a group with field number 12, holding the PvpInfo as an
        // inner field 1. A null slot becomes an empty group, so the array length and slot
        // positions survive a round trip. For example, [a, null, b] writes three groups, the
        // middle one empty.
        global::PvpInfo[] pvpEnemies = obj._pvpEnemies;
        if (pvpEnemies != null)
        {
            foreach (global::PvpInfo enemy in pvpEnemies)
            {
                // With the StartGroup wire type, StartSubItem and EndSubItem write no length
                // prefix but a matching end-group marker instead.
                ProtoWriter.WriteFieldHeader(12, WireType.StartGroup, writer);
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                if (enemy != null)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    // Unlike the null used for the group, the instance is passed to StartSubItem
                    // here, which lets the writer detect the object being nested inside itself.
                    // The inner message itself is length-delimited.
                    SubItemToken enemyToken = ProtoWriter.StartSubItem(enemy, writer);
                    GameDataSerializer.Write(enemy, writer);
                    ProtoWriter.EndSubItem(enemyToken, writer);
                }
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        // bag and tbag are independent optional fields 13 and 14, each a nested Bag message. A
        // null bag is omitted, and reading leaves that field as the constructor set it.
        global::Bag bag = obj._bag;
        if (bag != null)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(bag, writer);
            GameDataSerializer.Write(bag, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        global::Bag tbag = obj._tbag;
        if (tbag != null)
        {
            ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(tbag, writer);
            GameDataSerializer.Write(tbag, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }
    /// <summary>
    /// Reads the player record. Every case first makes sure a PPlayer exists, then reads one field.
    /// Dictionaries and the PvP array extend any existing contents, scalars are overwritten, and
    /// the bags are read into the Bag instances already present.
    /// </summary>
    private static global::PPlayer Read(global::PPlayer obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Double lastVisitTime = reader.ReadDouble();
                        obj._lastVisitTime = lastVisitTime;
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 castleLevel = reader.ReadInt32();
                        obj._castleLevel = castleLevel;
                    }
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Entries are added to the existing dictionary when there is one. A key
                        // that is already present, whether from earlier data or from a repeat in
                        // the stream, makes Add throw rather than overwrite.
                        Dictionary<global::System.Int32, global::System.Int32> unitGrades = obj._unitGrades;
                        Dictionary<global::System.Int32, global::System.Int32> oldUnitGrades = unitGrades;
                        if (unitGrades == null)
                        {
                            unitGrades = new Dictionary<global::System.Int32, global::System.Int32>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            // Each entry starts as the default pair, so an entry with no field 1
                            // is added under key 0. The pair reader replaces only what the stream
                            // contains.
                            KeyValuePair<global::System.Int32, global::System.Int32> entry = new KeyValuePair<global::System.Int32, global::System.Int32>();

                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Read returns a new pair rather than changing entry, because a
                            // KeyValuePair cannot be changed in place.
                            KeyValuePair<global::System.Int32, global::System.Int32> item = Read(entry, reader);
                            ProtoReader.EndSubItem(token, reader);

                            ((ICollection<KeyValuePair<global::System.Int32, global::System.Int32>>)unitGrades).Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        Dictionary<global::System.Int32, global::System.Int32> newUnitGrades = ReferenceEquals(oldUnitGrades, unitGrades) ? null : unitGrades;
                        if (newUnitGrades != null)
                        {
                            obj._unitGrades = newUnitGrades;
                        }
                    }
                    break;
                case 4:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Boolean man = reader.ReadBoolean();
                        obj._man = man;
                    }
                    break;
                case 5:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Boolean firstStart = reader.ReadBoolean();
                        obj._firstStart = firstStart;
                    }
                    break;
                case 6:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // An unmapped resource number in an entry throws from the pair reader,
                        // which stops the whole read.
                        Dictionary<global::ResourceType, global::System.Int32> resources = obj._resources;
                        Dictionary<global::ResourceType, global::System.Int32> oldResources = resources;
                        if (resources == null)
                        {
                            resources = new Dictionary<global::ResourceType, global::System.Int32>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            KeyValuePair<global::ResourceType, global::System.Int32> entry = new KeyValuePair<global::ResourceType, global::System.Int32>();

                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            KeyValuePair<global::ResourceType, global::System.Int32> item = Read(entry, reader);
                            ProtoReader.EndSubItem(token, reader);

                            ((ICollection<KeyValuePair<global::ResourceType, global::System.Int32>>)resources).Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        Dictionary<global::ResourceType, global::System.Int32> newResources = ReferenceEquals(oldResources, resources) ? null : resources;
                        if (newResources != null)
                        {
                            obj._resources = newResources;
                        }
                    }
                    break;
                case 7:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        Dictionary<global::System.Int32, global::System.Int32> episodeProgress = obj._episodeProgress;
                        Dictionary<global::System.Int32, global::System.Int32> oldEpisodeProgress = episodeProgress;
                        if (episodeProgress == null)
                        {
                            episodeProgress = new Dictionary<global::System.Int32, global::System.Int32>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            KeyValuePair<global::System.Int32, global::System.Int32> entry = new KeyValuePair<global::System.Int32, global::System.Int32>();

                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            KeyValuePair<global::System.Int32, global::System.Int32> item = Read(entry, reader);
                            ProtoReader.EndSubItem(token, reader);

                            ((ICollection<KeyValuePair<global::System.Int32, global::System.Int32>>)episodeProgress).Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        Dictionary<global::System.Int32, global::System.Int32> newEpisodeProgress = ReferenceEquals(oldEpisodeProgress, episodeProgress) ? null : episodeProgress;
                        if (newEpisodeProgress != null)
                        {
                            obj._episodeProgress = newEpisodeProgress;
                        }
                    }
                    break;
                case 8:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // A saved scenario entry with no field 2 is added with a null value,
                        // because the default pair's value is null.
                        Dictionary<global::System.String, global::PScenario> savedScenarios = obj._savedScenarios;
                        Dictionary<global::System.String, global::PScenario> oldSavedScenarios = savedScenarios;
                        if (savedScenarios == null)
                        {
                            savedScenarios = new Dictionary<global::System.String, global::PScenario>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            // An entry without field 1 keeps a null key, and Dictionary rejects
                            // null keys, so Add throws for that entry.
                            KeyValuePair<global::System.String, global::PScenario> entry = new KeyValuePair<global::System.String, global::PScenario>();

                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            KeyValuePair<global::System.String, global::PScenario> item = Read(entry, reader);
                            ProtoReader.EndSubItem(token, reader);

                            ((ICollection<KeyValuePair<global::System.String, global::PScenario>>)savedScenarios).Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        Dictionary<global::System.String, global::PScenario> newSavedScenarios = ReferenceEquals(oldSavedScenarios, savedScenarios) ? null : savedScenarios;
                        if (newSavedScenarios != null)
                        {
                            obj._savedScenarios = newSavedScenarios;
                        }
                    }
                    break;
                case 9:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        Dictionary<global::TutorialLines, global::System.Boolean> tutorialComplete = obj._tutorialComplete;
                        Dictionary<global::TutorialLines, global::System.Boolean> oldTutorialComplete = tutorialComplete;
                        if (tutorialComplete == null)
                        {
                            tutorialComplete = new Dictionary<global::TutorialLines, global::System.Boolean>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            KeyValuePair<global::TutorialLines, global::System.Boolean> entry = new KeyValuePair<global::TutorialLines, global::System.Boolean>();

                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            KeyValuePair<global::TutorialLines, global::System.Boolean> item = Read(entry, reader);
                            ProtoReader.EndSubItem(token, reader);

                            ((ICollection<KeyValuePair<global::TutorialLines, global::System.Boolean>>)tutorialComplete).Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        Dictionary<global::TutorialLines, global::System.Boolean> newTutorialComplete = ReferenceEquals(oldTutorialComplete, tutorialComplete) ? null : tutorialComplete;
                        if (newTutorialComplete != null)
                        {
                            obj._tutorialComplete = newTutorialComplete;
                        }
                    }
                    break;
                case 10:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // Unlock entries decode to a string and a double. A missing value field
                        // gives 0.0 from the default pair.
                        Dictionary<global::System.String, global::System.Double> scenariosUnlock = obj._scenariosUnlock;
                        Dictionary<global::System.String, global::System.Double> oldScenariosUnlock = scenariosUnlock;
                        if (scenariosUnlock == null)
                        {
                            scenariosUnlock = new Dictionary<global::System.String, global::System.Double>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            KeyValuePair<global::System.String, global::System.Double> entry = new KeyValuePair<global::System.String, global::System.Double>();

                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            KeyValuePair<global::System.String, global::System.Double> item = Read(entry, reader);
                            ProtoReader.EndSubItem(token, reader);

                            ((ICollection<KeyValuePair<global::System.String, global::System.Double>>)scenariosUnlock).Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        Dictionary<global::System.String, global::System.Double> newScenariosUnlock = ReferenceEquals(oldScenariosUnlock, scenariosUnlock) ? null : scenariosUnlock;
                        if (newScenariosUnlock != null)
                        {
                            obj._scenariosUnlock = newScenariosUnlock;
                        }
                    }
                    break;
                case 11:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // A repeated field 11 overwrites the name, so the last value read wins.
                        System.String name = reader.ReadString();
                        if (name != null)
                            obj._name = name;
                    }
                    break;
                case 12:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }

                        // The existing array is kept so that the slots read here are appended
                        // after it rather than replacing it.
                        global::PvpInfo[] existing = obj._pvpEnemies;
                        List<global::PvpInfo> list = new List<global::PvpInfo>();

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            // Each slot starts as null. A group with no inner field 1 therefore
                            // adds a null slot, matching the empty group the writer emits for a
                            // null entry.
                            global::PvpInfo enemy = null;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            int enemyField;
                            while ((enemyField = reader.ReadFieldHeader()) > 0)
                            {
                                // If a group holds field 1 twice, the second read merges into the
                                // PvpInfo built by the first, so later field values overwrite
                                // earlier ones.
                                if (enemyField == 1)
                                {
                                    global::PvpInfo current = enemy;
                                    SubItemToken enemyToken = ProtoReader.StartSubItem(reader);
                                    enemy = Read(current, reader);
                                    ProtoReader.EndSubItem(enemyToken, reader);
                                }
                                else
                                {
                                    reader.SkipField();
                                }
                            }
                            // EndSubItem closes the group whose end marker stopped the inner loop.
                            // This returns the reader to the player's field level, so
                            // TryReadFieldHeader can look for the next field 12.
                            ProtoReader.EndSubItem(token, reader);

                            list.Add(enemy);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        // The new array holds the old slots followed by the slots just read. For
                        // example, 2 existing entries and 3 read groups give an array of 5, with
                        // the new entries at indexes 2 to 4.
                        int oldLength = existing != null ? existing.Length : 0;
                        global::PvpInfo[] result = new global::PvpInfo[oldLength + list.Count];
                        if (oldLength != 0)
                            existing.CopyTo(result, 0);
                        list.CopyTo(result, oldLength);

                        if (result != null)
                        {
                            obj._pvpEnemies = result;
                        }
                    }
                    break;
                case 13:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }

                        // The current bag is passed in, so fields in the stream update that same
                        // instance and its art array is extended rather than replaced.
                        global::Bag bag = obj._bag;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::Bag readBag = Read(bag, reader);
                        ProtoReader.EndSubItem(token, reader);
                        // Read(Bag) returns a non-null Bag even for an empty nested message, so
                        // _bag is always assigned on this path.
                        if (readBag != null)
                        {
                            obj._bag = readBag;
                        }
                    }
                    break;
                case 14:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }

                        // tbag, field 14, is updated in place in the same way as bag, using its
                        // own existing instance.
                        global::Bag tbag = obj._tbag;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::Bag readBag = Read(tbag, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (readBag != null)
                        {
                            obj._tbag = readBag;
                        }
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PPlayer();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PPlayer();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a PUnit: the subtype field first, 10 for PUniqueUnit, 20 for PUnitStack and 30 for
    /// PHero, then the base id and level as fields 1 and 2. Both ints are written even when zero.
    /// Writing the subtype first lets the reader create the derived instance before any base field
    /// needs an object.
    /// </summary>
    private static void Write(in global::PUnit obj, ProtoWriter writer)
    {
        if (obj is global::PUniqueUnit uniqueUnit)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(uniqueUnit, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj is global::PUnitStack unitStack)
        {
            ProtoWriter.WriteFieldHeader(20, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(unitStack, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj is global::PHero hero)
        {
            ProtoWriter.WriteFieldHeader(30, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(hero, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj.GetType() != typeof(global::PUnit)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PUnit), obj.GetType());

        System.Int32 id = obj.id;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(id, writer);

        System.Int32 level = obj.level;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(level, writer);
    }
    /// <summary>
    /// Reads id and level, and descends into the subtype levels through fields 10, 20 and 30. With
    /// the writer's field order, the subtype field comes first, so obj is null at the subtype case
    /// and the nested reader creates the derived unit. Fields 1 and 2 are then set on that
    /// instance.
    /// </summary>
    private static global::PUnit Read(global::PUnit obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            // If id or level arrives before any subtype field, a plain PUnit is
                            // created here, and a later subtype field converts it through Merge.
                            obj = new global::PUnit();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 id = reader.ReadInt32();
                        obj.id = id;
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::PUnit();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 level = reader.ReadInt32();
                        obj.level = level;
                    }
                    break;
                case 10:
                    {
                        // Conversion case: an existing PUnit that is not yet a PUniqueUnit is
                        // copied into a new PUniqueUnit by Merge, which keeps the id and level
                        // already read.
                        if (obj != null && !(obj is global::PUniqueUnit))
                        {
                            global::PUniqueUnit root = new global::PUniqueUnit();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PUnit)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PUniqueUnit)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                case 20:
                    {
                        if (obj != null && !(obj is global::PUnitStack))
                        {
                            global::PUnitStack root = new global::PUnitStack();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PUnit)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PUnitStack)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                case 30:
                    {
                        if (obj != null && !(obj is global::PHero))
                        {
                            global::PHero root = new global::PHero();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PUnit)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PHero)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PUnit();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PUnit();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a PUniqueUnit: PBuilding as subtype field 10, then instanceID, the optional sceneName
    /// and the position as fields 1 to 3. The position is always written, so even a zero position
    /// costs a 15-byte nested Vector3.
    /// </summary>
    private static void Write(in global::PUniqueUnit obj, ProtoWriter writer)
    {
        if (obj is global::PBuilding building)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            SubItemToken buildingToken = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(building, writer);
            ProtoWriter.EndSubItem(buildingToken, writer);
        }
        else if (obj.GetType() != typeof(global::PUniqueUnit)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PUniqueUnit), obj.GetType());

        System.Int32 instanceID = obj.instanceID;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(instanceID, writer);

        System.String sceneName = obj.sceneName;
        if (sceneName != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(sceneName, writer);
        }

        global::UnityEngine.Vector3 value = obj.pos;
        ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(null, writer);
        GameDataSerializer.Write(value, writer);
        ProtoWriter.EndSubItem(token, writer);
    }
    /// <summary>
    /// Reads the unique-unit fields and the PBuilding subtype. Field 3 merges into the stored
    /// position in the same way as the explore positions, so absent components are kept.
    /// </summary>
    private static global::PUniqueUnit Read(global::PUniqueUnit obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PUniqueUnit();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 instanceID = reader.ReadInt32();
                        obj.instanceID = instanceID;
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::PUniqueUnit();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.String sceneName = reader.ReadString();
                        if (sceneName != null)
                            obj.sceneName = sceneName;
                    }
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            obj = new global::PUniqueUnit();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // pos is copied out, updated by the nested read and assigned back, because
                        // Vector3 is a struct.
                        global::UnityEngine.Vector3 pos = obj.pos;

                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::UnityEngine.Vector3 value = Read(pos, reader);
                        ProtoReader.EndSubItem(token, reader);

                        obj.pos = value;
                    }
                    break;
                case 10:
                    {
                        // Merge converts the PUniqueUnit read so far into a PBuilding, keeping
                        // instanceID, sceneName and pos.
                        if (obj != null && !(obj is global::PBuilding))
                        {
                            global::PBuilding root = new global::PBuilding();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PUniqueUnit)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PBuilding)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PUniqueUnit();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PUniqueUnit();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a PBuilding: one of seven subtype fields, from 10 for PBarrack up to 70 for PHeroCamp
    /// in steps of 10, then the base upgradeTimestamp as field 1 only when it is not zero.
    /// Read(PBuilding) maps the same seven numbers back to the same types.
    /// </summary>
    private static void Write(in global::PBuilding obj, ProtoWriter writer)
    {
        if (obj is global::PBarrack barrack)
        {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(barrack, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj is global::PLab lab)
        {
            ProtoWriter.WriteFieldHeader(20, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(lab, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj is global::PCastle castle)
        {
            ProtoWriter.WriteFieldHeader(30, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(castle, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj is global::PMageTower mageTower)
        {
            ProtoWriter.WriteFieldHeader(40, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(mageTower, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj is global::PMine mine)
        {
            ProtoWriter.WriteFieldHeader(50, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(mine, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj is global::PStore store)
        {
            ProtoWriter.WriteFieldHeader(60, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(store, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj is global::PHeroCamp heroCamp)
        {
            ProtoWriter.WriteFieldHeader(70, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            GameDataSerializer.Write(heroCamp, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if (obj.GetType() != typeof(global::PBuilding)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PBuilding), obj.GetType());

        // A zero timestamp is omitted, so reading back leaves upgradeTimestamp at the
        // constructor's value rather than setting an explicit 0.
        System.Double upgradeTimestamp = obj.upgradeTimestamp;
        if (upgradeTimestamp != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(upgradeTimestamp, writer);
        }
    }
    /// <summary>
    /// Reads upgradeTimestamp and descends into one of the seven building subtypes, converting an
    /// existing object through Merge when needed.
    /// </summary>
    private static global::PBuilding Read(global::PBuilding obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PBuilding();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Double upgradeTimestamp = reader.ReadDouble();
                        obj.upgradeTimestamp = upgradeTimestamp;
                    }
                    break;
                case 10:
                    {
                        if (obj != null && !(obj is global::PBarrack))
                        {
                            global::PBarrack root = new global::PBarrack();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PBuilding)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PBarrack)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                case 20:
                    {
                        if (obj != null && !(obj is global::PLab))
                        {
                            global::PLab root = new global::PLab();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PBuilding)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PLab)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                case 30:
                    {
                        if (obj != null && !(obj is global::PCastle))
                        {
                            // PCastle is created here without running its constructor, matching
                            // Read(PCastle), so its field initialisers do not run either. Every
                            // other subtype in this method is created with new.
                            global::PCastle root = (global::PCastle)BclHelpers.GetUninitializedObject(typeof(global::PCastle));
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PBuilding)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PCastle)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                case 40:
                    {
                        if (obj != null && !(obj is global::PMageTower))
                        {
                            global::PMageTower root = new global::PMageTower();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PBuilding)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PMageTower)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                case 50:
                    {
                        if (obj != null && !(obj is global::PMine))
                        {
                            global::PMine root = new global::PMine();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PBuilding)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PMine)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                case 60:
                    {
                        if (obj != null && !(obj is global::PStore))
                        {
                            global::PStore root = new global::PStore();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PBuilding)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PStore)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                case 70:
                    {
                        if (obj != null && !(obj is global::PHeroCamp))
                        {
                            global::PHeroCamp root = new global::PHeroCamp();
                            ProtoReader.NoteObject(root, reader);
                            obj = (global::PBuilding)ProtoReader.Merge(reader, obj, root);
                        }
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        obj = Read((global::PHeroCamp)obj, reader);
                        ProtoReader.EndSubItem(token, reader);
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PBuilding();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PBuilding();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a barrack: units and queue as repeated fields 1 and 2 of net objects through the
    /// PItem root, then finishTimestamp when it is not zero. Because net objects use AsReference, a
    /// PUnitStack instance present in both lists is written in full once and as a reference the
    /// second time.
    /// </summary>
    private static void Write(in global::PBarrack obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PBarrack)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PBarrack), obj.GetType());

        List<global::PUnitStack> units = obj.units;
        if (units != null)
        {
            foreach (global::PUnitStack unit in units)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                BclHelpers.WriteNetObject(unit, writer, 19, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
            }
        }

        List<global::PUnitStack> queue = obj.queue;
        if (queue != null)
        {
            foreach (global::PUnitStack unit in queue)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                BclHelpers.WriteNetObject(unit, writer, 19, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
            }
        }

        System.Double finishTimestamp = obj.finishTimestamp;
        if (finishTimestamp != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(finishTimestamp, writer);
        }
    }
    /// <summary>
    /// Reads the barrack's two lists, adding to any existing lists, and its timestamp. Elements
    /// that the stream shares by reference become the same instance in both lists.
    /// </summary>
    private static global::PBarrack Read(global::PBarrack obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PBarrack();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        List<global::PUnitStack> units = obj.units;
                        List<global::PUnitStack> oldUnits = units;
                        if (units == null)
                        {
                            units = new List<global::PUnitStack>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            // The object read is cast to PUnitStack, so a net object that decodes
                            // to another PItem type makes the cast throw.
                            units.Add((global::PUnitStack)BclHelpers.ReadNetObject(null, reader, 19, typeof(global::PUnitStack), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor));
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        List<global::PUnitStack> newUnits = ReferenceEquals(oldUnits, units) ? null : units;
                        if (newUnits != null)
                        {
                            obj.units = newUnits;
                        }
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::PBarrack();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        List<global::PUnitStack> queue = obj.queue;
                        List<global::PUnitStack> oldQueue = queue;
                        if (queue == null)
                        {
                            queue = new List<global::PUnitStack>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            queue.Add((global::PUnitStack)BclHelpers.ReadNetObject(null, reader, 19, typeof(global::PUnitStack), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor));
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        List<global::PUnitStack> newQueue = ReferenceEquals(oldQueue, queue) ? null : queue;
                        if (newQueue != null)
                        {
                            obj.queue = newQueue;
                        }
                    }
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            obj = new global::PBarrack();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Double finishTimestamp = reader.ReadDouble();
                        obj.finishTimestamp = finishTimestamp;
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PBarrack();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PBarrack();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a store's ResourceType as field 1 using the fixed table None 0 through Shard 10, and
    /// writes it even for None. An undefined enum value throws instead of being written as a
    /// number.
    /// </summary>
    private static void Write(in global::PStore obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PStore)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PStore), obj.GetType());

        global::ResourceType value = obj.type;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Each named value is mapped to its number explicitly rather than cast, so the number in
        // the stream does not depend on the numeric values the enum itself declares.
        switch (value)
        {
            case global::ResourceType.None:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case global::ResourceType.Wood:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case global::ResourceType.Stone:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case global::ResourceType.Iron:
                ProtoWriter.WriteInt32(3, writer);
                break;
            case global::ResourceType.Gold:
                ProtoWriter.WriteInt32(4, writer);
                break;
            case global::ResourceType.Gem:
                ProtoWriter.WriteInt32(5, writer);
                break;
            case global::ResourceType.Token:
                ProtoWriter.WriteInt32(6, writer);
                break;
            case global::ResourceType.RatingTD:
                ProtoWriter.WriteInt32(7, writer);
                break;
            case global::ResourceType.RatingPvP:
                ProtoWriter.WriteInt32(8, writer);
                break;
            case global::ResourceType.Essence:
                ProtoWriter.WriteInt32(9, writer);
                break;
            case global::ResourceType.Shard:
                ProtoWriter.WriteInt32(10, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }
    }
    /// <summary>
    /// Reads the store's resource type. Numbers 0 to 10 map back to the eleven named values, and
    /// any other number goes to ThrowEnumException.
    /// </summary>
    private static global::PStore Read(global::PStore obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PStore();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        {
                            int number = reader.ReadInt32();
                            switch (number)
                            {
                                case 0:
                                    obj.type = global::ResourceType.None;
                                    break;
                                case 1:
                                    obj.type = global::ResourceType.Wood;
                                    break;
                                case 2:
                                    obj.type = global::ResourceType.Stone;
                                    break;
                                case 3:
                                    obj.type = global::ResourceType.Iron;
                                    break;
                                case 4:
                                    obj.type = global::ResourceType.Gold;
                                    break;
                                case 5:
                                    obj.type = global::ResourceType.Gem;
                                    break;
                                case 6:
                                    obj.type = global::ResourceType.Token;
                                    break;
                                case 7:
                                    obj.type = global::ResourceType.RatingTD;
                                    break;
                                case 8:
                                    obj.type = global::ResourceType.RatingPvP;
                                    break;
                                case 9:
                                    obj.type = global::ResourceType.Essence;
                                    break;
                                case 10:
                                    obj.type = global::ResourceType.Shard;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(global::ResourceType), number);
                                    break;
                            }
                        }
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PStore();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PStore();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a mine: the ResourceType as field 1 with the same 0-to-10 table as PStore,
    /// resourceAmount as field 2, and finishTimestamp as field 3 only when it is not zero.
    /// </summary>
    private static void Write(in global::PMine obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PMine)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PMine), obj.GetType());

        global::ResourceType value = obj.type;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (value)
        {
            case global::ResourceType.None:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case global::ResourceType.Wood:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case global::ResourceType.Stone:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case global::ResourceType.Iron:
                ProtoWriter.WriteInt32(3, writer);
                break;
            case global::ResourceType.Gold:
                ProtoWriter.WriteInt32(4, writer);
                break;
            case global::ResourceType.Gem:
                ProtoWriter.WriteInt32(5, writer);
                break;
            case global::ResourceType.Token:
                ProtoWriter.WriteInt32(6, writer);
                break;
            case global::ResourceType.RatingTD:
                ProtoWriter.WriteInt32(7, writer);
                break;
            case global::ResourceType.RatingPvP:
                ProtoWriter.WriteInt32(8, writer);
                break;
            case global::ResourceType.Essence:
                ProtoWriter.WriteInt32(9, writer);
                break;
            case global::ResourceType.Shard:
                ProtoWriter.WriteInt32(10, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, value);
                break;
        }

        // resourceAmount is written even when zero, unlike the timestamp that follows it.
        System.Int32 resourceAmount = obj.resourceAmount;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(resourceAmount, writer);

        System.Double finishTimestamp = obj.finishTimestamp;
        if (finishTimestamp != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(finishTimestamp, writer);
        }
    }
    /// <summary>
    /// Reads the mine fields in any order. A missing field 3 leaves finishTimestamp as the
    /// constructor set it.
    /// </summary>
    private static global::PMine Read(global::PMine obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PMine();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        {
                            int number = reader.ReadInt32();
                            switch (number)
                            {
                                case 0:
                                    obj.type = global::ResourceType.None;
                                    break;
                                case 1:
                                    obj.type = global::ResourceType.Wood;
                                    break;
                                case 2:
                                    obj.type = global::ResourceType.Stone;
                                    break;
                                case 3:
                                    obj.type = global::ResourceType.Iron;
                                    break;
                                case 4:
                                    obj.type = global::ResourceType.Gold;
                                    break;
                                case 5:
                                    obj.type = global::ResourceType.Gem;
                                    break;
                                case 6:
                                    obj.type = global::ResourceType.Token;
                                    break;
                                case 7:
                                    obj.type = global::ResourceType.RatingTD;
                                    break;
                                case 8:
                                    obj.type = global::ResourceType.RatingPvP;
                                    break;
                                case 9:
                                    obj.type = global::ResourceType.Essence;
                                    break;
                                case 10:
                                    obj.type = global::ResourceType.Shard;
                                    break;
                                default:
                                    reader.ThrowEnumException(typeof(global::ResourceType), number);
                                    break;
                            }
                        }
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::PMine();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 resourceAmount = reader.ReadInt32();
                        obj.resourceAmount = resourceAmount;
                    }
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            obj = new global::PMine();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Double finishTimestamp = reader.ReadDouble();
                        obj.finishTimestamp = finishTimestamp;
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PMine();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PMine();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a lab: the queued upgrade as a nested (ID, int) pair in field 1, which is always
    /// written, and finishTimestamp in field 2 when it is not zero.
    /// </summary>
    private static void Write(in global::PLab obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PLab)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PLab), obj.GetType());

        KeyValuePair<global::ID, global::System.Int32> value = obj.queuedUpgrade;
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(null, writer);
        GameDataSerializer.Write(value, writer);
        ProtoWriter.EndSubItem(token, writer);

        System.Double finishTimestamp = obj.finishTimestamp;
        if (finishTimestamp != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(finishTimestamp, writer);
        }
    }
    private static global::PLab Read(global::PLab obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PLab();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // The current pair is passed in so that fields absent from the nested
                        // message keep their values. The returned pair replaces the old one,
                        // because a KeyValuePair cannot be changed in place.
                        KeyValuePair<global::ID, global::System.Int32> queuedUpgrade = obj.queuedUpgrade;

                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        KeyValuePair<global::ID, global::System.Int32> value = Read(queuedUpgrade, reader);
                        ProtoReader.EndSubItem(token, reader);

                        obj.queuedUpgrade = value;
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::PLab();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Double finishTimestamp = reader.ReadDouble();
                        obj.finishTimestamp = finishTimestamp;
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PLab();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PLab();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a hero camp's hero as a net object in field 1 through the PItem root, omitted when
    /// null. With AsReference, a hero already written elsewhere in the same stream is emitted as a
    /// reference.
    /// </summary>
    private static void Write(in global::PHeroCamp obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PHeroCamp)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PHeroCamp), obj.GetType());

        global::PHero hero = obj.hero;
        if (hero != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            BclHelpers.WriteNetObject(hero, writer, 19, BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
        }
    }
    private static global::PHeroCamp Read(global::PHeroCamp obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PHeroCamp();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // The existing hero is passed to ReadNetObject. The field is assigned only
                        // when a non-null hero comes back, so a null result leaves the current
                        // hero in place.
                        global::PHero hero = (global::PHero)BclHelpers.ReadNetObject(obj.hero, reader, 19, typeof(global::PHero), BclHelpers.NetObjectOptions.AsReference | BclHelpers.NetObjectOptions.UseConstructor);
                        if (hero != null) obj.hero = hero;
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PHeroCamp();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PHeroCamp();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// A PCastle has no fields of its own at this level, so an exact PCastle writes an empty
    /// message and any subclass throws.
    /// </summary>
    private static void Write(in global::PCastle obj, ProtoWriter writer)
    {
        if (obj.GetType() == typeof(global::PCastle)) return;

        TypeModel.ThrowUnexpectedSubtype(typeof(global::PCastle), obj.GetType());
    }
    /// <summary>
    /// Skips every field and returns a PCastle. When none is passed in, it creates one without
    /// running the constructor, so even an empty message yields a registered instance.
    /// </summary>
    private static global::PCastle Read(global::PCastle obj, ProtoReader reader)
    {
        while (reader.ReadFieldHeader() > 0)
        {
            if (obj == null)
            {
                obj = (global::PCastle)BclHelpers.GetUninitializedObject(typeof(global::PCastle));
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if (obj == null)
        {
            obj = (global::PCastle)BclHelpers.GetUninitializedObject(typeof(global::PCastle));
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a mage tower: each available spell as its own field-1 varint, the queued upgrade as a
    /// nested pair in field 2, which is always written, and finishTimestamp in field 3 when it is
    /// not zero.
    /// </summary>
    private static void Write(in global::PMageTower obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PMageTower)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PMageTower), obj.GetType());

        int[] availableSpells = obj.availableSpells;
        if (availableSpells != null)
        {
            foreach (global::System.Int32 spell in availableSpells)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(spell, writer);
            }
        }

        KeyValuePair<global::ID, global::System.Int32> value = obj.queuedUpgrade;
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        SubItemToken token = ProtoWriter.StartSubItem(null, writer);
        GameDataSerializer.Write(value, writer);
        ProtoWriter.EndSubItem(token, writer);

        System.Double finishTimestamp = obj.finishTimestamp;
        if (finishTimestamp != 0)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(finishTimestamp, writer);
        }
    }
    private static global::PMageTower Read(global::PMageTower obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PMageTower();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // A fresh list is built for each run of field 1 and becomes a new array
                        // that replaces availableSpells. Unlike the PvP and art arrays, the old
                        // spells are not kept: spells [3, 7] read over an existing [1] give [3,
                        // 7].
                        List<global::System.Int32> spells = new List<int>();

                        if (reader.WireType != WireType.String)
                        {
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                spells.Add(reader.ReadInt32());
                            }
                            while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        else // packed
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Variant, reader))
                            {
                                spells.Add(reader.ReadInt32());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }

                        int[] availableSpells = new int[spells.Count];
                        spells.CopyTo(availableSpells, 0);

                        if (availableSpells != null)
                        {
                            obj.availableSpells = availableSpells;
                        }
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::PMageTower();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        KeyValuePair<global::ID, global::System.Int32> queuedUpgrade = obj.queuedUpgrade;

                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        KeyValuePair<global::ID, global::System.Int32> value = Read(queuedUpgrade, reader);
                        ProtoReader.EndSubItem(token, reader);

                        obj.queuedUpgrade = value;
                    }
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            obj = new global::PMageTower();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Double finishTimestamp = reader.ReadDouble();
                        obj.finishTimestamp = finishTimestamp;
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PMageTower();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PMageTower();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a unit stack's amount as field 1, always, even when it is zero.
    /// </summary>
    private static void Write(in global::PUnitStack obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PUnitStack)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PUnitStack), obj.GetType());

        System.Int32 amount = obj.amount;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(amount, writer);
    }
    /// <summary>
    /// Reads amount. A PUnitStack held in a barrack or in SwagInfo ends up here after descending
    /// from the PItem root through PData and PUnit field 20.
    /// </summary>
    private static global::PUnitStack Read(global::PUnitStack obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PUnitStack();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 amount = reader.ReadInt32();
                        obj.amount = amount;
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PUnitStack();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PUnitStack();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a hero: curExp as a fixed 32-bit float and respawnTimestamp as a fixed 64-bit double,
    /// each only when not zero, then the hero's bag as field 3 when not null.
    /// </summary>
    private static void Write(in global::PHero obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PHero)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PHero), obj.GetType());

        global::System.Single curExp = obj.curExp;
        if (curExp != 0)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(curExp, writer);
        }

        global::System.Double respawnTimestamp = obj.respawnTimestamp;
        if (respawnTimestamp != 0)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.Fixed64, writer);
            ProtoWriter.WriteDouble(respawnTimestamp, writer);
        }

        global::Bag bag = obj.bag;
        if (bag != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(bag, writer);
            GameDataSerializer.Write(bag, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }
    /// <summary>
    /// Reads curExp, respawnTimestamp and the bag. The bag is read into the hero's existing Bag, so
    /// new art slots are appended to its array.
    /// </summary>
    private static global::PHero Read(global::PHero obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PHero();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Single curExp = reader.ReadSingle();
                        obj.curExp = curExp;
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::PHero();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Double respawnTimestamp = reader.ReadDouble();
                        obj.respawnTimestamp = respawnTimestamp;
                    }
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            obj = new global::PHero();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        global::Bag bag = obj.bag;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        global::Bag readBag = Read(bag, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (readBag != null)
                        {
                            obj.bag = readBag;
                        }
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PHero();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PHero();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes an art piece's id, level and grade as varint fields 1 to 3, all written even when
    /// zero.
    /// </summary>
    private static void Write(in global::PArt obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PArt)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PArt), obj.GetType());

        System.Int32 id = obj.id;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(id, writer);

        System.Int32 level = obj.level;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(level, writer);

        System.Int32 grade = obj.grade;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        ProtoWriter.WriteInt32(grade, writer);
    }
    /// <summary>
    /// Reads the three art ints. An art stored in a Bag slot reaches this reader through the PItem
    /// root and PData field 40.
    /// </summary>
    private static global::PArt Read(global::PArt obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PArt();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 id = reader.ReadInt32();
                        obj.id = id;
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::PArt();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 level = reader.ReadInt32();
                        obj.level = level;
                    }
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            obj = new global::PArt();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 grade = reader.ReadInt32();
                        obj.grade = grade;
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PArt();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PArt();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes PvP opponent data: udid and name as strings, each omitted when null, and elo and
    /// avatar as varints that are always written.
    /// </summary>
    private static void Write(in global::PvpInfo obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::PvpInfo)) TypeModel.ThrowUnexpectedSubtype(typeof(global::PvpInfo), obj.GetType());

        string udid = obj.udid;
        if (udid != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(udid, writer);
        }

        global::System.Int32 elo = obj.elo;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(elo, writer);

        System.String name = obj.name;
        if (name != null)
        {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(name, writer);
        }

        global::System.Int32 avatar = obj.avatar;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        ProtoWriter.WriteInt32(avatar, writer);
    }
    /// <summary>
    /// Reads the four opponent fields in any order. A field absent from the stream keeps the value
    /// the PvpInfo constructor set.
    /// </summary>
    private static global::PvpInfo Read(global::PvpInfo obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::PvpInfo();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.String udid = reader.ReadString();
                        if (udid != null)
                            obj.udid = udid;
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::PvpInfo();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 elo = reader.ReadInt32();
                        obj.elo = elo;
                    }
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            obj = new global::PvpInfo();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.String name = reader.ReadString();
                        if (name != null)
                            obj.name = name;
                    }
                    break;
                case 4:
                    {
                        if (obj == null)
                        {
                            obj = new global::PvpInfo();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 avatar = reader.ReadInt32();
                        obj.avatar = avatar;
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::PvpInfo();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::PvpInfo();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes SwagInfo: each casulates entry as a nested PItem chain in field 1, the resources as
    /// (ResourceType, float) entries in field 2, and stars as field 3.
    /// </summary>
    private static void Write(in global::SwagInfo obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::SwagInfo)) TypeModel.ThrowUnexpectedSubtype(typeof(global::SwagInfo), obj.GetType());

        List<global::PUnitStack> casulates = obj.casulates;
        if (casulates != null)
        {
            foreach (global::PUnitStack unitStack in casulates)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // Unlike barrack units, these stacks are written inline through the PItem root
                // rather than as net objects. A stack listed twice is therefore written twice and
                // reads back as two separate instances.
                SubItemToken token = ProtoWriter.StartSubItem(unitStack, writer);
                GameDataSerializer.Write((global::PItem)unitStack, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        Dictionary<global::ResourceType, global::System.Single> resources = obj.resources;
        if (resources != null)
        {
            foreach (KeyValuePair<global::ResourceType, global::System.Single> entry in resources)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(null, writer);
                GameDataSerializer.Write(entry, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        global::System.Int32 stars = obj.stars;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        ProtoWriter.WriteInt32(stars, writer);
    }
    /// <summary>
    /// Reads SwagInfo. The casulates list and the resources dictionary are added to any existing
    /// contents, and stars is overwritten.
    /// </summary>
    private static global::SwagInfo Read(global::SwagInfo obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::SwagInfo();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        List<global::PUnitStack> casulates = obj.casulates;
                        List<global::PUnitStack> oldCasulates = casulates;
                        if (casulates == null)
                        {
                            casulates = new List<global::PUnitStack>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            global::PItem item = null;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Each element is decoded from the PItem root with no existing object
                            // and then cast to PUnitStack. A nested message that decodes to
                            // another PItem type makes the cast throw.
                            global::PUnitStack unitStack = (global::PUnitStack)Read(item, reader);
                            ProtoReader.EndSubItem(token, reader);

                            casulates.Add(unitStack);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        List<global::PUnitStack> newCasulates = ReferenceEquals(oldCasulates, casulates) ? null : casulates;
                        if (newCasulates != null)
                        {
                            obj.casulates = newCasulates;
                        }
                    }
                    break;
                case 2:
                    {
                        if (obj == null)
                        {
                            obj = new global::SwagInfo();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        // A duplicate resource key makes the dictionary's Add throw, just as with
                        // the player's dictionaries.
                        Dictionary<global::ResourceType, global::System.Single> resources = obj.resources;
                        Dictionary<global::ResourceType, global::System.Single> oldResources = resources;
                        if (resources == null)
                        {
                            resources = new Dictionary<global::ResourceType, global::System.Single>();
                        }

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            KeyValuePair<global::ResourceType, global::System.Single> entry = new KeyValuePair<global::ResourceType, global::System.Single>();

                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            KeyValuePair<global::ResourceType, global::System.Single> item = Read(entry, reader);
                            ProtoReader.EndSubItem(token, reader);

                            ((ICollection<KeyValuePair<global::ResourceType, global::System.Single>>)resources).Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        Dictionary<global::ResourceType, global::System.Single> newResources = ReferenceEquals(oldResources, resources) ? null : resources;
                        if (newResources != null)
                        {
                            obj.resources = newResources;
                        }
                    }
                    break;
                case 3:
                    {
                        if (obj == null)
                        {
                            obj = new global::SwagInfo();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        System.Int32 stars = reader.ReadInt32();
                        obj.stars = stars;
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::SwagInfo();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::SwagInfo();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes a Bag's art array as a repeated group field 1, one group per slot. Each non-null art
    /// is written through the PItem root, so it carries its PData and PArt levels.
    /// </summary>
    private static void Write(in global::Bag obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Bag)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Bag), obj.GetType());

        global::PArt[] arts = obj.art;
        // A null art array writes nothing and loads as a bag whose art array is null.
        if (arts == null) return;

        foreach (global::PArt art in arts)
        {
            // Each slot is a group with an inner field 1, as for _pvpEnemies; an empty slot is an
            // empty group, so slot positions are kept.
            ProtoWriter.WriteFieldHeader(1, WireType.StartGroup, writer);
            // A group needs no length prefix, so StartSubItem with null only records that an
            // end-group marker must be written when the slot closes.
            SubItemToken slotToken = ProtoWriter.StartSubItem(null, writer);
            if (art != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(art, writer);
                GameDataSerializer.Write((global::PItem)art, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
            ProtoWriter.EndSubItem(slotToken, writer);
        }
    }
    /// <summary>
    /// Reads a Bag. Each run of field-1 groups becomes slots appended after the existing art array,
    /// with empty groups giving null slots.
    /// </summary>
    private static global::Bag Read(global::Bag obj, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        if (obj == null)
                        {
                            obj = new global::Bag();
                            ProtoReader.NoteObject(obj, reader);
                        }

                        // Existing slots are kept: a bag holding 4 arts that reads 2 groups ends
                        // with 6 slots.
                        global::PArt[] existing = obj.art;
                        List<global::PArt> list = new List<global::PArt>();

                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            global::PArt art = null;
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            int artField;
                            // This inner loop mirrors the group-and-field-1 layout of _pvpEnemies.
                            while ((artField = reader.ReadFieldHeader()) > 0)
                            {
                                if (artField == 1)
                                {
                                    // If one group holds field 1 twice, the second read merges
                                    // into the art built by the first. The result is cast to PArt,
                                    // so a nested message of another PItem type makes the cast
                                    // throw.
                                    global::PArt current = art;
                                    SubItemToken artToken = ProtoReader.StartSubItem(reader);
                                    art = (global::PArt)Read((global::PItem)current, reader);
                                    ProtoReader.EndSubItem(artToken, reader);
                                }
                                else
                                {
                                    reader.SkipField();
                                }
                            }
                            ProtoReader.EndSubItem(token, reader);

                            list.Add(art);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));

                        int oldLength = existing != null ? existing.Length : 0;
                        global::PArt[] result = new global::PArt[oldLength + list.Count];
                        // When there are no old slots, only the slots just read are copied,
                        // starting at index 0.
                        if (oldLength != 0)
                            existing.CopyTo(result, 0);
                        list.CopyTo(result, oldLength);

                        if (result != null)
                        {
                            obj.art = result;
                        }
                    }
                    break;
                default:
                    {
                        if (obj == null)
                        {
                            obj = new global::Bag();
                            ProtoReader.NoteObject(obj, reader);
                        }
                        reader.SkipField();
                    }
                    break;
            }
        if (obj == null)
        {
            obj = new global::Bag();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes an (ID, int) pair, with the key as field 1 through a fixed table of numbers and the
    /// value as field 2. The numbers have gaps: for example, Troll is 4 and Swordman is 9. The same
    /// table must appear in the pair reader, in Write(ID) and in Read(ID). An ID that is not in the
    /// table throws.
    /// </summary>
    private static void Write(in global::System.Collections.Generic.KeyValuePair<global::ID, global::System.Int32> obj, ProtoWriter writer)
    {
        global::ID key = obj.Key;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // Each name is matched to its number explicitly, so the numbers stored in saved data stay
        // fixed regardless of the numeric values the ID enum declares.
        switch (key)
        {
            case global::ID.None:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case global::ID.GoblinMelee:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case global::ID.GoblinRanged:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case global::ID.Orc:
                ProtoWriter.WriteInt32(3, writer);
                break;
            case global::ID.Troll:
                ProtoWriter.WriteInt32(4, writer);
                break;
            case global::ID.Swordman:
                ProtoWriter.WriteInt32(9, writer);
                break;
            case global::ID.Crossbow:
                ProtoWriter.WriteInt32(10, writer);
                break;
            case global::ID.Ironclad:
                ProtoWriter.WriteInt32(11, writer);
                break;
            case global::ID.HeroSwing:
                ProtoWriter.WriteInt32(12, writer);
                break;
            case global::ID.Heal:
                ProtoWriter.WriteInt32(13, writer);
                break;
            case global::ID.Fireball:
                ProtoWriter.WriteInt32(14, writer);
                break;
            case global::ID.Rage:
                ProtoWriter.WriteInt32(15, writer);
                break;
            case global::ID.Quake:
                ProtoWriter.WriteInt32(16, writer);
                break;
            case global::ID.Bridge:
                ProtoWriter.WriteInt32(17, writer);
                break;
            case global::ID.Sheild:
                ProtoWriter.WriteInt32(18, writer);
                break;
            case global::ID.Magic_heal:
                ProtoWriter.WriteInt32(20, writer);
                break;
            case global::ID.Magic_fireball:
                ProtoWriter.WriteInt32(21, writer);
                break;
            case global::ID.Magic_ground:
                ProtoWriter.WriteInt32(23, writer);
                break;
            case global::ID.Magic_island:
                ProtoWriter.WriteInt32(24, writer);
                break;
            case global::ID.Champion_Combat:
                ProtoWriter.WriteInt32(25, writer);
                break;
            case global::ID.Store_Gold:
                ProtoWriter.WriteInt32(26, writer);
                break;
            case global::ID.Store_Wood:
                ProtoWriter.WriteInt32(27, writer);
                break;
            case global::ID.Store_Stone:
                ProtoWriter.WriteInt32(28, writer);
                break;
            case global::ID.Store_Iron:
                ProtoWriter.WriteInt32(29, writer);
                break;
            case global::ID.Mine_Gold:
                ProtoWriter.WriteInt32(30, writer);
                break;
            case global::ID.Mine_Wood:
                ProtoWriter.WriteInt32(31, writer);
                break;
            case global::ID.Mine_Stone:
                ProtoWriter.WriteInt32(32, writer);
                break;
            case global::ID.Mine_Iron:
                ProtoWriter.WriteInt32(33, writer);
                break;
            case global::ID.SpellBook:
                ProtoWriter.WriteInt32(34, writer);
                break;
            case global::ID.StoreGold_Combat:
                ProtoWriter.WriteInt32(35, writer);
                break;
            case global::ID.StoreWood_Combat:
                ProtoWriter.WriteInt32(36, writer);
                break;
            case global::ID.StoreStone_Combat:
                ProtoWriter.WriteInt32(37, writer);
                break;
            case global::ID.StoreIron_Combat:
                ProtoWriter.WriteInt32(38, writer);
                break;
            case global::ID.MineGold_Combat:
                ProtoWriter.WriteInt32(39, writer);
                break;
            case global::ID.MineWood_Combat:
                ProtoWriter.WriteInt32(40, writer);
                break;
            case global::ID.MineStone_Combat:
                ProtoWriter.WriteInt32(41, writer);
                break;
            case global::ID.MineIron_Combat:
                ProtoWriter.WriteInt32(42, writer);
                break;
            case global::ID.HumanCamp:
                ProtoWriter.WriteInt32(43, writer);
                break;
            case global::ID.HeroCamp:
                ProtoWriter.WriteInt32(44, writer);
                break;
            case global::ID.Castle_Combat:
                ProtoWriter.WriteInt32(45, writer);
                break;
            case global::ID.Lab_Combat:
                ProtoWriter.WriteInt32(46, writer);
                break;
            case global::ID.SpellBook_Combat:
                ProtoWriter.WriteInt32(47, writer);
                break;
            case global::ID.HumanCamp_Combat:
                ProtoWriter.WriteInt32(48, writer);
                break;
            case global::ID.HeroCamp_Combat:
                ProtoWriter.WriteInt32(49, writer);
                break;
            case global::ID.OrcCamp_Combat:
                ProtoWriter.WriteInt32(50, writer);
                break;
            case global::ID.Castle:
                ProtoWriter.WriteInt32(51, writer);
                break;
            case global::ID.Lab:
                ProtoWriter.WriteInt32(52, writer);
                break;
            case global::ID.Enchantress_Combat:
                ProtoWriter.WriteInt32(53, writer);
                break;
            case global::ID.Portal_Combat:
                ProtoWriter.WriteInt32(54, writer);
                break;
            case global::ID.Portal:
                ProtoWriter.WriteInt32(55, writer);
                break;
            case global::ID.Swordman_Hire:
                ProtoWriter.WriteInt32(61, writer);
                break;
            case global::ID.Crossbow_Hire:
                ProtoWriter.WriteInt32(62, writer);
                break;
            case global::ID.Ironclad_Hire:
                ProtoWriter.WriteInt32(63, writer);
                break;
            case global::ID.Wall:
                ProtoWriter.WriteInt32(80, writer);
                break;
            case global::ID.ArrowTower:
                ProtoWriter.WriteInt32(81, writer);
                break;
            case global::ID.Castle_Demon:
                ProtoWriter.WriteInt32(82, writer);
                break;
            case global::ID.Champion:
                ProtoWriter.WriteInt32(84, writer);
                break;
            case global::ID.Enchantress:
                ProtoWriter.WriteInt32(85, writer);
                break;
            case global::ID.Hideout:
                ProtoWriter.WriteInt32(87, writer);
                break;
            case global::ID.Mage:
                ProtoWriter.WriteInt32(93, writer);
                break;
            case global::ID.Mage_Hire:
                ProtoWriter.WriteInt32(94, writer);
                break;
            case global::ID.Scaffold:
                ProtoWriter.WriteInt32(95, writer);
                break;
            case global::ID.SpawnEffect:
                ProtoWriter.WriteInt32(96, writer);
                break;
            case global::ID.Shaman:
                ProtoWriter.WriteInt32(97, writer);
                break;
            case global::ID.Decor1x1:
                ProtoWriter.WriteInt32(107, writer);
                break;
            case global::ID.Decor2x2:
                ProtoWriter.WriteInt32(108, writer);
                break;
            case global::ID.Worker:
                ProtoWriter.WriteInt32(109, writer);
                break;
            case global::ID.HighLight:
                ProtoWriter.WriteInt32(110, writer);
                break;
            case global::ID.DemonCamp_Combat:
                ProtoWriter.WriteInt32(111, writer);
                break;
            case global::ID.Swordemon:
                ProtoWriter.WriteInt32(112, writer);
                break;
            case global::ID.SpawnEffect_Small:
                ProtoWriter.WriteInt32(113, writer);
                break;
            case global::ID.TowerArrow_Base:
                ProtoWriter.WriteInt32(114, writer);
                break;
            case global::ID.FlameTower:
                ProtoWriter.WriteInt32(115, writer);
                break;
            case global::ID.TowerFlame_Base:
                ProtoWriter.WriteInt32(116, writer);
                break;
            case global::ID.CityWall:
                ProtoWriter.WriteInt32(118, writer);
                break;
            case global::ID.MageTower:
                ProtoWriter.WriteInt32(119, writer);
                break;
            case global::ID.TowerMage_Base:
                ProtoWriter.WriteInt32(120, writer);
                break;
            case global::ID.LootChest:
                ProtoWriter.WriteInt32(121, writer);
                break;
            case global::ID.DecorWall:
                ProtoWriter.WriteInt32(122, writer);
                break;
            case global::ID.ArtLab_Combat:
                ProtoWriter.WriteInt32(123, writer);
                break;
            case global::ID.ArtLab:
                ProtoWriter.WriteInt32(124, writer);
                break;
            case global::ID.MageCamp_Combat:
                ProtoWriter.WriteInt32(125, writer);
                break;
            case global::ID.Archmage:
                ProtoWriter.WriteInt32(126, writer);
                break;
            case global::ID.Headquarters:
                ProtoWriter.WriteInt32(127, writer);
                break;
            case global::ID.Headquarters_Combat:
                ProtoWriter.WriteInt32(128, writer);
                break;
            case global::ID.Crystal_Health:
                ProtoWriter.WriteInt32(130, writer);
                break;
            case global::ID.Crystal_Attack:
                ProtoWriter.WriteInt32(131, writer);
                break;
            case global::ID.Crystal_Thorns:
                ProtoWriter.WriteInt32(132, writer);
                break;
            case global::ID.Crystal_Blood:
                ProtoWriter.WriteInt32(133, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, key);
                break;
        }

        // The value is always written, even when it is 0.
        global::System.Int32 value = obj.Value;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value, writer);
    }
    /// <summary>
    /// Starts from the pair passed in and replaces the key or value only for the fields present,
    /// then returns a new pair. A key number missing from the table, such as 5, goes to
    /// ThrowEnumException.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<global::ID, global::System.Int32> Read(in global::System.Collections.Generic.KeyValuePair<global::ID, global::System.Int32> obj, ProtoReader reader)
    {
        global::ID key = obj.Key;
        global::System.Int32 value = obj.Value;

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        int number = reader.ReadInt32();
                        // Every listed case overwrites this starting key before it is used.
                        global::ID id = ID.Archmage;
                        switch (number)
                        {
                            case 0:
                                id = global::ID.None;
                                break;
                            case 1:
                                id = global::ID.GoblinMelee;
                                break;
                            case 2:
                                id = global::ID.GoblinRanged;
                                break;
                            case 3:
                                id = global::ID.Orc;
                                break;
                            case 4:
                                id = global::ID.Troll;
                                break;
                            case 9:
                                id = global::ID.Swordman;
                                break;
                            case 10:
                                id = global::ID.Crossbow;
                                break;
                            case 11:
                                id = global::ID.Ironclad;
                                break;
                            case 12:
                                id = global::ID.HeroSwing;
                                break;
                            case 13:
                                id = global::ID.Heal;
                                break;
                            case 14:
                                id = global::ID.Fireball;
                                break;
                            case 15:
                                id = global::ID.Rage;
                                break;
                            case 16:
                                id = global::ID.Quake;
                                break;
                            case 17:
                                id = global::ID.Bridge;
                                break;
                            case 18:
                                id = global::ID.Sheild;
                                break;
                            case 20:
                                id = global::ID.Magic_heal;
                                break;
                            case 21:
                                id = global::ID.Magic_fireball;
                                break;
                            case 23:
                                id = global::ID.Magic_ground;
                                break;
                            case 24:
                                id = global::ID.Magic_island;
                                break;
                            case 25:
                                id = global::ID.Champion_Combat;
                                break;
                            case 26:
                                id = global::ID.Store_Gold;
                                break;
                            case 27:
                                id = global::ID.Store_Wood;
                                break;
                            case 28:
                                id = global::ID.Store_Stone;
                                break;
                            case 29:
                                id = global::ID.Store_Iron;
                                break;
                            case 30:
                                id = global::ID.Mine_Gold;
                                break;
                            case 31:
                                id = global::ID.Mine_Wood;
                                break;
                            case 32:
                                id = global::ID.Mine_Stone;
                                break;
                            case 33:
                                id = global::ID.Mine_Iron;
                                break;
                            case 34:
                                id = global::ID.SpellBook;
                                break;
                            case 35:
                                id = global::ID.StoreGold_Combat;
                                break;
                            case 36:
                                id = global::ID.StoreWood_Combat;
                                break;
                            case 37:
                                id = global::ID.StoreStone_Combat;
                                break;
                            case 38:
                                id = global::ID.StoreIron_Combat;
                                break;
                            case 39:
                                id = global::ID.MineGold_Combat;
                                break;
                            case 40:
                                id = global::ID.MineWood_Combat;
                                break;
                            case 41:
                                id = global::ID.MineStone_Combat;
                                break;
                            case 42:
                                id = global::ID.MineIron_Combat;
                                break;
                            case 43:
                                id = global::ID.HumanCamp;
                                break;
                            case 44:
                                id = global::ID.HeroCamp;
                                break;
                            case 45:
                                id = global::ID.Castle_Combat;
                                break;
                            case 46:
                                id = global::ID.Lab_Combat;
                                break;
                            case 47:
                                id = global::ID.SpellBook_Combat;
                                break;
                            case 48:
                                id = global::ID.HumanCamp_Combat;
                                break;
                            case 49:
                                id = global::ID.HeroCamp_Combat;
                                break;
                            case 50:
                                id = global::ID.OrcCamp_Combat;
                                break;
                            case 51:
                                id = global::ID.Castle;
                                break;
                            case 52:
                                id = global::ID.Lab;
                                break;
                            case 53:
                                id = global::ID.Enchantress_Combat;
                                break;
                            case 54:
                                id = global::ID.Portal_Combat;
                                break;
                            case 55:
                                id = global::ID.Portal;
                                break;
                            case 61:
                                id = global::ID.Swordman_Hire;
                                break;
                            case 62:
                                id = global::ID.Crossbow_Hire;
                                break;
                            case 63:
                                id = global::ID.Ironclad_Hire;
                                break;
                            case 80:
                                id = global::ID.Wall;
                                break;
                            case 81:
                                id = global::ID.ArrowTower;
                                break;
                            case 82:
                                id = global::ID.Castle_Demon;
                                break;
                            case 84:
                                id = global::ID.Champion;
                                break;
                            case 85:
                                id = global::ID.Enchantress;
                                break;
                            case 87:
                                id = global::ID.Hideout;
                                break;
                            case 93:
                                id = global::ID.Mage;
                                break;
                            case 94:
                                id = global::ID.Mage_Hire;
                                break;
                            case 95:
                                id = global::ID.Scaffold;
                                break;
                            case 96:
                                id = global::ID.SpawnEffect;
                                break;
                            case 97:
                                id = global::ID.Shaman;
                                break;
                            case 107:
                                id = global::ID.Decor1x1;
                                break;
                            case 108:
                                id = global::ID.Decor2x2;
                                break;
                            case 109:
                                id = global::ID.Worker;
                                break;
                            case 110:
                                id = global::ID.HighLight;
                                break;
                            case 111:
                                id = global::ID.DemonCamp_Combat;
                                break;
                            case 112:
                                id = global::ID.Swordemon;
                                break;
                            case 113:
                                id = global::ID.SpawnEffect_Small;
                                break;
                            case 114:
                                id = global::ID.TowerArrow_Base;
                                break;
                            case 115:
                                id = global::ID.FlameTower;
                                break;
                            case 116:
                                id = global::ID.TowerFlame_Base;
                                break;
                            case 118:
                                id = global::ID.CityWall;
                                break;
                            case 119:
                                id = global::ID.MageTower;
                                break;
                            case 120:
                                id = global::ID.TowerMage_Base;
                                break;
                            case 121:
                                id = global::ID.LootChest;
                                break;
                            case 122:
                                id = global::ID.DecorWall;
                                break;
                            case 123:
                                id = global::ID.ArtLab_Combat;
                                break;
                            case 124:
                                id = global::ID.ArtLab;
                                break;
                            case 125:
                                id = global::ID.MageCamp_Combat;
                                break;
                            case 126:
                                id = global::ID.Archmage;
                                break;
                            case 127:
                                id = global::ID.Headquarters;
                                break;
                            case 128:
                                id = global::ID.Headquarters_Combat;
                                break;
                            case 130:
                                id = global::ID.Crystal_Health;
                                break;
                            case 131:
                                id = global::ID.Crystal_Attack;
                                break;
                            case 132:
                                id = global::ID.Crystal_Thorns;
                                break;
                            case 133:
                                id = global::ID.Crystal_Blood;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::ID), number);
                                break;
                        }
                        key = id;
                    }
                    break;
                case 2:
                    {
                        value = reader.ReadInt32();
                    }
                    break;
                default:
                    {
                        reader.SkipField();
                    }
                    break;
            }

        return new System.Collections.Generic.KeyValuePair<global::ID, global::System.Int32>(key, value);
    }
    /// <summary>
    /// Writes a bare ResourceType as field 1, using the same 0-to-10 table as the store and mine
    /// writers. An unlisted value throws.
    /// </summary>
    private static void Write(in global::ResourceType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (obj)
        {
            case global::ResourceType.None:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case global::ResourceType.Wood:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case global::ResourceType.Stone:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case global::ResourceType.Iron:
                ProtoWriter.WriteInt32(3, writer);
                break;
            case global::ResourceType.Gold:
                ProtoWriter.WriteInt32(4, writer);
                break;
            case global::ResourceType.Gem:
                ProtoWriter.WriteInt32(5, writer);
                break;
            case global::ResourceType.Token:
                ProtoWriter.WriteInt32(6, writer);
                break;
            case global::ResourceType.RatingTD:
                ProtoWriter.WriteInt32(7, writer);
                break;
            case global::ResourceType.RatingPvP:
                ProtoWriter.WriteInt32(8, writer);
                break;
            case global::ResourceType.Essence:
                ProtoWriter.WriteInt32(9, writer);
                break;
            case global::ResourceType.Shard:
                ProtoWriter.WriteInt32(10, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, obj);
                break;
        }
    }
    /// <summary>
    /// Takes one varint at the reader's current position, without looping over field headers, and
    /// maps it through the 0-to-10 table. The obj argument is not read; every accepted number
    /// replaces the starting Essence.
    /// </summary>
    private static global::ResourceType Read(in global::ResourceType obj, ProtoReader reader)
    {
        int number = reader.ReadInt32();
        global::ResourceType result = ResourceType.Essence;
        switch (number)
        {
            case 0:
                result = global::ResourceType.None;
                break;
            case 1:
                result = global::ResourceType.Wood;
                break;
            case 2:
                result = global::ResourceType.Stone;
                break;
            case 3:
                result = global::ResourceType.Iron;
                break;
            case 4:
                result = global::ResourceType.Gold;
                break;
            case 5:
                result = global::ResourceType.Gem;
                break;
            case 6:
                result = global::ResourceType.Token;
                break;
            case 7:
                result = global::ResourceType.RatingTD;
                break;
            case 8:
                result = global::ResourceType.RatingPvP;
                break;
            case 9:
                result = global::ResourceType.Essence;
                break;
            case 10:
                result = global::ResourceType.Shard;
                break;
            default:
                reader.ThrowEnumException(typeof(global::ResourceType), number);
                break;
        }
        return result;
    }
    /// <summary>
    /// Writes an (int, int) pair as varint fields 1 and 2, both always written. The player's
    /// unitGrades and episodeProgress entries use this layout.
    /// </summary>
    private static void Write(in global::System.Collections.Generic.KeyValuePair<int, int> obj, ProtoWriter writer)
    {
        global::System.Int32 value = obj.Key;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value, writer);

        value = obj.Value;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value, writer);
    }
    /// <summary>
    /// Fields missing from the stream keep the values of the pair passed in, which in PPlayer's
    /// reader is the default (0, 0).
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<int, int> Read(in global::System.Collections.Generic.KeyValuePair<int, int> obj, ProtoReader reader)
    {
        global::System.Int32 key = obj.Key;
        global::System.Int32 value = obj.Value;

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        key = reader.ReadInt32();
                    }
                    break;
                case 2:
                    {
                        value = reader.ReadInt32();
                    }
                    break;
                default:
                    {
                        reader.SkipField();
                    }
                    break;
            }

        return new System.Collections.Generic.KeyValuePair<global::System.Int32, global::System.Int32>(key, value);
    }
    /// <summary>
    /// Writes a (ResourceType, int) pair, with the key mapped through the 0-to-10 table and the
    /// value as a varint. The player's resources entries use this layout.
    /// </summary>
    private static void Write(in global::System.Collections.Generic.KeyValuePair<global::ResourceType, int> obj, ProtoWriter writer)
    {
        global::ResourceType key = obj.Key;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (key)
        {
            case global::ResourceType.None:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case global::ResourceType.Wood:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case global::ResourceType.Stone:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case global::ResourceType.Iron:
                ProtoWriter.WriteInt32(3, writer);
                break;
            case global::ResourceType.Gold:
                ProtoWriter.WriteInt32(4, writer);
                break;
            case global::ResourceType.Gem:
                ProtoWriter.WriteInt32(5, writer);
                break;
            case global::ResourceType.Token:
                ProtoWriter.WriteInt32(6, writer);
                break;
            case global::ResourceType.RatingTD:
                ProtoWriter.WriteInt32(7, writer);
                break;
            case global::ResourceType.RatingPvP:
                ProtoWriter.WriteInt32(8, writer);
                break;
            case global::ResourceType.Essence:
                ProtoWriter.WriteInt32(9, writer);
                break;
            case global::ResourceType.Shard:
                ProtoWriter.WriteInt32(10, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, key);
                break;
        }

        global::System.Int32 value = obj.Value;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value, writer);
    }
    /// <summary>
    /// Follows the same pattern as the other pair readers. A key number outside 0 to 10 throws, and
    /// a missing value field keeps the value from the pair passed in.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<global::ResourceType, int> Read(in global::System.Collections.Generic.KeyValuePair<global::ResourceType, int> obj, ProtoReader reader)
    {
        global::ResourceType key = obj.Key;
        global::System.Int32 value = obj.Value;

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        int number = reader.ReadInt32();
                        global::ResourceType type = ResourceType.Essence;
                        switch (number)
                        {
                            case 0:
                                type = global::ResourceType.None;
                                break;
                            case 1:
                                type = global::ResourceType.Wood;
                                break;
                            case 2:
                                type = global::ResourceType.Stone;
                                break;
                            case 3:
                                type = global::ResourceType.Iron;
                                break;
                            case 4:
                                type = global::ResourceType.Gold;
                                break;
                            case 5:
                                type = global::ResourceType.Gem;
                                break;
                            case 6:
                                type = global::ResourceType.Token;
                                break;
                            case 7:
                                type = global::ResourceType.RatingTD;
                                break;
                            case 8:
                                type = global::ResourceType.RatingPvP;
                                break;
                            case 9:
                                type = global::ResourceType.Essence;
                                break;
                            case 10:
                                type = global::ResourceType.Shard;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::ResourceType), number);
                                break;
                        }
                        key = type;
                    }
                    break;
                case 2:
                    {
                        value = reader.ReadInt32();
                    }
                    break;
                default:
                    {
                        reader.SkipField();
                    }
                    break;
            }

        return new System.Collections.Generic.KeyValuePair<global::ResourceType, global::System.Int32>(key, value);
    }
    /// <summary>
    /// Writes a (string, PScenario) pair: the key as field 1 and the scenario as field 2 through
    /// the PItem root, each omitted when null.
    /// </summary>
    private static void Write(in global::System.Collections.Generic.KeyValuePair<string, global::PScenario> obj, ProtoWriter writer)
    {
        string key = obj.Key;
        // A null key is not written, so the entry reads back with a null key, which the
        // dictionary's Add then rejects.
        if (key != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(key, writer);
        }

        global::PScenario value = obj.Value;
        if (value != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(value, writer);
            GameDataSerializer.Write((global::PItem)value, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }
    /// <summary>
    /// Reads a saved scenario entry. The scenario is decoded from the PItem root and cast back to
    /// PScenario.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, global::PScenario> Read(in global::System.Collections.Generic.KeyValuePair<string, global::PScenario> obj, ProtoReader reader)
    {
        System.String key = obj.Key;
        global::PScenario value = obj.Value;

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        System.String readKey = reader.ReadString();
                        if (readKey != null)
                            key = readKey;
                    }
                    break;
                case 2:
                    {
                        global::PScenario current = value;

                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // The current value is passed in, so a repeated field 2 merges into the
                        // scenario built from the earlier one. A nested message of another PItem
                        // type makes the cast throw.
                        global::PScenario scenario = (global::PScenario)Read((global::PItem)current, reader);
                        ProtoReader.EndSubItem(token, reader);

                        if (scenario != null)
                            value = scenario;
                    }
                    break;
                default:
                    {
                        reader.SkipField();
                    }
                    break;
            }

        return new System.Collections.Generic.KeyValuePair<global::System.String, global::PScenario>(key, value);
    }
    /// <summary>
    /// Writes a (TutorialLines, bool) pair. The key codes run from -3 to 4, and each negative code
    /// takes ten bytes as a varint int32. The bool is always written.
    /// </summary>
    private static void Write(in global::System.Collections.Generic.KeyValuePair<global::TutorialLines, bool> obj, ProtoWriter writer)
    {
        global::TutorialLines key = obj.Key;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (key)
        {
            case global::TutorialLines.gender:
                ProtoWriter.WriteInt32(-3, writer);
                break;
            case global::TutorialLines.pay:
                ProtoWriter.WriteInt32(-2, writer);
                break;
            case global::TutorialLines.none:
                ProtoWriter.WriteInt32(-1, writer);
                break;
            case global::TutorialLines.buildAltar:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case global::TutorialLines.buildGold:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case global::TutorialLines.hireUnits:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case global::TutorialLines.usePortal:
                ProtoWriter.WriteInt32(3, writer);
                break;
            case global::TutorialLines.defTutor:
                ProtoWriter.WriteInt32(4, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, key);
                break;
        }

        global::System.Boolean value = obj.Value;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(value, writer);
    }
    /// <summary>
    /// Reads a tutorial entry. Codes -3 to 4 map to the eight named lines, and any other code
    /// throws.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<global::TutorialLines, bool> Read(in global::System.Collections.Generic.KeyValuePair<global::TutorialLines, bool> obj, ProtoReader reader)
    {
        global::TutorialLines key = obj.Key;
        global::System.Boolean value = obj.Value;

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        int number = reader.ReadInt32();
                        // gender is only the starting value. Every listed code, including -3 for
                        // gender itself, overwrites it.
                        global::TutorialLines line = TutorialLines.gender;
                        switch (number)
                        {
                            case -3:
                                line = global::TutorialLines.gender;
                                break;
                            case -2:
                                line = global::TutorialLines.pay;
                                break;
                            case -1:
                                line = global::TutorialLines.none;
                                break;
                            case 0:
                                line = global::TutorialLines.buildAltar;
                                break;
                            case 1:
                                line = global::TutorialLines.buildGold;
                                break;
                            case 2:
                                line = global::TutorialLines.hireUnits;
                                break;
                            case 3:
                                line = global::TutorialLines.usePortal;
                                break;
                            case 4:
                                line = global::TutorialLines.defTutor;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::TutorialLines), number);
                                break;
                        }
                        key = line;
                    }
                    break;
                case 2:
                    {
                        value = reader.ReadBoolean();
                    }
                    break;
                default:
                    {
                        reader.SkipField();
                    }
                    break;
            }

        return new System.Collections.Generic.KeyValuePair<global::TutorialLines, global::System.Boolean>(key, value);
    }
    /// <summary>
    /// Writes a (string, double) pair. A null key is omitted, and the double is written as fixed
    /// 64-bit even when it is zero.
    /// </summary>
    private static void Write(in global::System.Collections.Generic.KeyValuePair<string, double> obj, ProtoWriter writer)
    {
        string key = obj.Key;
        if (key != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(key, writer);
        }

        global::System.Double value = obj.Value;
        ProtoWriter.WriteFieldHeader(2, WireType.Fixed64, writer);
        ProtoWriter.WriteDouble(value, writer);
    }
    /// <summary>
    /// Fields missing from the stream keep the values of the pair passed in; coming from PPlayer,
    /// that is a null key and 0.0.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<string, double> Read(in global::System.Collections.Generic.KeyValuePair<string, double> obj, ProtoReader reader)
    {
        System.String key = obj.Key;
        global::System.Double value = obj.Value;

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        System.String readKey = reader.ReadString();
                        if (readKey != null)
                            key = readKey;
                    }
                    break;
                case 2:
                    {
                        value = reader.ReadDouble();
                    }
                    break;
                default:
                    {
                        reader.SkipField();
                    }
                    break;
            }

        return new System.Collections.Generic.KeyValuePair<global::System.String, global::System.Double>(key, value);
    }
    /// <summary>
    /// Writes a bare AltarState as field 1, using the same 0-to-2 table as the roads list.
    /// </summary>
    private static void Write(in global::AltarState obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (obj)
        {
            case global::AltarState.empty:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case global::AltarState.off:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case global::AltarState.on:
                ProtoWriter.WriteInt32(2, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, obj);
                break;
        }
    }
    /// <summary>
    /// Reads one varint at the reader's position and maps 0, 1 and 2 back to AltarState. The obj
    /// argument is not read; each accepted number replaces the starting empty.
    /// </summary>
    private static global::AltarState Read(in global::AltarState obj, ProtoReader reader)
    {
        int number = reader.ReadInt32();
        global::AltarState result = AltarState.empty;
        switch (number)
        {
            case 0:
                result = global::AltarState.empty;
                break;
            case 1:
                result = global::AltarState.off;
                break;
            case 2:
                result = global::AltarState.on;
                break;
            default:
                reader.ThrowEnumException(typeof(global::AltarState), number);
                break;
        }
        return result;
    }
    /// <summary>
    /// Writes a (ResourceType, float) pair for the SwagInfo resources. The float is written as
    /// fixed 32-bit even when it is zero.
    /// </summary>
    private static void Write(in global::System.Collections.Generic.KeyValuePair<global::ResourceType, float> obj, ProtoWriter writer)
    {
        global::ResourceType key = obj.Key;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (key)
        {
            case global::ResourceType.None:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case global::ResourceType.Wood:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case global::ResourceType.Stone:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case global::ResourceType.Iron:
                ProtoWriter.WriteInt32(3, writer);
                break;
            case global::ResourceType.Gold:
                ProtoWriter.WriteInt32(4, writer);
                break;
            case global::ResourceType.Gem:
                ProtoWriter.WriteInt32(5, writer);
                break;
            case global::ResourceType.Token:
                ProtoWriter.WriteInt32(6, writer);
                break;
            case global::ResourceType.RatingTD:
                ProtoWriter.WriteInt32(7, writer);
                break;
            case global::ResourceType.RatingPvP:
                ProtoWriter.WriteInt32(8, writer);
                break;
            case global::ResourceType.Essence:
                ProtoWriter.WriteInt32(9, writer);
                break;
            case global::ResourceType.Shard:
                ProtoWriter.WriteInt32(10, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, key);
                break;
        }

        global::System.Single value = obj.Value;
        ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(value, writer);
    }
    /// <summary>
    /// Reads that pair. A resource number outside 0 to 10 throws, and a missing value field keeps
    /// 0.0 from the default pair.
    /// </summary>
    private static global::System.Collections.Generic.KeyValuePair<global::ResourceType, float> Read(in global::System.Collections.Generic.KeyValuePair<global::ResourceType, float> obj, ProtoReader reader)
    {
        global::ResourceType key = obj.Key;
        global::System.Single value = obj.Value;

        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
            switch (num)
            {
                case 1:
                    {
                        int number = reader.ReadInt32();
                        global::ResourceType type = ResourceType.Essence;
                        switch (number)
                        {
                            case 0:
                                type = global::ResourceType.None;
                                break;
                            case 1:
                                type = global::ResourceType.Wood;
                                break;
                            case 2:
                                type = global::ResourceType.Stone;
                                break;
                            case 3:
                                type = global::ResourceType.Iron;
                                break;
                            case 4:
                                type = global::ResourceType.Gold;
                                break;
                            case 5:
                                type = global::ResourceType.Gem;
                                break;
                            case 6:
                                type = global::ResourceType.Token;
                                break;
                            case 7:
                                type = global::ResourceType.RatingTD;
                                break;
                            case 8:
                                type = global::ResourceType.RatingPvP;
                                break;
                            case 9:
                                type = global::ResourceType.Essence;
                                break;
                            case 10:
                                type = global::ResourceType.Shard;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::ResourceType), number);
                                break;
                        }
                        key = type;
                    }
                    break;
                case 2:
                    {
                        value = reader.ReadSingle();
                    }
                    break;
                default:
                    {
                        reader.SkipField();
                    }
                    break;
            }

        return new System.Collections.Generic.KeyValuePair<global::ResourceType, global::System.Single>(key, value);
    }
    /// <summary>
    /// Writes a bare ID as field 1 using the same gapped table as the (ID, int) pair writer. If the
    /// tables differ, a key written by one method is read back differently by another.
    /// </summary>
    private static void Write(in global::ID obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (obj)
        {
            case global::ID.None:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case global::ID.GoblinMelee:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case global::ID.GoblinRanged:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case global::ID.Orc:
                ProtoWriter.WriteInt32(3, writer);
                break;
            case global::ID.Troll:
                ProtoWriter.WriteInt32(4, writer);
                break;
            case global::ID.Swordman:
                ProtoWriter.WriteInt32(9, writer);
                break;
            case global::ID.Crossbow:
                ProtoWriter.WriteInt32(10, writer);
                break;
            case global::ID.Ironclad:
                ProtoWriter.WriteInt32(11, writer);
                break;
            case global::ID.HeroSwing:
                ProtoWriter.WriteInt32(12, writer);
                break;
            case global::ID.Heal:
                ProtoWriter.WriteInt32(13, writer);
                break;
            case global::ID.Fireball:
                ProtoWriter.WriteInt32(14, writer);
                break;
            case global::ID.Rage:
                ProtoWriter.WriteInt32(15, writer);
                break;
            case global::ID.Quake:
                ProtoWriter.WriteInt32(16, writer);
                break;
            case global::ID.Bridge:
                ProtoWriter.WriteInt32(17, writer);
                break;
            case global::ID.Sheild:
                ProtoWriter.WriteInt32(18, writer);
                break;
            case global::ID.Magic_heal:
                ProtoWriter.WriteInt32(20, writer);
                break;
            case global::ID.Magic_fireball:
                ProtoWriter.WriteInt32(21, writer);
                break;
            case global::ID.Magic_ground:
                ProtoWriter.WriteInt32(23, writer);
                break;
            case global::ID.Magic_island:
                ProtoWriter.WriteInt32(24, writer);
                break;
            case global::ID.Champion_Combat:
                ProtoWriter.WriteInt32(25, writer);
                break;
            case global::ID.Store_Gold:
                ProtoWriter.WriteInt32(26, writer);
                break;
            case global::ID.Store_Wood:
                ProtoWriter.WriteInt32(27, writer);
                break;
            case global::ID.Store_Stone:
                ProtoWriter.WriteInt32(28, writer);
                break;
            case global::ID.Store_Iron:
                ProtoWriter.WriteInt32(29, writer);
                break;
            case global::ID.Mine_Gold:
                ProtoWriter.WriteInt32(30, writer);
                break;
            case global::ID.Mine_Wood:
                ProtoWriter.WriteInt32(31, writer);
                break;
            case global::ID.Mine_Stone:
                ProtoWriter.WriteInt32(32, writer);
                break;
            case global::ID.Mine_Iron:
                ProtoWriter.WriteInt32(33, writer);
                break;
            case global::ID.SpellBook:
                ProtoWriter.WriteInt32(34, writer);
                break;
            case global::ID.StoreGold_Combat:
                ProtoWriter.WriteInt32(35, writer);
                break;
            case global::ID.StoreWood_Combat:
                ProtoWriter.WriteInt32(36, writer);
                break;
            case global::ID.StoreStone_Combat:
                ProtoWriter.WriteInt32(37, writer);
                break;
            case global::ID.StoreIron_Combat:
                ProtoWriter.WriteInt32(38, writer);
                break;
            case global::ID.MineGold_Combat:
                ProtoWriter.WriteInt32(39, writer);
                break;
            case global::ID.MineWood_Combat:
                ProtoWriter.WriteInt32(40, writer);
                break;
            case global::ID.MineStone_Combat:
                ProtoWriter.WriteInt32(41, writer);
                break;
            case global::ID.MineIron_Combat:
                ProtoWriter.WriteInt32(42, writer);
                break;
            case global::ID.HumanCamp:
                ProtoWriter.WriteInt32(43, writer);
                break;
            case global::ID.HeroCamp:
                ProtoWriter.WriteInt32(44, writer);
                break;
            case global::ID.Castle_Combat:
                ProtoWriter.WriteInt32(45, writer);
                break;
            case global::ID.Lab_Combat:
                ProtoWriter.WriteInt32(46, writer);
                break;
            case global::ID.SpellBook_Combat:
                ProtoWriter.WriteInt32(47, writer);
                break;
            case global::ID.HumanCamp_Combat:
                ProtoWriter.WriteInt32(48, writer);
                break;
            case global::ID.HeroCamp_Combat:
                ProtoWriter.WriteInt32(49, writer);
                break;
            case global::ID.OrcCamp_Combat:
                ProtoWriter.WriteInt32(50, writer);
                break;
            case global::ID.Castle:
                ProtoWriter.WriteInt32(51, writer);
                break;
            case global::ID.Lab:
                ProtoWriter.WriteInt32(52, writer);
                break;
            case global::ID.Enchantress_Combat:
                ProtoWriter.WriteInt32(53, writer);
                break;
            case global::ID.Portal_Combat:
                ProtoWriter.WriteInt32(54, writer);
                break;
            case global::ID.Portal:
                ProtoWriter.WriteInt32(55, writer);
                break;
            case global::ID.Swordman_Hire:
                ProtoWriter.WriteInt32(61, writer);
                break;
            case global::ID.Crossbow_Hire:
                ProtoWriter.WriteInt32(62, writer);
                break;
            case global::ID.Ironclad_Hire:
                ProtoWriter.WriteInt32(63, writer);
                break;
            case global::ID.Wall:
                ProtoWriter.WriteInt32(80, writer);
                break;
            case global::ID.ArrowTower:
                ProtoWriter.WriteInt32(81, writer);
                break;
            case global::ID.Castle_Demon:
                ProtoWriter.WriteInt32(82, writer);
                break;
            case global::ID.Champion:
                ProtoWriter.WriteInt32(84, writer);
                break;
            case global::ID.Enchantress:
                ProtoWriter.WriteInt32(85, writer);
                break;
            case global::ID.Hideout:
                ProtoWriter.WriteInt32(87, writer);
                break;
            case global::ID.Mage:
                ProtoWriter.WriteInt32(93, writer);
                break;
            case global::ID.Mage_Hire:
                ProtoWriter.WriteInt32(94, writer);
                break;
            case global::ID.Scaffold:
                ProtoWriter.WriteInt32(95, writer);
                break;
            case global::ID.SpawnEffect:
                ProtoWriter.WriteInt32(96, writer);
                break;
            case global::ID.Shaman:
                ProtoWriter.WriteInt32(97, writer);
                break;
            case global::ID.Decor1x1:
                ProtoWriter.WriteInt32(107, writer);
                break;
            case global::ID.Decor2x2:
                ProtoWriter.WriteInt32(108, writer);
                break;
            case global::ID.Worker:
                ProtoWriter.WriteInt32(109, writer);
                break;
            case global::ID.HighLight:
                ProtoWriter.WriteInt32(110, writer);
                break;
            case global::ID.DemonCamp_Combat:
                ProtoWriter.WriteInt32(111, writer);
                break;
            case global::ID.Swordemon:
                ProtoWriter.WriteInt32(112, writer);
                break;
            case global::ID.SpawnEffect_Small:
                ProtoWriter.WriteInt32(113, writer);
                break;
            case global::ID.TowerArrow_Base:
                ProtoWriter.WriteInt32(114, writer);
                break;
            case global::ID.FlameTower:
                ProtoWriter.WriteInt32(115, writer);
                break;
            case global::ID.TowerFlame_Base:
                ProtoWriter.WriteInt32(116, writer);
                break;
            case global::ID.CityWall:
                ProtoWriter.WriteInt32(118, writer);
                break;
            case global::ID.MageTower:
                ProtoWriter.WriteInt32(119, writer);
                break;
            case global::ID.TowerMage_Base:
                ProtoWriter.WriteInt32(120, writer);
                break;
            case global::ID.LootChest:
                ProtoWriter.WriteInt32(121, writer);
                break;
            case global::ID.DecorWall:
                ProtoWriter.WriteInt32(122, writer);
                break;
            case global::ID.ArtLab_Combat:
                ProtoWriter.WriteInt32(123, writer);
                break;
            case global::ID.ArtLab:
                ProtoWriter.WriteInt32(124, writer);
                break;
            case global::ID.MageCamp_Combat:
                ProtoWriter.WriteInt32(125, writer);
                break;
            case global::ID.Archmage:
                ProtoWriter.WriteInt32(126, writer);
                break;
            case global::ID.Headquarters:
                ProtoWriter.WriteInt32(127, writer);
                break;
            case global::ID.Headquarters_Combat:
                ProtoWriter.WriteInt32(128, writer);
                break;
            case global::ID.Crystal_Health:
                ProtoWriter.WriteInt32(130, writer);
                break;
            case global::ID.Crystal_Attack:
                ProtoWriter.WriteInt32(131, writer);
                break;
            case global::ID.Crystal_Thorns:
                ProtoWriter.WriteInt32(132, writer);
                break;
            case global::ID.Crystal_Blood:
                ProtoWriter.WriteInt32(133, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, obj);
                break;
        }
    }
    /// <summary>
    /// Reads one ID varint at the reader's position. The obj argument is not read, and a number in
    /// a gap of the table, such as 19, throws.
    /// </summary>
    private static global::ID Read(in global::ID obj, ProtoReader reader)
    {
        int number = reader.ReadInt32();
        global::ID result = ID.Archmage;
        switch (number)
        {
            case 0:
                result = global::ID.None;
                break;
            case 1:
                result = global::ID.GoblinMelee;
                break;
            case 2:
                result = global::ID.GoblinRanged;
                break;
            case 3:
                result = global::ID.Orc;
                break;
            case 4:
                result = global::ID.Troll;
                break;
            case 9:
                result = global::ID.Swordman;
                break;
            case 10:
                result = global::ID.Crossbow;
                break;
            case 11:
                result = global::ID.Ironclad;
                break;
            case 12:
                result = global::ID.HeroSwing;
                break;
            case 13:
                result = global::ID.Heal;
                break;
            case 14:
                result = global::ID.Fireball;
                break;
            case 15:
                result = global::ID.Rage;
                break;
            case 16:
                result = global::ID.Quake;
                break;
            case 17:
                result = global::ID.Bridge;
                break;
            case 18:
                result = global::ID.Sheild;
                break;
            case 20:
                result = global::ID.Magic_heal;
                break;
            case 21:
                result = global::ID.Magic_fireball;
                break;
            case 23:
                result = global::ID.Magic_ground;
                break;
            case 24:
                result = global::ID.Magic_island;
                break;
            case 25:
                result = global::ID.Champion_Combat;
                break;
            case 26:
                result = global::ID.Store_Gold;
                break;
            case 27:
                result = global::ID.Store_Wood;
                break;
            case 28:
                result = global::ID.Store_Stone;
                break;
            case 29:
                result = global::ID.Store_Iron;
                break;
            case 30:
                result = global::ID.Mine_Gold;
                break;
            case 31:
                result = global::ID.Mine_Wood;
                break;
            case 32:
                result = global::ID.Mine_Stone;
                break;
            case 33:
                result = global::ID.Mine_Iron;
                break;
            case 34:
                result = global::ID.SpellBook;
                break;
            case 35:
                result = global::ID.StoreGold_Combat;
                break;
            case 36:
                result = global::ID.StoreWood_Combat;
                break;
            case 37:
                result = global::ID.StoreStone_Combat;
                break;
            case 38:
                result = global::ID.StoreIron_Combat;
                break;
            case 39:
                result = global::ID.MineGold_Combat;
                break;
            case 40:
                result = global::ID.MineWood_Combat;
                break;
            case 41:
                result = global::ID.MineStone_Combat;
                break;
            case 42:
                result = global::ID.MineIron_Combat;
                break;
            case 43:
                result = global::ID.HumanCamp;
                break;
            case 44:
                result = global::ID.HeroCamp;
                break;
            case 45:
                result = global::ID.Castle_Combat;
                break;
            case 46:
                result = global::ID.Lab_Combat;
                break;
            case 47:
                result = global::ID.SpellBook_Combat;
                break;
            case 48:
                result = global::ID.HumanCamp_Combat;
                break;
            case 49:
                result = global::ID.HeroCamp_Combat;
                break;
            case 50:
                result = global::ID.OrcCamp_Combat;
                break;
            case 51:
                result = global::ID.Castle;
                break;
            case 52:
                result = global::ID.Lab;
                break;
            case 53:
                result = global::ID.Enchantress_Combat;
                break;
            case 54:
                result = global::ID.Portal_Combat;
                break;
            case 55:
                result = global::ID.Portal;
                break;
            case 61:
                result = global::ID.Swordman_Hire;
                break;
            case 62:
                result = global::ID.Crossbow_Hire;
                break;
            case 63:
                result = global::ID.Ironclad_Hire;
                break;
            case 80:
                result = global::ID.Wall;
                break;
            case 81:
                result = global::ID.ArrowTower;
                break;
            case 82:
                result = global::ID.Castle_Demon;
                break;
            case 84:
                result = global::ID.Champion;
                break;
            case 85:
                result = global::ID.Enchantress;
                break;
            case 87:
                result = global::ID.Hideout;
                break;
            case 93:
                result = global::ID.Mage;
                break;
            case 94:
                result = global::ID.Mage_Hire;
                break;
            case 95:
                result = global::ID.Scaffold;
                break;
            case 96:
                result = global::ID.SpawnEffect;
                break;
            case 97:
                result = global::ID.Shaman;
                break;
            case 107:
                result = global::ID.Decor1x1;
                break;
            case 108:
                result = global::ID.Decor2x2;
                break;
            case 109:
                result = global::ID.Worker;
                break;
            case 110:
                result = global::ID.HighLight;
                break;
            case 111:
                result = global::ID.DemonCamp_Combat;
                break;
            case 112:
                result = global::ID.Swordemon;
                break;
            case 113:
                result = global::ID.SpawnEffect_Small;
                break;
            case 114:
                result = global::ID.TowerArrow_Base;
                break;
            case 115:
                result = global::ID.FlameTower;
                break;
            case 116:
                result = global::ID.TowerFlame_Base;
                break;
            case 118:
                result = global::ID.CityWall;
                break;
            case 119:
                result = global::ID.MageTower;
                break;
            case 120:
                result = global::ID.TowerMage_Base;
                break;
            case 121:
                result = global::ID.LootChest;
                break;
            case 122:
                result = global::ID.DecorWall;
                break;
            case 123:
                result = global::ID.ArtLab_Combat;
                break;
            case 124:
                result = global::ID.ArtLab;
                break;
            case 125:
                result = global::ID.MageCamp_Combat;
                break;
            case 126:
                result = global::ID.Archmage;
                break;
            case 127:
                result = global::ID.Headquarters;
                break;
            case 128:
                result = global::ID.Headquarters_Combat;
                break;
            case 130:
                result = global::ID.Crystal_Health;
                break;
            case 131:
                result = global::ID.Crystal_Attack;
                break;
            case 132:
                result = global::ID.Crystal_Thorns;
                break;
            case 133:
                result = global::ID.Crystal_Blood;
                break;
            default:
                reader.ThrowEnumException(typeof(global::ID), number);
                break;
        }
        return result;
    }
    /// <summary>
    /// Writes a bare TutorialLines value as field 1, using codes -3 to 4.
    /// </summary>
    private static void Write(in global::TutorialLines obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        switch (obj)
        {
            case global::TutorialLines.gender:
                ProtoWriter.WriteInt32(-3, writer);
                break;
            case global::TutorialLines.pay:
                ProtoWriter.WriteInt32(-2, writer);
                break;
            case global::TutorialLines.none:
                ProtoWriter.WriteInt32(-1, writer);
                break;
            case global::TutorialLines.buildAltar:
                ProtoWriter.WriteInt32(0, writer);
                break;
            case global::TutorialLines.buildGold:
                ProtoWriter.WriteInt32(1, writer);
                break;
            case global::TutorialLines.hireUnits:
                ProtoWriter.WriteInt32(2, writer);
                break;
            case global::TutorialLines.usePortal:
                ProtoWriter.WriteInt32(3, writer);
                break;
            case global::TutorialLines.defTutor:
                ProtoWriter.WriteInt32(4, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, obj);
                break;
        }
    }
    /// <summary>
    /// Reads one TutorialLines varint at the reader's position and maps it back through the -3 to 4
    /// table. Unlisted codes throw, and the obj argument is not read.
    /// </summary>
    private static global::TutorialLines Read(in global::TutorialLines obj, ProtoReader reader)
    {
        int number = reader.ReadInt32();
        global::TutorialLines result = TutorialLines.gender;
        switch (number)
        {
            case -3:
                result = global::TutorialLines.gender;
                break;
            case -2:
                result = global::TutorialLines.pay;
                break;
            case -1:
                result = global::TutorialLines.none;
                break;
            case 0:
                result = global::TutorialLines.buildAltar;
                break;
            case 1:
                result = global::TutorialLines.buildGold;
                break;
            case 2:
                result = global::TutorialLines.hireUnits;
                break;
            case 3:
                result = global::TutorialLines.usePortal;
                break;
            case 4:
                result = global::TutorialLines.defTutor;
                break;
            default:
                reader.ThrowEnumException(typeof(global::TutorialLines), number);
                break;
        }
        return result;
    }

    /// <summary>
    /// protobuf-net calls this with a runtime type to choose the key for Serialize and Deserialize.
    /// A return of -1 tells the library that this model does not handle the type.
    /// </summary>
    protected override int GetKeyImpl(global::System.Type type)
    {
        int idx;
        if (knownTypes.TryGetValue(type, out idx))
        {
            return idx;
        }

        return -1;
    }

    /// <summary>
    /// Dispatches a key to the matching Write. Reference types are cast, structs such as Vector3
    /// and the pairs are unboxed, and boxed enums are unboxed as int and cast back to their enum
    /// type. A key with no case writes nothing.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        switch (key)
        {
            case 0:
                Write((global::PData)value, dest);
                break;
            case 1:
                Write((global::PScenario)value, dest);
                break;
            case 2:
                Write((global::PExploreScenario)value, dest);
                break;
            case 3:
                Write((global::PPlayer)value, dest);
                break;
            case 4:
                Write((global::PUnit)value, dest);
                break;
            case 5:
                Write((global::PUniqueUnit)value, dest);
                break;
            case 6:
                Write((global::PBuilding)value, dest);
                break;
            case 7:
                Write((global::PBarrack)value, dest);
                break;
            case 8:
                Write((global::PStore)value, dest);
                break;
            case 9:
                Write((global::PMine)value, dest);
                break;
            case 10:
                Write((global::PLab)value, dest);
                break;
            case 11:
                Write((global::PHeroCamp)value, dest);
                break;
            case 12:
                Write((global::PCastle)value, dest);
                break;
            case 13:
                Write((global::PMageTower)value, dest);
                break;
            case 14:
                Write((global::PUnitStack)value, dest);
                break;
            case 15:
                Write((global::PHero)value, dest);
                break;
            case 16:
                Write((global::PArt)value, dest);
                break;
            case 17:
                // The unboxed Vector3 is a copy, and the in parameter passes that copy on by
                // reference.
                Write((global::UnityEngine.Vector3)value, dest);
                break;
            case 18:
                Write((global::Serializer)value, dest);
                break;
            case 19:
                // Key 19 is the one GetKeyImpl returns for every PItem-derived class, so the PItem
                // root writer starts the nested subtype chain.
                Write((global::PItem)value, dest);
                break;
            case 20:
                Write((global::PvpInfo)value, dest);
                break;
            case 21:
                Write((global::SwagInfo)value, dest);
                break;
            case 22:
                Write((global::Bag)value, dest);
                break;
            case 23:
                Write((global::System.Collections.Generic.KeyValuePair<global::ID, int>)value, dest);
                break;
            case 24:
                Write((global::ResourceType)(int)value, dest);
                break;
            case 25:
                Write((global::System.Collections.Generic.KeyValuePair<int, int>)value, dest);
                break;
            case 26:
                Write((global::System.Collections.Generic.KeyValuePair<global::ResourceType, int>)value, dest);
                break;
            case 27:
                Write((global::System.Collections.Generic.KeyValuePair<string, global::PScenario>)value, dest);
                break;
            case 28:
                Write((global::System.Collections.Generic.KeyValuePair<global::TutorialLines, bool>)value, dest);
                break;
            case 29:
                Write((global::System.Collections.Generic.KeyValuePair<string, double>)value, dest);
                break;
            case 30:
                Write((global::AltarState)(int)value, dest);
                break;
            case 31:
                Write((global::System.Collections.Generic.KeyValuePair<global::ResourceType, float>)value, dest);
                break;
            case 32:
                Write((global::ID)(int)value, dest);
                break;
            case 33:
                Write((global::TutorialLines)(int)value, dest);
                break;
        }
    }
    /// <summary>
    /// Dispatches to the matching Read and returns the object it built, which can differ from value
    /// when the reader creates or converts an instance. For reference types, a null value makes the
    /// reader create the object. For value types, a missing value falls back to a fixed starting
    /// value.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        switch (key)
        {
            case 0: return Read((PData)value, source);
            case 1: return Read((PScenario)value, source);
            case 2: return Read((PExploreScenario)value, source);
            case 3: return Read((PPlayer)value, source);
            case 4: return Read((PUnit)value, source);
            case 5: return Read((PUniqueUnit)value, source);
            case 6: return Read((PBuilding)value, source);
            case 7: return Read((PBarrack)value, source);
            case 8: return Read((PStore)value, source);
            case 9: return Read((PMine)value, source);
            case 10: return Read((PLab)value, source);
            case 11: return Read((PHeroCamp)value, source);
            case 12: return Read((PCastle)value, source);
            case 13: return Read((PMageTower)value, source);
            case 14: return Read((PUnitStack)value, source);
            case 15: return Read((PHero)value, source);
            case 16: return Read((PArt)value, source);
            // Any value that is not a Vector3, including null, starts from Vector3.zero, so
            // components absent from the stream read as 0.
            case 17: return value is Vector3 v3 ? Read(v3, source) : Read(Vector3.zero, source);
            case 18: return Read((Serializer)value, source);
            // Key 19 returns the most derived object built from the nested chain; for example, a
            // hero record returns a PHero rather than a PItem.
            case 19: return Read((PItem)value, source);
            case 20: return Read((PvpInfo)value, source);
            case 21: return Read((SwagInfo)value, source);
            case 22: return Read((Bag)value, source);
            case 23: return value is System.Collections.Generic.KeyValuePair<ID, int> v23 ? Read(v23, source) : Read(default(KeyValuePair<ID, int>), source);
            // The enum keys pass a fixed starting value when value is not already of the enum
            // type. The enum readers ignore that argument, so the result comes from the stream
            // alone.
            case 24: return value is ResourceType v24 ? Read(v24, source) : Read(ResourceType.Essence, source);
            case 25: return value is System.Collections.Generic.KeyValuePair<int, int> v25 ? Read(v25, source) : Read(default(KeyValuePair<int, int>), source);
            case 26: return value is System.Collections.Generic.KeyValuePair<ResourceType, int> v26 ? Read(v26, source) : Read(default(KeyValuePair<ResourceType, int>), source);
            case 27: return value is System.Collections.Generic.KeyValuePair<string, PScenario> v27 ? Read(v27, source) : Read(default(KeyValuePair<string, PScenario>), source);
            case 28: return value is System.Collections.Generic.KeyValuePair<TutorialLines, bool> v28 ? Read(v28, source) : Read(default(KeyValuePair<TutorialLines, bool>), source);
            case 29: return value is System.Collections.Generic.KeyValuePair<string, double> v29 ? Read(v29, source) : Read(default(KeyValuePair<string, double>), source);
            case 30: return value is AltarState v30 ? Read(v30, source) : Read(AltarState.empty, source);
            case 31: return value is System.Collections.Generic.KeyValuePair<ResourceType, float> v31 ? Read(v31, source) : Read(default(KeyValuePair<ResourceType, float>), source);
            case 32: return value is ID v32 ? Read(v32, source) : Read(ID.Archmage, source);
            case 33: return value is TutorialLines v33 ? Read(v33, source) : Read(TutorialLines.gender, source);
        }
        // A key with no case returns null.
        return null;
    }
}
