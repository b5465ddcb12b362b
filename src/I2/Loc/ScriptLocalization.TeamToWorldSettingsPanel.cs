/*
 * Maps the game's translated interface texts to typed static properties so callers read a property
 * rather than typing a key string. Each nested class groups one area of the interface. Its
 * properties pass a fixed key to ScriptLocalization.Get. A key is built from the area name and the
 * property name, separated by slashes. Every read runs the lookup again, because nothing is
 * cached, so a caller gets whatever Get returns at the moment of access.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        //--[ Team ]-------------------------------------------------------
        public static partial class Team
        {
            /// <summary>
            /// Team is declared partial, so more members of the same class can be added in other
            /// partial declarations. The key contains a space ("Wedding Party") that a C#
            /// identifier cannot hold, which is why the property name uses an underscore where the
            /// key has a space.
            /// </summary>
            public static string Wedding_Party => ScriptLocalization.Get("Team/Wedding Party");
        }

        //--[ Time ]-------------------------------------------------------
        public static class Time
        {
            /// <summary>
            /// Time holds unit words such as "Hours" and "Minutes", which callers place next to a
            /// number they format themselves.
            /// </summary>
            public static string Hours => ScriptLocalization.Get("Time/Hours");
            public static string Minutes => ScriptLocalization.Get("Time/Minutes");
        }

        //--[ Tutorial_Donutina ]-------------------------------------------------------
        public static class Tutorial_Donutina
        {
            /// <summary>
            /// The class name Tutorial_Donutina stands for the nested key path "Tutorial/Donutina",
            /// so every underscore in the class name is a slash in the key. Changing a key here
            /// without changing the term in the localization source breaks only that one lookup,
            /// and no compile error flags it.
            /// </summary>
            public static string DoubleTapToJump => ScriptLocalization.Get("Tutorial/Donutina/DoubleTapToJump");
            public static string DoubleTapToTryJump => ScriptLocalization.Get("Tutorial/Donutina/DoubleTapToTryJump");
            public static string LetsPlay => ScriptLocalization.Get("Tutorial/Donutina/LetsPlay");
            public static string TapToJump => ScriptLocalization.Get("Tutorial/Donutina/TapToJump");
        }

        //--[ TutorialText_NewUser ]-------------------------------------------------------
        public static class TutorialText_NewUser
        {
            /// <summary>
            /// The members are in string sort order (Text1, Text10 … Text16, Text2 …), not numeric
            /// order. The order has no effect on lookups, so a new TextN can go anywhere.
            /// </summary>
            public static string Text1 => ScriptLocalization.Get("TutorialText/NewUser/Text1");
            public static string Text10 => ScriptLocalization.Get("TutorialText/NewUser/Text10");
            public static string Text11 => ScriptLocalization.Get("TutorialText/NewUser/Text11");
            public static string Text12 => ScriptLocalization.Get("TutorialText/NewUser/Text12");
            public static string Text13 => ScriptLocalization.Get("TutorialText/NewUser/Text13");
            public static string Text14 => ScriptLocalization.Get("TutorialText/NewUser/Text14");
            public static string Text15 => ScriptLocalization.Get("TutorialText/NewUser/Text15");
            public static string Text16 => ScriptLocalization.Get("TutorialText/NewUser/Text16");
            public static string Text2 => ScriptLocalization.Get("TutorialText/NewUser/Text2");
            public static string Text3 => ScriptLocalization.Get("TutorialText/NewUser/Text3");
            public static string Text4 => ScriptLocalization.Get("TutorialText/NewUser/Text4");
            public static string Text5 => ScriptLocalization.Get("TutorialText/NewUser/Text5");
            public static string Text6 => ScriptLocalization.Get("TutorialText/NewUser/Text6");
            public static string Text7 => ScriptLocalization.Get("TutorialText/NewUser/Text7");
            public static string Text8 => ScriptLocalization.Get("TutorialText/NewUser/Text8");
            public static string Text9 => ScriptLocalization.Get("TutorialText/NewUser/Text9");
        }

        //--[ TutorialText_ReturningUser ]-------------------------------------------------------
        public static class TutorialText_ReturningUser
        {
            /// <summary>
            /// This class mirrors TutorialText_NewUser with the same sixteen property names, but
            /// every key sits under "TutorialText/ReturningUser". Code can therefore pick the
            /// new-user or returning-user class and keep the same property name.
            /// </summary>
            public static string Text1 => ScriptLocalization.Get("TutorialText/ReturningUser/Text1");
            public static string Text10 => ScriptLocalization.Get("TutorialText/ReturningUser/Text10");
            public static string Text11 => ScriptLocalization.Get("TutorialText/ReturningUser/Text11");
            public static string Text12 => ScriptLocalization.Get("TutorialText/ReturningUser/Text12");
            public static string Text13 => ScriptLocalization.Get("TutorialText/ReturningUser/Text13");
            public static string Text14 => ScriptLocalization.Get("TutorialText/ReturningUser/Text14");
            public static string Text15 => ScriptLocalization.Get("TutorialText/ReturningUser/Text15");
            public static string Text16 => ScriptLocalization.Get("TutorialText/ReturningUser/Text16");
            public static string Text2 => ScriptLocalization.Get("TutorialText/ReturningUser/Text2");
            public static string Text3 => ScriptLocalization.Get("TutorialText/ReturningUser/Text3");
            public static string Text4 => ScriptLocalization.Get("TutorialText/ReturningUser/Text4");
            public static string Text5 => ScriptLocalization.Get("TutorialText/ReturningUser/Text5");
            public static string Text6 => ScriptLocalization.Get("TutorialText/ReturningUser/Text6");
            public static string Text7 => ScriptLocalization.Get("TutorialText/ReturningUser/Text7");
            public static string Text8 => ScriptLocalization.Get("TutorialText/ReturningUser/Text8");
            public static string Text9 => ScriptLocalization.Get("TutorialText/ReturningUser/Text9");
        }

        //--[ UnlockShopPanel ]-------------------------------------------------------
        public static class UnlockShopPanel
        {
            /// <summary>
            /// A class with one member still gets its own nested class, so the key path
            /// "UnlockShopPanel/UnlockShop" matches the pattern of the other areas.
            /// </summary>
            public static string UnlockShop => ScriptLocalization.Get("UnlockShopPanel/UnlockShop");
        }

        //--[ VIPInfoPanel ]-------------------------------------------------------
        public static class VIPInfoPanel
        {
            /// <summary>
            /// Description and VIPInformation are separate terms, so they can be translated
            /// independently.
            /// </summary>
            public static string Description => ScriptLocalization.Get("VIPInfoPanel/Description");
            public static string VIPInformation => ScriptLocalization.Get("VIPInfoPanel/VIPInformation");
        }

        //--[ WildStyle ]-------------------------------------------------------
        public static class WildStyle
        {
            /// <summary>
            /// TutorialMessage1 and TutorialMessage2 are separate keys, so the two messages can be
            /// translated on their own.
            /// </summary>
            public static string TutorialMessage1 => ScriptLocalization.Get("WildStyle/TutorialMessage1");
            public static string TutorialMessage2 => ScriptLocalization.Get("WildStyle/TutorialMessage2");
        }

        //--[ World_SettingsPanel ]-------------------------------------------------------
        public static class World_SettingsPanel
        {
            /// <summary>
            /// The two-level class name World_SettingsPanel becomes the three-part key
            /// "World/SettingsPanel/RestorePurchases".
            /// </summary>
            public static string RestorePurchases => ScriptLocalization.Get("World/SettingsPanel/RestorePurchases");
        }



    }

}
