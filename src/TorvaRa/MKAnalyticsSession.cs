/*
 * Tracks analytics sessions for the lifetime of the app. Awake loads the stored install date, and
 * the object survives scene loads. Each unpaused OnApplicationPause callback starts a session and
 * raises the stored session number by one. A pause or a quit ends the running session, saves the
 * install date and reports the current scene. IgnoreNextPause skips exactly one pause callback of
 * either kind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TorvaRa
{
	/// <summary>
	/// Holds static general information about the game session relevant to analytics reporting
	/// Every time the application returns from the background, a new session is formed
	/// </summary>
	public class MKAnalyticsSession : MonoBehaviour
	{
		private DateTime installDate;
  
		private const string SessionNumberPrefKey = "Session_Number";
		private ObservablePrefInt _sessionNumberPref;

		public int CurrentSessionNumber
		{
			get
			{
				// The pref is created here only when GameStart has not yet run, so reading the
				// number before the first session returns the stored value or 0.
				if (_sessionNumberPref == null)
				{
					_sessionNumberPref = new ObservablePrefInt(SessionNumberPrefKey, 0);
				}
				return _sessionNumberPref.Value;
			}
		}
  
		protected void Awake()
		{
			// Keeps the object alive across scene changes, so pause and quit callbacks keep
			// arriving.
			DontDestroyOnLoad(gameObject);
			Load();
   
			MKAnalytics.DebugMode = false;
		}

		/// <summary>
		/// Guards GameEnd, so a pause followed by a quit reports only one session end.
		/// </summary>
		private bool sessionIsRunning;
    
		private DateTime gameStartTime;

		#region Time Keeping
		
		private const string INSTALL_DATE_KEY = "MK_Analytics_installdate";
		
		private float _timeWhenCurrentAreaWasLoaded;
		public float MinutesSinceCurrentAreaWasLoaded
		{
			get
			{
				// Time.time is in seconds. For example, an area loaded at 30 s and read at 150 s
				// gives (150−30)/60 = 2 minutes.
				return (Time.time - _timeWhenCurrentAreaWasLoaded) / 60.0f;
			}
		}

		public void OnAreaWasLoaded()
		{
			_timeWhenCurrentAreaWasLoaded = Time.time;
		}

		private bool _ignoreNextPause;
		public void IgnoreNextPause()
		{
			_ignoreNextPause = true;
		}

		protected void OnApplicationPause(Boolean paused)
		{
			// The flag is consumed by the next callback whether it is a pause or a resume, so that
			// one transition neither ends nor starts a session.
			if (_ignoreNextPause)
			{
				_ignoreNextPause = false;
				return;
			}

			if (paused)
			{
				GameEnd();
			}
			else
			{
				GameStart();
			}
		}

		protected void OnApplicationQuit()
		{
			GameEnd();
		}

		protected virtual void Load()
		{
			// DateTime.Now is passed as the default. The date is written only in Save during
			// GameEnd, so the first session end stores it.
			installDate = MKPlayerPrefs.GetDate(INSTALL_DATE_KEY, DateTime.Now);
		}

		protected virtual void Save()
		{
			MKPlayerPrefs.SetDate(INSTALL_DATE_KEY, installDate);
		}
		
		#endregion
  
		public virtual void AppendGameOverDetails(Dictionary<string, object> gameEndDetails)
		{
			if (gameEndDetails == null)
				return;
      
			// For example, a session started at 10:00:00 and reported at 10:05:30 gives 5.5
			// minutes.
			float sessionDurationMinutes = (float)(DateTime.Now - gameStartTime).TotalMinutes;
			gameEndDetails["session_duration"] = sessionDurationMinutes;
		}
  
		/// <summary>
		/// starts a session and increments the persistent session count
		/// </summary>
		protected virtual void GameStart()
		{
			sessionIsRunning = true;
			gameStartTime = DateTime.Now;
			// The pref is re-created on every start before the increment, so a fresh install goes
			// from 0 to 1 on its first session.
			_sessionNumberPref = new ObservablePrefInt(SessionNumberPrefKey, 0);
			_sessionNumberPref.Value++;
		}

		/// <summary>
		/// occurs whenever the application either closes or pauses
		/// </summary>
		protected virtual void GameEnd()
		{
			if (!sessionIsRunning)
			{
				return;
			}
			Save();
			// The flag is cleared before reporting, so a second end call returns early at the
			// guard.
			sessionIsRunning = false;
			
			if (MasterController.Instance != null)
			{
				CallarixAnalytics.GameSessionEnded(MasterController.Instance.CurrentScene);
			}
		}
	}
}
