/*
 * Maps fixed localization key paths to C# properties so callers can read a term by member access
 * instead of by spelling out its key. Each nested static class holds one key prefix, which the
 * comment on its declaration line records. Each read-only property passes one complete key path to
 * Get and returns whatever Get gives back. The key string, not the property name, is what Get
 * receives, so renaming a property leaves the lookup unchanged, while editing the string changes
 * which entry is read. No state is stored in these classes and no call order is required; every
 * property read makes a fresh Get call.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        /// <summary>
        /// Class names are the key prefix with each '/' turned into '_' and the trailing slash
        /// dropped. "Objectives/SledGame/Common_PlayGame/Cumulative/" becomes
        /// Objectives_SledGame_Common_PlayGame_Cumulative. The underscores already inside segments
        /// such as Common_PlayGame stay as they are. So an underscore in a class name does not by
        /// itself show where one path segment ends.
        /// </summary>
        public static class Objectives_SledGame_Common_PlayGame_Cumulative // "Objectives/SledGame/Common_PlayGame/Cumulative/"
        {
            /// <summary>
            /// Plural and Singular are two separate keys under the same prefix. Nothing in this
            /// class chooses between them; the caller reads whichever property it needs.
            /// </summary>
            public static string Plural { get { return Get("Objectives/SledGame/Common_PlayGame/Cumulative/Plural"); } }
            public static string Singular { get { return Get("Objectives/SledGame/Common_PlayGame/Cumulative/Singular"); } }
        }
        /// <summary>
        /// Holds only a Plural key. A caller that also wants a Singular form for this prefix has no
        /// property here to read it from.
        /// </summary>
        public static class Objectives_SledGame_Common_Score_Cumulative // "Objectives/SledGame/Common_Score/Cumulative/"
        {
            public static string Plural { get { return Get("Objectives/SledGame/Common_Score/Cumulative/Plural"); } }
        }
        /// <summary>
        /// The key read by Plural below, "…/SingleRun/Plural", is itself a full key. The next class
        /// then uses that same path as a prefix for a deeper key.
        /// </summary>
        public static class Objectives_SledGame_Common_Score_SingleRun // "Objectives/SledGame/Common_Score/SingleRun/"
        {
            public static string Plural { get { return Get("Objectives/SledGame/Common_Score/SingleRun/Plural"); } }
        }
        /// <summary>
        /// A property cannot contain members, so the key "…/SingleRun/Plural/Short" cannot hang off
        /// the Plural property above. It gets its own sibling class, named by appending _Plural to
        /// the parent class name. The two classes are not nested in C#; they are related only
        /// through their key strings.
        /// </summary>
        public static class Objectives_SledGame_Common_Score_SingleRun_Plural // "Objectives/SledGame/Common_Score/SingleRun/Plural/"
        {
            public static string Short { get { return Get("Objectives/SledGame/Common_Score/SingleRun/Plural/Short"); } }
        }
        /// <summary>
        /// Same leaf-and-prefix layout as the Common_Score group: this class's Plural key is also
        /// the prefix of the Short key in the next-but-one class. Cumulative and SingleRun are
        /// separate prefixes, so each holds its own copy of Plural.
        /// </summary>
        public static class Objectives_SledGame_SledGame_Backflip_Cumulative // "Objectives/SledGame/SledGame_Backflip/Cumulative/"
        {
            public static string Plural { get { return Get("Objectives/SledGame/SledGame_Backflip/Cumulative/Plural"); } }
        }
        public static class Objectives_SledGame_SledGame_Backflip_SingleRun // "Objectives/SledGame/SledGame_Backflip/SingleRun/"
        {
            public static string Plural { get { return Get("Objectives/SledGame/SledGame_Backflip/SingleRun/Plural"); } }
        }
        public static class Objectives_SledGame_SledGame_Backflip_SingleRun_Plural // "Objectives/SledGame/SledGame_Backflip/SingleRun/Plural/"
        {
            public static string Short { get { return Get("Objectives/SledGame/SledGame_Backflip/SingleRun/Plural/Short"); } }
        }
        /// <summary>
        /// A single-key class whose prefix has no Short variant beneath it.
        /// </summary>
        public static class Objectives_SledGame_SledGame_Candy_Cumulative // "Objectives/SledGame/SledGame_Candy/Cumulative/"
        {
            public static string Plural { get { return Get("Objectives/SledGame/SledGame_Candy/Cumulative/Plural"); } }
        }
        /// <summary>
        /// Here the leaf-and-prefix pattern runs through Singular instead of Plural.
        /// "…/SingleRun/Singular" is a key, and the next class reads "…/SingleRun/Singular/Short".
        /// </summary>
        public static class Objectives_SledGame_SledGame_NoCrash_SingleRun // "Objectives/SledGame/SledGame_NoCrash/SingleRun/"
        {
            public static string Singular { get { return Get("Objectives/SledGame/SledGame_NoCrash/SingleRun/Singular"); } }
        }
        /// <summary>
        /// Named with a _Singular suffix, not _Plural, because it mirrors the key segment
        /// "Singular" in its path.
        /// </summary>
        public static class Objectives_SledGame_SledGame_NoCrash_SingleRun_Singular // "Objectives/SledGame/SledGame_NoCrash/SingleRun/Singular/"
        {
            public static string Short { get { return Get("Objectives/SledGame/SledGame_NoCrash/SingleRun/Singular/Short"); } }
        }
        /// <summary>
        /// ScoreNoCrash is its own path segment, separate from NoCrash above, so the two groups
        /// share no keys.
        /// </summary>
        public static class Objectives_SledGame_SledGame_ScoreNoCrash_SingleRun // "Objectives/SledGame/SledGame_ScoreNoCrash/SingleRun/"
        {
            public static string Plural { get { return Get("Objectives/SledGame/SledGame_ScoreNoCrash/SingleRun/Plural"); } }
        }
        public static class Objectives_SledGame_SledGame_ScoreNoCrash_SingleRun_Plural // "Objectives/SledGame/SledGame_ScoreNoCrash/SingleRun/Plural/"
        {
            public static string Short { get { return Get("Objectives/SledGame/SledGame_ScoreNoCrash/SingleRun/Plural/Short"); } }
        }
        /// <summary>
        /// The SmallMart groups repeat the Common_* segment names used under SledGame, but under a
        /// different second segment. Each property therefore points to a distinct key, even where
        /// the property and class suffixes match.
        /// </summary>
        public static class Objectives_SmallMart_Common_BonusCoin_SingleRun // "Objectives/SmallMart/Common_BonusCoin/SingleRun/"
        {
            /// <summary>
            /// Plural and Singular are independent lookups; this class performs no count-based
            /// selection.
            /// </summary>
            public static string Plural { get { return Get("Objectives/SmallMart/Common_BonusCoin/SingleRun/Plural"); } }
            public static string Singular { get { return Get("Objectives/SmallMart/Common_BonusCoin/SingleRun/Singular"); } }
        }
        public static class Objectives_SmallMart_Common_Coin_Cumulative // "Objectives/SmallMart/Common_Coin/Cumulative/"
        {
            public static string Plural { get { return Get("Objectives/SmallMart/Common_Coin/Cumulative/Plural"); } }
        }
        public static class Objectives_SmallMart_Common_Coin_SingleRun // "Objectives/SmallMart/Common_Coin/SingleRun/"
        {
            public static string Plural { get { return Get("Objectives/SmallMart/Common_Coin/SingleRun/Plural"); } }
        }
        public static class Objectives_SmallMart_Common_PlayGame_Cumulative // "Objectives/SmallMart/Common_PlayGame/Cumulative/"
        {
            public static string Plural { get { return Get("Objectives/SmallMart/Common_PlayGame/Cumulative/Plural"); } }
            public static string Singular { get { return Get("Objectives/SmallMart/Common_PlayGame/Cumulative/Singular"); } }
        }
        public static class Objectives_SmallMart_Common_Score_Cumulative // "Objectives/SmallMart/Common_Score/Cumulative/"
        {
            public static string Plural { get { return Get("Objectives/SmallMart/Common_Score/Cumulative/Plural"); } }
        }
        public static class Objectives_SmallMart_Common_Score_SingleRun // "Objectives/SmallMart/Common_Score/SingleRun/"
        {
            public static string Plural { get { return Get("Objectives/SmallMart/Common_Score/SingleRun/Plural"); } }
        }
        /// <summary>
        /// BagShopkin has both Cumulative and SingleRun prefixes. Only the SingleRun Plural key has
        /// a Short child, in the class after next.
        /// </summary>
        public static class Objectives_SmallMart_SmallMart_BagShopkin_Cumulative // "Objectives/SmallMart/SmallMart_BagShopkin/Cumulative/"
        {
            public static string Plural { get { return Get("Objectives/SmallMart/SmallMart_BagShopkin/Cumulative/Plural"); } }
        }
        public static class Objectives_SmallMart_SmallMart_BagShopkin_SingleRun // "Objectives/SmallMart/SmallMart_BagShopkin/SingleRun/"
        {
            public static string Plural { get { return Get("Objectives/SmallMart/SmallMart_BagShopkin/SingleRun/Plural"); } }
        }
        public static class Objectives_SmallMart_SmallMart_BagShopkin_SingleRun_Plural // "Objectives/SmallMart/SmallMart_BagShopkin/SingleRun/Plural/"
        {
            public static string Short { get { return Get("Objectives/SmallMart/SmallMart_BagShopkin/SingleRun/Plural/Short"); } }
        }
        /// <summary>
        /// BagShopkinInARow is a separate segment from BagShopkin, so its keys are looked up
        /// independently even though both names begin the same way.
        /// </summary>
        public static class Objectives_SmallMart_SmallMart_BagShopkinInARow_SingleRun // "Objectives/SmallMart/SmallMart_BagShopkinInARow/SingleRun/"
        {
            public static string Plural { get { return Get("Objectives/SmallMart/SmallMart_BagShopkinInARow/SingleRun/Plural"); } }
        }
        public static class Objectives_SmallMart_SmallMart_BagShopkinInARow_SingleRun_Plural // "Objectives/SmallMart/SmallMart_BagShopkinInARow/SingleRun/Plural/"
        {
            public static string Short { get { return Get("Objectives/SmallMart/SmallMart_BagShopkinInARow/SingleRun/Plural/Short"); } }
        }
        /// <summary>
        /// The only StationeryShop objective key here. It is a Singular key with no Plural sibling
        /// and no Short child.
        /// </summary>
        public static class Objectives_StationeryShop_StationeryShop_SavePicture_SingleRun // "Objectives/StationeryShop/StationeryShop_SavePicture/SingleRun/"
        {
            public static string Singular { get { return Get("Objectives/StationeryShop/StationeryShop_SavePicture/SingleRun/Singular"); } }
        }
        /// <summary>
        /// The TrickOrTreat groups follow the same prefix-to-class naming as the SledGame and
        /// SmallMart groups above. Only the second path segment differs.
        /// </summary>
        public static class Objectives_TrickOrTreat_Common_BonusCoin_SingleRun // "Objectives/TrickOrTreat/Common_BonusCoin/SingleRun/"
        {
            public static string Plural { get { return Get("Objectives/TrickOrTreat/Common_BonusCoin/SingleRun/Plural"); } }
            public static string Singular { get { return Get("Objectives/TrickOrTreat/Common_BonusCoin/SingleRun/Singular"); } }
        }
        public static class Objectives_TrickOrTreat_Common_Coin_Cumulative // "Objectives/TrickOrTreat/Common_Coin/Cumulative/"
        {
            public static string Plural { get { return Get("Objectives/TrickOrTreat/Common_Coin/Cumulative/Plural"); } }
        }
        public static class Objectives_TrickOrTreat_Common_Coin_SingleRun // "Objectives/TrickOrTreat/Common_Coin/SingleRun/"
        {
            public static string Plural { get { return Get("Objectives/TrickOrTreat/Common_Coin/SingleRun/Plural"); } }
        }
        public static class Objectives_TrickOrTreat_Common_PlayGame_Cumulative // "Objectives/TrickOrTreat/Common_PlayGame/Cumulative/"
        {
            public static string Plural { get { return Get("Objectives/TrickOrTreat/Common_PlayGame/Cumulative/Plural"); } }
            public static string Singular { get { return Get("Objectives/TrickOrTreat/Common_PlayGame/Cumulative/Singular"); } }
        }
        /// <summary>
        /// Unlike the SledGame Common_Score group, this Common_Score prefix has only a SingleRun
        /// class and no Cumulative one.
        /// </summary>
        public static class Objectives_TrickOrTreat_Common_Score_SingleRun // "Objectives/TrickOrTreat/Common_Score/SingleRun/"
        {
            public static string Plural { get { return Get("Objectives/TrickOrTreat/Common_Score/SingleRun/Plural"); } }
        }
        public static class Objectives_TrickOrTreat_Common_Score_SingleRun_Plural // "Objectives/TrickOrTreat/Common_Score/SingleRun/Plural/"
        {
            public static string Short { get { return Get("Objectives/TrickOrTreat/Common_Score/SingleRun/Plural/Short"); } }
        }
        public static class Objectives_TrickOrTreat_TrickOrTreat_NoMiss_SingleRun // "Objectives/TrickOrTreat/TrickOrTreat_NoMiss/SingleRun/"
        {
            public static string Singular { get { return Get("Objectives/TrickOrTreat/TrickOrTreat_NoMiss/SingleRun/Singular"); } }
        }
        /// <summary>
        /// The leaf-and-prefix pattern here sits under Cumulative rather than SingleRun.
        /// "…/Cumulative/Plural" is a key, and "…/Cumulative/Plural/Short" is read by the next
        /// class.
        /// </summary>
        public static class Objectives_TrickOrTreat_TrickOrTreat_ScoreWithoutMissing_Cumulative // "Objectives/TrickOrTreat/TrickOrTreat_ScoreWithoutMissing/Cumulative/"
        {
            public static string Plural { get { return Get("Objectives/TrickOrTreat/TrickOrTreat_ScoreWithoutMissing/Cumulative/Plural"); } }
        }
        public static class Objectives_TrickOrTreat_TrickOrTreat_ScoreWithoutMissing_Cumulative_Plural // "Objectives/TrickOrTreat/TrickOrTreat_ScoreWithoutMissing/Cumulative/Plural/"
        {
            public static string Short { get { return Get("Objectives/TrickOrTreat/TrickOrTreat_ScoreWithoutMissing/Cumulative/Plural/Short"); } }
        }
        /// <summary>
        /// TapCostumedCallarix has a Short child only under Cumulative/Plural. Its SingleRun class
        /// further down holds just Plural.
        /// </summary>
        public static class Objectives_TrickOrTreat_TrickOrTreat_TapCostumedCallarix_Cumulative // "Objectives/TrickOrTreat/TrickOrTreat_TapCostumedCallarix/Cumulative/"
        {
            public static string Plural { get { return Get("Objectives/TrickOrTreat/TrickOrTreat_TapCostumedCallarix/Cumulative/Plural"); } }
        }
        public static class Objectives_TrickOrTreat_TrickOrTreat_TapCostumedCallarix_Cumulative_Plural // "Objectives/TrickOrTreat/TrickOrTreat_TapCostumedCallarix/Cumulative/Plural/"
        {
            public static string Short { get { return Get("Objectives/TrickOrTreat/TrickOrTreat_TapCostumedCallarix/Cumulative/Plural/Short"); } }
        }
        /// <summary>
        /// Last Objectives group. Keys below this point use short top-level prefixes instead of the
        /// Objectives/&lt;game&gt;/&lt;objective&gt;/&lt;mode&gt; layout.
        /// </summary>
        public static class Objectives_TrickOrTreat_TrickOrTreat_TapCostumedCallarix_SingleRun // "Objectives/TrickOrTreat/TrickOrTreat_TapCostumedCallarix/SingleRun/"
        {
            public static string Plural { get { return Get("Objectives/TrickOrTreat/TrickOrTreat_TapCostumedCallarix/SingleRun/Plural"); } }
        }
        /// <summary>
        /// The "ParentGate/" prefix holds one key of its own. Its Color and Shape subgroups are
        /// sibling classes named ParentGate_Color and ParentGate_Shape, not classes nested inside
        /// this one.
        /// </summary>
        public static class ParentGate // "ParentGate/"
        {
            public static string ParentMessageQuestion { get { return Get("ParentGate/ParentMessageQuestion"); } }
        }
        /// <summary>
        /// Three color keys under "ParentGate/Color/". The property name is the final key segment
        /// unchanged, because these segments are already valid identifiers.
        /// </summary>
        public static class ParentGate_Color // "ParentGate/Color/"
        {
            public static string Blue { get { return Get("ParentGate/Color/Blue"); } }
            public static string Green { get { return Get("ParentGate/Color/Green"); } }
            public static string Pink { get { return Get("ParentGate/Color/Pink"); } }
        }
        /// <summary>
        /// Four shape keys under "ParentGate/Shape/". As with Color, these are plain string
        /// lookups; nothing here ties a shape or color term to any value or check.
        /// </summary>
        public static class ParentGate_Shape // "ParentGate/Shape/"
        {
            public static string Circle { get { return Get("ParentGate/Shape/Circle"); } }
            public static string Heart { get { return Get("ParentGate/Shape/Heart"); } }
            public static string Square { get { return Get("ParentGate/Shape/Square"); } }
            public static string Star { get { return Get("ParentGate/Shape/Star"); } }
        }
        /// <summary>
        /// A three-segment prefix, "Parse/VIP/Error/", flattened into one class name. Each property
        /// is a separate error or help key; the CodeHelpText title and body are two distinct
        /// lookups.
        /// </summary>
        public static class Parse_VIP_Error // "Parse/VIP/Error/"
        {
            public static string BadCode { get { return Get("Parse/VIP/Error/BadCode"); } }
            public static string CodeError { get { return Get("Parse/VIP/Error/CodeError"); } }
            public static string CodeHelpTextBody { get { return Get("Parse/VIP/Error/CodeHelpTextBody"); } }
            public static string CodeHelpTextTitle { get { return Get("Parse/VIP/Error/CodeHelpTextTitle"); } }
            public static string InvalidCode { get { return Get("Parse/VIP/Error/InvalidCode"); } }
            public static string NoInternet { get { return Get("Parse/VIP/Error/NoInternet"); } }
        }
        /// <summary>
        /// Four keys for the pause panel, each read independently through Get on every access.
        /// </summary>
        public static class PausePanel // "PausePanel/"
        {
            public static string Paused { get { return Get("PausePanel/Paused"); } }
            public static string Quit { get { return Get("PausePanel/Quit"); } }
            public static string Restart { get { return Get("PausePanel/Restart"); } }
            public static string Resume { get { return Get("PausePanel/Resume"); } }
        }
        /// <summary>
        /// QuestPanel and QuestPopupPanel both define ClaimReward, ExpireTime and Reward, but under
        /// different prefixes. They are separate keys and can hold different text, so updating one
        /// leaves the other as it was.
        /// </summary>
        public static class QuestPanel // "QuestPanel/"
        {
            public static string ClaimReward { get { return Get("QuestPanel/ClaimReward"); } }
            public static string ComingSoon { get { return Get("QuestPanel/ComingSoon"); } }
            public static string Events { get { return Get("QuestPanel/Events"); } }
            public static string ExpireTime { get { return Get("QuestPanel/ExpireTime"); } }
            public static string NextQuest { get { return Get("QuestPanel/NextQuest"); } }
            public static string QuestComplete { get { return Get("QuestPanel/QuestComplete"); } }
            public static string Quests { get { return Get("QuestPanel/Quests"); } }
            /// <summary>
            /// QuestsWithFormatting is a different key from Quests. The two are stored and looked
            /// up separately; neither is built from the other here.
            /// </summary>
            public static string QuestsWithFormatting { get { return Get("QuestPanel/QuestsWithFormatting"); } }
            public static string Reward { get { return Get("QuestPanel/Reward"); } }
            public static string SkipWithGem { get { return Get("QuestPanel/SkipWithGem"); } }
            public static string Trophies { get { return Get("QuestPanel/Trophies"); } }
            public static string TrophyComplete { get { return Get("QuestPanel/TrophyComplete"); } }
            public static string TrophyKeepPlaying { get { return Get("QuestPanel/TrophyKeepPlaying"); } }
            public static string TrophyProgress { get { return Get("QuestPanel/TrophyProgress"); } }
        }
        /// <summary>
        /// The popup panel's four keys. ShopkinName exists only under this prefix, not under
        /// QuestPanel.
        /// </summary>
        public static class QuestPopupPanel // "QuestPopupPanel/"
        {
            public static string ClaimReward { get { return Get("QuestPopupPanel/ClaimReward"); } }
            public static string ExpireTime { get { return Get("QuestPopupPanel/ExpireTime"); } }
            public static string Reward { get { return Get("QuestPopupPanel/Reward"); } }
            public static string ShopkinName { get { return Get("QuestPopupPanel/ShopkinName"); } }
        }
        /// <summary>
        /// Title, Description, Yes and No are four independent keys under "Review/". Nothing here
        /// groups them into a dialog or links one answer to another.
        /// </summary>
        public static class Review // "Review/"
        {
            public static string Description { get { return Get("Review/Description"); } }
            public static string No { get { return Get("Review/No"); } }
            public static string Title { get { return Get("Review/Title"); } }
            public static string Yes { get { return Get("Review/Yes"); } }
        }
        /// <summary>
        /// Settings panel labels. EnterVIPCode shares no key with the Parse_VIP_Error group; the
        /// two groups read unrelated paths.
        /// </summary>
        public static class SettingsPanel // "SettingsPanel/"
        {
            public static string AppInformation { get { return Get("SettingsPanel/AppInformation"); } }
            public static string EnterVIPCode { get { return Get("SettingsPanel/EnterVIPCode"); } }
            public static string Help { get { return Get("SettingsPanel/Help"); } }
            public static string RestorePurchases { get { return Get("SettingsPanel/RestorePurchases"); } }
            public static string Settings { get { return Get("SettingsPanel/Settings"); } }
        }
        /// <summary>
        /// Six edition or rarity labels under "ShopkinDetailsPanel/". BrirezaExclusive here and
        /// Team.Brirezas_Exclusive below read different key strings, as the comment on the Team
        /// member notes.
        /// </summary>
        public static class ShopkinDetailsPanel // "ShopkinDetailsPanel/"
        {
            public static string Common { get { return Get("ShopkinDetailsPanel/Common"); } }
            public static string LimitedEdition { get { return Get("ShopkinDetailsPanel/LimitedEdition"); } }
            public static string Rare { get { return Get("ShopkinDetailsPanel/Rare"); } }
            public static string BrirezaExclusive { get { return Get("ShopkinDetailsPanel/BrirezaExclusive"); } }
            public static string SpecialEdition { get { return Get("ShopkinDetailsPanel/SpecialEdition"); } }
            public static string UltraRare { get { return Get("ShopkinDetailsPanel/UltraRare"); } }
        }
        /// <summary>
        /// Two keys under "StationeryShop/". Its Permissions subgroup is the sibling class
        /// StationeryShop_Permissions.
        /// </summary>
        public static class StationeryShop // "StationeryShop/"
        {
            public static string ConfirmBackgroundChange { get { return Get("StationeryShop/ConfirmBackgroundChange"); } }
            public static string PictureSaved { get { return Get("StationeryShop/PictureSaved"); } }
        }
        /// <summary>
        /// Platform variants such as BackgroundRequestAndroid and BackgroundRequestIOS are separate
        /// keys. Nothing in this class checks the running platform, so the caller has to read the
        /// matching property itself.
        /// </summary>
        public static class StationeryShop_Permissions // "StationeryShop/Permissions/"
        {
            public static string BackgroundInformation { get { return Get("StationeryShop/Permissions/BackgroundInformation"); } }
            public static string BackgroundRequestAndroid { get { return Get("StationeryShop/Permissions/BackgroundRequestAndroid"); } }
            public static string BackgroundRequestIOS { get { return Get("StationeryShop/Permissions/BackgroundRequestIOS"); } }
            public static string CameraRollInformation { get { return Get("StationeryShop/Permissions/CameraRollInformation"); } }
            public static string CameraRollRequestAndroid { get { return Get("StationeryShop/Permissions/CameraRollRequestAndroid"); } }
            public static string CameraRollRequestIOS { get { return Get("StationeryShop/Permissions/CameraRollRequestIOS"); } }
            public static string WriteAccessAndroid { get { return Get("StationeryShop/Permissions/WriteAccessAndroid"); } }
            public static string WriteAccessRequestAndroid { get { return Get("StationeryShop/Permissions/WriteAccessRequestAndroid"); } }
        }
        /// <summary>
        /// The prefix "StationeryStop/" differs in one letter from "StationeryShop/" above. These
        /// are different key paths, and a lookup with one will not find entries stored under the
        /// other.
        /// </summary>
        public static class StationeryStop // "StationeryStop/"
        {
            public static string Season { get { return Get("StationeryStop/Season"); } }
        }
        /// <summary>
        /// Only one key sits directly under "Store/". Per-game descriptions and titles live in the
        /// two sibling classes that follow.
        /// </summary>
        public static class Store // "Store/"
        {
            public static string UnlockThisItem { get { return Get("Store/UnlockThisItem"); } }
        }
        /// <summary>
        /// One property per game, with the final key segment used directly as the property name.
        /// Store_Title has the same set of names, but nothing in the code links the two lists, so a
        /// game added to one must be added to the other by hand.
        /// </summary>
        public static class Store_PreviewDescription // "Store/PreviewDescription/"
        {
            public static string Bowling { get { return Get("Store/PreviewDescription/Bowling"); } }
            public static string BumperCars { get { return Get("Store/PreviewDescription/BumperCars"); } }
            public static string CakeDrop { get { return Get("Store/PreviewDescription/CakeDrop"); } }
            public static string CandyShop { get { return Get("Store/PreviewDescription/CandyShop"); } }
            public static string ChefClub { get { return Get("Store/PreviewDescription/ChefClub"); } }
            public static string DanceParty { get { return Get("Store/PreviewDescription/DanceParty"); } }
            public static string Donutina { get { return Get("Store/PreviewDescription/Donutina"); } }
            public static string FashionBoutique { get { return Get("Store/PreviewDescription/FashionBoutique"); } }
            public static string ItemHunt { get { return Get("Store/PreviewDescription/ItemHunt"); } }
            public static string JetGame { get { return Get("Store/PreviewDescription/JetGame"); } }
            public static string LuggageStack { get { return Get("Store/PreviewDescription/LuggageStack"); } }
            public static string MatchThree { get { return Get("Store/PreviewDescription/MatchThree"); } }
            public static string PamCake { get { return Get("Store/PreviewDescription/PamCake"); } }
            public static string SledGame { get { return Get("Store/PreviewDescription/SledGame"); } }
            public static string SmallMart { get { return Get("Store/PreviewDescription/SmallMart"); } }
            public static string StationeryShop { get { return Get("Store/PreviewDescription/StationeryShop")  ; } }
            public static string Surfing { get { return Get("Store/PreviewDescription/Surfing"); } }
            public static string TrickOrTreat { get { return Get("Store/PreviewDescription/TrickOrTreat"); } }
        }
        /// <summary>
        /// Property names here match Store_PreviewDescription one for one. For a given game, the
        /// two properties differ only in the middle segment of their keys, "Title" versus
        /// "PreviewDescription".
        /// </summary>
        public static class Store_Title // "Store/Title/"
        {
            public static string Bowling { get { return Get("Store/Title/Bowling"); } }
            public static string BumperCars { get { return Get("Store/Title/BumperCars"); } }
            public static string CakeDrop { get { return Get("Store/Title/CakeDrop"); } }
            public static string CandyShop { get { return Get("Store/Title/CandyShop"); } }
            public static string ChefClub { get { return Get("Store/Title/ChefClub"); } }
            public static string DanceParty { get { return Get("Store/Title/DanceParty"); } }
            public static string Donutina { get { return Get("Store/Title/Donutina"); } }
            public static string FashionBoutique { get { return Get("Store/Title/FashionBoutique"); } }
            public static string ItemHunt { get { return Get("Store/Title/ItemHunt"); } }
            public static string JetGame { get { return Get("Store/Title/JetGame"); } }
            public static string LuggageStack { get { return Get("Store/Title/LuggageStack"); } }
            public static string MatchThree { get { return Get("Store/Title/MatchThree"); } }
            public static string PamCake { get { return Get("Store/Title/PamCake"); } }
            public static string SledGame { get { return Get("Store/Title/SledGame"); } }
            public static string SmallMart { get { return Get("Store/Title/SmallMart"); } }
            public static string StationeryShop { get { return Get("Store/Title/StationeryShop"); } }
            public static string Surfing { get { return Get("Store/Title/Surfing"); } }
            public static string TrickOrTreat { get { return Get("Store/Title/TrickOrTreat"); } }
        }
        /// <summary>
        /// Purchase and restore status messages under "StoreController/IAP/". Each is a plain
        /// lookup with no link to any purchase state here.
        /// </summary>
        public static class StoreController_IAP // "StoreController/IAP/"
        {
            public static string CheckConnection { get { return Get("StoreController/IAP/CheckConnection"); } }
            public static string PurchaseCancelled { get { return Get("StoreController/IAP/PurchaseCancelled"); } }
            public static string PurchaseCancelledByUser { get { return Get("StoreController/IAP/PurchaseCancelledByUser"); } }
            public static string PurchaseFailed { get { return Get("StoreController/IAP/PurchaseFailed"); } }
            public static string PurchasingUnavailable { get { return Get("StoreController/IAP/PurchasingUnavailable"); } }
            public static string RestoreFailure { get { return Get("StoreController/IAP/RestoreFailure"); } }
            public static string RestoreNothingToRestore { get { return Get("StoreController/IAP/RestoreNothingToRestore"); } }
            public static string RestoreSuccess { get { return Get("StoreController/IAP/RestoreSuccess"); } }
        }
        public static partial class Team // "Team/"
        {
            /// <summary>
            /// Team key segments contain spaces, ampersands and apostrophes, which cannot appear in
            /// a C# identifier, so each such character becomes one underscore in the property name.
            /// The key string keeps the original text, so the only way to find the real key from a
            /// property name is to read its Get argument.
            /// </summary>
            public static string Accessories { get { return Get("Team/Accessories"); } }
            /// <summary>
            /// A single space becomes a single underscore: "American Vacay" gives American_Vacay.
            /// </summary>
            public static string American_Vacay { get { return Get("Team/American Vacay"); } }
            public static string Aussie_Adventures { get { return Get("Team/Aussie Adventures"); } }
            public static string Baby { get { return Get("Team/Baby"); } }
            public static string Bag_Charms { get { return Get("Team/Bag Charms"); } }
            public static string Bakery { get { return Get("Team/Bakery"); } }
            public static string Brazilian_Break { get { return Get("Team/Brazilian Break"); } }
            public static string Breakfast { get { return Get("Team/Breakfast"); } }
            public static string Canadian_Cuties { get { return Get("Team/Canadian Cuties"); } }
            public static string Chinese_Travelers { get { return Get("Team/Chinese Travelers"); } }
            /// <summary>
            /// Worked example of the character mapping: "Cleaning &amp; Laundry" has a space,
            /// '&amp;' and a space in a row, giving three underscores in Cleaning___Laundry.
            /// </summary>
            public static string Cleaning___Laundry { get { return Get("Team/Cleaning & Laundry"); } }
            public static string Color_Change_Cuties { get { return Get("Team/Color Change Cuties"); } }
            public static string Dairy { get { return Get("Team/Dairy"); } }
            public static string Dairy_Wrappers { get { return Get("Team/Dairy Wrappers"); } }
            public static string Disco_Party { get { return Get("Team/Disco Party"); } }
            public static string Family_Food { get { return Get("Team/Family Food"); } }
            public static string Fancy_Dress_Party { get { return Get("Team/Fancy Dress Party"); } }
            /// <summary>
            /// "Flocked 'n' Fluffy" maps space and apostrophe to one underscore each: " '" gives
            /// two, 'n' is kept, and "' " gives two more, so the result is Flocked__n__Fluffy.
            /// </summary>
            public static string Flocked__n__Fluffy { get { return Get("Team/Flocked 'n' Fluffy"); } }
            public static string French_Adventure { get { return Get("Team/French Adventure"); } }
            public static string Frozen { get { return Get("Team/Frozen"); } }
            public static string Frozen_Flakes { get { return Get("Team/Frozen Flakes"); } }
            /// <summary>
            /// Same three-underscore pattern as Cleaning___Laundry. The key keeps its lower-case
            /// "veg", and the identifier copies that case exactly.
            /// </summary>
            public static string Fruit___veg { get { return Get("Team/Fruit & veg"); } }
            public static string Garden { get { return Get("Team/Garden"); } }
            public static string German_Jet_Set { get { return Get("Team/German Jet Set"); } }
            public static string Glamour_Gems { get { return Get("Team/Glamour Gems"); } }
            public static string Glazed_Fruits { get { return Get("Team/Glazed Fruits"); } }
            public static string Gleamtastic_Holidays { get { return Get("Team/Gleamtastic Holidays"); } }
            public static string Glitzi_Dancers { get { return Get("Team/Glitzi Dancers"); } }
            public static string Hats { get { return Get("Team/Hats"); } }
            /// <summary>
            /// "Health &amp; Beauty" becomes Health___Beauty. Underscores alone cannot tell '&amp;'
            /// apart from an apostrophe or a space, so several different keys could map to the same
            /// identifier shape.
            /// </summary>
            public static string Health___Beauty { get { return Get("Team/Health & Beauty"); } }
            public static string Heart__n__Seekers { get { return Get("Team/Heart 'n' Seekers"); } }
            public static string Hollywood { get { return Get("Team/Hollywood"); } }
            public static string Homewares { get { return Get("Team/Homewares"); } }
            public static string International_Food { get { return Get("Team/International Food"); } }
            public static string Into_India { get { return Get("Team/Into India"); } }
            public static string Italian_Tour { get { return Get("Team/Italian Tour"); } }
            public static string Japanese_Journey { get { return Get("Team/Japanese Journey"); } }
            public static string Limited_Edition { get { return Get("Team/Limited Edition"); } }
            public static string Mexico_Amigos { get { return Get("Team/Mexico Amigos"); } }
            public static string Music { get { return Get("Team/Music"); } }
            /// <summary>
            /// Upper-case letters in the key carry straight into the identifier, so "PJ Party"
            /// becomes PJ_Party, not a recased form.
            /// </summary>
            public static string PJ_Party { get { return Get("Team/PJ Party"); } }
            public static string Pantry { get { return Get("Team/Pantry"); } }
            public static string Party_Food { get { return Get("Team/Party Food"); } }
            public static string Party_Time { get { return Get("Team/Party Time"); } }
            public static string Petkins { get { return Get("Team/Petkins"); } }
            public static string Petshop { get { return Get("Team/Petshop"); } }
            public static string Picnic_Party { get { return Get("Team/Picnic Party"); } }
            public static string Princess_Party { get { return Get("Team/Princess Party"); } }
            public static string Rainbow_Dreamers { get { return Get("Team/Rainbow Dreamers"); } }
            public static string Shimmery_Unicorn { get { return Get("Team/Shimmery Unicorn"); } }
            public static string Shoes { get { return Get("Team/Shoes"); } }
            /// <summary>
            /// This team key is separate from ShopkinDetailsPanel.BrirezaExclusive. The two are
            /// spelled differently and can be translated differently.
            /// </summary>
            public static string Brirezas_Exclusive { get { return Get("Team/Brirezas Exclusive"); } }
            public static string Snow_Globes { get { return Get("Team/Snow Globes"); } }
            public static string Spanish_Stopover { get { return Get("Team/Spanish Stopover"); } }
            public static string Sport { get { return Get("Team/Sport"); } }
            public static string Stationery { get { return Get("Team/Stationery"); } }
            public static string Summer_Pool_Party { get { return Get("Team/Summer Pool Party"); } }
            public static string Surprise_Party { get { return Get("Team/Surprise Party"); } }
            /// <summary>
            /// "Sweet 'n' Squishy" follows the same mapping as Flocked__n__Fluffy, giving two
            /// underscores on each side of n.
            /// </summary>
            public static string Sweet__n__Squishy { get { return Get("Team/Sweet 'n' Squishy"); } }
            public static string Sweet_Treats { get { return Get("Team/Sweet Treats"); } }
            public static string Sweets { get { return Get("Team/Sweets"); } }
            public static string Tech { get { return Get("Team/Tech"); } }
            /// <summary>
            /// Last Team key. The properties are listed mostly in key order, but this order has no
            /// effect: each lookup depends only on its own key string.
            /// </summary>
            public static string UK_Holiday { get { return Get("Team/UK Holiday"); } }
        }
    }
}
