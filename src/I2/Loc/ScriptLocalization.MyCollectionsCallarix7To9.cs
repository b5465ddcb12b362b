/*
 * Maps fixed localization term keys to static string properties, so UI code can get an item's
 * display name by member access instead of typing the key. Each getter passes its key to the outer
 * class's Get method on every read and returns that result unchanged. Nothing here caches, falls
 * back or checks for null. No state is kept, so calls can come in any order, and the text depends
 * only on the key and the localization state at the moment of the read. Both classes are static
 * and partial, so other declarations can add members without touching this list.
 */
using UnityEngine;
namespace I2.Loc
{
	public static partial class ScriptLocalization{

		public static partial class MyCollectionsCallarix{
			/// <summary>
			/// Property names follow the key by a fixed rule: drop the category prefix and slash,
			/// turn the hyphen into an underscore, and add a leading underscore. That leading
			/// underscore is needed because a C# identifier can't start with a digit, and the
			/// hyphen swap is needed because a hyphen isn't legal in an identifier. So key suffix
			/// 7-049 becomes _7_049.
			/// </summary>
			public static string _7_049 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-049"); } }
			/// <summary>
			/// Get runs again on every read, so a caller that reads this property after a language
			/// change gets the new text. A caller that stored an earlier result in a field keeps
			/// the old text until it reads the property again.
			/// </summary>
			public static string _7_050 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-050"); } }
			/// <summary>
			/// The numbering skips 7-051, so there is no property for that key. Code that needs
			/// such an item has to call Get with the full key string itself, or a new property has
			/// to be added here.
			/// </summary>
			public static string _7_052 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-052"); } }
			/// <summary>
			/// The key literal and the property name are written separately. Renaming the property
			/// leaves the looked-up term as it was, and a typo in the literal quietly looks up a
			/// different term while the property name still looks right.
			/// </summary>
			public static string _7_053 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-053"); } }
			/// <summary>
			/// Keys 7-054 through 7-056 have no property here. After 7-053 the next one is 7-057.
			/// </summary>
			public static string _7_057 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-057"); } }
			/// <summary>
			/// The run jumps from 7-057 to 7-061, leaving 7-058, 7-059 and 7-060 without accessors.
			/// </summary>
			public static string _7_061 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-061"); } }
			/// <summary>
			/// 7-062 is skipped, so 7-061 above and 7-063 here sit next to each other in the list.
			/// </summary>
			public static string _7_063 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-063"); } }
			public static string _7_064 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-064"); } }
			public static string _7_065 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-065"); } }
			public static string _7_066 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-066"); } }
			/// <summary>
			/// 7-067 has no accessor. The list goes from 7-066 straight to 7-068.
			/// </summary>
			public static string _7_068 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-068"); } }
			public static string _7_069 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-069"); } }
			/// <summary>
			/// Three keys, 7-070 to 7-072, are absent between 7-069 and this one.
			/// </summary>
			public static string _7_073 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-073"); } }
			/// <summary>
			/// After 7-073 the next key is 7-077, so 7-074, 7-075 and 7-076 would need direct Get
			/// calls.
			/// </summary>
			public static string _7_077 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-077"); } }
			/// <summary>
			/// 7-078 is skipped between 7-077 and 7-079.
			/// </summary>
			public static string _7_079 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-079"); } }
			/// <summary>
			/// From 7-080 through 7-117 the keys run without a gap: 117 − 80 + 1 = 38 consecutive
			/// accessors.
			/// </summary>
			public static string _7_080 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-080"); } }
			public static string _7_081 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-081"); } }
			public static string _7_082 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-082"); } }
			public static string _7_083 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-083"); } }
			public static string _7_084 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-084"); } }
			public static string _7_085 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-085"); } }
			public static string _7_086 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-086"); } }
			public static string _7_087 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-087"); } }
			public static string _7_088 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-088"); } }
			public static string _7_089 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-089"); } }
			public static string _7_090 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-090"); } }
			public static string _7_091 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-091"); } }
			public static string _7_092 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-092"); } }
			public static string _7_093 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-093"); } }
			public static string _7_094 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-094"); } }
			public static string _7_095 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-095"); } }
			public static string _7_096 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-096"); } }
			public static string _7_097 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-097"); } }
			public static string _7_098 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-098"); } }
			public static string _7_099 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-099"); } }
			/// <summary>
			/// The number part stays three digits wide whether it is 099 or 100. So sorting the
			/// keys as text gives the same order as sorting by number: "7-099" sorts before "7-100"
			/// because '0' sorts before '1'.
			/// </summary>
			public static string _7_100 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-100"); } }
			public static string _7_101 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-101"); } }
			public static string _7_102 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-102"); } }
			public static string _7_103 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-103"); } }
			public static string _7_104 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-104"); } }
			public static string _7_105 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-105"); } }
			public static string _7_106 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-106"); } }
			public static string _7_107 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-107"); } }
			public static string _7_108 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-108"); } }
			public static string _7_109 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-109"); } }
			public static string _7_110 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-110"); } }
			public static string _7_111 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-111"); } }
			public static string _7_112 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-112"); } }
			public static string _7_113 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-113"); } }
			public static string _7_114 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-114"); } }
			public static string _7_115 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-115"); } }
			public static string _7_116 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-116"); } }
			/// <summary>
			/// This is the last accessor whose key starts with 7. The next line starts over at 001
			/// under first segment 8.
			/// </summary>
			public static string _7_117 { get { return ScriptLocalization.Get("MyCollectionsCallarix/7-117"); } }
			/// <summary>
			/// Under first segment 8 the second segment counts again from 001, so 8-001 and 7-049
			/// are unrelated keys even though both live in this one class.
			/// </summary>
			public static string _8_001 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-001"); } }
			public static string _8_002 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-002"); } }
			public static string _8_003 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-003"); } }
			public static string _8_004 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-004"); } }
			public static string _8_005 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-005"); } }
			public static string _8_006 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-006"); } }
			public static string _8_007 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-007"); } }
			public static string _8_008 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-008"); } }
			/// <summary>
			/// 8-001 to 8-009 form an unbroken run of nine accessors ending here.
			/// </summary>
			public static string _8_009 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-009"); } }
			/// <summary>
			/// The numbers jump from 8-009 to 8-019, so the nine keys 8-010 through 8-018 have no
			/// property.
			/// </summary>
			public static string _8_019 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-019"); } }
			public static string _8_020 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-020"); } }
			public static string _8_021 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-021"); } }
			public static string _8_022 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-022"); } }
			public static string _8_023 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-023"); } }
			public static string _8_024 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-024"); } }
			public static string _8_025 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-025"); } }
			public static string _8_026 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-026"); } }
			/// <summary>
			/// The 8-019 to 8-027 run also has nine accessors: 27 − 19 + 1 = 9.
			/// </summary>
			public static string _8_027 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-027"); } }
			/// <summary>
			/// 8-028 through 8-036 are skipped, another gap of nine, before this run starts at
			/// 8-037.
			/// </summary>
			public static string _8_037 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-037"); } }
			public static string _8_038 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-038"); } }
			public static string _8_039 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-039"); } }
			public static string _8_040 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-040"); } }
			public static string _8_041 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-041"); } }
			public static string _8_042 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-042"); } }
			public static string _8_043 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-043"); } }
			public static string _8_044 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-044"); } }
			public static string _8_045 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-045"); } }
			/// <summary>
			/// After 8-045 the list resumes at 8-055, leaving 8-046 through 8-054 without
			/// accessors. This run, 8-055 to 8-060, is only six long.
			/// </summary>
			public static string _8_055 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-055"); } }
			public static string _8_056 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-056"); } }
			public static string _8_057 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-057"); } }
			public static string _8_058 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-058"); } }
			public static string _8_059 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-059"); } }
			public static string _8_060 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-060"); } }
			/// <summary>
			/// 8-061 to 8-066 are absent. The run here, 8-067 to 8-072, again has six entries.
			/// </summary>
			public static string _8_067 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-067"); } }
			public static string _8_068 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-068"); } }
			public static string _8_069 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-069"); } }
			public static string _8_070 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-070"); } }
			public static string _8_071 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-071"); } }
			public static string _8_072 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-072"); } }
			/// <summary>
			/// Six keys, 8-073 to 8-078, are skipped before this run of six from 8-079 to 8-084.
			/// </summary>
			public static string _8_079 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-079"); } }
			public static string _8_080 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-080"); } }
			public static string _8_081 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-081"); } }
			public static string _8_082 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-082"); } }
			public static string _8_083 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-083"); } }
			public static string _8_084 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-084"); } }
			/// <summary>
			/// 8-085 through 8-090 have no property. From here the keys run unbroken to 8-102: 102
			/// − 91 + 1 = 12 accessors.
			/// </summary>
			public static string _8_091 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-091"); } }
			public static string _8_092 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-092"); } }
			public static string _8_093 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-093"); } }
			public static string _8_094 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-094"); } }
			public static string _8_095 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-095"); } }
			public static string _8_096 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-096"); } }
			public static string _8_097 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-097"); } }
			public static string _8_098 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-098"); } }
			public static string _8_099 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-099"); } }
			public static string _8_100 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-100"); } }
			public static string _8_101 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-101"); } }
			public static string _8_102 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-102"); } }
			/// <summary>
			/// The list skips 8-103 through 8-111 and restarts at 8-112. It runs nine keys to
			/// 8-120.
			/// </summary>
			public static string _8_112 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-112"); } }
			public static string _8_113 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-113"); } }
			public static string _8_114 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-114"); } }
			public static string _8_115 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-115"); } }
			public static string _8_116 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-116"); } }
			public static string _8_117 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-117"); } }
			public static string _8_118 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-118"); } }
			public static string _8_119 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-119"); } }
			public static string _8_120 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-120"); } }
			/// <summary>
			/// 8-121 to 8-129 are absent. This run, 8-130 to 8-135, has six keys.
			/// </summary>
			public static string _8_130 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-130"); } }
			public static string _8_131 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-131"); } }
			public static string _8_132 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-132"); } }
			public static string _8_133 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-133"); } }
			public static string _8_134 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-134"); } }
			public static string _8_135 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-135"); } }
			/// <summary>
			/// 8-136 to 8-141 are skipped. Only three consecutive keys, 8-142 to 8-144, follow.
			/// </summary>
			public static string _8_142 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-142"); } }
			public static string _8_143 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-143"); } }
			public static string _8_144 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-144"); } }
			/// <summary>
			/// 8-145, 8-146 and 8-147 have no accessors. Another run of three, 8-148 to 8-150,
			/// starts here.
			/// </summary>
			public static string _8_148 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-148"); } }
			public static string _8_149 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-149"); } }
			public static string _8_150 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-150"); } }
			/// <summary>
			/// After 8-150 the keys skip to 8-154. From there they run ten long, to 8-163: 163 −
			/// 154 + 1 = 10.
			/// </summary>
			public static string _8_154 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-154"); } }
			public static string _8_155 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-155"); } }
			public static string _8_156 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-156"); } }
			public static string _8_157 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-157"); } }
			public static string _8_158 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-158"); } }
			public static string _8_159 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-159"); } }
			public static string _8_160 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-160"); } }
			public static string _8_161 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-161"); } }
			public static string _8_162 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-162"); } }
			public static string _8_163 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-163"); } }
			/// <summary>
			/// 8-164 through 8-172 are skipped before this nine-key run from 8-173 to 8-181.
			/// </summary>
			public static string _8_173 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-173"); } }
			public static string _8_174 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-174"); } }
			public static string _8_175 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-175"); } }
			public static string _8_176 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-176"); } }
			public static string _8_177 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-177"); } }
			public static string _8_178 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-178"); } }
			public static string _8_179 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-179"); } }
			public static string _8_180 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-180"); } }
			public static string _8_181 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-181"); } }
			/// <summary>
			/// 8-182 to 8-190 have no property. This run of nine ends at 8-199.
			/// </summary>
			public static string _8_191 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-191"); } }
			public static string _8_192 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-192"); } }
			public static string _8_193 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-193"); } }
			public static string _8_194 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-194"); } }
			public static string _8_195 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-195"); } }
			public static string _8_196 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-196"); } }
			public static string _8_197 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-197"); } }
			public static string _8_198 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-198"); } }
			public static string _8_199 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-199"); } }
			/// <summary>
			/// The keys jump from 8-199 to 8-209, leaving 8-200 through 8-208 out. This run is six
			/// long, ending at 8-214.
			/// </summary>
			public static string _8_209 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-209"); } }
			public static string _8_210 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-210"); } }
			public static string _8_211 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-211"); } }
			public static string _8_212 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-212"); } }
			public static string _8_213 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-213"); } }
			public static string _8_214 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-214"); } }
			/// <summary>
			/// 8-215 to 8-220 are absent. The run from here ends at 8-226.
			/// </summary>
			public static string _8_221 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-221"); } }
			public static string _8_222 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-222"); } }
			public static string _8_223 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-223"); } }
			public static string _8_224 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-224"); } }
			public static string _8_225 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-225"); } }
			public static string _8_226 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-226"); } }
			/// <summary>
			/// Another six-key gap, 8-227 to 8-232, comes before the run 8-233 to 8-238.
			/// </summary>
			public static string _8_233 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-233"); } }
			public static string _8_234 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-234"); } }
			public static string _8_235 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-235"); } }
			public static string _8_236 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-236"); } }
			public static string _8_237 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-237"); } }
			public static string _8_238 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-238"); } }
			/// <summary>
			/// 8-239 through 8-244 are skipped. The list ends its 8 keys with just three, 8-245 to
			/// 8-247.
			/// </summary>
			public static string _8_245 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-245"); } }
			public static string _8_246 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-246"); } }
			/// <summary>
			/// This is the highest key under first segment 8. No accessor exists for any 8 key
			/// above 247.
			/// </summary>
			public static string _8_247 { get { return ScriptLocalization.Get("MyCollectionsCallarix/8-247"); } }
			/// <summary>
			/// Keys under first segment 9 start at 001 and run without a single gap to 9-070,
			/// giving 70 accessors.
			/// </summary>
			public static string _9_001 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-001"); } }
			public static string _9_002 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-002"); } }
			public static string _9_003 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-003"); } }
			public static string _9_004 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-004"); } }
			public static string _9_005 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-005"); } }
			public static string _9_006 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-006"); } }
			public static string _9_007 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-007"); } }
			public static string _9_008 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-008"); } }
			public static string _9_009 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-009"); } }
			/// <summary>
			/// Zero padding is part of the key: this property asks Get for "9-010". A literal
			/// written as "9-10" would name a different term, even though it would map to the same
			/// number.
			/// </summary>
			public static string _9_010 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-010"); } }
			public static string _9_011 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-011"); } }
			public static string _9_012 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-012"); } }
			public static string _9_013 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-013"); } }
			public static string _9_014 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-014"); } }
			public static string _9_015 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-015"); } }
			public static string _9_016 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-016"); } }
			public static string _9_017 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-017"); } }
			public static string _9_018 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-018"); } }
			public static string _9_019 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-019"); } }
			/// <summary>
			/// Every getter here has exactly the same shape. Only the number in the name and the
			/// matching number in the literal differ, and both have to be changed together when a
			/// line is copied.
			/// </summary>
			public static string _9_020 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-020"); } }
			public static string _9_021 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-021"); } }
			public static string _9_022 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-022"); } }
			public static string _9_023 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-023"); } }
			public static string _9_024 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-024"); } }
			public static string _9_025 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-025"); } }
			public static string _9_026 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-026"); } }
			public static string _9_027 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-027"); } }
			public static string _9_028 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-028"); } }
			public static string _9_029 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-029"); } }
			/// <summary>
			/// No property validates or caches anything, so reading the same property twice in a
			/// row calls Get twice and returns whatever Get gives back each time.
			/// </summary>
			public static string _9_030 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-030"); } }
			public static string _9_031 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-031"); } }
			public static string _9_032 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-032"); } }
			public static string _9_033 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-033"); } }
			public static string _9_034 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-034"); } }
			public static string _9_035 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-035"); } }
			public static string _9_036 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-036"); } }
			public static string _9_037 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-037"); } }
			public static string _9_038 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-038"); } }
			public static string _9_039 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-039"); } }
			/// <summary>
			/// The properties are listed in key order only for readability. C# resolves them by
			/// name, so reordering lines has no effect at runtime.
			/// </summary>
			public static string _9_040 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-040"); } }
			public static string _9_041 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-041"); } }
			public static string _9_042 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-042"); } }
			public static string _9_043 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-043"); } }
			public static string _9_044 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-044"); } }
			public static string _9_045 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-045"); } }
			public static string _9_046 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-046"); } }
			public static string _9_047 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-047"); } }
			public static string _9_048 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-048"); } }
			public static string _9_049 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-049"); } }
			/// <summary>
			/// If two properties were given the same name the class would not compile. Two
			/// different names pointing at the same literal would compile and both return the same
			/// term.
			/// </summary>
			public static string _9_050 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-050"); } }
			public static string _9_051 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-051"); } }
			public static string _9_052 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-052"); } }
			public static string _9_053 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-053"); } }
			public static string _9_054 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-054"); } }
			public static string _9_055 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-055"); } }
			public static string _9_056 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-056"); } }
			public static string _9_057 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-057"); } }
			public static string _9_058 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-058"); } }
			public static string _9_059 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-059"); } }
			/// <summary>
			/// Because each getter is a static member of a static nested class, callers reach it
			/// through both class names, with no instance and no setup call first.
			/// </summary>
			public static string _9_060 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-060"); } }
			public static string _9_061 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-061"); } }
			public static string _9_062 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-062"); } }
			public static string _9_063 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-063"); } }
			public static string _9_064 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-064"); } }
			public static string _9_065 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-065"); } }
			public static string _9_066 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-066"); } }
			public static string _9_067 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-067"); } }
			public static string _9_068 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-068"); } }
			public static string _9_069 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-069"); } }
			/// <summary>
			/// This is the last accessor in the list. A new item needs a line inside these braces
			/// whose property name and key literal follow the same mapping rule as every line
			/// above.
			/// </summary>
			public static string _9_070 { get { return ScriptLocalization.Get("MyCollectionsCallarix/9-070"); } }
		}
	}
}
