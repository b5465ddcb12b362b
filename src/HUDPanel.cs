/*
 * Main HUD outside the mini-games. On show it brings up the blind box and player level panels and
 * calls ShowButtons, which picks button groups for MasterController.currentGame. Update keeps the
 * starter pack countdown text current and hides the starter pack and event buttons once their
 * offers end. A successful starter pack purchase reported through the IAP listener also hides that
 * button. The handlers open other panels or load scenes.
 */
using UnityEngine;
using TorvaRa;

public class HUDPanel : Panel, IPurchaseListener {

	[SerializeField]
	private GameObject cafeButton;
	[SerializeField]
	private GameObject[] cafeButtons;
	[SerializeField]
	private GameObject cafeHalfButton;
	[SerializeField]
	private GameObject customizeButton;
	[SerializeField]
	private GameObject eventButton;
	[SerializeField]
	private GameObject getItemsButton;
	[SerializeField]
	private GameObject[] mapButtons;
	[SerializeField]
	private GameObject myCollectionButton;
	[SerializeField]
	private GameObject[] myCollectionButtonsOff;

	[SerializeField]
    [Header("Tutorial Buttons")]
	private GameObject questButton;
	[SerializeField]
	private GameObject[] regularButtons;
	[SerializeField]

	private GameObject starterPackButton;
	[SerializeField]
	private TMPro.TMP_Text starterPackTime_TMP;

    public void OnPurchaseSuccess(string itemName) {
		// Matches the purchased item by this exact id string.
		if (itemName == "starter_pack") {
			starterPackButton.SetActive(false);
		}
	}

	public void ActivateEventButton() {
		if (eventButton == null) { return; }
		eventButton.SetActive(true);
	}

	protected override void Awake() {
		base.Awake();

		MKIAPManager.RegisterListener(this);

		// EventController must already exist when this panel wakes; otherwise onEventInit never
		// turns the event button on and only an error is logged.
		if (EventController.Instance != null) {
			EventController.Instance.onEventInit += ActivateEventButton;
		} else {
			Debug.LogError("Trying to register to event controller too early");
		}
	}
	private void Start() {
	}

	protected override void OnShow() {
		Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().Show();
		Singleton<PanelManager>.Instance.GetPanel<PlayerLevelPanel>().Show();
		ShowButtons();

		if(Singleton<TutorialManager>.Instance.IsTutorialActive){
			Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnHUDPanelOpened);
		}
	}

	protected override void OnHide() {
		Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().Hide();
		Singleton<PanelManager>.Instance.GetPanel<PlayerLevelPanel>().Hide();
	}

	/// <summary>
	/// inRegular is true for any scene other than the cafe and the map, the collection included,
	/// though the collection deactivates the whole panel. In the cafe, the cafe group turns on and
	/// the regular and map groups turn off.
	/// </summary>
	public void ShowButtons() {
		bool inCafe = Singleton<MasterController>.Instance.currentGame == Scenes.Cafe;
		bool inShopville = Singleton<MasterController>.Instance.currentGame == Scenes.Shopville;
		bool inRegular = !inCafe && !inShopville;
		bool inCollection = Singleton<MasterController>.Instance.currentGame == Scenes.MyCollection;
		bool eventActive = Singleton<EventController>.Instance.EventState != EventState.Over;

		foreach (GameObject go in cafeButtons) {
			go.SetActive(inCafe);
		}
		foreach (GameObject go in regularButtons) {
			go.SetActive(inRegular);
		}
		foreach (GameObject go in mapButtons) {
			go.SetActive(inShopville);
		}

		// In the collection the panel and its two companion panels close. Elsewhere they are
		// shown, and the event and starter pack buttons follow the current event state and offer
		// period.
		if (inCollection) {
			gameObject.SetActive(false);

			Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().Close();
			Singleton<PanelManager>.Instance.GetPanel<PlayerLevelPanel>().Close();
		} else {
			gameObject.SetActive(true);
			Singleton<PanelManager>.Instance.GetPanel<BlindBoxPanel>().Show();
			Singleton<PanelManager>.Instance.GetPanel<PlayerLevelPanel>().Show();

			eventButton.SetActive(eventActive);

			starterPackButton.SetActive(Singleton<MasterController>.Instance.UnlockManager.IsStarterOfferInPeriod);
		}

		// These loops set the current scene's group active a second time, after the panels above
		// have been shown.
		if (inCafe) {
			foreach (GameObject go in cafeButtons) {
				go.SetActive(true);
			}
		}
		if (inRegular) {
			foreach (GameObject go in regularButtons) {
				go.SetActive(true);
			}
		}
		if (inShopville) {
			foreach (GameObject go in mapButtons) {
				go.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Each frame while shown, the starter pack button shows the offer time left and hides once the
	/// offer locks. The event button hides when the time before the event locks is zero or less.
	/// Only ShowButtons turns them back on.
	/// </summary>
	private void Update() {
		if (starterPackButton.activeSelf) {
			if (!Singleton<MasterController>.Instance.UnlockManager.IsStarterPackOfferLocked) {
				starterPackTime_TMP.text = Singleton<MasterController>.Instance.UnlockManager.StarterPackTimeLeft;
			} else {
				starterPackButton.SetActive(false);
			}
		}

		if (eventButton.activeSelf) {
			if (EventController.Instance.GetTimeRemainingBeforeLock().TotalSeconds <= 0) {
				eventButton.SetActive(false);
			}
		}
	}

	public void CafeButtonPressed() {
		Singleton<MasterController>.Instance.LoadCafe(Scenes.Cafe);
	}

	public void LevelButtonPressed() {
		Singleton<PanelManager>.Instance.ShowPanel<LevelUpInfoPanel>();
	}

	public void KeyButtonPressed() {
		Singleton<PanelManager>.Instance.GetPanel<IAPPanel>().ShowPanel<IAPKeySubPanel>();
	}

	public void SettingsButtonPressed() {
		Singleton<PanelManager>.Instance.ShowPanel<SettingsPanel>();
	}

	public void MoreGamesButtonPressed() {
		Singleton<PanelManager>.Instance.ShowPanel<MoreGamesPanel>();
	}

	public void GemButtonPressed() {
		Singleton<PanelManager>.Instance.GetPanel<IAPPanel>().ShowPanel<IAPGemSubPanel>();
	}

	public void MyCallarixButtonPressed() {
		Singleton<MasterController>.Instance.LoadMyCollection(Scenes.MyCollection);
	}

	public void CustomiseButtonPressed() {
		Singleton<PanelManager>.Instance.ShowPanel<CafeCustomisationPanel>();
		if(Singleton<TutorialManager>.Instance.IsTutorialActive){
			Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnCustomisePanelOpened);
		}
		// Hiding the HUD also hides the blind box and level panels through OnHide.
		Hide();
	}

	public void GetItemsButtonPressed() {
		Singleton<PanelManager>.Instance.ShowPanel<CafeItemStorePanel>();
		if(Singleton<TutorialManager>.Instance.IsTutorialActive){
			Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnGetItemsPanelOpened);
		}
	}

	public void QuestsButtonPressed() {
		Singleton<PanelManager>.Instance.GetPanel<QuestPanel>().ShowPanel<QuestSubPanel>();
	}

	public void ShopvilleButtonPressed() {
		Singleton<MasterController>.Instance.ReturnToHub();
	}

	public void StarterPackButtonPressed() {
		Singleton<PanelManager>.Instance.GetPanel<IAPPanel>().ShowPanel<IAPSpecialsSubPanel>();
	}

	/// <summary>
	/// Closing this panel does not hide it; it opens the settings panel instead.
	/// </summary>
	public override void Close() {
		SettingsButtonPressed();
	}

	/// <summary>
	/// Return the button objects assigned in the inspector; questButton sits under the Tutorial
	/// Buttons header.
	/// </summary>
	public GameObject GetQuestButton(){
		return questButton;
	}

	public GameObject GetCafeButton(){
		return cafeButton;
	}

	public GameObject GetHalfCafeButton(){
		return cafeHalfButton;
	}

	public GameObject GetGetItemsButton(){
		return getItemsButton;
	}

	public GameObject GetCustomiseButton(){
		return customizeButton;
	}
}
