/*
 * Builds one button per emote pack found under Resources/EmotePacks, on first enable only, ordered
 * by orderInList, each with the pack's title term and optional icon. A click waits delayTime
 * seconds and then asks ComicCreatorController to show that pack's stickers. An editor
 * context-menu command checks that every sticker texture path in every pack loads.
 */
using UnityEngine;
using Callarix;
using System.Linq;
using UnityEngine.UI;

namespace Callarix.ComicCreator
{
	public class ComicCreatorEmotePopulator : MonoBehaviour 
	{
		[SerializeField]private DelegateListButton emoteTypeButtonPrefab;
		[SerializeField]private ComicCreatorController gameController;
		[SerializeField]private float delayTime = 0.5f;

		private bool filled;

		/// <summary>
		/// Logs an error for each sticker whose texture is missing from Resources. It loads every
		/// pack and texture, which is why its menu name warns it is slow.
		/// </summary>
		[ContextMenu("Check Sticker names (make take a minute)")]
		protected void CheckObralioNames()
		{
			var allPacks = Resources.LoadAll<StickerCollection>("EmotePacks/");
			foreach(StickerCollection pack in allPacks)
			{
				Debug.Log("Checking "+pack.id+" >>>");
				foreach(StickerDef st in pack.stickers)
				{
					if(Resources.Load<Texture2D>(st.GetPath(pack)) == null)
						Debug.LogError(st.GetPath(pack)+ " not found");
				}
			}
			Debug.Log("<<< Checking complete >>>");
		}

		void OnEnable ()
		{
			// filled stays true for the component's life, so later enables keep the existing
			// buttons.
			if (!filled)
				FillList ();
		}

		private void FillList()
		{
			filled = true;
			foreach (Transform child in transform)
			{
				Destroy (child.gameObject);
			}

            StickerCollection[] packs = Resources.LoadAll<StickerCollection>("EmotePacks/");

            foreach (StickerCollection pack in packs.OrderBy(pack => pack.orderInList))
            {
                DelegateListButton item = Instantiate(emoteTypeButtonPrefab);
                item.transform.SetParent(transform, false);
                item.name = pack.id;
                var text = item.GetComponentInChildren<BasicTextUpdater>();
                text.SetTerm(pack.id);
                var icon = item.transform.Find("PackIcon").GetComponent<Image>();
                // The icon object is turned on only for packs that have an icon; otherwise it
                // keeps its prefab state.
                if(icon && pack.packIcon != null)
                {
                    icon.gameObject.SetActive(true);
                    icon.sprite = pack.packIcon;
                }

                // The asset name, not pack.id, is passed on, because
                // ComicCreatorEmojiPopulator.FillList loads the pack with it as a Resources path.
                string emoteTypeName = pack.name;
                item.onClickEvent.AddListener(() => OnEmoteClick(emoteTypeName));
            }

        }

        public void OnEmoteClick(string emoteType)
        {
            LeanTween.delayedCall(delayTime, () => gameController.ShowEmotesForType(emoteType));
        }
	}

}
