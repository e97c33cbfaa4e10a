using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A GUIBarrackWindow widget that consists of one or more (is scalable) gui barrack stack of
/// unit queues. The barrack window also uses the scroll menu's navigation buttons
/// to move to other barracks.
/// </summary>
public class GUIBarrackWindow : Window
{
    //----------------------------------
    // STATIC VARIABLES
    //----------------------------------

    /// <summary>
    /// Stores the static instance of this class.
    /// </summary>
    public static GUIBarrackWindow instance;

    //----------------------------------
    // PRIVATE VARIABLES
    //----------------------------------

    [SerializeField]
    public UIToggle trainingMenuToggle; // the top tab containing the barrack training menu (GUIUnitMenu)

    [SerializeField]
    private UILabel recruitsCapacityLabel, totalWaitLabel, recruitsFinishButtonLabel; // the several main description labels

    [SerializeField]
    private UIScrollView aUnitsScrollView, tUnitsScrollView; // the scroll views for available and training units

    [SerializeField]
    public GUIItemList aUnitIcons, tUnitIcons; // the containers that stores the list of units/training units

    [SerializeField]
    private UIPanel trainingUnitsPanel; // the clickable tab containing the unit training queue

    [SerializeField]
    private UI2DSprite barrackIcon; // store the current icon but changes when navigating through barrack maps

    private int cachedBarrackUnitsCount; // stores the current unit count for establishing contextual conditions

    private CityMeleeData pendingUnit; // the most recently clicked unit by the player

    //----------------------------------
    // MONOBEHAVIOUR FUNCTIONS
    //----------------------------------

    private void Awake()
    {
        instance = this;
        // Five icons are created for each list up front; the refresh methods resize the lists to
        // the data.
        aUnitIcons.RefreshList(5);
        tUnitIcons.RefreshList(5);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    //----------------------------------
    // PUBLIC FUNCTIONS
    //----------------------------------
    public void RefreshRecruitsTotalWaitingLabel()
    {
        if (currentBuilding == null)
            return;

        // establish and exhibit the total waiting time for finishing all training units
        float totalTime = Production.GetTotalTrainingTime(currentBuilding.pData as PBarrack);
        // Uses the static instance rather than this, so it assumes this window is that instance.
        instance.totalWaitLabel.text = GUIManager.BuildTimeLeftLabel(0, totalTime);
        recruitsFinishButtonLabel.Localize();
        // "{re}" fills {0} and the gem price fills {1}.
        recruitsFinishButtonLabel.text = string.Format(recruitsFinishButtonLabel.text, "{re}", Production.GetTimeGemPrice(totalTime));
    }

    // a generic C# static function for science, barrack, etc. that is called when certain registered events are listened
    public static void PumpButton(GUIItemList list, CityMeleeData ut)
    {
        foreach (GUIItem a in list.list)
        {
            UnitIcon b = (UnitIcon)a;
            if (b.ut == ut)
            {
                b.Pump();
            }
        }
    }

    // an event handler upon clicking a unit item
    public void OrderUnit(CityMeleeData ut)
    {
        pendingUnit = ut;
        PBarrack barrack = currentBuilding.pData as PBarrack;
        // The free room is divided by the room one unit needs; integer division already truncates,
        // so FloorToInt changes nothing. For example, capacity 20 with 13 used and 3 room per unit
        // gives 2.
        int amount = Mathf.FloorToInt((Production.GetBarrackCapacity(barrack) - Production.GetBarrackUnitAmount(barrack)) / (ut.data as MeleeData).hireRoom);
        if (amount > 0)
        {
            OrderUnitRefresh();
        }
        else
        {
            TextGUI.instance.ShowMessage("gui_warning_nobarrackcapacity");
        }
    }

    // this function is refreshed upon buying increment
    public void OrderUnitRefresh(int newAmount = 1)
    {
        PBarrack barrack = currentBuilding.pData as PBarrack;
        int amount = Mathf.FloorToInt((Production.GetBarrackCapacity(barrack) - Production.GetBarrackUnitAmount(barrack)) / (pendingUnit.data as MeleeData).hireRoom);
        // The room is recomputed here because this method also runs when the amount is raised.
        Production.instance.PayForUnits(OrderUnitConfirm, OrderUnitCancel, amount, pendingUnit, newAmount);
    }

    // called when a unit order is confirmed and processed through payment check with sufficiency conditions, called by popup
    private void OrderUnitConfirm(int amount)
    {
        CityMeleeData ut = pendingUnit;
        PBarrack barrack = currentBuilding.pData as PBarrack;
        // A negative amount queues one unit for training; any other amount adds that many units
        // directly, without the queue.
        if (amount < 0)
        {
            Production.instance.OrderUnit(barrack, ut);
            RefreshUnitsQueue();
        }
        else
        {
            Production.instance.AddUnits(barrack, ut, amount);
        }
        RefreshAvailableUnits();
        RefreshLabels();
        PumpButton(tUnitIcons, ut);
    }

    // called when the program is evaluated to be unable to aquire payment for the unit, called by popup
    private void OrderUnitCancel()
    {
        pendingUnit = null;
    }

    // an event handler upon clicking a unit item
    // , which will evaluate if said unit could be dismissed and refund resources accordingly
    public void UnitDismiss(CityMeleeData ut)
    {
        pendingUnit = ut;
        // Assumes a stack for this unit exists; the dismiss handler is set only when the amount is
        // above zero.
        int amount = (currentBuilding as Barrack).pData.units.Find(delegate (PUnitStack u) { return u.id == ut.ID; }).amount;
        PopupGUI.instance.ShowUnitDismissRange(ut, UnitDismissConfirm, amount, null);
    }

    // for confrimation upon finalizing unit dismissal, if the remaining is zero,
    // then we remove the PUnitStack as well
    private void UnitDismissConfirm(int amount)
    {
        PUnitStack pstack = (currentBuilding as Barrack).pData.units.Find(delegate (PUnitStack u) { return u.id == pendingUnit.ID; });
        // An amount larger than the stack drives it below 1, and the stack is removed.
        pstack.amount -= amount;
        if(pstack.amount < 1)
        {
            (currentBuilding as Barrack).pData.units.Remove(pstack);
        }
        RefreshAvailableUnits();
        RefreshUnitsQueue();
        RefreshLabels();
        (currentBuilding as Barrack).Repopulate();
        Production.UpdateBarrackProgress(currentBuilding.pData as PBarrack);
    }

    // pressed on a unit in training queue to cancel it, adding a refund to cost
    public void CancelUnit(CityMeleeData ut)
    {
        PBarrack pb = currentBuilding.pData as PBarrack;
        // Refunds only the gold slot, at the hire price for the player's current level of this
        // unit, which must be 1 or higher.
        Production.AddToPlayer(new int[] { 0, 0, 0, ut.hirePrice[PPlayer.getLevel(ut.ID) - 1], 0 });
        Production.instance.CancelUnit(pb, ut);
        RefreshAvailableUnits();
        RefreshUnitsQueue();
        RefreshLabels();
    }
    
    // hides the parents show function, calling static gui scroll fuctions to initiate default settings/layout
    public new void Show()
    {
        base.Show();
        // Unsubscribing first keeps repeated Show calls from adding the handler twice.
        Production.onUnitPop -= UnitsChangedRefresh;
        Production.onUnitPop += UnitsChangedRefresh;
        GUIManager.scrollMenu.Show(false, true, false, true, ShowPrevBarrack, ShowNextBarrack, Hide, null);
        barrackIcon.sprite2D = GUIManager.instance.barracksButtons[(currentBuilding as Barrack).index];
        RefreshAvailableUnits();
        tUnitsScrollView.SetDragAmount(0, 0, false);
        RefreshUnitsQueue();
        RefreshLabels();
    }

    // overrides the parents hiding function, essentially the default closing menu through input
    public override void Hide()
    {
        base.Hide();
        trainingMenuToggle.value = false; // sets the clickable button to false
        Production.onUnitPop -= UnitsChangedRefresh; // hiding should always equal to no longer listening to unit pops anyways
    }

    // event handling upon popping a unit
    private void UnitsChangedRefresh(PBarrack barrack, CityMeleeData ut)
    {
        // Pops from other barracks are ignored.
        if (barrack == currentBuilding.pData as PBarrack)
        {
            // An open finish-now popup is closed once the queue empties, and its tick refresh is
            // unsubscribed.
            if (barrack.queue.Count == 0 && PopupGUI.instance.finishNowIsPending)
            {
                PopupGUI.instance.HidePopup();
                Production.onTick -= RefreshPayWindow;
            }
            RefreshAvailableUnits();
            RefreshUnitsQueue();
            RefreshLabels();
            GUIBarrackWindow.PumpButton(this.aUnitIcons, ut);
        }
    }

    // called to update the list of available unit
    private void RefreshAvailableUnits()
    {
        // set
        PBarrack pb = currentBuilding.pData as PBarrack;
        List<CityMeleeData> uDatas = Item.GetAll<CityMeleeData>();
        int arrayCount = uDatas.Count;
        aUnitIcons.RefreshList(arrayCount);
        aUnitsScrollView.SetDragAmount(0, 0, false);

        int index = 0;
        // Reset here and accumulated from the available stacks; RefreshUnitsQueue adds the queue,
        // and RefreshLabels then overwrites it.
        cachedBarrackUnitsCount = 0;
        foreach (CityMeleeData ut in uDatas)
        {
            PUnitStack pustack = pb.units.Find(delegate (PUnitStack u) { return u.id == ut.ID; });
            int amount = pustack != null ? pustack.amount : 0;
            bool unlocked = Player.checkProgress(ut.appear);
            ((UnitIcon)aUnitIcons[index]).SetUnitIcon(index, amount, ut.activIcon, ut, OrderUnit, UnitInfo, true, unlocked, null, false,
                amount > 0 ? UnitDismiss : (UnitIcon.EventHandler)null);
            cachedBarrackUnitsCount += amount * (ut.data as MeleeData).hireRoom;
            index++;
        }
    }

    public void RefreshUnitsQueue()
    {
        PBarrack pb = currentBuilding.pData as PBarrack;
        if (!trainingUnitsPanel.gameObject.activeInHierarchy)
            trainingMenuToggle.value = false; // sets the clickable button to false

        int arrayCount = pb.queue.Count;
        // Captured before the toggle is recomputed, so the panel animation plays only when the
        // queue goes from empty to filled.
        bool isStateEmpty = !trainingMenuToggle.value;
        tUnitIcons.RefreshList(arrayCount);

        int index = 0;
        foreach (PUnitStack unit in pb.queue)
        {
            TrainingUnitIcon tui = (TrainingUnitIcon)tUnitIcons[index];
            CityMeleeData ut = Item.GetAll<CityMeleeData>().Find(delegate (CityMeleeData u) { return u.ID == unit.id; });
            tui.SetUnitIcon(index, unit.amount, ut.activIcon, ut, null, null, false, true, "+{0}", false, null);
            if (index == 0)
            {
                // The progress bar is bound a frame later, after the list refresh has settled.
                StartCoroutine(SubscribeRoutine(tui));
            }
            cachedBarrackUnitsCount += unit.amount * (ut.data as MeleeData).hireRoom;
            index++;
        }
        trainingMenuToggle.value = arrayCount != 0; // sets the clickable button to true or false
        if (isStateEmpty && trainingMenuToggle.value)
        {
            trainingUnitsPanel.animation.Play();
        }
    }

    private System.Collections.IEnumerator SubscribeRoutine(TrainingUnitIcon tui)
    {
        yield return new WaitForEndOfFrame();
        tui.SetProgressBar(currentBuilding.pData as PBarrack);
    }

    // whenever a barrack navigation is clicked, we set the next barrack accordingly in the cached list
    public void ShowNextBarrack()
    {
        int currentIndex = Production.barracks.FindIndex(delegate (PBarrack b) { return b.unit == currentBuilding; });
        int i = currentIndex + 1;
        if (i >= Production.barracks.Count)
            i = 0;

        // A barrack at level 0 is skipped by recursing; if availableBarracksAmount is above 0
        // while every barrack is at level 0, this recursion never ends.
        if (Production.barracks[i].level == 0)
        {
            if (Production.availableBarracksAmount > 0)
            {
                // Moves the current building to the skipped barrack so the recursion starts from
                // it.
                GUIManager.instance.currentBuilding = Production.barracks[i].unit;
                ShowNextBarrack();
            }
        }
        else
        {
            GUIManager.instance.SelectBuilding(Production.barracks[i].unit, false);
        }
    }

    // whenever a barrack navigation is clicked, we set the previous barrack accordingly in the cached list
    public void ShowPrevBarrack()
    {
        int currentIndex = Production.barracks.FindIndex(delegate (PBarrack b) { return b.unit == currentBuilding; });
        int i = currentIndex - 1;
        if (i < 0)
            i = Production.barracks.Count - 1;

        if (Production.barracks[i].level == 0)
        {
            if (Production.availableBarracksAmount > 0)
            {
                GUIManager.instance.currentBuilding = Production.barracks[i].unit;
                ShowPrevBarrack();
            }
        }
        else
        {
            GUIManager.instance.SelectBuilding(Production.barracks[i].unit, false);
        }
    }

    // overrides the parents label refresh function
    public override void RefreshLabels()
    {
        if (!currentBuilding)
            return;

        int maxHireRoom = Production.GetBarrackCapacity(currentBuilding.pData as PBarrack),
            hireRoomTaken = Production.GetBarrackUnitAmount(currentBuilding.pData as PBarrack);
        // Replaces the value computed by the refresh methods, so the label shows
        // GetBarrackUnitAmount.
        cachedBarrackUnitsCount = hireRoomTaken;

        // The navigation buttons appear only when more than one barrack is available.
        GUIManager.scrollMenu.ShowPrevNext(Production.availableBarracksAmount > 1);
        GUIManager.scrollMenu.titleLabel.localize.key = "gui_barrack_title_label";
        GUIManager.scrollMenu.titleLabel.Localize();
        GUIManager.scrollMenu.AddTitleData((currentBuilding as Barrack).index + 1);
        recruitsCapacityLabel.Localize();
        recruitsCapacityLabel.text = string.Format(recruitsCapacityLabel.text, cachedBarrackUnitsCount, maxHireRoom);
    }

    public void CompleteQueue()
    {
        RefreshPayWindow();
        // The pay window is rebuilt every tick so the price follows the remaining time; the
        // confirm, cancel and queue-empty paths each unsubscribe it.
        Production.onTick += RefreshPayWindow;
    }

    private void RefreshPayWindow()
    {
        float totalTime = Production.GetTotalTrainingTime(currentBuilding.pData as PBarrack);
        Production.instance.Pay(totalTime, CompleteQueueConfirm, CompleteQueueCancel, false);
    }

    private void CompleteQueueConfirm()
    {
        Production.instance.CompleteAllQueues((currentBuilding as Barrack).index);
        RefreshAvailableUnits();
        RefreshUnitsQueue();
        RefreshLabels();
        Production.onTick -= RefreshPayWindow;
    }

    private void CompleteQueueCancel()
    {
        Production.onTick -= RefreshPayWindow;
    }
    
    public void UnitInfo(CityMeleeData cityMeleeData)
    {
        trainingMenuToggle.value = false;
        // Returning from the info window reopens this window through Show.
        GUIInfoWindow.instance.returnFunc = Show;
        GUIInfoWindow.instance.Show(cityMeleeData);
    }
}
