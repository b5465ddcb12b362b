/*
 * Exposes localized text through read-only static properties on a nested static class. Each getter
 * passes one fixed term string, "MyCollectionsCallarix/" plus a group and a number, to
 * ScriptLocalization.Get and returns whatever that call returns. Callers write
 * ScriptLocalization.MyCollectionsCallarix._6_042 instead of the raw term, so a misspelt property
 * name fails at compile time, while a misspelt term string inside a getter does not. The class
 * holds no fields or cached values, so no call order is needed and each read asks Get again. The
 * terms span groups 3 through 7, with gaps in the numbering that differ from group to group.
 */
using UnityEngine;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static partial class MyCollectionsCallarix
		{
			/// <summary>
			/// Each name comes from its term: drop the "MyCollectionsCallarix/" prefix, turn the
			/// hyphen into an underscore and add a leading underscore. A C# identifier may contain
			/// neither a hyphen nor a leading digit, so "3-139" becomes _3_139. Both keep the
			/// three-digit padding, and because nothing links them but this convention, the name
			/// and the string must be edited together.
			/// </summary>
			public static string _3_139 => ScriptLocalization.Get("MyCollectionsCallarix/3-139");

			/// <summary>
			/// Group 3 is represented only by the four consecutive terms 139 to 142; group 4
			/// follows at 001, so no ordering between groups is implied by the numbers themselves.
			/// </summary>
			public static string _3_140 => ScriptLocalization.Get("MyCollectionsCallarix/3-140");

			public static string _3_141 => ScriptLocalization.Get("MyCollectionsCallarix/3-141");

			public static string _3_142 => ScriptLocalization.Get("MyCollectionsCallarix/3-142");

			/// <summary>
			/// Group 4 opens with the first of five runs of five consecutive terms whose starts are
			/// ten apart: 001, 011, 021, 031 and 041. For example, the run starting at 021 covers
			/// 021, 022, 023, 024 and 025.
			/// </summary>
			public static string _4_001 => ScriptLocalization.Get("MyCollectionsCallarix/4-001");

			public static string _4_002 => ScriptLocalization.Get("MyCollectionsCallarix/4-002");

			public static string _4_003 => ScriptLocalization.Get("MyCollectionsCallarix/4-003");

			public static string _4_004 => ScriptLocalization.Get("MyCollectionsCallarix/4-004");

			/// <summary>
			/// The hyphen and the zero padding are part of the lookup key, so a term written as
			/// "4-5" would be a different string from "4-005" and would not reach the same entry.
			/// </summary>
			public static string _4_005 => ScriptLocalization.Get("MyCollectionsCallarix/4-005");

			/// <summary>
			/// Numbers inside a season are not contiguous; here 4-005 is followed by 4-011. Only
			/// the entries that have a property can be reached through this class, and a key
			/// missing here can still be looked up by passing the full
			/// "MyCollectionsCallarix/season-number" term to Get directly.
			/// </summary>
			public static string _4_011 => ScriptLocalization.Get("MyCollectionsCallarix/4-011");

			/// <summary>
			/// Second run of group 4, 011 to 015, begins ten numbers after the first run's start of
			/// 001.
			/// </summary>
			public static string _4_012 => ScriptLocalization.Get("MyCollectionsCallarix/4-012");

			public static string _4_013 => ScriptLocalization.Get("MyCollectionsCallarix/4-013");

			public static string _4_014 => ScriptLocalization.Get("MyCollectionsCallarix/4-014");

			public static string _4_015 => ScriptLocalization.Get("MyCollectionsCallarix/4-015");

			/// <summary>
			/// Each getter is an expression body, so reading _4_021 twice runs Get twice; a caller
			/// that needs the same text many times, for example inside a loop, can read it once
			/// into a local string.
			/// </summary>
			public static string _4_021 => ScriptLocalization.Get("MyCollectionsCallarix/4-021");

			public static string _4_022 => ScriptLocalization.Get("MyCollectionsCallarix/4-022");

			public static string _4_023 => ScriptLocalization.Get("MyCollectionsCallarix/4-023");

			public static string _4_024 => ScriptLocalization.Get("MyCollectionsCallarix/4-024");

			public static string _4_025 => ScriptLocalization.Get("MyCollectionsCallarix/4-025");

			/// <summary>
			/// Fourth run of five, 031 to 035; 026 to 030 have no property, matching the ten-step
			/// spacing.
			/// </summary>
			public static string _4_031 => ScriptLocalization.Get("MyCollectionsCallarix/4-031");

			public static string _4_032 => ScriptLocalization.Get("MyCollectionsCallarix/4-032");

			public static string _4_033 => ScriptLocalization.Get("MyCollectionsCallarix/4-033");

			public static string _4_034 => ScriptLocalization.Get("MyCollectionsCallarix/4-034");

			public static string _4_035 => ScriptLocalization.Get("MyCollectionsCallarix/4-035");

			/// <summary>
			/// The run at 041 to 045 is the last one that fits the start-plus-ten, length-five
			/// pattern exactly.
			/// </summary>
			public static string _4_041 => ScriptLocalization.Get("MyCollectionsCallarix/4-041");

			public static string _4_042 => ScriptLocalization.Get("MyCollectionsCallarix/4-042");

			public static string _4_043 => ScriptLocalization.Get("MyCollectionsCallarix/4-043");

			public static string _4_044 => ScriptLocalization.Get("MyCollectionsCallarix/4-044");

			public static string _4_045 => ScriptLocalization.Get("MyCollectionsCallarix/4-045");

			/// <summary>
			/// Here the pattern breaks: this run has six terms, 051 to 056, and the next run starts
			/// at 063 rather than 061. From this point the ten-step spacing no longer predicts
			/// which names exist, so check the list before referring to a property.
			/// </summary>
			public static string _4_051 => ScriptLocalization.Get("MyCollectionsCallarix/4-051");

			public static string _4_052 => ScriptLocalization.Get("MyCollectionsCallarix/4-052");

			public static string _4_053 => ScriptLocalization.Get("MyCollectionsCallarix/4-053");

			public static string _4_054 => ScriptLocalization.Get("MyCollectionsCallarix/4-054");

			public static string _4_055 => ScriptLocalization.Get("MyCollectionsCallarix/4-055");

			public static string _4_056 => ScriptLocalization.Get("MyCollectionsCallarix/4-056");

			/// <summary>
			/// 063 to 067 is again a run of five; the next property after _4_067 is _4_073, six
			/// numbers on.
			/// </summary>
			public static string _4_063 => ScriptLocalization.Get("MyCollectionsCallarix/4-063");

			public static string _4_064 => ScriptLocalization.Get("MyCollectionsCallarix/4-064");

			public static string _4_065 => ScriptLocalization.Get("MyCollectionsCallarix/4-065");

			public static string _4_066 => ScriptLocalization.Get("MyCollectionsCallarix/4-066");

			public static string _4_067 => ScriptLocalization.Get("MyCollectionsCallarix/4-067");

			/// <summary>
			/// The run from 073 holds eight terms, 073 through 080, the longest run in group 4; the
			/// next property, _4_089, comes nine numbers after _4_080.
			/// </summary>
			public static string _4_073 => ScriptLocalization.Get("MyCollectionsCallarix/4-073");

			public static string _4_074 => ScriptLocalization.Get("MyCollectionsCallarix/4-074");

			public static string _4_075 => ScriptLocalization.Get("MyCollectionsCallarix/4-075");

			public static string _4_076 => ScriptLocalization.Get("MyCollectionsCallarix/4-076");

			public static string _4_077 => ScriptLocalization.Get("MyCollectionsCallarix/4-077");

			public static string _4_078 => ScriptLocalization.Get("MyCollectionsCallarix/4-078");

			public static string _4_079 => ScriptLocalization.Get("MyCollectionsCallarix/4-079");

			public static string _4_080 => ScriptLocalization.Get("MyCollectionsCallarix/4-080");

			/// <summary>
			/// From 089 the runs shrink to three terms each, with starts six apart: 089, 095, 101,
			/// 107, 113, 119, 125 and 131. For example, 095 plus 6 gives 101, whose run is 101, 102
			/// and 103.
			/// </summary>
			public static string _4_089 => ScriptLocalization.Get("MyCollectionsCallarix/4-089");

			public static string _4_090 => ScriptLocalization.Get("MyCollectionsCallarix/4-090");

			public static string _4_091 => ScriptLocalization.Get("MyCollectionsCallarix/4-091");

			public static string _4_095 => ScriptLocalization.Get("MyCollectionsCallarix/4-095");

			public static string _4_096 => ScriptLocalization.Get("MyCollectionsCallarix/4-096");

			public static string _4_097 => ScriptLocalization.Get("MyCollectionsCallarix/4-097");

			/// <summary>
			/// Three-term run 101 to 103; 098 to 100 have no property, since the previous run ended
			/// at 097.
			/// </summary>
			public static string _4_101 => ScriptLocalization.Get("MyCollectionsCallarix/4-101");

			public static string _4_102 => ScriptLocalization.Get("MyCollectionsCallarix/4-102");

			public static string _4_103 => ScriptLocalization.Get("MyCollectionsCallarix/4-103");

			public static string _4_107 => ScriptLocalization.Get("MyCollectionsCallarix/4-107");

			public static string _4_108 => ScriptLocalization.Get("MyCollectionsCallarix/4-108");

			public static string _4_109 => ScriptLocalization.Get("MyCollectionsCallarix/4-109");

			/// <summary>
			/// Run 113 to 115, reached from 107 by the same six-step spacing.
			/// </summary>
			public static string _4_113 => ScriptLocalization.Get("MyCollectionsCallarix/4-113");

			public static string _4_114 => ScriptLocalization.Get("MyCollectionsCallarix/4-114");

			public static string _4_115 => ScriptLocalization.Get("MyCollectionsCallarix/4-115");

			public static string _4_119 => ScriptLocalization.Get("MyCollectionsCallarix/4-119");

			public static string _4_120 => ScriptLocalization.Get("MyCollectionsCallarix/4-120");

			public static string _4_121 => ScriptLocalization.Get("MyCollectionsCallarix/4-121");

			public static string _4_125 => ScriptLocalization.Get("MyCollectionsCallarix/4-125");

			public static string _4_126 => ScriptLocalization.Get("MyCollectionsCallarix/4-126");

			public static string _4_127 => ScriptLocalization.Get("MyCollectionsCallarix/4-127");

			public static string _4_131 => ScriptLocalization.Get("MyCollectionsCallarix/4-131");

			public static string _4_132 => ScriptLocalization.Get("MyCollectionsCallarix/4-132");

			public static string _4_133 => ScriptLocalization.Get("MyCollectionsCallarix/4-133");

			/// <summary>
			/// The last run of group 4 starts at 137, as the six-step spacing after 131 predicts,
			/// but continues to 142, six terms. Group 4 thus ends at the same number, 142, as group
			/// 3.
			/// </summary>
			public static string _4_137 => ScriptLocalization.Get("MyCollectionsCallarix/4-137");

			public static string _4_138 => ScriptLocalization.Get("MyCollectionsCallarix/4-138");

			public static string _4_139 => ScriptLocalization.Get("MyCollectionsCallarix/4-139");

			public static string _4_140 => ScriptLocalization.Get("MyCollectionsCallarix/4-140");

			public static string _4_141 => ScriptLocalization.Get("MyCollectionsCallarix/4-141");

			public static string _4_142 => ScriptLocalization.Get("MyCollectionsCallarix/4-142");

			/// <summary>
			/// Group 5 starts with runs of eight consecutive terms whose starts are sixteen apart:
			/// 001, 017, 033, 049, 065 and 081. Each run covers its start to start plus 7, so the
			/// run starting at 049 ends at 056.
			/// </summary>
			public static string _5_001 => ScriptLocalization.Get("MyCollectionsCallarix/5-001");

			public static string _5_002 => ScriptLocalization.Get("MyCollectionsCallarix/5-002");

			public static string _5_003 => ScriptLocalization.Get("MyCollectionsCallarix/5-003");

			public static string _5_004 => ScriptLocalization.Get("MyCollectionsCallarix/5-004");

			public static string _5_005 => ScriptLocalization.Get("MyCollectionsCallarix/5-005");

			public static string _5_006 => ScriptLocalization.Get("MyCollectionsCallarix/5-006");

			public static string _5_007 => ScriptLocalization.Get("MyCollectionsCallarix/5-007");

			public static string _5_008 => ScriptLocalization.Get("MyCollectionsCallarix/5-008");

			/// <summary>
			/// Second run of group 5: 017 is 001 plus 16, and its eight terms end at 024. The
			/// numbers 009 to 016 have no property.
			/// </summary>
			public static string _5_017 => ScriptLocalization.Get("MyCollectionsCallarix/5-017");

			public static string _5_018 => ScriptLocalization.Get("MyCollectionsCallarix/5-018");

			public static string _5_019 => ScriptLocalization.Get("MyCollectionsCallarix/5-019");

			public static string _5_020 => ScriptLocalization.Get("MyCollectionsCallarix/5-020");

			public static string _5_021 => ScriptLocalization.Get("MyCollectionsCallarix/5-021");

			public static string _5_022 => ScriptLocalization.Get("MyCollectionsCallarix/5-022");

			public static string _5_023 => ScriptLocalization.Get("MyCollectionsCallarix/5-023");

			public static string _5_024 => ScriptLocalization.Get("MyCollectionsCallarix/5-024");

			/// <summary>
			/// Third run, 033 to 040, again sixteen after the previous start.
			/// </summary>
			public static string _5_033 => ScriptLocalization.Get("MyCollectionsCallarix/5-033");

			public static string _5_034 => ScriptLocalization.Get("MyCollectionsCallarix/5-034");

			public static string _5_035 => ScriptLocalization.Get("MyCollectionsCallarix/5-035");

			public static string _5_036 => ScriptLocalization.Get("MyCollectionsCallarix/5-036");

			public static string _5_037 => ScriptLocalization.Get("MyCollectionsCallarix/5-037");

			public static string _5_038 => ScriptLocalization.Get("MyCollectionsCallarix/5-038");

			public static string _5_039 => ScriptLocalization.Get("MyCollectionsCallarix/5-039");

			public static string _5_040 => ScriptLocalization.Get("MyCollectionsCallarix/5-040");

			/// <summary>
			/// Fourth run, 049 to 056; the numbers 041 to 048 between this run and the previous one
			/// have no property.
			/// </summary>
			public static string _5_049 => ScriptLocalization.Get("MyCollectionsCallarix/5-049");

			public static string _5_050 => ScriptLocalization.Get("MyCollectionsCallarix/5-050");

			public static string _5_051 => ScriptLocalization.Get("MyCollectionsCallarix/5-051");

			public static string _5_052 => ScriptLocalization.Get("MyCollectionsCallarix/5-052");

			public static string _5_053 => ScriptLocalization.Get("MyCollectionsCallarix/5-053");

			public static string _5_054 => ScriptLocalization.Get("MyCollectionsCallarix/5-054");

			public static string _5_055 => ScriptLocalization.Get("MyCollectionsCallarix/5-055");

			public static string _5_056 => ScriptLocalization.Get("MyCollectionsCallarix/5-056");

			/// <summary>
			/// Fifth run, 065 to 072, following the same spacing.
			/// </summary>
			public static string _5_065 => ScriptLocalization.Get("MyCollectionsCallarix/5-065");

			public static string _5_066 => ScriptLocalization.Get("MyCollectionsCallarix/5-066");

			public static string _5_067 => ScriptLocalization.Get("MyCollectionsCallarix/5-067");

			public static string _5_068 => ScriptLocalization.Get("MyCollectionsCallarix/5-068");

			public static string _5_069 => ScriptLocalization.Get("MyCollectionsCallarix/5-069");

			public static string _5_070 => ScriptLocalization.Get("MyCollectionsCallarix/5-070");

			public static string _5_071 => ScriptLocalization.Get("MyCollectionsCallarix/5-071");

			public static string _5_072 => ScriptLocalization.Get("MyCollectionsCallarix/5-072");

			/// <summary>
			/// Sixth run, 081 to 088, the last one that keeps the sixteen-step spacing from 001.
			/// </summary>
			public static string _5_081 => ScriptLocalization.Get("MyCollectionsCallarix/5-081");

			public static string _5_082 => ScriptLocalization.Get("MyCollectionsCallarix/5-082");

			public static string _5_083 => ScriptLocalization.Get("MyCollectionsCallarix/5-083");

			public static string _5_084 => ScriptLocalization.Get("MyCollectionsCallarix/5-084");

			public static string _5_085 => ScriptLocalization.Get("MyCollectionsCallarix/5-085");

			public static string _5_086 => ScriptLocalization.Get("MyCollectionsCallarix/5-086");

			public static string _5_087 => ScriptLocalization.Get("MyCollectionsCallarix/5-087");

			public static string _5_088 => ScriptLocalization.Get("MyCollectionsCallarix/5-088");

			/// <summary>
			/// After 088 the sixteen-step pattern stops: the next run starts at 133, not 097,
			/// though it still holds eight terms, 133 to 140.
			/// </summary>
			public static string _5_133 => ScriptLocalization.Get("MyCollectionsCallarix/5-133");

			public static string _5_134 => ScriptLocalization.Get("MyCollectionsCallarix/5-134");

			public static string _5_135 => ScriptLocalization.Get("MyCollectionsCallarix/5-135");

			public static string _5_136 => ScriptLocalization.Get("MyCollectionsCallarix/5-136");

			public static string _5_137 => ScriptLocalization.Get("MyCollectionsCallarix/5-137");

			public static string _5_138 => ScriptLocalization.Get("MyCollectionsCallarix/5-138");

			public static string _5_139 => ScriptLocalization.Get("MyCollectionsCallarix/5-139");

			public static string _5_140 => ScriptLocalization.Get("MyCollectionsCallarix/5-140");

			/// <summary>
			/// The final run of group 5 starts at 149, sixteen after 133, but ends at 154 with six
			/// terms instead of eight.
			/// </summary>
			public static string _5_149 => ScriptLocalization.Get("MyCollectionsCallarix/5-149");

			public static string _5_150 => ScriptLocalization.Get("MyCollectionsCallarix/5-150");

			public static string _5_151 => ScriptLocalization.Get("MyCollectionsCallarix/5-151");

			public static string _5_152 => ScriptLocalization.Get("MyCollectionsCallarix/5-152");

			public static string _5_153 => ScriptLocalization.Get("MyCollectionsCallarix/5-153");

			public static string _5_154 => ScriptLocalization.Get("MyCollectionsCallarix/5-154");

			/// <summary>
			/// Group 6 runs without gaps: every number from 001 to 086 has a property, 86 in all.
			/// The name for any number n in that range is therefore _6_ followed by n padded to
			/// three digits, for example _6_007 for 7.
			/// </summary>
			public static string _6_001 => ScriptLocalization.Get("MyCollectionsCallarix/6-001");

			public static string _6_002 => ScriptLocalization.Get("MyCollectionsCallarix/6-002");

			public static string _6_003 => ScriptLocalization.Get("MyCollectionsCallarix/6-003");

			public static string _6_004 => ScriptLocalization.Get("MyCollectionsCallarix/6-004");

			public static string _6_005 => ScriptLocalization.Get("MyCollectionsCallarix/6-005");

			public static string _6_006 => ScriptLocalization.Get("MyCollectionsCallarix/6-006");

			public static string _6_007 => ScriptLocalization.Get("MyCollectionsCallarix/6-007");

			public static string _6_008 => ScriptLocalization.Get("MyCollectionsCallarix/6-008");

			public static string _6_009 => ScriptLocalization.Get("MyCollectionsCallarix/6-009");

			public static string _6_010 => ScriptLocalization.Get("MyCollectionsCallarix/6-010");

			public static string _6_011 => ScriptLocalization.Get("MyCollectionsCallarix/6-011");

			public static string _6_012 => ScriptLocalization.Get("MyCollectionsCallarix/6-012");

			/// <summary>
			/// The class is static and no getter reads shared state, so properties may be read in
			/// any order and from any code that can reach the I2.Loc namespace; whatever a read
			/// needs lies inside Get.
			/// </summary>
			public static string _6_013 => ScriptLocalization.Get("MyCollectionsCallarix/6-013");

			public static string _6_014 => ScriptLocalization.Get("MyCollectionsCallarix/6-014");

			public static string _6_015 => ScriptLocalization.Get("MyCollectionsCallarix/6-015");

			public static string _6_016 => ScriptLocalization.Get("MyCollectionsCallarix/6-016");

			public static string _6_017 => ScriptLocalization.Get("MyCollectionsCallarix/6-017");

			public static string _6_018 => ScriptLocalization.Get("MyCollectionsCallarix/6-018");

			public static string _6_019 => ScriptLocalization.Get("MyCollectionsCallarix/6-019");

			public static string _6_020 => ScriptLocalization.Get("MyCollectionsCallarix/6-020");

			public static string _6_021 => ScriptLocalization.Get("MyCollectionsCallarix/6-021");

			public static string _6_022 => ScriptLocalization.Get("MyCollectionsCallarix/6-022");

			public static string _6_023 => ScriptLocalization.Get("MyCollectionsCallarix/6-023");

			public static string _6_024 => ScriptLocalization.Get("MyCollectionsCallarix/6-024");

			public static string _6_025 => ScriptLocalization.Get("MyCollectionsCallarix/6-025");

			public static string _6_026 => ScriptLocalization.Get("MyCollectionsCallarix/6-026");

			public static string _6_027 => ScriptLocalization.Get("MyCollectionsCallarix/6-027");

			public static string _6_028 => ScriptLocalization.Get("MyCollectionsCallarix/6-028");

			public static string _6_029 => ScriptLocalization.Get("MyCollectionsCallarix/6-029");

			public static string _6_030 => ScriptLocalization.Get("MyCollectionsCallarix/6-030");

			public static string _6_031 => ScriptLocalization.Get("MyCollectionsCallarix/6-031");

			public static string _6_032 => ScriptLocalization.Get("MyCollectionsCallarix/6-032");

			public static string _6_033 => ScriptLocalization.Get("MyCollectionsCallarix/6-033");

			public static string _6_034 => ScriptLocalization.Get("MyCollectionsCallarix/6-034");

			public static string _6_035 => ScriptLocalization.Get("MyCollectionsCallarix/6-035");

			public static string _6_036 => ScriptLocalization.Get("MyCollectionsCallarix/6-036");

			public static string _6_037 => ScriptLocalization.Get("MyCollectionsCallarix/6-037");

			public static string _6_038 => ScriptLocalization.Get("MyCollectionsCallarix/6-038");

			public static string _6_039 => ScriptLocalization.Get("MyCollectionsCallarix/6-039");

			public static string _6_040 => ScriptLocalization.Get("MyCollectionsCallarix/6-040");

			public static string _6_041 => ScriptLocalization.Get("MyCollectionsCallarix/6-041");

			public static string _6_042 => ScriptLocalization.Get("MyCollectionsCallarix/6-042");

			/// <summary>
			/// Nothing ties the string to the property name. A getter named _6_043 that passed
			/// "MyCollectionsCallarix/6-034" would compile and return the other term's text, so
			/// both halves must be checked by eye when editing.
			/// </summary>
			public static string _6_043 => ScriptLocalization.Get("MyCollectionsCallarix/6-043");

			public static string _6_044 => ScriptLocalization.Get("MyCollectionsCallarix/6-044");

			public static string _6_045 => ScriptLocalization.Get("MyCollectionsCallarix/6-045");

			public static string _6_046 => ScriptLocalization.Get("MyCollectionsCallarix/6-046");

			public static string _6_047 => ScriptLocalization.Get("MyCollectionsCallarix/6-047");

			public static string _6_048 => ScriptLocalization.Get("MyCollectionsCallarix/6-048");

			public static string _6_049 => ScriptLocalization.Get("MyCollectionsCallarix/6-049");

			public static string _6_050 => ScriptLocalization.Get("MyCollectionsCallarix/6-050");

			public static string _6_051 => ScriptLocalization.Get("MyCollectionsCallarix/6-051");

			public static string _6_052 => ScriptLocalization.Get("MyCollectionsCallarix/6-052");

			public static string _6_053 => ScriptLocalization.Get("MyCollectionsCallarix/6-053");

			public static string _6_054 => ScriptLocalization.Get("MyCollectionsCallarix/6-054");

			public static string _6_055 => ScriptLocalization.Get("MyCollectionsCallarix/6-055");

			public static string _6_056 => ScriptLocalization.Get("MyCollectionsCallarix/6-056");

			public static string _6_057 => ScriptLocalization.Get("MyCollectionsCallarix/6-057");

			public static string _6_058 => ScriptLocalization.Get("MyCollectionsCallarix/6-058");

			public static string _6_059 => ScriptLocalization.Get("MyCollectionsCallarix/6-059");

			public static string _6_060 => ScriptLocalization.Get("MyCollectionsCallarix/6-060");

			public static string _6_061 => ScriptLocalization.Get("MyCollectionsCallarix/6-061");

			public static string _6_062 => ScriptLocalization.Get("MyCollectionsCallarix/6-062");

			public static string _6_063 => ScriptLocalization.Get("MyCollectionsCallarix/6-063");

			public static string _6_064 => ScriptLocalization.Get("MyCollectionsCallarix/6-064");

			public static string _6_065 => ScriptLocalization.Get("MyCollectionsCallarix/6-065");

			public static string _6_066 => ScriptLocalization.Get("MyCollectionsCallarix/6-066");

			public static string _6_067 => ScriptLocalization.Get("MyCollectionsCallarix/6-067");

			public static string _6_068 => ScriptLocalization.Get("MyCollectionsCallarix/6-068");

			public static string _6_069 => ScriptLocalization.Get("MyCollectionsCallarix/6-069");

			public static string _6_070 => ScriptLocalization.Get("MyCollectionsCallarix/6-070");

			public static string _6_071 => ScriptLocalization.Get("MyCollectionsCallarix/6-071");

			public static string _6_072 => ScriptLocalization.Get("MyCollectionsCallarix/6-072");

			/// <summary>
			/// Renaming a property breaks every caller at compile time, while changing only its
			/// term string changes the text it returns without any compile error.
			/// </summary>
			public static string _6_073 => ScriptLocalization.Get("MyCollectionsCallarix/6-073");

			public static string _6_074 => ScriptLocalization.Get("MyCollectionsCallarix/6-074");

			public static string _6_075 => ScriptLocalization.Get("MyCollectionsCallarix/6-075");

			public static string _6_076 => ScriptLocalization.Get("MyCollectionsCallarix/6-076");

			public static string _6_077 => ScriptLocalization.Get("MyCollectionsCallarix/6-077");

			public static string _6_078 => ScriptLocalization.Get("MyCollectionsCallarix/6-078");

			public static string _6_079 => ScriptLocalization.Get("MyCollectionsCallarix/6-079");

			public static string _6_080 => ScriptLocalization.Get("MyCollectionsCallarix/6-080");

			public static string _6_081 => ScriptLocalization.Get("MyCollectionsCallarix/6-081");

			public static string _6_082 => ScriptLocalization.Get("MyCollectionsCallarix/6-082");

			public static string _6_083 => ScriptLocalization.Get("MyCollectionsCallarix/6-083");

			public static string _6_084 => ScriptLocalization.Get("MyCollectionsCallarix/6-084");

			public static string _6_085 => ScriptLocalization.Get("MyCollectionsCallarix/6-085");

			/// <summary>
			/// _6_086 is the last term of group 6; group 7 follows with a much sparser set of
			/// numbers.
			/// </summary>
			public static string _6_086 => ScriptLocalization.Get("MyCollectionsCallarix/6-086");

			/// <summary>
			/// Group 7 starts at 002, not 001, and mixes short runs with single terms: 002 to 005,
			/// then the singles 007, 011 and 015, then the run 017 to 021.
			/// </summary>
			public static string _7_002 => ScriptLocalization.Get("MyCollectionsCallarix/7-002");

			public static string _7_003 => ScriptLocalization.Get("MyCollectionsCallarix/7-003");

			public static string _7_004 => ScriptLocalization.Get("MyCollectionsCallarix/7-004");

			public static string _7_005 => ScriptLocalization.Get("MyCollectionsCallarix/7-005");

			/// <summary>
			/// A single term; 006 has no property, and neither do 008 to 010.
			/// </summary>
			public static string _7_007 => ScriptLocalization.Get("MyCollectionsCallarix/7-007");

			public static string _7_011 => ScriptLocalization.Get("MyCollectionsCallarix/7-011");

			public static string _7_015 => ScriptLocalization.Get("MyCollectionsCallarix/7-015");

			/// <summary>
			/// Run of five, 017 to 021, the longest in group 7.
			/// </summary>
			public static string _7_017 => ScriptLocalization.Get("MyCollectionsCallarix/7-017");

			public static string _7_018 => ScriptLocalization.Get("MyCollectionsCallarix/7-018");

			public static string _7_019 => ScriptLocalization.Get("MyCollectionsCallarix/7-019");

			public static string _7_020 => ScriptLocalization.Get("MyCollectionsCallarix/7-020");

			public static string _7_021 => ScriptLocalization.Get("MyCollectionsCallarix/7-021");

			/// <summary>
			/// The singles 023, 027 and 031 are four apart and are followed by the run 033 to 035.
			/// </summary>
			public static string _7_023 => ScriptLocalization.Get("MyCollectionsCallarix/7-023");

			public static string _7_027 => ScriptLocalization.Get("MyCollectionsCallarix/7-027");

			public static string _7_031 => ScriptLocalization.Get("MyCollectionsCallarix/7-031");

			public static string _7_033 => ScriptLocalization.Get("MyCollectionsCallarix/7-033");

			public static string _7_034 => ScriptLocalization.Get("MyCollectionsCallarix/7-034");

			public static string _7_035 => ScriptLocalization.Get("MyCollectionsCallarix/7-035");

			/// <summary>
			/// 037 to 039 is the last run of three in group 7; after it come 043, 047 and 048.
			/// </summary>
			public static string _7_037 => ScriptLocalization.Get("MyCollectionsCallarix/7-037");

			public static string _7_038 => ScriptLocalization.Get("MyCollectionsCallarix/7-038");

			public static string _7_039 => ScriptLocalization.Get("MyCollectionsCallarix/7-039");

			public static string _7_043 => ScriptLocalization.Get("MyCollectionsCallarix/7-043");

			/// <summary>
			/// The four-step spacing of 039, 043 and 047 ends here, since 047 is followed directly
			/// by 048, the last property declared in this class.
			/// </summary>
			public static string _7_047 => ScriptLocalization.Get("MyCollectionsCallarix/7-047");

			/// <summary>
			/// This nested class is declared partial, as is the outer ScriptLocalization class, so
			/// other declarations of MyCollectionsCallarix can add further properties in the same
			/// namespace. A second property with the same name in another part would fail to
			/// compile, which keeps each term tied to a single property.
			/// </summary>
			public static string _7_048 => ScriptLocalization.Get("MyCollectionsCallarix/7-048");
		}
	}
}
