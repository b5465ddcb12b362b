/*
 * Runs the overworld hub scene: it plays ambient audio, resumes or starts the tutorial flow and
 * decides which prompt to show on entry. InitGame moves the camera to the last played street and
 * takes the announcement manager. Start then picks the Lil Secrets unlock pan, the starter-pack
 * offer or the visit-count chain. While enabled it also listens for purchases, which unlock two
 * stores, and for alert-view button presses.
 */
using System;
using TorvaRa;
using Callarix.Hub;
using UnityEngine;

namespace Callarix.Hub
{
	public class OverworldHubController : GameController, IPurchaseListener
	{
		[SerializeField]
		private AudioClip ambientSound;

		private AnnouncementManager announcementManager;

		private ObservablePrefBool hasShownEventIntro;

		/// <summary>
		/// Returns null when the current GameController isn't an OverworldHubController.
		/// </summary>
		public static OverworldHubController Instance
		{
			get
			{
				return Singleton<GameController>.Instance as OverworldHubController;
			}
		}

		public void LateUpdate()
		{
			if (Input.GetKeyDown(KeyCode.Space))
			{
				announcementManager.GetGameAlert();
			}
		}

		protected override void Start()
		{
			base.Start();
			// A persisted flag, so the event intro bubble is shown only once across sessions.
			hasShownEventIntro = new ObservablePrefBool("ShownEventIntro", false);
			MKAudioManager.Play(ambientSound, true, ambientMusicVolume);
			// A resumed tutorial gets the return trigger; otherwise ads and the gift button are
			// switched on.
			if (Singleton<TutorialManager>.Instance.ResumeTutorialOnLaunch())
			{
				Singleton<TutorialManager>.Instance.TriggerTutorialStateUpdate(TutorialManager.TutorialStateTriggers.OnReturnToOverworld);
			}
			else
			{
				Singleton<TutorialManager>.Instance.showAds = true;
				Singleton<GiftController>.Instance.ShowGiftButton();
			}
			// With all three lockets unlocked and the street still locked, the camera pans to it
			// and runs its unlock, and every other prompt is skipped this visit.
			if (Singleton<MasterController>.Instance.UnlockManager.IsLocketUnlocked(1) && Singleton<MasterController>.Instance.UnlockManager.IsLocketUnlocked(2) && Singleton<MasterController>.Instance.UnlockManager.IsLocketUnlocked(3) && !(bool)Singleton<MasterController>.Instance.UnlockManager.LilSecretsStreetIsUnlocked)
			{
				HubInteractableLilSecretsOverworld hubInteractableLilSecretsOverworld = UnityEngine.Object.FindObjectOfType<HubInteractableLilSecretsOverworld>();
				Singleton<OverworldCameraRayCaster>.Instance.PanToStreet(Scenes.LilSecretsStreet, hubInteractableLilSecretsOverworld.UnlockStreet);
			}
			else
			{
				Singleton<QuestController>.Instance.CheckEventLevelForChristmas();
				if (!Singleton<MasterController>.Instance.UnlockManager.IsStarterPackOfferLocked && !Singleton<MasterController>.Instance.UnlockManager.StarterPackOfferShown)
				{
					Singleton<MasterController>.Instance.UnlockManager.StarterPackOfferShown = true;
					Singleton<PanelManager>.Instance.ShowPanel<IAPPanel>();
				}
				else
				{
					// The visit count chooses where the chain starts: visit 1 tries the advent
					// calendar, 2 the event intro, 3 announcements, 4 alerts and 5 email. A case
					// that shows nothing falls through to the next, and from visit 6 on no case
					// matches.
					Singleton<MasterController>.Instance.OverworldHubVisitCount++;
					switch (Singleton<MasterController>.Instance.OverworldHubVisitCount)
					{
					case 1:
						if (Singleton<AdventCalendarController>.Instance.CheckAventCalendar())
						{
							break;
						}
						goto case 2;
					case 2:
						if (!(bool)hasShownEventIntro && Singleton<EventController>.Instance.IsInEventPeriod && !Singleton<TutorialManager>.Instance.IsTutorialActive)
						{
							hasShownEventIntro.Value = true;
							hasShownEventIntro.Save();
							Singleton<AdventCalendarController>.Instance.ShowEventSpeechBubble();
							break;
						}
						goto case 3;
					case 3:
						// An active tutorial also ends the chain here.
						if (CheckAndShowAnnouncement() || Singleton<TutorialManager>.Instance.IsTutorialActive)
						{
							break;
						}
						goto case 4;
					case 4:
						if (CheckAndShowAlert() || Singleton<TutorialManager>.Instance.IsTutorialActive)
						{
							break;
						}
						goto case 5;
					case 5:
						// Email setup starts only outside the tutorial, with no emails registered
						// and the email not both registered and verified.
						if (!Singleton<TutorialManager>.Instance.IsTutorialActive && !Singleton<EmailController>.Instance.OneOrMoreEmailsRegistered && (!Singleton<EmailController>.Instance.IsEmailRegistered || !Singleton<EmailController>.Instance.IsEmailVerified))
						{
							Singleton<EmailController>.Instance.Initialize(false);
						}
						break;
					}
				}
			}
		}

		protected override void InitGame()
		{
			base.InitGame();
			MoveToLastPlayedStreet();
			// Read later by Start, LateUpdate and the two check methods.
			announcementManager = Singleton<MasterController>.Instance.announcementManager;
		}

		private bool CheckAndShowAlert()
		{
			// Returns true only when something was shown, which lets the switch stop the chain.
			if (!announcementManager.IsAlertReady())
			{
				return false;
			}
			announcementManager.ShowGameAlert();
			return true;
		}

		private bool CheckAndShowAnnouncement()
		{
			if (!announcementManager.IsAnnouncementReady())
			{
				return false;
			}
			announcementManager.ShowAnnouncement();
			return true;
		}

		private void OnEnable()
		{
			// Registration is paired with removal in OnDisable, so handlers are attached only
			// while the hub is enabled.
			MKIAPManager.RegisterListener(this);
			KTAlertView.sharedInstance.AlertViewReturned += AlertViewDelegate;
		}

		private void OnDisable()
		{
			MKIAPManager.UnregisterListener(this);
			KTAlertView.sharedInstance.AlertViewReturned -= AlertViewDelegate;
		}

		private void AlertViewDelegate(int tag, int clickedIndex)
		{
			// Normal time is restored on any button; button 0 also opens the terms-of-use page.
			Time.timeScale = 1f;
			if (clickedIndex == 0)
			{
				Application.OpenURL("http://www.toyco.example/about/terms-of-use");
			}
		}

		public HubInteractableOverworld GetLocationForStreet(Scenes street)
		{
			// Searches every loaded HubInteractableOverworld on each call and returns null when no
			// building has that street.
			return Array.Find(UnityEngine.Object.FindObjectsOfType<HubInteractableOverworld>(), (HubInteractableOverworld b) => b.Street == street);
		}

		public void OnPurchaseStart(string itemName)
		{
		}

		public void OnPurchaseSuccess(string itemName)
		{
			Debug.Log("Buy store " + itemName);
			// Each known item name sets one unlock flag and saves it at once; other names are only
			// logged.
			if (itemName == "mystery_store")
			{
				PlayerController.Instance.GameUnlockFasionBoutique = true;
				PlayerController.Instance.SavePreferences();
			}
			else if (itemName == "party_store")
			{
				Debug.Log("Party unlocked");
				PlayerController.Instance.GameUnlockItemHunt = true;
				PlayerController.Instance.SavePreferences();
			}
		}

		public void OnPurchasesRestored(bool success, int restoreCount)
		{
		}

		public void OnRestoreStart()
		{
		}

		private void MoveToLastPlayedStreet()
		{
			// Skipped during the tutorial and when LastPlayedStreet is 0.
			if (!Singleton<TutorialManager>.Instance.IsTutorialActive && Singleton<MasterController>.Instance.LastPlayedStreet != 0)
			{
				Singleton<OverworldCameraRayCaster>.Instance.MoveToStreet(Singleton<MasterController>.Instance.LastPlayedStreet);
			}
		}
	}
}
