/*
 * Drives the cafe customisation screen in two steps: showing it puts the pads into customise mode
 * and asks the player to pick a slot, then CafeObjectPressed locks the camera onto that slot and
 * fills contentPanel with one CustomiseCell per candidate object. The cells are also tracked in
 * cafeController.cells, so both the child objects and that list are cleared before rebuilding.
 * BackButtonPressed returns to slot selection, and CloseButtonPressed restores the camera, swaps
 * back to the HUD and refreshes the cafe.
 */
using Callarix;
using System.Collections.Generic;
using Callarix.Hub;
using UnityEngine;

public class CafeCustomisationPanel : Panel {

	#region Inspector

	[Header("Customisation")]


	[SerializeField]
	private GameObject selectText;

    [SerializeField]
    private CafeController cafeController;
    

    [SerializeField]
    private Transform contentPanel;
    [SerializeField]
    private CustomiseCell customiseCell;


    [SerializeField]
    private GameObject cameraFollow;

    #endregion

    #region Protected Methods

    #region Unity

    protected override void OnShow ()
	{
        selectText.SetActive(true);

        cafeController.ChangeCustomiseState(true); // Change all pads in the cafe to show that they are customisable

        // Cells from an earlier visit are removed; Destroy only takes effect at the end of the
        // frame.
        foreach (Transform child in contentPanel)
        {
            Destroy(child.gameObject);
        }


    }

    void OnDisable()
    {
        // Runs whenever this component is disabled, so the pads leave customise mode however the
        // panel goes away.
        cafeController.ChangeCustomiseState(false);
    }

    #endregion

    #endregion

    #region Public Methods

    public void WallpaperButtonPressed()
    {
    }

    public void TrimButtonPressed()
    {
    }

    public void FloorsButtonPressed()
    {
    }

    public void CafeObjectPressed(List<CafeObject> objectsOfType, GameObject slot)
    {
        var furnitureSlot = slot.GetComponent<FurnitureSlot>();
        // Rugs are focused through their child mesh rather than the slot transform, so a rug slot
        // needs a MeshFilter beneath it.
        if (furnitureSlot != null && furnitureSlot.furnitureType == CafeObjectType.Rug)
        {
            ChangeCameraScrollStatus(false, slot.GetComponentInChildren<MeshFilter>().transform);
        }
        else
        {
            ChangeCameraScrollStatus(false, slot.transform); // Locks the camera
        }
      

        selectText.SetActive(false);
        var owned = false;
        var setActive = false;

        foreach (Transform child in contentPanel)
        {
            Destroy(child.gameObject);
        }
        // Cleared together with the child objects so the controller only holds cells for the
        // current slot.
        cafeController.cells.Clear();
       

         // Sorts the caller's list in place, higher OwnedStatus values first, which sets the order
         // of the cells.
         objectsOfType.Sort(delegate (CafeObject a, CafeObject b)
         {
             return b.OwnedStatus.CompareTo(a.OwnedStatus);
         });

        foreach (var cafeObject in objectsOfType)
        {
            setActive = false;

            
            // The item already placed in the slot; the cell with its ID is the one configured as
            // active.
            var existingObject = slot.GetComponentInChildren<CafeObject>();

            
            if (existingObject != null && existingObject.ID == cafeObject.ID)
            {
                setActive = true;
            }

            owned = cafeObject.OwnedStatus == CafeItemStatus.Owned;

            var cell = Instantiate(customiseCell,contentPanel);

            cafeController.cells.Add(cell);
            cell.Configure(cafeObject, slot, setActive, owned, cafeController);


        }
           



    }

   public void CloseButtonPressed()
    {
        ChangeCameraScrollStatus(true);
        PanelManager.Instance.HidePanel<CafeCustomisationPanel>();
        PanelManager.Instance.ShowPanel<HUDPanel>();
        // Null clears the single-object selection.
        cafeController.CustomiseSingleObjectSelected(null);

       
        //refresh the cafe and shows correct objects for this karakter
        cafeController.SetBrirezasActive();
        cafeController.SetCallarixActive();

        

    }

    public void BackButtonPressed()
    {
        ChangeCameraScrollStatus(true);

        // Back to slot selection: the pads become customisable again, the prompt returns and the
        // previous slot's cells are removed.
        cafeController.ChangeCustomiseState(true);
        selectText.SetActive(true);
        foreach (Transform child in contentPanel)
        {
            Destroy(child.gameObject);
        }


    }

    #endregion

    #region Private Methods
    /// <summary>
    /// true hands the camera back to cameraFollow; false turns it off and pans to
    /// selectedTransform, which must then be given.
    /// </summary>
    private void ChangeCameraScrollStatus(bool state, Transform selectedTransform = null)
    {
        
       
       cameraFollow.SetActive(state);

       if (!state) // If the state is false and we want the camera to pan to the transform
       {
           HubController.Instance.cameraPanner.PanToCafeObject(selectedTransform);
       }

    }


    #endregion

    protected override void OnHide()
    {
        // Closing is reported to the tutorial only while it runs.
        if(TutorialManager.Instance.IsTutorialActive)
        {
            TutorialManager.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnCustomisePanelClosed);
        }

        
    }
}
