/*
 * Exposes fixed localization keys as static string properties grouped into nested static classes,
 * so calling code can read, for example, ScriptLocalization.IAPPanel.Gems instead of writing the
 * key text itself. Each getter passes one literal key of the form category/subcategory/name to
 * ScriptLocalization.Get and returns that call's result unchanged. The getters keep no state and
 * cache nothing, so every read performs a new lookup. A nested class name gives the key's leading
 * path, with an underscore in the class name standing for a slash, as in General_Cafe reading keys
 * under "General/Cafe/". The outer class and the Furniture and MyCollectionsCallarix classes are
 * partial, so more members of those same classes can be declared in other partial declarations.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        public static partial class Furniture
        {
            /// <summary>
            /// The key is the literal "Furniture/" followed by text that matches the property name,
            /// but the two are written separately. Renaming the property does not change the key,
            /// and a misspelled key still compiles, because the compiler never checks the string
            /// against the localization data. Since the getter calls Get on every read, a caller
            /// that stores the returned string keeps that text even if a later read of the same
            /// property would return something different.
            /// </summary>
            public static string CoffeeTableS1_Yellow { get { return ScriptLocalization.Get("Furniture/CoffeeTableS1_Yellow"); } }
            public static string CoffeeTableS2_Green { get { return ScriptLocalization.Get("Furniture/CoffeeTableS2_Green"); } }
            public static string CoffeeTableS2_Pink { get { return ScriptLocalization.Get("Furniture/CoffeeTableS2_Pink"); } }
            public static string CoffeeTableS2_PolkaDot { get { return ScriptLocalization.Get("Furniture/CoffeeTableS2_PolkaDot"); } }
            public static string CoffeeTableS2_Purple { get { return ScriptLocalization.Get("Furniture/CoffeeTableS2_Purple"); } }
            public static string CoffeeTableS2_Teal { get { return ScriptLocalization.Get("Furniture/CoffeeTableS2_Teal"); } }
            /// <summary>
            /// Properties that share a stem but differ in suffix, such as CouchS1_Green and
            /// CouchS2_Green, read separate keys. Nothing here derives one variant from another or
            /// falls back between them, so each variant is looked up on its own.
            /// </summary>
            public static string CouchS1_Green { get { return ScriptLocalization.Get("Furniture/CouchS1_Green"); } }
            public static string CouchS1_Pink { get { return ScriptLocalization.Get("Furniture/CouchS1_Pink"); } }
            public static string CouchS1_Purple { get { return ScriptLocalization.Get("Furniture/CouchS1_Purple"); } }
            public static string CouchS1_Teal { get { return ScriptLocalization.Get("Furniture/CouchS1_Teal"); } }
            public static string CouchS1_White { get { return ScriptLocalization.Get("Furniture/CouchS1_White"); } }
            public static string CouchS1_Yellow { get { return ScriptLocalization.Get("Furniture/CouchS1_Yellow"); } }
            /// <summary>
            /// The S2 couch group has the same six suffixes as the S1 group. The coffee tables
            /// above do not: their S1 group has only Yellow, while their S2 group has five suffixes
            /// including PolkaDot. The list of suffixes for one group therefore cannot be inferred
            /// from another group.
            /// </summary>
            public static string CouchS2_Green { get { return ScriptLocalization.Get("Furniture/CouchS2_Green"); } }
            public static string CouchS2_Pink { get { return ScriptLocalization.Get("Furniture/CouchS2_Pink"); } }
            public static string CouchS2_Purple { get { return ScriptLocalization.Get("Furniture/CouchS2_Purple"); } }
            public static string CouchS2_Teal { get { return ScriptLocalization.Get("Furniture/CouchS2_Teal"); } }
            public static string CouchS2_White { get { return ScriptLocalization.Get("Furniture/CouchS2_White"); } }
            public static string CouchS2_Yellow { get { return ScriptLocalization.Get("Furniture/CouchS2_Yellow"); } }
            /// <summary>
            /// Rug names split into RugRect and RugRound stems. The part before the underscore is
            /// part of the key, so RugRect_Teal and RugRound_Teal are unrelated entries even though
            /// their suffixes are the same.
            /// </summary>
            public static string RugRect_LightPink { get { return ScriptLocalization.Get("Furniture/RugRect_LightPink"); } }
            public static string RugRect_Pink { get { return ScriptLocalization.Get("Furniture/RugRect_Pink"); } }
            public static string RugRect_Purple { get { return ScriptLocalization.Get("Furniture/RugRect_Purple"); } }
            public static string RugRect_Teal { get { return ScriptLocalization.Get("Furniture/RugRect_Teal"); } }
            public static string RugRound_Teal { get { return ScriptLocalization.Get("Furniture/RugRound_Teal"); } }
            /// <summary>
            /// This key differs from the line above only by the trailing digit:
            /// "Furniture/RugRound_Teal2" versus "Furniture/RugRound_Teal". Keys are compared as
            /// whole strings, so the digit makes this a separate entry rather than a second form of
            /// the same one.
            /// </summary>
            public static string RugRound_Teal2 { get { return ScriptLocalization.Get("Furniture/RugRound_Teal2"); } }
            /// <summary>
            /// The TV groups follow the same pattern: TVS1 has a PolkaDot variant and TVS2 does
            /// not, while TVS2 has Green, Pink, Purple, Teal and Yellow.
            /// </summary>
            public static string TVS1_Green { get { return ScriptLocalization.Get("Furniture/TVS1_Green"); } }
            public static string TVS1_Pink { get { return ScriptLocalization.Get("Furniture/TVS1_Pink"); } }
            public static string TVS1_PolkaDot { get { return ScriptLocalization.Get("Furniture/TVS1_PolkaDot"); } }
            public static string TVS1_Purple { get { return ScriptLocalization.Get("Furniture/TVS1_Purple"); } }
            public static string TVS1_Teal { get { return ScriptLocalization.Get("Furniture/TVS1_Teal"); } }
            public static string TVS1_Yellow { get { return ScriptLocalization.Get("Furniture/TVS1_Yellow"); } }
            public static string TVS2_Green { get { return ScriptLocalization.Get("Furniture/TVS2_Green"); } }
            public static string TVS2_Pink { get { return ScriptLocalization.Get("Furniture/TVS2_Pink"); } }
            public static string TVS2_Purple { get { return ScriptLocalization.Get("Furniture/TVS2_Purple"); } }
            public static string TVS2_Teal { get { return ScriptLocalization.Get("Furniture/TVS2_Teal"); } }
            public static string TVS2_Yellow { get { return ScriptLocalization.Get("Furniture/TVS2_Yellow"); } }
            /// <summary>
            /// The table groups use suffixes that the couches do not. Metal appears in both TableS1
            /// and TableS2, while Wood appears only in TableS2. A caller that builds a property
            /// choice from an item type and a suffix has to check which combinations are actually
            /// declared.
            /// </summary>
            public static string TableS1_Green { get { return ScriptLocalization.Get("Furniture/TableS1_Green"); } }
            public static string TableS1_Metal { get { return ScriptLocalization.Get("Furniture/TableS1_Metal"); } }
            public static string TableS1_Pink { get { return ScriptLocalization.Get("Furniture/TableS1_Pink"); } }
            public static string TableS1_PolkaDot { get { return ScriptLocalization.Get("Furniture/TableS1_PolkaDot"); } }
            public static string TableS1_Purple { get { return ScriptLocalization.Get("Furniture/TableS1_Purple"); } }
            public static string TableS1_Teal { get { return ScriptLocalization.Get("Furniture/TableS1_Teal"); } }
            public static string TableS1_White { get { return ScriptLocalization.Get("Furniture/TableS1_White"); } }
            public static string TableS1_Yellow { get { return ScriptLocalization.Get("Furniture/TableS1_Yellow"); } }
            public static string TableS2_Green { get { return ScriptLocalization.Get("Furniture/TableS2_Green"); } }
            public static string TableS2_Metal { get { return ScriptLocalization.Get("Furniture/TableS2_Metal"); } }
            public static string TableS2_Pink { get { return ScriptLocalization.Get("Furniture/TableS2_Pink"); } }
            public static string TableS2_PolkaDot { get { return ScriptLocalization.Get("Furniture/TableS2_PolkaDot"); } }
            public static string TableS2_Purple { get { return ScriptLocalization.Get("Furniture/TableS2_Purple"); } }
            public static string TableS2_Teal { get { return ScriptLocalization.Get("Furniture/TableS2_Teal"); } }
            public static string TableS2_White { get { return ScriptLocalization.Get("Furniture/TableS2_White"); } }
            /// <summary>
            /// Wood is the only suffix in this list that TableS1 lacks. A lookup such as
            /// TableS1_Wood has no property to call.
            /// </summary>
            public static string TableS2_Wood { get { return ScriptLocalization.Get("Furniture/TableS2_Wood"); } }
            public static string TableS2_Yellow { get { return ScriptLocalization.Get("Furniture/TableS2_Yellow"); } }
            /// <summary>
            /// The underscore inside this property name is kept as an underscore in the key
            /// ("Furniture/Table_Christmas"). Only the underscore in a nested class name stands for
            /// a slash, so a property name cannot be turned into its key by a single replace rule.
            /// </summary>
            public static string Table_Christmas { get { return ScriptLocalization.Get("Furniture/Table_Christmas"); } }
        }

        /// <summary>
        /// Only three keys sit directly under "General/". Deeper "General/..." paths are held in
        /// the sibling classes General_Cafe and General_PurchaseUpdater, not in types nested inside
        /// General. A caller therefore writes ScriptLocalization.General_Cafe.PurchaseWithGemsBody
        /// rather than General.Cafe.
        /// </summary>
        public static class General
        {
            /// <summary>
            /// AlreadyPurchased and Purchased are separate keys with separate lookups. Choosing
            /// between them is up to the caller, because nothing here checks any purchase state.
            /// </summary>
            public static string AlreadyPurchased { get { return ScriptLocalization.Get("General/AlreadyPurchased"); } }
            public static string Purchased { get { return ScriptLocalization.Get("General/Purchased"); } }
            public static string Unavailable { get { return ScriptLocalization.Get("General/Unavailable"); } }
        }

        public static class General_Cafe
        {
            /// <summary>
            /// Trace of how the key is formed: the class name General_Cafe becomes "General/Cafe",
            /// then "/" and the property name are appended, giving
            /// "General/Cafe/PurchaseWithGemsBody". The Title key on the next line follows the same
            /// rule.
            /// </summary>
            public static string PurchaseWithGemsBody { get { return ScriptLocalization.Get("General/Cafe/PurchaseWithGemsBody"); } }
            public static string PurchaseWithGemsTitle { get { return ScriptLocalization.Get("General/Cafe/PurchaseWithGemsTitle"); } }
        }

        /// <summary>
        /// This class holds twelve keys under "General/PurchaseUpdater/". Each key is a single
        /// text; nothing here links a key to a particular purchase result or moves between them, so
        /// the caller decides which text goes with which outcome.
        /// </summary>
        public static class General_PurchaseUpdater
        {
            public static string PaymentDeclined { get { return ScriptLocalization.Get("General/PurchaseUpdater/PaymentDeclined"); } }
            public static string PleaseWait { get { return ScriptLocalization.Get("General/PurchaseUpdater/PleaseWait"); } }
            public static string ProcessingPurchase { get { return ScriptLocalization.Get("General/PurchaseUpdater/ProcessingPurchase"); } }
            public static string PurchaseError { get { return ScriptLocalization.Get("General/PurchaseUpdater/PurchaseError"); } }
            /// <summary>
            /// PurchaseError and PurchaseErrorDescription are independent keys. A dialog that shows
            /// both makes two separate Get calls, one through each property.
            /// </summary>
            public static string PurchaseErrorDescription { get { return ScriptLocalization.Get("General/PurchaseUpdater/PurchaseErrorDescription"); } }
            public static string PurchasingUnavailable { get { return ScriptLocalization.Get("General/PurchaseUpdater/PurchasingUnavailable"); } }
            /// <summary>
            /// The three RestorePurchases keys and RestoringPurchases are distinct entries.
            /// Choosing among error, none and success happens wherever these properties are read.
            /// </summary>
            public static string RestorePurchasesError { get { return ScriptLocalization.Get("General/PurchaseUpdater/RestorePurchasesError"); } }
            public static string RestorePurchasesNone { get { return ScriptLocalization.Get("General/PurchaseUpdater/RestorePurchasesNone"); } }
            public static string RestorePurchasesSuccess { get { return ScriptLocalization.Get("General/PurchaseUpdater/RestorePurchasesSuccess"); } }
            public static string RestoringPurchases { get { return ScriptLocalization.Get("General/PurchaseUpdater/RestoringPurchases"); } }
            public static string Success { get { return ScriptLocalization.Get("General/PurchaseUpdater/Success"); } }
            public static string TransactionCancelled { get { return ScriptLocalization.Get("General/PurchaseUpdater/TransactionCancelled"); } }
        }

        public static class GiftOpenPanel
        {
            /// <summary>
            /// A class with a single key still follows the same layout: the class name
            /// "GiftOpenPanel" is the key prefix and the property name is the final segment.
            /// </summary>
            public static string TapToOpen { get { return ScriptLocalization.Get("GiftOpenPanel/TapToOpen"); } }
        }

        public static class GiftRun
        {
            /// <summary>
            /// TooFast and TooSlow are two plain keys. Neither getter takes a value or compares
            /// anything, so deciding which one applies happens wherever they are read.
            /// </summary>
            public static string TooFast { get { return ScriptLocalization.Get("GiftRun/TooFast"); } }
            public static string TooSlow { get { return ScriptLocalization.Get("GiftRun/TooSlow"); } }
        }

        /// <summary>
        /// HUDPanel.MoreGames reads "HUDPanel/MoreGames" while MoreGamesPanel.MoreGames reads
        /// "MoreGamesPanel/MoreGames". The same property name in different classes is a different
        /// key and can carry different text.
        /// </summary>
        public static class HUDPanel
        {
            public static string Cafe { get { return ScriptLocalization.Get("HUDPanel/Cafe"); } }
            public static string Customize { get { return ScriptLocalization.Get("HUDPanel/Customize"); } }
            public static string GetItems { get { return ScriptLocalization.Get("HUDPanel/GetItems"); } }
            /// <summary>
            /// Like every getter here, this one takes no arguments and returns whatever Get
            /// returns. Any values a caller places into this text are therefore added outside this
            /// class.
            /// </summary>
            public static string HoursMinutes { get { return ScriptLocalization.Get("HUDPanel/HoursMinutes"); } }
            public static string Map { get { return ScriptLocalization.Get("HUDPanel/Map"); } }
            public static string MoreGames { get { return ScriptLocalization.Get("HUDPanel/MoreGames"); } }
            public static string MyCallarix { get { return ScriptLocalization.Get("HUDPanel/MyCallarix"); } }
            public static string Quests { get { return ScriptLocalization.Get("HUDPanel/Quests"); } }
            public static string Shop { get { return ScriptLocalization.Get("HUDPanel/Shop"); } }
        }

        /// <summary>
        /// This is the largest group outside Furniture, IntroText and the collection list. Its
        /// names mix pack titles, contents texts, badge-free labels and descriptions, all under the
        /// single prefix "IAPPanel/".
        /// </summary>
        public static class IAPPanel
        {
            public static string BlindBox10Callarix { get { return ScriptLocalization.Get("IAPPanel/BlindBox10Callarix"); } }
            public static string BlindBox2Callarix { get { return ScriptLocalization.Get("IAPPanel/BlindBox2Callarix"); } }
            public static string BlindBoxCallarixExclusive { get { return ScriptLocalization.Get("IAPPanel/BlindBoxCallarixExclusive"); } }
            public static string BlindBoxSized1 { get { return ScriptLocalization.Get("IAPPanel/BlindBoxSized1"); } }
            public static string BlindBoxSized2 { get { return ScriptLocalization.Get("IAPPanel/BlindBoxSized2"); } }
            public static string BlindBoxUltraPack { get { return ScriptLocalization.Get("IAPPanel/BlindBoxUltraPack"); } }
            public static string BlindBoxes { get { return ScriptLocalization.Get("IAPPanel/BlindBoxes"); } }
            /// <summary>
            /// Numbered names such as GemPack1 to GemPack3 and KeyPack1 to KeyPack4 are separate
            /// properties, not an indexed list. A caller that picks a pack by number has to map
            /// that number to a property or to the key string itself.
            /// </summary>
            public static string GemPack1 { get { return ScriptLocalization.Get("IAPPanel/GemPack1"); } }
            public static string GemPack2 { get { return ScriptLocalization.Get("IAPPanel/GemPack2"); } }
            public static string GemPack3 { get { return ScriptLocalization.Get("IAPPanel/GemPack3"); } }
            public static string Gems { get { return ScriptLocalization.Get("IAPPanel/Gems"); } }
            public static string KeyPack1 { get { return ScriptLocalization.Get("IAPPanel/KeyPack1"); } }
            /// <summary>
            /// Each KeyPack title has a matching Contents key next to it. The two are fetched
            /// independently, so showing a pack's title and its contents takes two reads.
            /// </summary>
            public static string KeyPack1Contents { get { return ScriptLocalization.Get("IAPPanel/KeyPack1Contents"); } }
            public static string KeyPack2 { get { return ScriptLocalization.Get("IAPPanel/KeyPack2"); } }
            public static string KeyPack2Contents { get { return ScriptLocalization.Get("IAPPanel/KeyPack2Contents"); } }
            public static string KeyPack3 { get { return ScriptLocalization.Get("IAPPanel/KeyPack3"); } }
            public static string KeyPack3Contents { get { return ScriptLocalization.Get("IAPPanel/KeyPack3Contents"); } }
            public static string KeyPack4 { get { return ScriptLocalization.Get("IAPPanel/KeyPack4"); } }
            public static string KeyPack4Contents { get { return ScriptLocalization.Get("IAPPanel/KeyPack4Contents"); } }
            public static string Keys { get { return ScriptLocalization.Get("IAPPanel/Keys"); } }
            public static string LimitedEditionPack { get { return ScriptLocalization.Get("IAPPanel/LimitedEditionPack"); } }
            public static string MegaGemPack { get { return ScriptLocalization.Get("IAPPanel/MegaGemPack"); } }
            /// <summary>
            /// MegaGemPack has both a Gems key and a Keys key, and MegaKeyPack below has the same
            /// pair. The four keys are distinct because the pack name is included in each one.
            /// </summary>
            public static string MegaGemPackGems { get { return ScriptLocalization.Get("IAPPanel/MegaGemPackGems"); } }
            public static string MegaGemPackKeys { get { return ScriptLocalization.Get("IAPPanel/MegaGemPackKeys"); } }
            public static string MegaKeyPack { get { return ScriptLocalization.Get("IAPPanel/MegaKeyPack"); } }
            public static string MegaKeyPackGems { get { return ScriptLocalization.Get("IAPPanel/MegaKeyPackGems"); } }
            public static string MegaKeyPackKeys { get { return ScriptLocalization.Get("IAPPanel/MegaKeyPackKeys"); } }
            public static string Pack1 { get { return ScriptLocalization.Get("IAPPanel/Pack1"); } }
            public static string Pack2 { get { return ScriptLocalization.Get("IAPPanel/Pack2"); } }
            public static string Pack3 { get { return ScriptLocalization.Get("IAPPanel/Pack3"); } }
            /// <summary>
            /// Save is a one-word key directly under "IAPPanel/". It is unrelated to the Purchased
            /// and AlreadyPurchased keys in the General group.
            /// </summary>
            public static string Save { get { return ScriptLocalization.Get("IAPPanel/Save"); } }
            public static string VIPAccess { get { return ScriptLocalization.Get("IAPPanel/VIPAccess"); } }
            public static string VIPPack { get { return ScriptLocalization.Get("IAPPanel/VIPPack"); } }
            /// <summary>
            /// A C# identifier cannot begin with a digit, so the key
            /// "IAPPanel/10CallarixDescription" is exposed with a leading underscore as
            /// _10CallarixDescription. The underscore is not part of the key.
            /// </summary>
            public static string _10CallarixDescription { get { return ScriptLocalization.Get("IAPPanel/10CallarixDescription"); } }
            /// <summary>
            /// The key "IAPPanel/2CallarixDescription" gets the same leading underscore for the
            /// same reason as the line above.
            /// </summary>
            public static string _2CallarixDescription { get { return ScriptLocalization.Get("IAPPanel/2CallarixDescription"); } }
            /// <summary>
            /// No leading underscore is needed here, because the name starts with a letter. The
            /// underscore prefix applies only to keys whose last segment starts with a digit, such
            /// as the two entries just above.
            /// </summary>
            public static string LimitedEditionDescription { get { return ScriptLocalization.Get("IAPPanel/LimitedEditionDescription"); } }
            public static string UltraDescription { get { return ScriptLocalization.Get("IAPPanel/UltraDescription"); } }
        }

        /// <summary>
        /// The "IAPPanel/Badge/" keys are held in this sibling class, not inside IAPPanel. A caller
        /// writes IAPPanel_Badge.BestValue, and IAPPanel.BestValue does not exist.
        /// </summary>
        public static class IAPPanel_Badge
        {
            public static string BestValue { get { return ScriptLocalization.Get("IAPPanel/Badge/BestValue"); } }
            /// <summary>
            /// IAPPanel_Badge.LimitedEdition reads "IAPPanel/Badge/LimitedEdition". That is a
            /// different key from IAPPanel.LimitedEditionPack and
            /// IAPPanel.LimitedEditionDescription, even though the names overlap.
            /// </summary>
            public static string LimitedEdition { get { return ScriptLocalization.Get("IAPPanel/Badge/LimitedEdition"); } }
            public static string UltraRare { get { return ScriptLocalization.Get("IAPPanel/Badge/UltraRare"); } }
        }

        public static class InAppNotificationPanel
        {
            /// <summary>
            /// DownloadNow here and Download in MoreGamesPanel are separate keys under different
            /// prefixes.
            /// </summary>
            public static string DownloadNow { get { return ScriptLocalization.Get("InAppNotificationPanel/DownloadNow"); } }
            public static string Header { get { return ScriptLocalization.Get("InAppNotificationPanel/Header"); } }
        }

        public static class InGameHUD
        {
            /// <summary>
            /// Go and Next are short labels under "InGameHUD/". The key paths under
            /// "InGameHUD/StationeryShop/" are held in the separate class that follows.
            /// </summary>
            public static string Go { get { return ScriptLocalization.Get("InGameHUD/Go"); } }
            public static string Next { get { return ScriptLocalization.Get("InGameHUD/Next"); } }
            public static string SelectShopkin { get { return ScriptLocalization.Get("InGameHUD/SelectShopkin"); } }
        }

        /// <summary>
        /// This prefix is spelled "StationeryShop", while the IntroText keys use "StationaryShop".
        /// Each key is matched exactly as written, so changing either spelling changes which entry
        /// is read.
        /// </summary>
        public static class InGameHUD_StationeryShop
        {
            public static string Backgrounds { get { return ScriptLocalization.Get("InGameHUD/StationeryShop/Backgrounds"); } }
            public static string Brushes { get { return ScriptLocalization.Get("InGameHUD/StationeryShop/Brushes"); } }
            public static string SelectBackground { get { return ScriptLocalization.Get("InGameHUD/StationeryShop/SelectBackground"); } }
            public static string Stickers { get { return ScriptLocalization.Get("InGameHUD/StationeryShop/Stickers"); } }
        }

        /// <summary>
        /// Intro keys are a game stem followed by a step number, and the number of steps varies by
        /// stem. For example, CandyShop has 1 and 2, Bowling has 1 to 3, and StationaryShop has 1
        /// to 6. No property builds a key from a number, so adding a step means adding a new
        /// property with its own literal key.
        /// </summary>
        public static class IntroText
        {
            public static string Bowling1 { get { return ScriptLocalization.Get("IntroText/Bowling1"); } }
            public static string Bowling2 { get { return ScriptLocalization.Get("IntroText/Bowling2"); } }
            public static string Bowling3 { get { return ScriptLocalization.Get("IntroText/Bowling3"); } }
            public static string CakeDrop1 { get { return ScriptLocalization.Get("IntroText/CakeDrop1"); } }
            public static string CakeDrop2 { get { return ScriptLocalization.Get("IntroText/CakeDrop2"); } }
            public static string CakeDrop3 { get { return ScriptLocalization.Get("IntroText/CakeDrop3"); } }
            public static string CandyShop1 { get { return ScriptLocalization.Get("IntroText/CandyShop1"); } }
            public static string CandyShop2 { get { return ScriptLocalization.Get("IntroText/CandyShop2"); } }
            public static string ChefClub1 { get { return ScriptLocalization.Get("IntroText/ChefClub1"); } }
            public static string ChefClub2 { get { return ScriptLocalization.Get("IntroText/ChefClub2"); } }
            public static string ChefClub3 { get { return ScriptLocalization.Get("IntroText/ChefClub3"); } }
            public static string Christmas1 { get { return ScriptLocalization.Get("IntroText/Christmas1"); } }
            public static string Christmas2 { get { return ScriptLocalization.Get("IntroText/Christmas2"); } }
            public static string Christmas3 { get { return ScriptLocalization.Get("IntroText/Christmas3"); } }
            public static string DanceParty1 { get { return ScriptLocalization.Get("IntroText/DanceParty1"); } }
            public static string DanceParty2 { get { return ScriptLocalization.Get("IntroText/DanceParty2"); } }
            public static string DanceParty3 { get { return ScriptLocalization.Get("IntroText/DanceParty3"); } }
            /// <summary>
            /// Donutina1 to Donutina3 follow the same stem-plus-number rule as the other intro
            /// keys. The stem is copied verbatim into the key.
            /// </summary>
            public static string Donutina1 { get { return ScriptLocalization.Get("IntroText/Donutina1"); } }
            public static string Donutina2 { get { return ScriptLocalization.Get("IntroText/Donutina2"); } }
            public static string Donutina3 { get { return ScriptLocalization.Get("IntroText/Donutina3"); } }
            public static string FashionBoutique1 { get { return ScriptLocalization.Get("IntroText/FashionBoutique1"); } }
            public static string FashionBoutique2 { get { return ScriptLocalization.Get("IntroText/FashionBoutique2"); } }
            public static string Homewares1 { get { return ScriptLocalization.Get("IntroText/Homewares1"); } }
            public static string Homewares2 { get { return ScriptLocalization.Get("IntroText/Homewares2"); } }
            public static string ItemHunt1 { get { return ScriptLocalization.Get("IntroText/ItemHunt1"); } }
            public static string ItemHunt2 { get { return ScriptLocalization.Get("IntroText/ItemHunt2"); } }
            public static string ItemHunt3 { get { return ScriptLocalization.Get("IntroText/ItemHunt3"); } }
            public static string JetGame1 { get { return ScriptLocalization.Get("IntroText/JetGame1"); } }
            public static string JetGame2 { get { return ScriptLocalization.Get("IntroText/JetGame2"); } }
            public static string JetGame3 { get { return ScriptLocalization.Get("IntroText/JetGame3"); } }
            public static string MatchThree1 { get { return ScriptLocalization.Get("IntroText/MatchThree1"); } }
            public static string MatchThree2 { get { return ScriptLocalization.Get("IntroText/MatchThree2"); } }
            public static string PamCake1 { get { return ScriptLocalization.Get("IntroText/PamCake1"); } }
            public static string PamCake2 { get { return ScriptLocalization.Get("IntroText/PamCake2"); } }
            public static string SledGame1 { get { return ScriptLocalization.Get("IntroText/SledGame1"); } }
            public static string SledGame2 { get { return ScriptLocalization.Get("IntroText/SledGame2"); } }
            public static string SledGame3 { get { return ScriptLocalization.Get("IntroText/SledGame3"); } }
            public static string SmallMart1 { get { return ScriptLocalization.Get("IntroText/SmallMart1"); } }
            public static string SmallMart2 { get { return ScriptLocalization.Get("IntroText/SmallMart2"); } }
            /// <summary>
            /// StationaryShop has the longest run here, six keys, numbered consecutively from 1 to
            /// 6. As with the shorter runs, a caller that steps through them has to name each
            /// property in turn.
            /// </summary>
            public static string StationaryShop1 { get { return ScriptLocalization.Get("IntroText/StationaryShop1"); } }
            public static string StationaryShop2 { get { return ScriptLocalization.Get("IntroText/StationaryShop2"); } }
            public static string StationaryShop3 { get { return ScriptLocalization.Get("IntroText/StationaryShop3"); } }
            public static string StationaryShop4 { get { return ScriptLocalization.Get("IntroText/StationaryShop4"); } }
            public static string StationaryShop5 { get { return ScriptLocalization.Get("IntroText/StationaryShop5"); } }
            public static string StationaryShop6 { get { return ScriptLocalization.Get("IntroText/StationaryShop6"); } }
            /// <summary>
            /// The final intro run, TrickOrTreat1 to TrickOrTreat3, uses the same three-step length
            /// as most other stems in this class.
            /// </summary>
            public static string TrickOrTreat1 { get { return ScriptLocalization.Get("IntroText/TrickOrTreat1"); } }
            public static string TrickOrTreat2 { get { return ScriptLocalization.Get("IntroText/TrickOrTreat2"); } }
            public static string TrickOrTreat3 { get { return ScriptLocalization.Get("IntroText/TrickOrTreat3"); } }
        }

        /// <summary>
        /// LevelUpInfoPanel.LevelUp reads "LevelUpInfoPanel/LevelUp" and LevelUpPanel.LevelUp reads
        /// "LevelUpPanel/LevelUp". These are two separate entries that happen to share a property
        /// name.
        /// </summary>
        public static class LevelUpInfoPanel
        {
            public static string CompleteQuests { get { return ScriptLocalization.Get("LevelUpInfoPanel/CompleteQuests"); } }
            public static string LevelUp { get { return ScriptLocalization.Get("LevelUpInfoPanel/LevelUp"); } }
            public static string PlayMiniGames { get { return ScriptLocalization.Get("LevelUpInfoPanel/PlayMiniGames"); } }
        }

        public static class LevelUpPanel
        {
            /// <summary>
            /// ClaimRewards and Reward are separate keys. Nothing here combines a reward amount
            /// with either text.
            /// </summary>
            public static string ClaimRewards { get { return ScriptLocalization.Get("LevelUpPanel/ClaimRewards"); } }
            public static string LevelUp { get { return ScriptLocalization.Get("LevelUpPanel/LevelUp"); } }
            public static string Reward { get { return ScriptLocalization.Get("LevelUpPanel/Reward"); } }
        }

        /// <summary>
        /// Two key levels are flattened into one class name here: LoadingPopup_Message maps to the
        /// prefix "LoadingPopup/Message/". For example, Generic reads
        /// "LoadingPopup/Message/Generic".
        /// </summary>
        public static class LoadingPopup_Message
        {
            public static string ContactingStore { get { return ScriptLocalization.Get("LoadingPopup/Message/ContactingStore"); } }
            public static string Generic { get { return ScriptLocalization.Get("LoadingPopup/Message/Generic"); } }
        }

        public static class MoreGamesPanel
        {
            /// <summary>
            /// Download and MoreGames are the only keys under "MoreGamesPanel/".
            /// </summary>
            public static string Download { get { return ScriptLocalization.Get("MoreGamesPanel/Download"); } }
            public static string MoreGames { get { return ScriptLocalization.Get("MoreGamesPanel/MoreGames"); } }
        }

        /// <summary>
        /// This prefix is "MyCollectionFilterPanel" with a singular Collection, while the
        /// collection list below uses "MyCollectionsCallarix" with a plural. The class name must
        /// match its key prefix letter for letter.
        /// </summary>
        public static class MyCollectionFilterPanel
        {
            /// <summary>
            /// The four All keys are plain labels. Any filtering they describe is done by whatever
            /// reads them, not here.
            /// </summary>
            public static string AllMisc { get { return ScriptLocalization.Get("MyCollectionFilterPanel/AllMisc"); } }
            public static string AllRarities { get { return ScriptLocalization.Get("MyCollectionFilterPanel/AllRarities"); } }
            public static string AllSeries { get { return ScriptLocalization.Get("MyCollectionFilterPanel/AllSeries"); } }
            public static string AllTeams { get { return ScriptLocalization.Get("MyCollectionFilterPanel/AllTeams"); } }
        }

        public static class MyCollectionPanel
        {
            /// <summary>
            /// EnterVIPCode, Favourites and New are independent labels under "MyCollectionPanel/".
            /// This prefix differs from both the filter panel prefix and the collection list
            /// prefix.
            /// </summary>
            public static string EnterVIPCode { get { return ScriptLocalization.Get("MyCollectionPanel/EnterVIPCode"); } }
            public static string Favourites { get { return ScriptLocalization.Get("MyCollectionPanel/Favourites"); } }
            public static string New { get { return ScriptLocalization.Get("MyCollectionPanel/New"); } }
        }

        public static partial class MyCollectionsCallarix
        {
            /// <summary>
            /// Collection keys contain a hyphen, which is not allowed in an identifier.
            /// "MyCollectionsCallarix/0-001" is therefore exposed as _0_001: a leading underscore
            /// is added because the name starts with a digit, and the hyphen becomes an underscore.
            /// The quoted key keeps the hyphen, so the property name cannot be turned back into the
            /// key by simple substitution. The zero padding to three digits is part of the key, so
            /// "0-1" would not match.
            /// </summary>
            public static string _0_001 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-001"); } }
            /// <summary>
            /// Each following property applies the same naming rule to the next number in sequence.
            /// For example, key "0-002" becomes _0_002.
            /// </summary>
            public static string _0_002 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-002"); } }
            public static string _0_003 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-003"); } }
            public static string _0_004 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-004"); } }
            public static string _0_005 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-005"); } }
            public static string _0_006 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-006"); } }
            public static string _0_007 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-007"); } }
            public static string _0_008 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-008"); } }
            public static string _0_009 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-009"); } }
            /// <summary>
            /// The key keeps its three-digit padding: _0_010 reads "MyCollectionsCallarix/0-010",
            /// not "0-10".
            /// </summary>
            public static string _0_010 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-010"); } }
            public static string _0_011 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-011"); } }
            public static string _0_012 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-012"); } }
            public static string _0_013 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-013"); } }
            public static string _0_014 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-014"); } }
            public static string _0_015 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-015"); } }
            public static string _0_016 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-016"); } }
            public static string _0_017 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-017"); } }
            public static string _0_018 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-018"); } }
            public static string _0_019 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-019"); } }
            public static string _0_020 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-020"); } }
            public static string _0_021 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-021"); } }
            public static string _0_022 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-022"); } }
            public static string _0_023 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-023"); } }
            /// <summary>
            /// Within this declaration the numbers run consecutively, one property per number. A
            /// caller that has a number must still format it as three zero-padded digits after "0-"
            /// to match a key, or name the property directly.
            /// </summary>
            public static string _0_024 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-024"); } }
            public static string _0_025 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-025"); } }
            public static string _0_026 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-026"); } }
            public static string _0_027 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-027"); } }
            public static string _0_028 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-028"); } }
            public static string _0_029 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-029"); } }
            public static string _0_030 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-030"); } }
            public static string _0_031 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-031"); } }
            public static string _0_032 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-032"); } }
            public static string _0_033 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-033"); } }
            public static string _0_034 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-034"); } }
            public static string _0_035 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-035"); } }
            public static string _0_036 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-036"); } }
            public static string _0_037 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-037"); } }
            public static string _0_038 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-038"); } }
            public static string _0_039 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-039"); } }
            public static string _0_040 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-040"); } }
            public static string _0_041 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-041"); } }
            public static string _0_042 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-042"); } }
            /// <summary>
            /// This is the highest key in this declaration, "0-043". Together the properties from
            /// _0_001 to _0_043 give 43 keys here.
            /// </summary>
            public static string _0_043 { get { return ScriptLocalization.Get("MyCollectionsCallarix/0-043"); } }
        }
    }
}
