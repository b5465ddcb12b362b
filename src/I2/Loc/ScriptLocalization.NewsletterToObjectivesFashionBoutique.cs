/*
 * Gives typed access to localized text: each static property passes one fixed term key to
 * ScriptLocalization.Get and returns what that call gives back. The nested static classes group
 * the terms by key path, so a caller writes Newsletter.ErrorCode instead of the literal
 * "Newsletter/ErrorCode". A misspelled property name then fails at compile time, while a
 * misspelled key literal would still compile. Nothing here holds state or needs a call order, and
 * every read does a new lookup. Objectives keys have four or five "/"-separated segments after the
 * root, and the optional fifth "/Short" segment is placed in a sibling class.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        public static partial class	MyCollectionsCallarix
		{
			/// <summary>
			/// Each property name is its term key with "/" and "-" turned into "_" and a leading
			/// "_", because a C# identifier cannot start with a digit or contain "-". For example,
			/// "MyCollectionsCallarix/9-071" becomes _9_071. If a term is renamed in the
			/// localization source, the string literal must change with it. The property name can
			/// stay as it is, but then the two no longer match.
			/// </summary>
			public static string _9_071
			{
			    // Each read calls Get again and nothing in this class stores the result, so a
			    // property read inside a per-frame loop repeats the lookup every frame. A caller
			    // that keeps the returned string keeps that copy, not the property.
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-071"); }
			}
			/// <summary>
			/// The keys run without gaps from 9-071 to 9-093, which gives 23 properties. A new key
			/// "MyCollectionsCallarix/9-094" would follow the same form as property _9_094 with
			/// that exact literal.
			/// </summary>
			public static string _9_072
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-072"); }
			}
			public static string _9_073
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-073"); }
			}
			public static string _9_074
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-074"); }
			}
			public static string _9_075
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-075"); }
			}
			public static string _9_076
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-076"); }
			}
			public static string _9_077
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-077"); }
			}
			public static string _9_078
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-078"); }
			}
			public static string _9_079
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-079"); }
			}
			public static string _9_080
			{
			    // Leading zeros in the key's digit group are kept in the name, so "9-080" becomes
			    // _9_080 and not _9_80. Name and key then match digit for digit, which keeps them
			    // easy to search for together.
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-080"); }
			}
			public static string _9_081
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-081"); }
			}
			public static string _9_082
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-082"); }
			}
			public static string _9_083
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-083"); }
			}
			public static string _9_084
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-084"); }
			}
			public static string _9_085
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-085"); }
			}
			public static string _9_086
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-086"); }
			}
			public static string _9_087
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-087"); }
			}
			public static string _9_088
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-088"); }
			}
			public static string _9_089
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-089"); }
			}
			public static string _9_090
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-090"); }
			}
			public static string _9_091
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-091"); }
			}
			public static string _9_092
			{
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-092"); }
			}
			public static string _9_093
			{
			    // This is the last getter in the class. Its key literal must stay exactly
			    // "MyCollectionsCallarix/9-093" for the property to go on finding the same term.
			    get { return ScriptLocalization.Get ("MyCollectionsCallarix/9-093"); }
			}
		}

		/// <summary>
		/// Every key here has one "/", so the class takes the first segment and each property takes
		/// the second segment unchanged. No "_" rewriting is needed because segments such as
		/// ErrorCode are already valid identifiers, so "Newsletter/ErrorCode" becomes
		/// Newsletter.ErrorCode.
		/// </summary>
		public static class	Newsletter
		{
			public static string VerificationTitle
			{
			    // The order of the properties has no effect on lookup, because each getter passes
			    // its own complete key. A new term can go anywhere in the class as long as its
			    // literal is the full "Newsletter/..." key.
			    get { return ScriptLocalization.Get ("Newsletter/VerificationTitle"); }
			}
			public static string VerificationProblems
			{
			    get { return ScriptLocalization.Get ("Newsletter/VerificationProblems"); }
			}
			public static string VerificationPlaceholder
			{
			    get { return ScriptLocalization.Get ("Newsletter/VerificationPlaceholder"); }
			}
			public static string VerificationDescription
			{
			    get { return ScriptLocalization.Get ("Newsletter/VerificationDescription"); }
			}
			public static string UseDifferentEmail
			{
			    get { return ScriptLocalization.Get ("Newsletter/UseDifferentEmail"); }
			}
			public static string SuccessVerify
			{
			    get { return ScriptLocalization.Get ("Newsletter/SuccessVerify"); }
			}
			public static string SuccessRegister
			{
			    get { return ScriptLocalization.Get ("Newsletter/SuccessRegister"); }
			}
			public static string ResendEmail
			{
			    get { return ScriptLocalization.Get ("Newsletter/ResendEmail"); }
			}
			/// <summary>
			/// The property name equals the key's last segment letter for letter. Searching the
			/// code for "Loading" therefore finds both the accessor and the literal it passes.
			/// </summary>
			public static string Loading
			{
			    get { return ScriptLocalization.Get ("Newsletter/Loading"); }
			}
			public static string ErrorVerified
			{
			    get { return ScriptLocalization.Get ("Newsletter/ErrorVerified"); }
			}
			public static string ErrorSend
			{
			    get { return ScriptLocalization.Get ("Newsletter/ErrorSend"); }
			}
			public static string ErrorCode
			{
			    // ErrorCode, ErrorSend and ErrorVerified are three separate keys. Giving one a
			    // translation does not fill the others, and each is read through its own property.
			    get { return ScriptLocalization.Get ("Newsletter/ErrorCode"); }
			}
			public static string EmailTitle
			{
			    get { return ScriptLocalization.Get ("Newsletter/EmailTitle"); }
			}
			public static string EmailDescription
			{
			    get { return ScriptLocalization.Get ("Newsletter/EmailDescription"); }
			}
			public static string EmailPlaceholder
			{
			    get { return ScriptLocalization.Get ("Newsletter/EmailPlaceholder"); }
			}
		}

		/// <summary>
		/// For Objectives keys, everything before the last "/" becomes the class name with "/"
		/// turned into "_", and the last segment becomes the property. For example,
		/// "Objectives/Bowling/Bowling_Candy/Cumulative/Plural" becomes class
		/// Objectives_Bowling_Bowling_Candy_Cumulative with property Plural.
		/// </summary>
		public static class		Objectives_Bowling_Bowling_Candy_Cumulative
		{
			public static string Plural
			{
			    // The key has four segments after "Objectives". They are Bowling, Bowling_Candy,
			    // Cumulative and Plural, and the class name joins the first three of them to the
			    // root.
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Bowling_Candy/Cumulative/Plural"); }
			}
		}
		/// <summary>
		/// The key "…/Cumulative/Plural/Short" cannot be a nested type named Plural inside the
		/// class above. C# forbids a nested type and a property with the same name in one class, so
		/// the term gets this sibling class, whose name ends in _Plural.
		/// </summary>
		public static class		Objectives_Bowling_Bowling_Candy_Cumulative_Plural
		{
			public static string Short
			{
			    // The Short key is the Plural key with "/Short" added, and it is a separate term.
			    // Translating the Plural key does not fill this one, and removing the sibling
			    // class does not affect the Plural property.
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Bowling_Candy/Cumulative/Plural/Short"); }
			}
		}
		public static class		Objectives_Bowling_Bowling_Pin_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Bowling_Pin/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_Bowling_Bowling_Pin_Cumulative_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Bowling_Pin/Cumulative/Plural/Short"); }
			}
		}
		public static class		Objectives_Bowling_Bowling_ScoreNoHitPopcorn_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Bowling_ScoreNoHitPopcorn/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_Bowling_Bowling_ScoreNoHitPopcorn_SingleRun_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Bowling_ScoreNoHitPopcorn/SingleRun/Plural/Short"); }
			}
		}
		/// <summary>
		/// The class exposes only Singular because only that form exists for this key. Code that
		/// reads a Plural property here will not compile, because none is declared.
		/// </summary>
		public static class		Objectives_Bowling_Bowling_ScoreUnder5_SingleRun
		{
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Bowling_ScoreUnder5/SingleRun/Singular"); }
			}
		}
		/// <summary>
		/// This class holds both forms, but nothing here looks at a count or chooses between them.
		/// The caller decides which property to read, and each read fetches only that one key.
		/// </summary>
		public static class		Objectives_Bowling_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Common_BonusCoin/SingleRun/Singular"); }
			}
		}
		/// <summary>
		/// The Cumulative and SingleRun versions of Common_Coin live in separate classes with
		/// separate keys. For example, "Objectives/Bowling/Common_Coin/Cumulative/Plural" and
		/// ".../SingleRun/Plural" can hold different text.
		/// </summary>
		public static class		Objectives_Bowling_Common_Coin_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Common_Coin/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_Bowling_Common_Coin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Common_Coin/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_Bowling_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Common_PlayGame/Cumulative/Singular"); }
			}
		}
		public static class		Objectives_Bowling_Common_Score_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Common_Score/Cumulative/Plural"); }
			}
		}
		/// <summary>
		/// Segments such as Common_Score already contain "_", so the key cannot be rebuilt from a
		/// class name. Objectives_Bowling_Common_Score_SingleRun could come from "Common_Score" or
		/// from "Common/Score". The string literal is the only authoritative key.
		/// </summary>
		public static class		Objectives_Bowling_Common_Score_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Common_Score/SingleRun/Plural"); }
			}
		}
		/// <summary>
		/// Short exists here only for the SingleRun key of Common_Score. The Cumulative class above
		/// has no matching _Plural sibling, so no Short property exists for it.
		/// </summary>
		public static class		Objectives_Bowling_Common_Score_SingleRun_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/Bowling/Common_Score/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// This is the only key group under "Objectives/Cafe" in this class set. It follows the
		/// same rule, so the Singular and Plural properties sit together in one class because they
		/// share every segment but the last.
		/// </summary>
		public static class		Objectives_Cafe_Common_BuyFurniture_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Cafe/Common_BuyFurniture/Cumulative/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/Cafe/Common_BuyFurniture/Cumulative/Singular"); }
			}
		}

		/// <summary>
		/// MatchRow has four terms: Cumulative and SingleRun, each with its own Short. That is why
		/// two pairs of classes, one ending in _Cumulative_Plural and one in _SingleRun_Plural, are
		/// needed to hold them.
		/// </summary>
		public static class		Objectives_CakeDrop_CakeDrop_MatchRow_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/CakeDrop_MatchRow/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_CakeDrop_CakeDrop_MatchRow_Cumulative_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/CakeDrop_MatchRow/Cumulative/Plural/Short"); }
			}
		}
		public static class		Objectives_CakeDrop_CakeDrop_MatchRow_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/CakeDrop_MatchRow/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_CakeDrop_CakeDrop_MatchRow_SingleRun_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/CakeDrop_MatchRow/SingleRun/Plural/Short"); }
			}
		}
		/// <summary>
		/// Only the SingleRun mode with Plural exists for CakeDrop_Minutes. Any new form or mode
		/// needs its own property or class with the full literal, since nothing here builds keys at
		/// run time.
		/// </summary>
		public static class		Objectives_CakeDrop_CakeDrop_Minutes_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/CakeDrop_Minutes/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_CakeDrop_CakeDrop_PopWithRainbowCake_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/CakeDrop_PopWithRainbowCake/Cumulative/Plural"); }
			}
		}
		/// <summary>
		/// Ongoing is a third mode segment beside Cumulative and SingleRun. The same naming rule
		/// applies, giving Objectives_CakeDrop_CakeDrop_PopWithRainbowCake_Ongoing with property
		/// Plural.
		/// </summary>
		public static class		Objectives_CakeDrop_CakeDrop_PopWithRainbowCake_Ongoing
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/CakeDrop_PopWithRainbowCake/Ongoing/Plural"); }
			}
		}
		/// <summary>
		/// The Short sibling exists for the Ongoing key of PopWithRainbowCake but not for its
		/// Cumulative key. Each mode has its own set of forms.
		/// </summary>
		public static class		Objectives_CakeDrop_CakeDrop_PopWithRainbowCake_Ongoing_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/CakeDrop_PopWithRainbowCake/Ongoing/Plural/Short"); }
			}
		}
		public static class		Objectives_CakeDrop_CakeDrop_RainbowCake_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/CakeDrop_RainbowCake/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_CakeDrop_CakeDrop_RainbowCake_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/CakeDrop_RainbowCake/SingleRun/Plural"); }
			}
		}
		/// <summary>
		/// Common_BonusCoin appears again under each game segment as a separate key. Changing the
		/// text for "Objectives/Bowling/Common_BonusCoin/..." leaves
		/// "Objectives/CakeDrop/Common_BonusCoin/..." as it was.
		/// </summary>
		public static class		Objectives_CakeDrop_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/Common_BonusCoin/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_CakeDrop_Common_Coin_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/Common_Coin/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_CakeDrop_Common_Coin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/Common_Coin/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_CakeDrop_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/Common_PlayGame/Cumulative/Singular"); }
			}
		}
		public static class		Objectives_CakeDrop_Common_Score_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/Common_Score/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_CakeDrop_Common_Score_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/Common_Score/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_CakeDrop_Common_Score_SingleRun_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/CakeDrop/Common_Score/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// The second and third segments are copied into the class name exactly as they appear in
		/// the key, as "CandyShop" and "CandyStore_…". Renaming either segment in the localization
		/// source means changing the literal, and the class name only if it should keep matching.
		/// </summary>
		public static class		Objectives_CandyShop_CandyStore_NoMissRequestedCandy_SingleRun
		{
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/CandyStore_NoMissRequestedCandy/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_CandyShop_CandyStore_RequestedCandy_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/CandyStore_RequestedCandy/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_CandyShop_CandyStore_RequestedCandy_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/CandyStore_RequestedCandy/SingleRun/Plural"); }
			}
		}
		/// <summary>
		/// This follows the same sibling pattern as the other Short terms, and the literal is the
		/// SingleRun Plural key with "/Short" added.
		/// </summary>
		public static class		Objectives_CandyShop_CandyStore_RequestedCandy_SingleRun_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/CandyStore_RequestedCandy/SingleRun/Plural/Short"); }
			}
		}
		public static class		Objectives_CandyShop_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/Common_BonusCoin/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_CandyShop_Common_Coin_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/Common_Coin/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_CandyShop_Common_Coin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/Common_Coin/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_CandyShop_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/Common_PlayGame/Cumulative/Singular"); }
			}
		}
		public static class		Objectives_CandyShop_Common_Score_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/Common_Score/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_CandyShop_Common_Score_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/Common_Score/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_CandyShop_Common_Score_SingleRun_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/CandyShop/Common_Score/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// This Singular term also has a Short variant, held in the _Singular class below. The
		/// sibling rule works the same way whether the parent form is Singular or Plural.
		/// </summary>
		public static class		Objectives_ChefClub_ChefClub_AllGreenHits_SingleRun
		{
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/ChefClub_AllGreenHits/SingleRun/Singular"); }
			}
		}
		/// <summary>
		/// The key is "…/SingleRun/Singular/Short". Because Singular is a property in the class
		/// above, this term gets a sibling class named with _Singular rather than a nested one.
		/// </summary>
		public static class		Objectives_ChefClub_ChefClub_AllGreenHits_SingleRun_Singular
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/ChefClub_AllGreenHits/SingleRun/Singular/Short"); }
			}
		}
		public static class		Objectives_ChefClub_ChefClub_AllOrangeOrGreenHits_SingleRun
		{
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/ChefClub_AllOrangeOrGreenHits/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_ChefClub_ChefClub_GreenHit_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/ChefClub_GreenHit/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_ChefClub_ChefClub_IceCream_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/ChefClub_IceCream/Cumulative/Plural"); }
			}
		}
		/// <summary>
		/// This Short term hangs off the Cumulative Plural key of ChefClub_IceCream. It is read as
		/// Objectives_ChefClub_ChefClub_IceCream_Cumulative_Plural.Short.
		/// </summary>
		public static class		Objectives_ChefClub_ChefClub_IceCream_Cumulative_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/ChefClub_IceCream/Cumulative/Plural/Short"); }
			}
		}
		public static class		Objectives_ChefClub_ChefClub_NoMiss_SingleRun
		{
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/ChefClub_NoMiss/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_ChefClub_ChefClub_NoMiss_SingleRun_Singular
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/ChefClub_NoMiss/SingleRun/Singular/Short"); }
			}
		}
		public static class		Objectives_ChefClub_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/Common_BonusCoin/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_ChefClub_Common_Coin_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/Common_Coin/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_ChefClub_Common_Coin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/Common_Coin/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_ChefClub_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/Common_PlayGame/Cumulative/Singular"); }
			}
		}
		public static class		Objectives_ChefClub_Common_Score_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/Common_Score/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_ChefClub_Common_Score_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/Common_Score/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_ChefClub_Common_Score_SingleRun_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/ChefClub/Common_Score/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// The DanceParty classes repeat the same Common_* groups as the other game segments. Each
		/// class still passes its own game-specific literal, so none of the keys are shared.
		/// </summary>
		public static class		Objectives_DanceParty_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/Common_BonusCoin/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_DanceParty_Common_Coin_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/Common_Coin/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_DanceParty_Common_Coin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/Common_Coin/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_DanceParty_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/Common_PlayGame/Cumulative/Singular"); }
			}
		}
		public static class		Objectives_DanceParty_Common_Score_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/Common_Score/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_DanceParty_Common_Score_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/Common_Score/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_DanceParty_Common_Score_SingleRun_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/Common_Score/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// The term has a Singular key and a Short variant, held in this class and its _Singular
		/// sibling. That gives two separate lookups for two separate texts.
		/// </summary>
		public static class		Objectives_DanceParty_DanceParty_AllGreatOrPerfect_SingleRun
		{
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/DanceParty_AllGreatOrPerfect/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_DanceParty_DanceParty_AllGreatOrPerfect_SingleRun_Singular
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/DanceParty_AllGreatOrPerfect/SingleRun/Singular/Short"); }
			}
		}
		public static class		Objectives_DanceParty_DanceParty_FillCombo_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/DanceParty_FillCombo/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_DanceParty_DanceParty_FillCombo_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/DanceParty_FillCombo/SingleRun/Plural"); }
			}
		}
		/// <summary>
		/// Digits inside a segment are kept as they are. "MissLessThan10" stays valid in the
		/// identifier because the digits do not start the class name, so no leading "_" is added,
		/// unlike the _9_… properties.
		/// </summary>
		public static class		Objectives_DanceParty_DanceParty_MissLessThan10_SingleRun
		{
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/DanceParty_MissLessThan10/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_DanceParty_DanceParty_MissLessThan10_SingleRun_Singular
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/DanceParty_MissLessThan10/SingleRun/Singular/Short"); }
			}
		}
		/// <summary>
		/// This key differs from the one above only in "5" versus "10". It has no Short sibling,
		/// while MissLessThan10 has one.
		/// </summary>
		public static class		Objectives_DanceParty_DanceParty_MissLessThan5_SingleRun
		{
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/DanceParty_MissLessThan5/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_DanceParty_DanceParty_NoMiss_SingleRun
		{
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/DanceParty_NoMiss/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_DanceParty_DanceParty_NoMiss_SingleRun_Singular
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/DanceParty_NoMiss/SingleRun/Singular/Short"); }
			}
		}
		public static class		Objectives_DanceParty_DanceParty_Perfect_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/DanceParty_Perfect/Cumulative/Plural"); }
			}
		}
		/// <summary>
		/// PerfectInARow has only a SingleRun Plural key here, with no Cumulative class and no
		/// Short variant.
		/// </summary>
		public static class		Objectives_DanceParty_DanceParty_PerfectInARow_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/DanceParty/DanceParty_PerfectInARow/SingleRun/Plural"); }
			}
		}

		public static class		Objectives_Donutina_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Common_BonusCoin/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_Donutina_Common_Coin_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Common_Coin/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_Donutina_Common_Coin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Common_Coin/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_Donutina_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Common_PlayGame/Cumulative/Singular"); }
			}
		}
		public static class		Objectives_Donutina_Common_Score_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Common_Score/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_Donutina_Common_Score_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Common_Score/SingleRun/Plural"); }
			}
		}
		/// <summary>
		/// JumpDonut has four terms: Cumulative and SingleRun Plural, each with a Short sibling.
		/// Each pair shares every segment up to the mode.
		/// </summary>
		public static class		Objectives_Donutina_Donutina_JumpDonut_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Donutina_JumpDonut/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_Donutina_Donutina_JumpDonut_Cumulative_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Donutina_JumpDonut/Cumulative/Plural/Short"); }
			}
		}
		public static class		Objectives_Donutina_Donutina_JumpDonut_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Donutina_JumpDonut/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_Donutina_Donutina_JumpDonut_SingleRun_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Donutina_JumpDonut/SingleRun/Plural/Short"); }
			}
		}
		/// <summary>
		/// NoHitDonut exposes Singular only, along with the _Singular sibling for its Short text
		/// two classes below.
		/// </summary>
		public static class		Objectives_Donutina_Donutina_NoHitDonut_SingleRun
		{
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Donutina_NoHitDonut/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_Donutina_Donutina_NoHitDonut_SingleRun_Singular
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/Donutina/Donutina_NoHitDonut/SingleRun/Singular/Short"); }
			}
		}

		public static class		Objectives_FashionBoutique_Common_BonusCoin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/Common_BonusCoin/SingleRun/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/Common_BonusCoin/SingleRun/Singular"); }
			}
		}
		public static class		Objectives_FashionBoutique_Common_Coin_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/Common_Coin/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_FashionBoutique_Common_Coin_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/Common_Coin/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_FashionBoutique_Common_PlayGame_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/Common_PlayGame/Cumulative/Plural"); }
			}
			public static string Singular
			{
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/Common_PlayGame/Cumulative/Singular"); }
			}
		}
		public static class		Objectives_FashionBoutique_Common_Score_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/Common_Score/Cumulative/Plural"); }
			}
		}
		/// <summary>
		/// Among the game segments here, only FashionBoutique has a Short variant of the Cumulative
		/// Common_Score key. Code written against another game's Common_Score_Cumulative_Plural
		/// class will not compile, because no such class exists for them.
		/// </summary>
		public static class		Objectives_FashionBoutique_Common_Score_Cumulative_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/Common_Score/Cumulative/Plural/Short"); }
			}
		}
		public static class		Objectives_FashionBoutique_Common_Score_SingleRun
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/Common_Score/SingleRun/Plural"); }
			}
		}
		public static class		Objectives_FashionBoutique_Common_Score_SingleRun_Plural
		{
			public static string Short
			{
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/Common_Score/SingleRun/Plural/Short"); }
			}
		}

		/// <summary>
		/// CollectItems and CollectItemsNoBump share a prefix, but each getter passes its complete
		/// literal. They are separate terms read through separate classes.
		/// </summary>
		public static class		Objectives_FashionBoutique_FashionBoutique_CollectItems_Cumulative
		{
			public static string Plural
			{
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/FashionBoutique_CollectItems/Cumulative/Plural"); }
			}
		}
		public static class		Objectives_FashionBoutique_FashionBoutique_CollectItemsNoBump_Cumulative
		{
			public static string Plural
			{
			    // This is the last accessor in the class set. A new Objectives term is added the
			    // same way: a class named from the key minus its last segment, and a property
			    // named by that segment that returns Get with the full literal.
			    get { return ScriptLocalization.Get ("Objectives/FashionBoutique/FashionBoutique_CollectItemsNoBump/Cumulative/Plural"); }
			}
		}
    }
}
