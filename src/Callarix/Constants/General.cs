/*
 * Holds shared string keys and two small helpers. Most constants are lookup keys for localized
 * text or for persisted flags, and two are web addresses used by the parent message. The helpers
 * read the running build's version and report whether any network route is reachable.
 */
using UnityEngine;

namespace Callarix.Constants 
{
	public class General 
	{
		public const string ParentMessagePersistentKey = "parent_message_shown";
		public const string ParentMessageTitle = "ParentMessageTitle";
		public const string ParentMessageText = "ParentMessageText";
		public const string ParentMessageButtonContinueText = "ParentMessageButtonContinueText";
		public const string ParentMessageButtonViewText = "ParentMessageButtonViewText";
		public const string ParentMessageTermsURL = "http://www.toymaker.example/about/terms-of-use";
		public const string ParentMessagePrivacyURL = "http://www.toymaker.example/privacy-policy";
		/// <summary>
		/// Unlike most keys here, this one and ContactingStore carry a slash-separated prefix, so
		/// they match a nested term name rather than a plain one.
		/// </summary>
		public const string ParentMessageQuestion = "ParentGate/ParentMessageQuestion";
		public const string ParentMessageAdOff = "ParentMessageAdOff";
		public const string ParentMessageAdOn = "ParentMessageAdOn";
		public const string VIPInvalidCode = "VIPInvalidCode";
		public const string VIPNoInternet = "VIPNoInternet";
		public const string VIPBadCode = "VIPBadCode";
		public const string VIPCodeError = "VIPCodeError";
		public const string VIPCodeHelpText = "VIPCodeHelpText";
		public const string VIPCodeHelpTextAndroid = "VIPCodeHelpTextAndroid";
		public const string TermsAndConditionsText = "TermsAndConditionsText";
		public const string PrivacyPolicyText = "PrivacyPolicyText";
		public const string ContactingStore = "IAP/ContactingStore";
		public const string GenericLoading = "GenericLoading";
		public const string VideoForShopkin = "Video for shopkin";
		public const string VideoForCoins = "Video for coins";
		public const string YouHaveNotPlayedThisGameYet = "YouHaveNotPlayedThisGameYet";
	    public const string BrirezaDashPromotion_P1 = "PromoteGame_BrirezaDash_P1";
		public const string BrirezaDashPromotion_P2 = "PromoteGame_BrirezaDash_P2";
	    
		public static string CurrentGameVersion {
			// Reads Application.version on every access, so it reflects the version baked into the
			// build rather than a value cached at startup.
			get {
				return Application.version;
			}
		}
		
		public static bool InternetStatus () 
		{
			// Any reachability other than NotReachable counts as online, including carrier data.
			// This only says a route exists, not that a server will answer.
			if (Application.internetReachability != NetworkReachability.NotReachable) 
			{
				return true;
			}
			
			return false;
		}
	}
}
