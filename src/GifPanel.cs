/*
 * Full-screen tutorial gif player. ShowSingleGif or ShowMultipleGifs queue gif names, show the
 * panel and block Close for half a second; showing the panel pauses the game. Each Close shows the
 * next gif. After the last one, the stored callback runs once, the game resumes and the panel
 * closes. A gif requested while the panel object is inactive is kept in gifToLoad and loaded by
 * OnShow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AnimatedGifPlayer;
using System;

public class GifPanel : Panel {
	[SerializeField] private AnimatedGifPlayer.AnimatedGifPlayer gifPlayer;
	private List<string> gifQueue;
	private int currentMessageID = 0;
	private Action callback;
	private bool canAdvance = true;
	private string gifToLoad = string.Empty;
	private float gifFrameTimeModifier = 1f;

	protected override void OnShow() {
		base.OnShow();
		Singleton<MasterController>.Instance.PauseGame(0);
		if(gifToLoad != string.Empty){
			SetGif(gifToLoad);
		}
	}

	public void ShowSingleGif(string gifName, Action callback) {
		Show();
		gifQueue = new List<string>();
		gifQueue.Add(gifName );
		this.callback += callback;

		ShowGif(gifName);

		StartCoroutine(Wait(0.5f));
	}

	/// <summary>
	/// Keeps Close from advancing for the given seconds by holding canAdvance false; real time,
	/// since the panel pauses the game.
	/// </summary>
	IEnumerator Wait(float duration){
		canAdvance = false;
		yield return new WaitForSecondsRealtime(duration);
		canAdvance = true;
	}

	public void ShowMultipleGifs(string[] gifNames, Action callback, float frameTimeModifier = 1f) {
		// A null or empty list skips the panel and calls back at once, so the game is never
		// paused.
		if(gifNames == null || gifNames.Length == 0){
			if(callback != null){
				callback();
			}
			return;
		}

		Show();
		// Callbacks are combined with +=, and Close clears them after invoking, so the final Close
		// runs every callback added since the last one.
		this.callback += callback;
		gifFrameTimeModifier = frameTimeModifier;
		gifQueue = new List<string>(gifNames);
		currentMessageID = 0;

		ShowGif(gifQueue[currentMessageID]);

		StartCoroutine(Wait(0.5f));
	}

	private void ShowGif(string gifName) {
		if(!gameObject.activeSelf){
			gifToLoad = gifName;
		}else{
			gifToLoad = string.Empty;
			SetGif(gifName);
		}
	}

	private void SetGif(string gifName){
		Debug.Log("Loading gif");
		gifPlayer.FileName = gifName;
		gifPlayer.FrameTimeModifier = gifFrameTimeModifier;
		gifPlayer.Init();
		gifPlayer.Loop = true;
	}

	public override void Close() {
		if (!canAdvance) {
			return;
		}

		currentMessageID++;
		if (currentMessageID < gifQueue.Count) {
			string key = gifQueue[currentMessageID];
			SetGif(key);
		} else {
			if(callback != null){
				callback();
				callback = null;
			}
			Singleton<MasterController>.Instance.ResumeGame(0);
			base.Close();
		}
	}
}
