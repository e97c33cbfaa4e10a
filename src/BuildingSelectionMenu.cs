/*
 * Holds inspector-assigned references for a building selection menu: two alpha tweeners, a grid
 * and a panel, five buttons, a label and two interact icon sprites.
 */
using UnityEngine;

public class BuildingSelectionMenu : MonoBehaviour
{
    #region Variables
    // Serialized ------------
    [SerializeField]
    private TweenAlpha buildingSelectionTweener;
    [SerializeField]
    private TweenAlpha interactIconTweener;
    [SerializeField]
    private UIGrid buildingSelectionGrid;
    [SerializeField]
    private UIPanel buildingSelectionPanel;
    [SerializeField]
    private UIButton buildingInteractButton;
    [SerializeField]
    private UIButton buildingInfoButton;
    [SerializeField]
    private UIButton buildingUpgradeButton;
    [SerializeField]
    private UIButton buildingUpgradeFinishButton;
    [SerializeField]
    private UIButton buildingCancelButton;
    [SerializeField]
    private UILabel buildingSelectionLabel;
    [SerializeField]
    private Sprite defaultInteractIcon;
    [SerializeField]
    private Sprite portalInteractIcon;
    #endregion

    #region Functions
    private void Start()
    {
    	
    }

    private void Update()
    {
    	
    }
    #endregion
}
