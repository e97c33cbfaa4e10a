/*
 * Carries the player's live state, kept in static fields, through protobuf saves. OnSave copies
 * the statics into the numbered instance fields before writing, and OnLoad copies them back; each
 * assignment shares the same dictionary and bag objects rather than copying them. firstInit builds
 * the state for a new player, and the helpers read and update unit grades and the first-visit
 * date.
 */
using System;
using System.Collections.Generic;
using ClientServerCommunication;
using ProtoBuf;
using UnityEngine;

[ProtoContract]
public class PPlayer : PData
{
    [ProtoMember(1)] public double _lastVisitTime;
    [ProtoMember(2)] public int _castleLevel;
    [ProtoMember(3)] public Dictionary<int, int> _unitGrades = new Dictionary<int, int>();
    [ProtoMember(4)] public bool _man;
    [ProtoMember(5)] public bool _firstStart;
    [ProtoMember(6)] public Dictionary<ResourceType, int> _resources;
    [ProtoMember(7)] public Dictionary<int, int> _episodeProgress;
    [ProtoMember(8)] public Dictionary<string, PScenario> _savedScenarios = new Dictionary<string, PScenario>();
    [ProtoMember(9)] public Dictionary<TutorialLines, bool> _tutorialComplete;
    [ProtoMember(10)] public Dictionary<string, double> _scenariosUnlock = new Dictionary<string, double>();
    [ProtoMember(11)] public string _name;
    [ProtoMember(12)] public PvpInfo[] _pvpEnemies;
    [ProtoMember(13)] public Bag _bag = new Bag();
    [ProtoMember(14)] public Bag _tbag = new Bag(); //PvpBag
    
    public static double lastVisitTime;

    public static bool man = true;
    /// <summary>
    /// Reads come from Production; the setter drops its value, so the assignments in firstInit and
    /// OnLoad do not change it.
    /// </summary>
    public static int castleLevel { get { return Production.castleLevel; } set { } }

    public static Dictionary<int, int> unitGrades;
    public static Dictionary<ResourceType, int> resources;
    public static Dictionary<int, int> episodeProgress;
    public static Dictionary<string, PScenario> savedScenarios;
    public static Dictionary<TutorialLines, bool> tutorialComplete;
    public static Dictionary<string, double> scenariosUnlock; 

    public static bool firstStart = true;
    public static string name;
    public static PvpInfo[] pvpEnemies;
    public static Bag bag;
    public static Bag tbag;
    
    public static int getLevel(int id)
    {
        // Unit IDs with no stored grade count as level 1, also before any grades are loaded.
        if (unitGrades != null && unitGrades.ContainsKey(id)) return unitGrades[id];
        return 1;
    }

    public static void setLevel(int id, int level)
    {
        // Creates the map on first use, then inserts or overwrites the entry.
        if (unitGrades == null) unitGrades = new Dictionary<int, int>();
        if (unitGrades.ContainsKey(id)) unitGrades[id] = level;
        else unitGrades.Add(id, level);
    }
    
    public static DateTime GetFirstVisitDate()
    {
        DateTime tmp_date;
        try
        {
            tmp_date = DateTime.FromOADate(lastVisitTime);
            // lastVisitTime is an OLE Automation date; the default 0 converts to a year before
            // 2000, so it is reset to now and stored.
            if(tmp_date.Year < 2000)
            {
                tmp_date = DateTime.Now;
                lastVisitTime = tmp_date.ToOADate();   
            }
        }
        catch (Exception)
        {
            // Out-of-range values make FromOADate throw, and they are handled the same way.
            tmp_date = DateTime.Now;
            lastVisitTime = tmp_date.ToOADate();   
        }
        return tmp_date;
    }

    public static void firstInit()
    {
        PPlayer.firstStart = true;
        lastVisitTime = DateTime.Now.ToOADate();
        castleLevel = 1;
        unitGrades = new Dictionary<int, int>();
        resources = new Dictionary<ResourceType, int>();
        // A new player starts with 500 gems and every other listed resource at zero.
        resources[ResourceType.Gold] = 000;
        resources[ResourceType.Iron] = 000;
        resources[ResourceType.Wood] = 000;
        resources[ResourceType.Stone] = 000;
        resources[ResourceType.Gem] = 500;
        resources[ResourceType.Token] = 000;
        resources[ResourceType.RatingTD] = 000;
        resources[ResourceType.RatingPvP] = 000;
        resources[ResourceType.Essence] = 0;
        resources[ResourceType.Shard] = 0;

        episodeProgress = new Dictionary<int, int>();
        // One zero entry per story episode; DataLoader reads entry 0 to detect an unplayed
        // profile.
        for (int i = 0; i < Static.instance.story.episodes.Count; i++)
            episodeProgress.Add(i, 0);

        savedScenarios = new Dictionary<string, PScenario>();
        scenariosUnlock = new Dictionary<string, double>();

        tutorialComplete = new Dictionary<TutorialLines, bool>();
        foreach(TutorialLines type in Enum.GetValues(typeof(TutorialLines)))
            tutorialComplete[type] = false;

        name = string.Empty;
        // Empty bags, as OnLoad sizes them.
        bag = new Bag { art = new PArt[Bag.artLimit] };
        // Bag resizes any array not fifteen long on its first count or pack, so this one slot
        // becomes fifteen then.
        tbag = new Bag { art = new PArt[1] };
    }

    public override void OnSave()
    {
        // Called by Serializer.SerializePlayer just before writing; without it the saved fields
        // would hold stale values.
        _lastVisitTime = lastVisitTime;
        _castleLevel = castleLevel;
        _unitGrades = unitGrades;
        _man = man;
        _firstStart = firstStart;
        _resources = resources;
        _episodeProgress = episodeProgress;
        _savedScenarios = savedScenarios;
        _tutorialComplete = tutorialComplete;
        _scenariosUnlock = scenariosUnlock;
        _name = name;
        _pvpEnemies = pvpEnemies;
        _bag = bag;
        _tbag = tbag;
    }

    public override void OnLoad()
    {
        // Runs for every loaded PPlayer in list order, so with several the last one wins.
        lastVisitTime = _lastVisitTime;
        castleLevel = _castleLevel;
        unitGrades = _unitGrades;
        man = _man;
        firstStart = _firstStart;
        resources = _resources;
        episodeProgress = _episodeProgress;
        savedScenarios = _savedScenarios;
        tutorialComplete = _tutorialComplete;
        scenariosUnlock = _scenariosUnlock;
        name = _name;
        pvpEnemies = _pvpEnemies;
        bag = _bag;
        tbag = _tbag;
        
        // Fills a loaded profile that lacks bag arrays or these resource keys, so later code can
        // index them.
        if (bag.art == null) bag.art = new PArt[Bag.artLimit];
        if (tbag.art == null) tbag.art = new PArt[1];

        if (!resources.ContainsKey(ResourceType.Shard)) resources[ResourceType.Shard] = 0;
        if (!resources.ContainsKey(ResourceType.Essence)) resources[ResourceType.Essence] = 0;
    }
}
