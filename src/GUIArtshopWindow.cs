using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A GUIArtshopWindow widget that parses all the crystal crafting settings. This window
/// encapsulates the artifact inventory slots and a destruction slot.
/// </summary>
public class GUIArtshopWindow : Window
{
    //----------------------------------
    // STATIC VARIABLES
    //----------------------------------

    /// <summary>
    /// Stores the static instance of this class.
    /// </summary>
    public static GUIArtshopWindow instance;

    //----------------------------------
    // PRIVATE VARIABLES
    //----------------------------------

    [SerializeField]
    private InventorySlot destructionSlot; // the inventory to destory upon dragging an artifact into it

    [SerializeField]
    private GUIItemList inventorySlotList; // the artifact inventory icons

    [SerializeField]
    private List<AltarPillarNode> pillarNodes = new List<AltarPillarNode>(); // stores all node sprites that make up the altar pillar

    [SerializeField]
    private UI2DSprite[] resourcesIcons, craftResourcesIcons, premiumCraftResourcesIcons; // exhibiting the player's in-game resource

    [SerializeField]
    private UILabel[] resourcesLabels, craftResourcesLabels, premiumCraftResourcesLabels; // description labels for player's ingame resource

    [SerializeField]
    private UIGrid resourcesGrid, craftResourcesGrid, premiumCraftResourcesGrid; // the container making up the resource labels

    [SerializeField]
    private UISlider leftPillarSlider, rightPillarSlider; // exhibiting a slider bar using energy level as factor

    [SerializeField]
    private UILabel craftProbabilityLabel, premiumCraftProbabilityLabel; // exhibitng the relative failure chance for upgrading artifacts

    [SerializeField]
    private UI2DSprite[] altarCoreSprites; // background consisting of main altar sprite & secondary energy cores

    private DraggableGUIItem currentDrag; // accuired when a click event is registered (dragging), released when droped

    private float targetFill = -1f; // the explicit percentage of the pillar bar for energy level

    //----------------------------------
    // MONOBEHAVIOUR FUNCTIONS
    //----------------------------------

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    //----------------------------------
    // PUBLIC FUNCTIONS
    //----------------------------------

    public void Craft()
    {
        CrystalCraft.tryCraft(false);
    }

    public void PremiumCraft()
    {
        CrystalCraft.tryCraft(true);
    }

    public void Destroy()
    {
        // harvest stored artifact from destruction slot
        PArt artifact = destructionSlot.bag.art[destructionSlot.index];
        if(artifact == null)
        {
            return;
        }
        // Remains are paid out before the artifact is removed, because getRemains needs the
        // artifact.
        Production.AddToPlayer(CrystalCraft.getRemains(artifact));
        PItem.Remove(artifact); // destroy artifact
        // The slot is cleared by hand after PItem.Remove.
        destructionSlot.bag.art[destructionSlot.index] = null; // make slot empty
        RefreshLabels();
    }

    //overrides the parents label refresh function
    public override void RefreshLabels()
    {
        // refresh we exhibit the alter as the artshop building
        PBuilding building = PItem.GetAll<PBuilding>().Find(delegate (PBuilding b) { return b.id == BuildingId.ARTSHOP; });
        int altarLvl = building.level;
        PaperMenu.instance.titleLabel.localize.key = "gui_artshop_title";
        PaperMenu.instance.titleLabel.Localize();
        // Localized before formatting so the level fills the template's placeholder.
        PaperMenu.instance.titleLabel.text = string.Format(PaperMenu.instance.titleLabel.text, altarLvl);

        // the following refreshes the artifact inventory container
        Bag bag = PPlayer.bag;
        int invSlotLimit = bag.art.Length;
        inventorySlotList.RefreshList(invSlotLimit);
        List<ArtData> artDataList = Item.GetAll<ArtData>();
        for(int i = 0; i < invSlotLimit; i++)
        {
            InventorySlot slot = (InventorySlot)inventorySlotList[i];
            if(bag.art[i] != null)
            {
                // Filled slots get drag-start, drag-end and drop handlers plus a click handler;
                // empty slots get no drag-start and no click handler, so they can receive a drop
                // but cannot start a drag.
                slot.Set(i, OnDragStart, OnDragEnd, OnDrop);
                ArtData artData = artDataList.Find(delegate (ArtData a) { return a.ID == bag.art[i].id; });
                // The icon is chosen by artifact level, so the level must be a valid index into
                // artData.icon.
                slot.Set(artData.icon[bag.art[i].level], bag.art[i].grade, bag, ArtifactInfo);
            }
            else
            {
                slot.Set(i, null, OnDragEnd, OnDrop);
                slot.Set(null, 0, bag, null);
            }
        }

        // for destruction, we always exhibit the new artifact upon visitor's updated click event
        bag = PPlayer.tbag;
        if (bag.art[0] != null)
        {
            destructionSlot.Set(0, OnDragStart, OnDragEnd, OnDrop);
            ArtData artData = artDataList.Find(delegate (ArtData a) { return a.ID == bag.art[0].id; });
            destructionSlot.Set(artData.icon[bag.art[0].level], bag.art[0].grade, bag, ArtifactInfo);
        }
        else
        {
            destructionSlot.Set(0, null, OnDragEnd, OnDrop);
            destructionSlot.Set(null, 0, bag, null);
        }

        // refresh the altar pillar bar by factoring in the current energy level
        for (int i = 0; i < pillarNodes.Count; i++)
        {
            // The comparison uses i % 5, so the pillar nodes are treated in repeating groups of
            // five.
            pillarNodes[i].Set(i % 5 > CrystalCraft.eLimit);
        }
        // Base fill with zero energy; each energy level adds 0.2, so level 2 gives 0.185 + 0.4 =
        // 0.585.
        float altarCoreLitness = 0.185f;
        // targetFill starts at -1, so on the first refresh both sliders snap to the base fill and
        // are not animated.
        if (targetFill < 0)
        {
            rightPillarSlider.value = leftPillarSlider.value = targetFill = altarCoreLitness;
        }
        float targetPercentage = altarCoreLitness + 0.2f * CrystalCraft.energyLevel;
        if (targetPercentage != targetFill)
        {
            // Started and stopped by name, so a run already in progress ends here.
            StopCoroutine("changePillars");
            targetFill = targetPercentage;
            StartCoroutine("changePillars");
        }

        // exhibit probability chance
        craftProbabilityLabel.text = string.Format(Localization.Get("gui_artshop_probability"), 100 - (CrystalCraft.failChance * 100));
        premiumCraftProbabilityLabel.text = string.Format(Localization.Get("gui_artshop_probability"), 100);

        // exhibit resources
        int[] resources = new int[10];
        bool[] resourcesFlags = new bool[10];
        PPlayer.resources.TryGetValue(ResourceType.Essence, out resources[8]);
        PPlayer.resources.TryGetValue(ResourceType.Gold, out resources[3]);
        PPlayer.resources.TryGetValue(ResourceType.Gem, out resources[4]);
        PPlayer.resources.TryGetValue(ResourceType.Shard, out resources[9]);
        resourcesFlags[8] = resourcesFlags[3] = resourcesFlags[4] = resourcesFlags[9] = true;
        GUIManager.BuildResourceList(resources, resourcesIcons, resourcesLabels, resourcesGrid, resourcesFlags);

        // refresh craft normal
        EnumDictionary priceList = CrystalCraft.getPrice(false);
        resources = new int[10];
        // Reads gold without a key check, so the normal craft price must contain gold; shards are
        // optional.
        resources[3] = priceList[ResourceType.Gold];
        if (priceList.ContainsKey(ResourceType.Shard))
        {
            resources[9] = priceList[ResourceType.Shard];
        }
        GUIManager.BuildResourceList(resources, craftResourcesIcons, craftResourcesLabels, craftResourcesGrid, null);

        // refresh extra craft
        priceList = CrystalCraft.getPrice(true);
        resources = new int[10];
        resources[4] = priceList[ResourceType.Gem];
        GUIManager.BuildResourceList(resources, premiumCraftResourcesIcons, premiumCraftResourcesLabels, premiumCraftResourcesGrid, null);
    }

    // change the energy level state convierged with the new percentage, ticking time frame by frame
    private IEnumerator changePillars()
    {
        // Exact equality can end only because every step within 0.01 snaps both sliders to the
        // target.
        while (leftPillarSlider.value != targetFill || rightPillarSlider.value != targetFill)
        {
            // Moves 0.01 every 0.05 seconds, so a change of 0.2 takes about one second.
            yield return new WaitForSeconds(0.05f);
            if (Mathf.Abs(leftPillarSlider.value - targetFill) <= 0.01)
            {
                rightPillarSlider.value = leftPillarSlider.value = targetFill;
            }
            else if (leftPillarSlider.value > targetFill)
            {
                rightPillarSlider.value = leftPillarSlider.value = leftPillarSlider.value - 0.01f;
            }
            else
            {
                rightPillarSlider.value = leftPillarSlider.value = leftPillarSlider.value + 0.01f;
            }
        }
        yield return new WaitForEndOfFrame();
    }

    // overrides the parents show function, calling static gui paper fuctions to initiate default settings/layout
    public override void Show()
    {
        base.Show();
        // Only the close button is active; its handler is Hide.
        PaperMenu.instance.Show(false, true, false, true, null, null, Hide, null);
        RefreshLabels();
    }

    // overrides the parents hiding function, essentially the default closing menu through input
    public override void Hide()
    {
        base.Hide();
        CancelDrag();
    }

    public void ArtifactInfo(DraggableGUIItem d)
    {
        ArtifactUpgradeInfo(d, RefreshLabels);
    }

    // called when an artifact is clicked to initiate informational popups of that artifact class
    public static void ArtifactUpgradeInfo(DraggableGUIItem d, System.Action refreshFunc)
    {
        InventorySlot a = (InventorySlot)d;
        // Clicking an empty slot does nothing.
        if (a.bag.art[a.index] == null)
            return;

        PArt artifact = a.bag.art[a.index];
        List<ArtData> aData = Item.GetAll<ArtData>();
        ArtData attributes = aData.Find(delegate (ArtData b) { return (b.ID == artifact.id); });
        // Stays -1 when there is no upgrade price or no essence entry, and that marks the artifact
        // as not upgradable.
        int essenceUpgradePrice = -1;
        EnumDictionary priceList = CrystalCraft.getUpgradePrice(artifact);
        if (priceList != null)
        {
            if (!priceList.TryGetValue(ResourceType.Essence, out essenceUpgradePrice)) essenceUpgradePrice = -1;
        }
        // Upgradable only below the last level in attributes.value and only when an essence price
        // exists.
        bool upgradable = artifact.level < attributes.value.Length - 1 && essenceUpgradePrice != -1;
        if (upgradable)
        {
            PopupGUI.instance.ShowUpgrade(attributes, artifact, delegate () { CrystalCraft.tryGrade(artifact, refreshFunc); }, essenceUpgradePrice);
        }
        else
        {
            PopupGUI.instance.ShowUpgrade(attributes, artifact, null, -1);
        }
    }

    // called when a drag start event is registered, storing the clicked and temporary 
    public void OnDragStart(DraggableGUIItem d)
    {
        if (d == null)
            return;
        InventorySlot a = (InventorySlot)d;
        UICursor.Set(a.icon.sprite2D); // upon the click the cursor then displays the image of the dragged item
        // The slot stays hidden while dragging; CancelDrag shows it again.
        a.Hide(); // hide until released
        currentDrag = d;
    }

    public void OnDragEnd(DraggableGUIItem d)
    {
        CancelDrag();
    }

    // called when an artifact swap is registered
    public void OnDrop(DraggableGUIItem d)
    {
        // A drop with no drag in progress restores the dragged slot and makes no swap.
        if (d == null || currentDrag == null)
        {
            CancelDrag();
            return;
        }

        InventorySlot source = (InventorySlot)currentDrag;
        InventorySlot target = (InventorySlot)d;
        // Swapping works across bags, for example between the inventory and the destruction slot,
        // and dropping a slot onto itself changes nothing.
        PArt temp = target.bag.art[target.index];
        target.bag.art[target.index] = source.bag.art[source.index];
        source.bag.art[source.index] = temp;

        // currentDrag is cleared without calling Show on the source slot; RefreshLabels re-sets
        // the slots first.
        RefreshLabels();
        currentDrag = null;
        UICursor.Set(null);
    }

    private void CancelDrag()
    {
        InventorySlot a = currentDrag as InventorySlot;
        UICursor.Set(null);
        if(a)
        {
            a.Show();
        }
    }
}
