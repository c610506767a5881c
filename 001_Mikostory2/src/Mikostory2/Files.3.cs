/*
 * Maps readable constant names to relative asset paths for the stage scenes: dormitory, dormitory
 * area, two forests, school, school area and village. Every value starts with the "stage/" folder
 * and ends in ".tex" or ".sm", and the name prefix follows that ending: TEX_ for ".tex" and SM_
 * for ".sm". Nothing here runs or holds state; callers read the constants as Files.Stage.Name and
 * pass the string to whatever loads the asset. Entries follow the case-insensitive alphabetical
 * order of their path strings, which is why each scene's textures sit among its meshes rather than
 * in a block of their own.
 */
namespace Mikostory2
{
    public static partial class Files
    {
        /// <summary>
        /// A static nested class used only as a namespace-like group, so a path reads
        /// Files.Stage.SM_VillageWall. Because every member is a const, the C# compiler copies each
        /// string literal into any code that uses it. If a path here changes, assemblies that
        /// reference it keep the old text until they are rebuilt. Consts also work in switch case
        /// labels and attribute arguments, which static readonly fields do not.
        /// </summary>
        public static class Stage
        {
            /// <summary>
            /// Names are built from the path: drop "stage/" and the extension, split on underscores
            /// and capitalize each piece. For example, "dormitory_area_fusuma_003" becomes
            /// DormitoryAreaFusuma003. Leading zeros stay, so two paths that differ only in padding
            /// keep different names.
            /// </summary>
            public const string TEX_Dormitory = "stage/dormitory.tex";
			/// <summary>
			/// The dormitory area has three texture constants in this class: this base one, an
			/// "_evening" one just below and a "_night" one further down. All three share the
			/// "dormitory_area" prefix, so they sort into this part of the list.
			/// </summary>
			public const string TEX_DormitoryArea = "stage/dormitory_area.tex";
			/// <summary>
			/// The evening variant sorts directly after the base texture because "_evening" comes
			/// before "_floor" in the alphabet. When adding a time-of-day variant, keep the base
			/// name and add the suffix, so the pair stays next to each other.
			/// </summary>
			public const string TEX_DormitoryAreaEvening = "stage/dormitory_area_evening.tex";
			/// <summary>
			/// The first mesh of the dormitory area. Mesh constants take the SM_ prefix and the
			/// ".sm" ending, and the two always change together in this class, so a maintainer can
			/// tell the asset kind from the name alone.
			/// </summary>
			public const string SM_DormitoryAreaFloor = "stage/dormitory_area_floor.sm";
			/// <summary>
			/// Fusuma meshes here use three-digit numbers 003 to 008 and then unpadded 1 and 2. In
			/// this class the path is the only source of the number, so the name copies whichever
			/// form the path uses.
			/// </summary>
			public const string SM_DormitoryAreaFusuma003 = "stage/dormitory_area_fusuma_003.sm";
			public const string SM_DormitoryAreaFusuma004 = "stage/dormitory_area_fusuma_004.sm";
			public const string SM_DormitoryAreaFusuma005 = "stage/dormitory_area_fusuma_005.sm";
			public const string SM_DormitoryAreaFusuma006 = "stage/dormitory_area_fusuma_006.sm";
			public const string SM_DormitoryAreaFusuma007 = "stage/dormitory_area_fusuma_007.sm";
			public const string SM_DormitoryAreaFusuma008 = "stage/dormitory_area_fusuma_008.sm";
			/// <summary>
			/// The unpadded "_1" sorts after "_008" because the comparison is by character, not by
			/// value: "0" comes before "1". So Fusuma1 and Fusuma2 come last among the fusuma
			/// entries, even though their numbers are smaller.
			/// </summary>
			public const string SM_DormitoryAreaFusuma1 = "stage/dormitory_area_fusuma_1.sm";
			public const string SM_DormitoryAreaFusuma2 = "stage/dormitory_area_fusuma_2.sm";
			/// <summary>
			/// House meshes follow the same mixed numbering as the fusuma: padded 002 to 004, then
			/// an unpadded house_1 placed after them. There is no house_001 constant, so a loop
			/// that formats three-digit numbers from 001 would not produce any path listed here.
			/// </summary>
			public const string SM_DormitoryAreaHouse002 = "stage/dormitory_area_house_002.sm";
			public const string SM_DormitoryAreaHouse003 = "stage/dormitory_area_house_003.sm";
			public const string SM_DormitoryAreaHouse004 = "stage/dormitory_area_house_004.sm";
			public const string SM_DormitoryAreaHouse1 = "stage/dormitory_area_house_1.sm";
			/// <summary>
			/// The night texture for the dormitory area sits between the house and rock meshes
			/// because "night" falls between "house" and "rock" in the alphabet. It is the third of
			/// the area's time-of-day textures, after the base and evening ones above.
			/// </summary>
			public const string TEX_DormitoryAreaNight = "stage/dormitory_area_night.tex";
			/// <summary>
			/// Rock meshes for the dormitory area run from 001 to 055 with three-digit padding and
			/// no underscore before the number. The path is "rock001", not "rock_001", so any code
			/// that builds these strings must match that form exactly.
			/// </summary>
			public const string SM_DormitoryAreaRock001 = "stage/dormitory_area_rock001.sm";
			public const string SM_DormitoryAreaRock002 = "stage/dormitory_area_rock002.sm";
			public const string SM_DormitoryAreaRock003 = "stage/dormitory_area_rock003.sm";
			public const string SM_DormitoryAreaRock004 = "stage/dormitory_area_rock004.sm";
			public const string SM_DormitoryAreaRock005 = "stage/dormitory_area_rock005.sm";
			public const string SM_DormitoryAreaRock006 = "stage/dormitory_area_rock006.sm";
			public const string SM_DormitoryAreaRock007 = "stage/dormitory_area_rock007.sm";
			public const string SM_DormitoryAreaRock008 = "stage/dormitory_area_rock008.sm";
			public const string SM_DormitoryAreaRock009 = "stage/dormitory_area_rock009.sm";
			public const string SM_DormitoryAreaRock010 = "stage/dormitory_area_rock010.sm";
			/// <summary>
			/// The rock numbering jumps from 010 to 012; this class has no rock011 constant.
			/// Counting 001 to 010 (10) and 012 to 055 (44) gives 54 rock constants for the
			/// dormitory area, not 55.
			/// </summary>
			public const string SM_DormitoryAreaRock012 = "stage/dormitory_area_rock012.sm";
			public const string SM_DormitoryAreaRock013 = "stage/dormitory_area_rock013.sm";
			public const string SM_DormitoryAreaRock014 = "stage/dormitory_area_rock014.sm";
			public const string SM_DormitoryAreaRock015 = "stage/dormitory_area_rock015.sm";
			public const string SM_DormitoryAreaRock016 = "stage/dormitory_area_rock016.sm";
			public const string SM_DormitoryAreaRock017 = "stage/dormitory_area_rock017.sm";
			public const string SM_DormitoryAreaRock018 = "stage/dormitory_area_rock018.sm";
			public const string SM_DormitoryAreaRock019 = "stage/dormitory_area_rock019.sm";
			public const string SM_DormitoryAreaRock020 = "stage/dormitory_area_rock020.sm";
			public const string SM_DormitoryAreaRock021 = "stage/dormitory_area_rock021.sm";
			public const string SM_DormitoryAreaRock022 = "stage/dormitory_area_rock022.sm";
			public const string SM_DormitoryAreaRock023 = "stage/dormitory_area_rock023.sm";
			public const string SM_DormitoryAreaRock024 = "stage/dormitory_area_rock024.sm";
			public const string SM_DormitoryAreaRock025 = "stage/dormitory_area_rock025.sm";
			public const string SM_DormitoryAreaRock026 = "stage/dormitory_area_rock026.sm";
			public const string SM_DormitoryAreaRock027 = "stage/dormitory_area_rock027.sm";
			public const string SM_DormitoryAreaRock028 = "stage/dormitory_area_rock028.sm";
			public const string SM_DormitoryAreaRock029 = "stage/dormitory_area_rock029.sm";
			public const string SM_DormitoryAreaRock030 = "stage/dormitory_area_rock030.sm";
			public const string SM_DormitoryAreaRock031 = "stage/dormitory_area_rock031.sm";
			public const string SM_DormitoryAreaRock032 = "stage/dormitory_area_rock032.sm";
			public const string SM_DormitoryAreaRock033 = "stage/dormitory_area_rock033.sm";
			public const string SM_DormitoryAreaRock034 = "stage/dormitory_area_rock034.sm";
			public const string SM_DormitoryAreaRock035 = "stage/dormitory_area_rock035.sm";
			public const string SM_DormitoryAreaRock036 = "stage/dormitory_area_rock036.sm";
			public const string SM_DormitoryAreaRock037 = "stage/dormitory_area_rock037.sm";
			public const string SM_DormitoryAreaRock038 = "stage/dormitory_area_rock038.sm";
			public const string SM_DormitoryAreaRock039 = "stage/dormitory_area_rock039.sm";
			public const string SM_DormitoryAreaRock040 = "stage/dormitory_area_rock040.sm";
			public const string SM_DormitoryAreaRock041 = "stage/dormitory_area_rock041.sm";
			public const string SM_DormitoryAreaRock042 = "stage/dormitory_area_rock042.sm";
			public const string SM_DormitoryAreaRock043 = "stage/dormitory_area_rock043.sm";
			public const string SM_DormitoryAreaRock044 = "stage/dormitory_area_rock044.sm";
			public const string SM_DormitoryAreaRock045 = "stage/dormitory_area_rock045.sm";
			public const string SM_DormitoryAreaRock046 = "stage/dormitory_area_rock046.sm";
			public const string SM_DormitoryAreaRock047 = "stage/dormitory_area_rock047.sm";
			public const string SM_DormitoryAreaRock048 = "stage/dormitory_area_rock048.sm";
			public const string SM_DormitoryAreaRock049 = "stage/dormitory_area_rock049.sm";
			public const string SM_DormitoryAreaRock050 = "stage/dormitory_area_rock050.sm";
			public const string SM_DormitoryAreaRock051 = "stage/dormitory_area_rock051.sm";
			public const string SM_DormitoryAreaRock052 = "stage/dormitory_area_rock052.sm";
			public const string SM_DormitoryAreaRock053 = "stage/dormitory_area_rock053.sm";
			public const string SM_DormitoryAreaRock054 = "stage/dormitory_area_rock054.sm";
			public const string SM_DormitoryAreaRock055 = "stage/dormitory_area_rock055.sm";
			/// <summary>
			/// Two sikiri meshes with unpadded numbers and an underscore before the digit. This is
			/// the opposite of the rock entries just above, which have padding and no underscore.
			/// </summary>
			public const string SM_DormitoryAreaSikiri1 = "stage/dormitory_area_sikiri_1.sm";
			public const string SM_DormitoryAreaSikiri2 = "stage/dormitory_area_sikiri_2.sm";
			/// <summary>
			/// Snow meshes 001 to 009, all present and three-digit padded. The name keeps the
			/// padding, so the constant for the first one is SM_DormitoryAreaSnow001, not SnowN1.
			/// </summary>
			public const string SM_DormitoryAreaSnow001 = "stage/dormitory_area_snow001.sm";
			public const string SM_DormitoryAreaSnow002 = "stage/dormitory_area_snow002.sm";
			public const string SM_DormitoryAreaSnow003 = "stage/dormitory_area_snow003.sm";
			public const string SM_DormitoryAreaSnow004 = "stage/dormitory_area_snow004.sm";
			public const string SM_DormitoryAreaSnow005 = "stage/dormitory_area_snow005.sm";
			public const string SM_DormitoryAreaSnow006 = "stage/dormitory_area_snow006.sm";
			public const string SM_DormitoryAreaSnow007 = "stage/dormitory_area_snow007.sm";
			public const string SM_DormitoryAreaSnow008 = "stage/dormitory_area_snow008.sm";
			public const string SM_DormitoryAreaSnow009 = "stage/dormitory_area_snow009.sm";
			/// <summary>
			/// Tourou numbers come in pairs spaced four apart: 001, 002, 005, 006, 009, 010, 013,
			/// 014, 017, 018. That makes ten constants, and their order follows the string order of
			/// those numbers.
			/// </summary>
			public const string SM_DormitoryAreaTourou001 = "stage/dormitory_area_tourou_001.sm";
			public const string SM_DormitoryAreaTourou002 = "stage/dormitory_area_tourou_002.sm";
			public const string SM_DormitoryAreaTourou005 = "stage/dormitory_area_tourou_005.sm";
			public const string SM_DormitoryAreaTourou006 = "stage/dormitory_area_tourou_006.sm";
			public const string SM_DormitoryAreaTourou009 = "stage/dormitory_area_tourou_009.sm";
			public const string SM_DormitoryAreaTourou010 = "stage/dormitory_area_tourou_010.sm";
			public const string SM_DormitoryAreaTourou013 = "stage/dormitory_area_tourou_013.sm";
			public const string SM_DormitoryAreaTourou014 = "stage/dormitory_area_tourou_014.sm";
			public const string SM_DormitoryAreaTourou017 = "stage/dormitory_area_tourou_017.sm";
			public const string SM_DormitoryAreaTourou018 = "stage/dormitory_area_tourou_018.sm";
			/// <summary>
			/// A single tree mesh with no number. It is the only tree entry for the dormitory area
			/// in this class.
			/// </summary>
			public const string SM_DormitoryAreaTree = "stage/dormitory_area_tree.sm";
			/// <summary>
			/// Wall mesh for the dormitory area, the last "dormitory_area" entry. The sort then
			/// moves on to "dormitory_evening" because "dormitory_area" comes before
			/// "dormitory_evening".
			/// </summary>
			public const string SM_DormitoryAreaWall = "stage/dormitory_area_wall.sm";
			/// <summary>
			/// Evening texture for the dormitory interior, the counterpart of TEX_Dormitory above.
			/// It sorts apart from that base texture because the area entries fall alphabetically
			/// between them.
			/// </summary>
			public const string TEX_DormitoryEvening = "stage/dormitory_evening.tex";
			/// <summary>
			/// Floor mesh for the dormitory interior. Keep it apart from SM_DormitoryAreaFloor: the
			/// two differ only in the "area" part of the path.
			/// </summary>
			public const string SM_DormitoryFloor = "stage/dormitory_floor.sm";
			/// <summary>
			/// Interior fusuma meshes use three-digit padding with no underscore ("fusuma001"). The
			/// area fusuma above use "fusuma_003". The different path shapes produce names that
			/// differ only by a missing underscore in the name, so check the path before choosing
			/// one.
			/// </summary>
			public const string SM_DormitoryFusuma001 = "stage/dormitory_fusuma001.sm";
			public const string SM_DormitoryFusuma002 = "stage/dormitory_fusuma002.sm";
			public const string SM_DormitoryFusuma003 = "stage/dormitory_fusuma003.sm";
			public const string SM_DormitoryFusuma004 = "stage/dormitory_fusuma004.sm";
			public const string SM_DormitoryFusuma005 = "stage/dormitory_fusuma005.sm";
			/// <summary>
			/// A single texture for the komono group of the dormitory. Unlike the scene textures,
			/// this class has no evening or night variant for it, so any time-of-day switch has no
			/// matching constant for this group.
			/// </summary>
			public const string TEX_DormitoryKomono = "stage/dormitory_komono.tex";
			/// <summary>
			/// Komono meshes for the dormitory start here. Each keeps the full "dormitory_komono_"
			/// prefix in its path, and the name turns that prefix into DormitoryKomono before the
			/// item part.
			/// </summary>
			public const string SM_DormitoryKomonoBook = "stage/dormitory_komono_book.sm";
			public const string SM_DormitoryKomonoCake = "stage/dormitory_komono_cake.sm";
			public const string SM_DormitoryKomonoConsole = "stage/dormitory_komono_console.sm";
			public const string SM_DormitoryKomonoController = "stage/dormitory_komono_controller.sm";
			/// <summary>
			/// Four cup-table meshes, numbered 1 to 4 after an underscore. The name drops the
			/// underscores, so "cup_table_1" becomes CupTable1.
			/// </summary>
			public const string SM_DormitoryKomonoCupTable1 = "stage/dormitory_komono_cup_table_1.sm";
			public const string SM_DormitoryKomonoCupTable2 = "stage/dormitory_komono_cup_table_2.sm";
			public const string SM_DormitoryKomonoCupTable3 = "stage/dormitory_komono_cup_table_3.sm";
			public const string SM_DormitoryKomonoCupTable4 = "stage/dormitory_komono_cup_table_4.sm";
			/// <summary>
			/// The plain "cushion.sm" sorts before "cushion003.sm" because "." comes before the
			/// digits in character order. That is why the unnumbered cushion opens the group.
			/// </summary>
			public const string SM_DormitoryKomonoCushion = "stage/dormitory_komono_cushion.sm";
			public const string SM_DormitoryKomonoCushion003 = "stage/dormitory_komono_cushion003.sm";
			public const string SM_DormitoryKomonoCushion004 = "stage/dormitory_komono_cushion004.sm";
			public const string SM_DormitoryKomonoCushion005 = "stage/dormitory_komono_cushion005.sm";
			public const string SM_DormitoryKomonoCushion006 = "stage/dormitory_komono_cushion006.sm";
			public const string SM_DormitoryKomonoCushion007 = "stage/dormitory_komono_cushion007.sm";
			/// <summary>
			/// cushion02 comes after cushion007 because strings are compared one character at a
			/// time: "00" in the third and fourth places beats "02". The padding here is two digits
			/// where its neighbours use three, and the name keeps it as Cushion02.
			/// </summary>
			public const string SM_DormitoryKomonoCushion02 = "stage/dormitory_komono_cushion02.sm";
			/// <summary>
			/// The path piece "ncl1_1" becomes Ncl11 once the underscore is dropped. So
			/// "cushion_ncl1_1" and a path written "cushion_ncl11" would get the same name, and
			/// only the string value tells them apart.
			/// </summary>
			public const string SM_DormitoryKomonoCushionNcl11 = "stage/dormitory_komono_cushion_ncl1_1.sm";
			public const string SM_DormitoryKomonoFridge = "stage/dormitory_komono_fridge.sm";
			/// <summary>
			/// Two futon meshes and, below, two futon stack meshes. "futon01" sorts before
			/// "futon_stack01" because "0" comes before "_" in character order.
			/// </summary>
			public const string SM_DormitoryKomonoFuton01 = "stage/dormitory_komono_futon01.sm";
			public const string SM_DormitoryKomonoFuton02 = "stage/dormitory_komono_futon02.sm";
			public const string SM_DormitoryKomonoFutonStack01 = "stage/dormitory_komono_futon_stack01.sm";
			public const string SM_DormitoryKomonoFutonStack02 = "stage/dormitory_komono_futon_stack02.sm";
			public const string SM_DormitoryKomonoGames = "stage/dormitory_komono_games.sm";
			public const string SM_DormitoryKomonoKitchen = "stage/dormitory_komono_kitchen.sm";
			/// <summary>
			/// This path begins with a capital D ("Dormitory_komono_kotatsu") while its neighbours
			/// are lower case. The value is kept exactly as written, and any comparison that uses
			/// case will match only this spelling. Its place in the list shows the order ignores
			/// case.
			/// </summary>
			public const string SM_DormitoryKomonoKotatsu = "stage/Dormitory_komono_kotatsu.sm";
			public const string SM_DormitoryKomonoMikan = "stage/dormitory_komono_mikan.sm";
			public const string SM_DormitoryKomonoPillowStack = "stage/dormitory_komono_pillow_stack.sm";
			public const string SM_DormitoryKomonoShelf01 = "stage/dormitory_komono_shelf01.sm";
			public const string SM_DormitoryKomonoShelf02 = "stage/dormitory_komono_shelf02.sm";
			public const string SM_DormitoryKomonoTable01 = "stage/dormitory_komono_table01.sm";
			public const string SM_DormitoryKomonoTable02 = "stage/dormitory_komono_table02.sm";
			/// <summary>
			/// Another path with a capital D. "TV" keeps its upper case in both the path and the
			/// name, so the constant is SM_DormitoryKomonoTV, not Tv.
			/// </summary>
			public const string SM_DormitoryKomonoTV = "stage/Dormitory_komono_TV.sm";
			/// <summary>
			/// The screen mesh gets its own constant next to the TV body. Its path piece "TVscreen"
			/// has no underscore, so the name keeps it as one word.
			/// </summary>
			public const string SM_DormitoryKomonoTVscreen = "stage/Dormitory_komono_TVscreen.sm";
			/// <summary>
			/// Night texture for the dormitory interior. Together with TEX_Dormitory and
			/// TEX_DormitoryEvening it completes the base, evening and night set for that scene.
			/// </summary>
			public const string TEX_DormitoryNight = "stage/dormitory_night.tex";
			/// <summary>
			/// Outside mesh for the dormitory, with no number. It sorts between the night texture
			/// and the syouji meshes by plain alphabetical order.
			/// </summary>
			public const string SM_DormitoryOutside = "stage/dormitory_outside.sm";
			/// <summary>
			/// Syouji meshes 001 to 017, each present and three-digit padded with no underscore.
			/// That gives seventeen constants, in order.
			/// </summary>
			public const string SM_DormitorySyouji001 = "stage/dormitory_syouji001.sm";
			public const string SM_DormitorySyouji002 = "stage/dormitory_syouji002.sm";
			public const string SM_DormitorySyouji003 = "stage/dormitory_syouji003.sm";
			public const string SM_DormitorySyouji004 = "stage/dormitory_syouji004.sm";
			public const string SM_DormitorySyouji005 = "stage/dormitory_syouji005.sm";
			public const string SM_DormitorySyouji006 = "stage/dormitory_syouji006.sm";
			public const string SM_DormitorySyouji007 = "stage/dormitory_syouji007.sm";
			public const string SM_DormitorySyouji008 = "stage/dormitory_syouji008.sm";
			public const string SM_DormitorySyouji009 = "stage/dormitory_syouji009.sm";
			public const string SM_DormitorySyouji010 = "stage/dormitory_syouji010.sm";
			public const string SM_DormitorySyouji011 = "stage/dormitory_syouji011.sm";
			public const string SM_DormitorySyouji012 = "stage/dormitory_syouji012.sm";
			public const string SM_DormitorySyouji013 = "stage/dormitory_syouji013.sm";
			public const string SM_DormitorySyouji014 = "stage/dormitory_syouji014.sm";
			public const string SM_DormitorySyouji015 = "stage/dormitory_syouji015.sm";
			public const string SM_DormitorySyouji016 = "stage/dormitory_syouji016.sm";
			public const string SM_DormitorySyouji017 = "stage/dormitory_syouji017.sm";
			/// <summary>
			/// Wall mesh closing the dormitory entries. The next group, "forest_a", starts right
			/// after it in alphabetical order.
			/// </summary>
			public const string SM_DormitoryWall = "stage/dormitory_wall.sm";
			/// <summary>
			/// Forest A has base, evening and night textures: forest_a.tex, forest_a_evening.tex
			/// and forest_a_night.tex. Like the other scenes, the night one is placed in the list
			/// by its own name.
			/// </summary>
			public const string TEX_ForestA = "stage/forest_a.tex";
			public const string TEX_ForestAEvening = "stage/forest_a_evening.tex";
			public const string SM_ForestAFloor = "stage/forest_a_floor.sm";
			/// <summary>
			/// Forest A isitourou numbers use two digits after an underscore ("isitourou_01"), so
			/// the name is SM_ForestAIsitourou01.
			/// </summary>
			public const string SM_ForestAIsitourou01 = "stage/forest_a_isitourou_01.sm";
			public const string SM_ForestAIsitourou02 = "stage/forest_a_isitourou_02.sm";
			/// <summary>
			/// A single kanban mesh with no number, the only one in this class.
			/// </summary>
			public const string SM_ForestAKanban = "stage/forest_a_kanban.sm";
			/// <summary>
			/// Kui meshes 01 to 18 for forest A, two-digit padded after an underscore. The count is
			/// eighteen, against twenty-four for forest B further down.
			/// </summary>
			public const string SM_ForestAKui01 = "stage/forest_a_kui_01.sm";
			public const string SM_ForestAKui02 = "stage/forest_a_kui_02.sm";
			public const string SM_ForestAKui03 = "stage/forest_a_kui_03.sm";
			public const string SM_ForestAKui04 = "stage/forest_a_kui_04.sm";
			public const string SM_ForestAKui05 = "stage/forest_a_kui_05.sm";
			public const string SM_ForestAKui06 = "stage/forest_a_kui_06.sm";
			public const string SM_ForestAKui07 = "stage/forest_a_kui_07.sm";
			public const string SM_ForestAKui08 = "stage/forest_a_kui_08.sm";
			public const string SM_ForestAKui09 = "stage/forest_a_kui_09.sm";
			public const string SM_ForestAKui10 = "stage/forest_a_kui_10.sm";
			public const string SM_ForestAKui11 = "stage/forest_a_kui_11.sm";
			public const string SM_ForestAKui12 = "stage/forest_a_kui_12.sm";
			public const string SM_ForestAKui13 = "stage/forest_a_kui_13.sm";
			public const string SM_ForestAKui14 = "stage/forest_a_kui_14.sm";
			public const string SM_ForestAKui15 = "stage/forest_a_kui_15.sm";
			public const string SM_ForestAKui16 = "stage/forest_a_kui_16.sm";
			public const string SM_ForestAKui17 = "stage/forest_a_kui_17.sm";
			public const string SM_ForestAKui18 = "stage/forest_a_kui_18.sm";
			/// <summary>
			/// Night texture for forest A. It sorts after the kui meshes because "night" comes
			/// after "kui" in the alphabet.
			/// </summary>
			public const string TEX_ForestANight = "stage/forest_a_night.tex";
			/// <summary>
			/// Forest A rock meshes use two digits with no underscore, unlike the three-digit
			/// dormitory rocks.
			/// </summary>
			public const string SM_ForestARock01 = "stage/forest_a_rock01.sm";
			/// <summary>
			/// Rock012 sits between Rock01 and Rock02 because the string "rock012" shares "rock01"
			/// and then continues, so it sorts right after that entry. SM_ForestARock12 further
			/// down is a separate path; the leading zero in the name tells the two apart.
			/// </summary>
			public const string SM_ForestARock012 = "stage/forest_a_rock012.sm";
			public const string SM_ForestARock02 = "stage/forest_a_rock02.sm";
			public const string SM_ForestARock03 = "stage/forest_a_rock03.sm";
			public const string SM_ForestARock04 = "stage/forest_a_rock04.sm";
			public const string SM_ForestARock05 = "stage/forest_a_rock05.sm";
			public const string SM_ForestARock06 = "stage/forest_a_rock06.sm";
			public const string SM_ForestARock07 = "stage/forest_a_rock07.sm";
			public const string SM_ForestARock08 = "stage/forest_a_rock08.sm";
			public const string SM_ForestARock09 = "stage/forest_a_rock09.sm";
			public const string SM_ForestARock10 = "stage/forest_a_rock10.sm";
			public const string SM_ForestARock11 = "stage/forest_a_rock11.sm";
			public const string SM_ForestARock12 = "stage/forest_a_rock12.sm";
			/// <summary>
			/// Forest A snow meshes 01 to 04 use two digits with no underscore. The dormitory and
			/// school areas pad snow numbers to three digits.
			/// </summary>
			public const string SM_ForestASnow01 = "stage/forest_a_snow01.sm";
			public const string SM_ForestASnow02 = "stage/forest_a_snow02.sm";
			public const string SM_ForestASnow03 = "stage/forest_a_snow03.sm";
			public const string SM_ForestASnow04 = "stage/forest_a_snow04.sm";
			/// <summary>
			/// One torii mesh for forest A; forest B has two.
			/// </summary>
			public const string SM_ForestATorii01 = "stage/forest_a_torii_01.sm";
			/// <summary>
			/// Tourou meshes 01 to 14 for forest A, all present, two-digit padded after an
			/// underscore.
			/// </summary>
			public const string SM_ForestATourou01 = "stage/forest_a_tourou_01.sm";
			public const string SM_ForestATourou02 = "stage/forest_a_tourou_02.sm";
			public const string SM_ForestATourou03 = "stage/forest_a_tourou_03.sm";
			public const string SM_ForestATourou04 = "stage/forest_a_tourou_04.sm";
			public const string SM_ForestATourou05 = "stage/forest_a_tourou_05.sm";
			public const string SM_ForestATourou06 = "stage/forest_a_tourou_06.sm";
			public const string SM_ForestATourou07 = "stage/forest_a_tourou_07.sm";
			public const string SM_ForestATourou08 = "stage/forest_a_tourou_08.sm";
			public const string SM_ForestATourou09 = "stage/forest_a_tourou_09.sm";
			public const string SM_ForestATourou10 = "stage/forest_a_tourou_10.sm";
			public const string SM_ForestATourou11 = "stage/forest_a_tourou_11.sm";
			public const string SM_ForestATourou12 = "stage/forest_a_tourou_12.sm";
			public const string SM_ForestATourou13 = "stage/forest_a_tourou_13.sm";
			public const string SM_ForestATourou14 = "stage/forest_a_tourou_14.sm";
			/// <summary>
			/// Tree and wall meshes close forest A, matching the tree and wall pair that ends each
			/// scene group in this class.
			/// </summary>
			public const string SM_ForestATree = "stage/forest_a_tree.sm";
			public const string SM_ForestAWall = "stage/forest_a_wall.sm";
			/// <summary>
			/// Forest B repeats the texture pattern of forest A: a base texture, an evening one
			/// directly below and a night one placed after the kui meshes.
			/// </summary>
			public const string TEX_ForestB = "stage/forest_b.tex";
			public const string TEX_ForestBEvening = "stage/forest_b_evening.tex";
			public const string SM_ForestBFloor = "stage/forest_b_floor.sm";
			/// <summary>
			/// A honden mesh appears in forest B and in the school area, with separate paths and
			/// separate constants for each.
			/// </summary>
			public const string SM_ForestBHonden = "stage/forest_b_honden.sm";
			/// <summary>
			/// Forest B isitourou meshes 01 to 08, two-digit padded after an underscore.
			/// </summary>
			public const string SM_ForestBIsitourou01 = "stage/forest_b_isitourou_01.sm";
			public const string SM_ForestBIsitourou02 = "stage/forest_b_isitourou_02.sm";
			public const string SM_ForestBIsitourou03 = "stage/forest_b_isitourou_03.sm";
			public const string SM_ForestBIsitourou04 = "stage/forest_b_isitourou_04.sm";
			public const string SM_ForestBIsitourou05 = "stage/forest_b_isitourou_05.sm";
			public const string SM_ForestBIsitourou06 = "stage/forest_b_isitourou_06.sm";
			public const string SM_ForestBIsitourou07 = "stage/forest_b_isitourou_07.sm";
			public const string SM_ForestBIsitourou08 = "stage/forest_b_isitourou_08.sm";
			/// <summary>
			/// Kui meshes 01 to 24 for forest B, each present. That gives twenty-four constants.
			/// </summary>
			public const string SM_ForestBKui01 = "stage/forest_b_kui_01.sm";
			public const string SM_ForestBKui02 = "stage/forest_b_kui_02.sm";
			public const string SM_ForestBKui03 = "stage/forest_b_kui_03.sm";
			public const string SM_ForestBKui04 = "stage/forest_b_kui_04.sm";
			public const string SM_ForestBKui05 = "stage/forest_b_kui_05.sm";
			public const string SM_ForestBKui06 = "stage/forest_b_kui_06.sm";
			public const string SM_ForestBKui07 = "stage/forest_b_kui_07.sm";
			public const string SM_ForestBKui08 = "stage/forest_b_kui_08.sm";
			public const string SM_ForestBKui09 = "stage/forest_b_kui_09.sm";
			public const string SM_ForestBKui10 = "stage/forest_b_kui_10.sm";
			public const string SM_ForestBKui11 = "stage/forest_b_kui_11.sm";
			public const string SM_ForestBKui12 = "stage/forest_b_kui_12.sm";
			public const string SM_ForestBKui13 = "stage/forest_b_kui_13.sm";
			public const string SM_ForestBKui14 = "stage/forest_b_kui_14.sm";
			public const string SM_ForestBKui15 = "stage/forest_b_kui_15.sm";
			public const string SM_ForestBKui16 = "stage/forest_b_kui_16.sm";
			public const string SM_ForestBKui17 = "stage/forest_b_kui_17.sm";
			public const string SM_ForestBKui18 = "stage/forest_b_kui_18.sm";
			public const string SM_ForestBKui19 = "stage/forest_b_kui_19.sm";
			public const string SM_ForestBKui20 = "stage/forest_b_kui_20.sm";
			public const string SM_ForestBKui21 = "stage/forest_b_kui_21.sm";
			public const string SM_ForestBKui22 = "stage/forest_b_kui_22.sm";
			public const string SM_ForestBKui23 = "stage/forest_b_kui_23.sm";
			public const string SM_ForestBKui24 = "stage/forest_b_kui_24.sm";
			/// <summary>
			/// Night texture for forest B, placed after kui for the same alphabetical reason as in
			/// forest A.
			/// </summary>
			public const string TEX_ForestBNight = "stage/forest_b_night.tex";
			/// <summary>
			/// Forest B rock meshes 01 to 08, two digits with no underscore, with no extra "012"
			/// entry like the one in forest A.
			/// </summary>
			public const string SM_ForestBRock01 = "stage/forest_b_rock01.sm";
			public const string SM_ForestBRock02 = "stage/forest_b_rock02.sm";
			public const string SM_ForestBRock03 = "stage/forest_b_rock03.sm";
			public const string SM_ForestBRock04 = "stage/forest_b_rock04.sm";
			public const string SM_ForestBRock05 = "stage/forest_b_rock05.sm";
			public const string SM_ForestBRock06 = "stage/forest_b_rock06.sm";
			public const string SM_ForestBRock07 = "stage/forest_b_rock07.sm";
			public const string SM_ForestBRock08 = "stage/forest_b_rock08.sm";
			/// <summary>
			/// Two saku meshes with unpadded numbers after an underscore. The village group has a
			/// pair with the same pattern.
			/// </summary>
			public const string SM_ForestBSaku1 = "stage/forest_b_saku_1.sm";
			public const string SM_ForestBSaku2 = "stage/forest_b_saku_2.sm";
			/// <summary>
			/// Forest B snow meshes 01 to 03, two digits with no underscore.
			/// </summary>
			public const string SM_ForestBSnow01 = "stage/forest_b_snow01.sm";
			public const string SM_ForestBSnow02 = "stage/forest_b_snow02.sm";
			public const string SM_ForestBSnow03 = "stage/forest_b_snow03.sm";
			/// <summary>
			/// Two torii meshes for forest B, two-digit padded after an underscore.
			/// </summary>
			public const string SM_ForestBTorii01 = "stage/forest_b_torii_01.sm";
			public const string SM_ForestBTorii02 = "stage/forest_b_torii_02.sm";
			/// <summary>
			/// Two tourou meshes for forest B, against fourteen in forest A.
			/// </summary>
			public const string SM_ForestBTourou01 = "stage/forest_b_tourou_01.sm";
			public const string SM_ForestBTourou02 = "stage/forest_b_tourou_02.sm";
			/// <summary>
			/// Tree and wall meshes close forest B.
			/// </summary>
			public const string SM_ForestBTree = "stage/forest_b_tree.sm";
			public const string SM_ForestBWall = "stage/forest_b_wall.sm";
			/// <summary>
			/// A path with a capital O and no scene prefix. It sorts between forest and school
			/// entries because the order ignores case ("object" after "forest_b"). The name is
			/// simply SM_Object001.
			/// </summary>
			public const string SM_Object001 = "stage/Object001.sm";
			/// <summary>
			/// This plain "Plane001.sm" path has no scene prefix. It is a different value from
			/// SM_SchoolKomonoPlane001 below, whose path begins "School_komono_".
			/// </summary>
			public const string SM_Plane001 = "stage/Plane001.sm";
			/// <summary>
			/// School has base, evening and night textures: school.tex, school_evening.tex and
			/// school_night.tex. Because of the large school_area group, they are spread across the
			/// list.
			/// </summary>
			public const string TEX_School = "stage/school.tex";
			/// <summary>
			/// School area textures are a base, an evening and a night one. A separate komono
			/// texture set follows below with its own three variants.
			/// </summary>
			public const string TEX_SchoolArea = "stage/school_area.tex";
			/// <summary>
			/// School area door meshes are "doa_1" to "doa_8", unpadded after an underscore. The
			/// interior school doors below use two-digit padding.
			/// </summary>
			public const string SM_SchoolAreaDoa1 = "stage/school_area_doa_1.sm";
			public const string SM_SchoolAreaDoa2 = "stage/school_area_doa_2.sm";
			public const string SM_SchoolAreaDoa3 = "stage/school_area_doa_3.sm";
			public const string SM_SchoolAreaDoa4 = "stage/school_area_doa_4.sm";
			public const string SM_SchoolAreaDoa5 = "stage/school_area_doa_5.sm";
			public const string SM_SchoolAreaDoa6 = "stage/school_area_doa_6.sm";
			public const string SM_SchoolAreaDoa7 = "stage/school_area_doa_7.sm";
			public const string SM_SchoolAreaDoa8 = "stage/school_area_doa_8.sm";
			/// <summary>
			/// Evening texture for the school area, placed after the door meshes because "evening"
			/// comes after "doa".
			/// </summary>
			public const string TEX_SchoolAreaEvening = "stage/school_area_evening.tex";
			public const string SM_SchoolAreaFloor = "stage/school_area_floor.sm";
			/// <summary>
			/// Two separate meshes whose paths differ only by the "nawa" ending. The name keeps the
			/// whole piece as one word, Gosinbokunawa.
			/// </summary>
			public const string SM_SchoolAreaGosinboku = "stage/school_area_gosinboku.sm";
			public const string SM_SchoolAreaGosinbokunawa = "stage/school_area_gosinbokunawa.sm";
			public const string SM_SchoolAreaGymnasium = "stage/school_area_gymnasium.sm";
			public const string SM_SchoolAreaHonden = "stage/school_area_honden.sm";
			/// <summary>
			/// School area isitourou meshes 01 to 04, two-digit padded after an underscore.
			/// </summary>
			public const string SM_SchoolAreaIsitourou01 = "stage/school_area_isitourou_01.sm";
			public const string SM_SchoolAreaIsitourou02 = "stage/school_area_isitourou_02.sm";
			public const string SM_SchoolAreaIsitourou03 = "stage/school_area_isitourou_03.sm";
			public const string SM_SchoolAreaIsitourou04 = "stage/school_area_isitourou_04.sm";
			/// <summary>
			/// This is the only komono texture in the class with evening and night variants, on the
			/// next two constants. The plain dormitory and school komono textures have none.
			/// </summary>
			public const string TEX_SchoolAreaKomono = "stage/school_area_komono.tex";
			/// <summary>
			/// Evening komono texture for the school area. Its name adds Evening after Komono,
			/// following the order of the path pieces.
			/// </summary>
			public const string TEX_SchoolAreaKomonoEvening = "stage/school_area_komono_evening.tex";
			/// <summary>
			/// Night komono texture for the school area, completing the base, evening and night set
			/// started two lines above.
			/// </summary>
			public const string TEX_SchoolAreaKomonoNight = "stage/school_area_komono_night.tex";
			/// <summary>
			/// Night texture for the school area itself, separate from the komono night texture
			/// just above it.
			/// </summary>
			public const string TEX_SchoolAreaNight = "stage/school_area_night.tex";
			/// <summary>
			/// Omamori and omikuzi are single meshes with no number, each named straight from its
			/// path.
			/// </summary>
			public const string SM_SchoolAreaOmamori = "stage/school_area_omamori.sm";
			public const string SM_SchoolAreaOmikuzi = "stage/school_area_omikuzi.sm";
			/// <summary>
			/// School area rock meshes 001 to 028, each present, three-digit padded with no
			/// underscore.
			/// </summary>
			public const string SM_SchoolAreaRock001 = "stage/school_area_rock001.sm";
			public const string SM_SchoolAreaRock002 = "stage/school_area_rock002.sm";
			public const string SM_SchoolAreaRock003 = "stage/school_area_rock003.sm";
			public const string SM_SchoolAreaRock004 = "stage/school_area_rock004.sm";
			public const string SM_SchoolAreaRock005 = "stage/school_area_rock005.sm";
			public const string SM_SchoolAreaRock006 = "stage/school_area_rock006.sm";
			public const string SM_SchoolAreaRock007 = "stage/school_area_rock007.sm";
			public const string SM_SchoolAreaRock008 = "stage/school_area_rock008.sm";
			public const string SM_SchoolAreaRock009 = "stage/school_area_rock009.sm";
			public const string SM_SchoolAreaRock010 = "stage/school_area_rock010.sm";
			public const string SM_SchoolAreaRock011 = "stage/school_area_rock011.sm";
			public const string SM_SchoolAreaRock012 = "stage/school_area_rock012.sm";
			public const string SM_SchoolAreaRock013 = "stage/school_area_rock013.sm";
			public const string SM_SchoolAreaRock014 = "stage/school_area_rock014.sm";
			public const string SM_SchoolAreaRock015 = "stage/school_area_rock015.sm";
			public const string SM_SchoolAreaRock016 = "stage/school_area_rock016.sm";
			public const string SM_SchoolAreaRock017 = "stage/school_area_rock017.sm";
			public const string SM_SchoolAreaRock018 = "stage/school_area_rock018.sm";
			public const string SM_SchoolAreaRock019 = "stage/school_area_rock019.sm";
			public const string SM_SchoolAreaRock020 = "stage/school_area_rock020.sm";
			public const string SM_SchoolAreaRock021 = "stage/school_area_rock021.sm";
			public const string SM_SchoolAreaRock022 = "stage/school_area_rock022.sm";
			public const string SM_SchoolAreaRock023 = "stage/school_area_rock023.sm";
			public const string SM_SchoolAreaRock024 = "stage/school_area_rock024.sm";
			public const string SM_SchoolAreaRock025 = "stage/school_area_rock025.sm";
			public const string SM_SchoolAreaRock026 = "stage/school_area_rock026.sm";
			public const string SM_SchoolAreaRock027 = "stage/school_area_rock027.sm";
			public const string SM_SchoolAreaRock028 = "stage/school_area_rock028.sm";
			/// <summary>
			/// The "school_area_school" mesh gets the name SM_SchoolAreaSchool. The repeated word
			/// comes from the path and is not a separate group.
			/// </summary>
			public const string SM_SchoolAreaSchool = "stage/school_area_school.sm";
			/// <summary>
			/// School area snow numbers run 001 to 019 but skip 006. That gives eighteen constants:
			/// five below 006 and thirteen from 007 to 019.
			/// </summary>
			public const string SM_SchoolAreaSnow001 = "stage/school_area_snow001.sm";
			public const string SM_SchoolAreaSnow002 = "stage/school_area_snow002.sm";
			public const string SM_SchoolAreaSnow003 = "stage/school_area_snow003.sm";
			public const string SM_SchoolAreaSnow004 = "stage/school_area_snow004.sm";
			public const string SM_SchoolAreaSnow005 = "stage/school_area_snow005.sm";
			/// <summary>
			/// The next number after snow005 is snow007, because 006 has no entry.
			/// </summary>
			public const string SM_SchoolAreaSnow007 = "stage/school_area_snow007.sm";
			public const string SM_SchoolAreaSnow008 = "stage/school_area_snow008.sm";
			public const string SM_SchoolAreaSnow009 = "stage/school_area_snow009.sm";
			public const string SM_SchoolAreaSnow010 = "stage/school_area_snow010.sm";
			public const string SM_SchoolAreaSnow011 = "stage/school_area_snow011.sm";
			public const string SM_SchoolAreaSnow012 = "stage/school_area_snow012.sm";
			public const string SM_SchoolAreaSnow013 = "stage/school_area_snow013.sm";
			public const string SM_SchoolAreaSnow014 = "stage/school_area_snow014.sm";
			public const string SM_SchoolAreaSnow015 = "stage/school_area_snow015.sm";
			public const string SM_SchoolAreaSnow016 = "stage/school_area_snow016.sm";
			public const string SM_SchoolAreaSnow017 = "stage/school_area_snow017.sm";
			public const string SM_SchoolAreaSnow018 = "stage/school_area_snow018.sm";
			public const string SM_SchoolAreaSnow019 = "stage/school_area_snow019.sm";
			/// <summary>
			/// A single syamusyo mesh, named exactly as its path is spelled.
			/// </summary>
			public const string SM_SchoolAreaSyamusyo = "stage/school_area_syamusyo.sm";
			public const string SM_SchoolAreaTable = "stage/school_area_table.sm";
			/// <summary>
			/// Three torii meshes with different path shapes: "torii_01", "torii_w003" and
			/// "torii_w2". Their names keep the "W" piece and each form of padding as written.
			/// </summary>
			public const string SM_SchoolAreaTorii01 = "stage/school_area_torii_01.sm";
			public const string SM_SchoolAreaToriiW003 = "stage/school_area_torii_w003.sm";
			public const string SM_SchoolAreaToriiW2 = "stage/school_area_torii_w2.sm";
			/// <summary>
			/// Two tourou meshes for the school area, two-digit padded after an underscore.
			/// </summary>
			public const string SM_SchoolAreaTourou01 = "stage/school_area_tourou_01.sm";
			public const string SM_SchoolAreaTourou02 = "stage/school_area_tourou_02.sm";
			public const string SM_SchoolAreaTree = "stage/school_area_tree.sm";
			public const string SM_SchoolAreaWall = "stage/school_area_wall.sm";
			/// <summary>
			/// One window mesh numbered 1 after an underscore. It closes the school area group.
			/// </summary>
			public const string SM_SchoolAreaWindow1 = "stage/school_area_window_1.sm";
			/// <summary>
			/// Interior school doors use two-digit numbers after an underscore: 01 to 06, then 09
			/// to 27. There are no 07 or 08 entries, so this group has twenty-five door constants.
			/// </summary>
			public const string SM_SchoolDoa01 = "stage/school_doa_01.sm";
			public const string SM_SchoolDoa02 = "stage/school_doa_02.sm";
			public const string SM_SchoolDoa03 = "stage/school_doa_03.sm";
			public const string SM_SchoolDoa04 = "stage/school_doa_04.sm";
			public const string SM_SchoolDoa05 = "stage/school_doa_05.sm";
			public const string SM_SchoolDoa06 = "stage/school_doa_06.sm";
			/// <summary>
			/// The numbering resumes at 09 after doa_06; nothing is listed between them.
			/// </summary>
			public const string SM_SchoolDoa09 = "stage/school_doa_09.sm";
			public const string SM_SchoolDoa10 = "stage/school_doa_10.sm";
			public const string SM_SchoolDoa11 = "stage/school_doa_11.sm";
			public const string SM_SchoolDoa12 = "stage/school_doa_12.sm";
			public const string SM_SchoolDoa13 = "stage/school_doa_13.sm";
			public const string SM_SchoolDoa14 = "stage/school_doa_14.sm";
			public const string SM_SchoolDoa15 = "stage/school_doa_15.sm";
			public const string SM_SchoolDoa16 = "stage/school_doa_16.sm";
			public const string SM_SchoolDoa17 = "stage/school_doa_17.sm";
			public const string SM_SchoolDoa18 = "stage/school_doa_18.sm";
			public const string SM_SchoolDoa19 = "stage/school_doa_19.sm";
			public const string SM_SchoolDoa20 = "stage/school_doa_20.sm";
			public const string SM_SchoolDoa21 = "stage/school_doa_21.sm";
			public const string SM_SchoolDoa22 = "stage/school_doa_22.sm";
			public const string SM_SchoolDoa23 = "stage/school_doa_23.sm";
			public const string SM_SchoolDoa24 = "stage/school_doa_24.sm";
			public const string SM_SchoolDoa25 = "stage/school_doa_25.sm";
			public const string SM_SchoolDoa26 = "stage/school_doa_26.sm";
			public const string SM_SchoolDoa27 = "stage/school_doa_27.sm";
			/// <summary>
			/// Evening texture for the school interior, the counterpart of TEX_School above.
			/// </summary>
			public const string TEX_SchoolEvening = "stage/school_evening.tex";
			public const string SM_SchoolFloor = "stage/school_floor.sm";
			/// <summary>
			/// A single komono texture for the school interior with no evening or night variant
			/// here. This differs from the school area komono textures above.
			/// </summary>
			public const string TEX_SchoolKomono = "stage/school_komono.tex";
			/// <summary>
			/// Most school komono paths start with a capital S ("School_komono_"), and some use
			/// lower case. Each value is kept exactly as written. When adding an entry, copy the
			/// path's case as it is rather than the neighbours' case.
			/// </summary>
			public const string SM_SchoolKomonoAnuncions004 = "stage/School_komono_anuncions004.sm";
			public const string SM_SchoolKomonoBed = "stage/School_komono_bed.sm";
			public const string SM_SchoolKomonoBenki002 = "stage/School_komono_benki002.sm";
			public const string SM_SchoolKomonoBenki01 = "stage/School_komono_benki01.sm";
			/// <summary>
			/// The lower-case "school_komono_box.sm" sorts before "School_komono_Box008.sm" because
			/// the order ignores case, and "." comes before "0". The name SM_SchoolKomonoBox has no
			/// number.
			/// </summary>
			public const string SM_SchoolKomonoBox = "stage/school_komono_box.sm";
			/// <summary>
			/// The path keeps the capital B in "Box008"; the name SM_SchoolKomonoBox008 matches it.
			/// </summary>
			public const string SM_SchoolKomonoBox008 = "stage/School_komono_Box008.sm";
			public const string SM_SchoolKomonoBox009 = "stage/School_komono_Box009.sm";
			public const string SM_SchoolKomonoBox047 = "stage/School_komono_Box047.sm";
			public const string SM_SchoolKomonoBox049 = "stage/School_komono_Box049.sm";
			/// <summary>
			/// Counter numbers mix three-digit and two-digit forms, "counter002" and "counter01".
			/// So 002 sorts before 01 in the list.
			/// </summary>
			public const string SM_SchoolKomonoCounter002 = "stage/School_komono_counter002.sm";
			public const string SM_SchoolKomonoCounter003 = "stage/School_komono_counter003.sm";
			public const string SM_SchoolKomonoCounter01 = "stage/School_komono_counter01.sm";
			/// <summary>
			/// Cup008 sorts before Cup01 because "00" comes before "01" when strings are compared
			/// one character at a time.
			/// </summary>
			public const string SM_SchoolKomonoCup008 = "stage/School_komono_cup008.sm";
			public const string SM_SchoolKomonoCup01 = "stage/School_komono_cup01.sm";
			public const string SM_SchoolKomonoCup02 = "stage/School_komono_cup02.sm";
			public const string SM_SchoolKomonoCup03 = "stage/School_komono_cup03.sm";
			public const string SM_SchoolKomonoCup04 = "stage/School_komono_cup04.sm";
			public const string SM_SchoolKomonoCup05 = "stage/School_komono_cup05.sm";
			public const string SM_SchoolKomonoCup06 = "stage/School_komono_cup06.sm";
			/// <summary>
			/// The school cup tables use the same "cup_table_N" path shape as the dormitory ones,
			/// but with a "school_komono_" prefix in lower case.
			/// </summary>
			public const string SM_SchoolKomonoCupTable1 = "stage/school_komono_cup_table_1.sm";
			public const string SM_SchoolKomonoCupTable2 = "stage/school_komono_cup_table_2.sm";
			public const string SM_SchoolKomonoCupTable3 = "stage/school_komono_cup_table_3.sm";
			public const string SM_SchoolKomonoCupTable4 = "stage/school_komono_cup_table_4.sm";
			public const string SM_SchoolKomonoCushion002 = "stage/School_komono_cushion002.sm";
			public const string SM_SchoolKomonoCushion003 = "stage/School_komono_cushion003.sm";
			public const string SM_SchoolKomonoCushion01 = "stage/School_komono_cushion01.sm";
			/// <summary>
			/// Getabako and getanbako entries are spelled differently in their paths, and each name
			/// copies its own path's spelling.
			/// </summary>
			public const string SM_SchoolKomonoGetabako02 = "stage/School_komono_getabako02.sm";
			/// <summary>
			/// Ncl11 again comes from "ncl1_1" with the underscore dropped, as with the dormitory
			/// cushion and the isu and tsukue variants below.
			/// </summary>
			public const string SM_SchoolKomonoGetabako02Ncl11 = "stage/School_komono_getabako02_ncl1_1.sm";
			public const string SM_SchoolKomonoGetanbako004 = "stage/School_komono_getanbako004.sm";
			public const string SM_SchoolKomonoGomi = "stage/School_komono_gomi.sm";
			public const string SM_SchoolKomonoHenkyaku = "stage/School_komono_henkyaku.sm";
			/// <summary>
			/// Hondana010 sorts between 01 and 02 for the same character-order reason as
			/// ForestARock012. The names 01, 010 and 02 are three different paths.
			/// </summary>
			public const string SM_SchoolKomonoHondana01 = "stage/School_komono_hondana01.sm";
			public const string SM_SchoolKomonoHondana010 = "stage/School_komono_hondana010.sm";
			public const string SM_SchoolKomonoHondana02 = "stage/School_komono_hondana02.sm";
			public const string SM_SchoolKomonoHondana03 = "stage/School_komono_hondana03.sm";
			public const string SM_SchoolKomonoHondana04 = "stage/School_komono_hondana04.sm";
			public const string SM_SchoolKomonoHondana05 = "stage/School_komono_hondana05.sm";
			public const string SM_SchoolKomonoHondana06 = "stage/School_komono_hondana06.sm";
			public const string SM_SchoolKomonoHondana07 = "stage/School_komono_hondana07.sm";
			public const string SM_SchoolKomonoHondana09 = "stage/School_komono_hondana09.sm";
			/// <summary>
			/// The isu meshes include two- and three-digit numbers, such as 02, 022 and 023, and
			/// several "ncl1_1" variants. Each one is a separate path with its own constant.
			/// </summary>
			public const string SM_SchoolKomonoIsu01 = "stage/School_komono_isu01.sm";
			public const string SM_SchoolKomonoIsu02 = "stage/School_komono_isu02.sm";
			public const string SM_SchoolKomonoIsu022 = "stage/School_komono_isu022.sm";
			public const string SM_SchoolKomonoIsu023 = "stage/School_komono_isu023.sm";
			public const string SM_SchoolKomonoIsu03 = "stage/School_komono_isu03.sm";
			public const string SM_SchoolKomonoIsu04 = "stage/School_komono_isu04.sm";
			public const string SM_SchoolKomonoIsu05 = "stage/School_komono_isu05.sm";
			public const string SM_SchoolKomonoIsu06 = "stage/School_komono_isu06.sm";
			public const string SM_SchoolKomonoIsu07 = "stage/School_komono_isu07.sm";
			public const string SM_SchoolKomonoIsu08 = "stage/School_komono_isu08.sm";
			/// <summary>
			/// An Isu08 variant with the "ncl1_1" ending; it sits directly after plain Isu08
			/// because "." comes before "_".
			/// </summary>
			public const string SM_SchoolKomonoIsu08Ncl11 = "stage/School_komono_isu08_ncl1_1.sm";
			public const string SM_SchoolKomonoIsu09 = "stage/School_komono_isu09.sm";
			public const string SM_SchoolKomonoIsu09Ncl11 = "stage/School_komono_isu09_ncl1_1.sm";
			public const string SM_SchoolKomonoIsu10 = "stage/School_komono_isu10.sm";
			public const string SM_SchoolKomonoIsu11 = "stage/School_komono_isu11.sm";
			public const string SM_SchoolKomonoIsu12 = "stage/School_komono_isu12.sm";
			public const string SM_SchoolKomonoIsu13 = "stage/School_komono_isu13.sm";
			public const string SM_SchoolKomonoIsu14 = "stage/School_komono_isu14.sm";
			public const string SM_SchoolKomonoIsu14Ncl11 = "stage/School_komono_isu14_ncl1_1.sm";
			public const string SM_SchoolKomonoIsu15 = "stage/School_komono_isu15.sm";
			public const string SM_SchoolKomonoIsu16 = "stage/School_komono_isu16.sm";
			public const string SM_SchoolKomonoIsu17 = "stage/School_komono_isu17.sm";
			public const string SM_SchoolKomonoIsu18 = "stage/School_komono_isu18.sm";
			public const string SM_SchoolKomonoIsu19 = "stage/School_komono_isu19.sm";
			public const string SM_SchoolKomonoIsu20 = "stage/School_komono_isu20.sm";
			public const string SM_SchoolKomonoIsu21 = "stage/School_komono_isu21.sm";
			/// <summary>
			/// Kamiza, keijiban and kokuban entries follow the usual rule: the item word and its
			/// number as written, with no underscore.
			/// </summary>
			public const string SM_SchoolKomonoKamiza = "stage/School_komono_kamiza.sm";
			public const string SM_SchoolKomonoKeijiban01 = "stage/School_komono_keijiban01.sm";
			public const string SM_SchoolKomonoKeijiban03 = "stage/School_komono_keijiban03.sm";
			public const string SM_SchoolKomonoKeijiban20 = "stage/School_komono_keijiban20.sm";
			public const string SM_SchoolKomonoKokuban01 = "stage/School_komono_kokuban01.sm";
			public const string SM_SchoolKomonoKokuban02 = "stage/School_komono_kokuban02.sm";
			public const string SM_SchoolKomonoKokuban03 = "stage/School_komono_kokuban03.sm";
			/// <summary>
			/// The path keeps the capital L in "Line023", and the name matches it.
			/// </summary>
			public const string SM_SchoolKomonoLine023 = "stage/School_komono_Line023.sm";
			public const string SM_SchoolKomonoMirror = "stage/School_komono_mirror.sm";
			/// <summary>
			/// Mono numbers mix 01, 012, 013, 014, 04, 05 and 06. In character order the
			/// three-digit ones come straight after 01.
			/// </summary>
			public const string SM_SchoolKomonoMono01 = "stage/School_komono_mono01.sm";
			public const string SM_SchoolKomonoMono012 = "stage/School_komono_mono012.sm";
			public const string SM_SchoolKomonoMono013 = "stage/School_komono_mono013.sm";
			public const string SM_SchoolKomonoMono014 = "stage/School_komono_mono014.sm";
			public const string SM_SchoolKomonoMono04 = "stage/School_komono_mono04.sm";
			public const string SM_SchoolKomonoMono05 = "stage/School_komono_mono05.sm";
			public const string SM_SchoolKomonoMono06 = "stage/School_komono_mono06.sm";
			/// <summary>
			/// A lower-case "school_komono_" path among capitalized neighbours; the order ignores
			/// the case difference.
			/// </summary>
			public const string SM_SchoolKomonoNabe = "stage/school_komono_nabe.sm";
			public const string SM_SchoolKomonoNightstand = "stage/School_komono_nightstand.sm";
			public const string SM_SchoolKomonoObject002 = "stage/School_komono_Object002.sm";
			public const string SM_SchoolKomonoObject003 = "stage/School_komono_Object003.sm";
			/// <summary>
			/// Nine onigiri meshes: the plain "onigiri" and "onigiri_1" to "onigiri_8". The plain
			/// one is first because "." comes before "_".
			/// </summary>
			public const string SM_SchoolKomonoOnigiri = "stage/school_komono_onigiri.sm";
			public const string SM_SchoolKomonoOnigiri1 = "stage/school_komono_onigiri_1.sm";
			public const string SM_SchoolKomonoOnigiri2 = "stage/school_komono_onigiri_2.sm";
			public const string SM_SchoolKomonoOnigiri3 = "stage/school_komono_onigiri_3.sm";
			public const string SM_SchoolKomonoOnigiri4 = "stage/school_komono_onigiri_4.sm";
			public const string SM_SchoolKomonoOnigiri5 = "stage/school_komono_onigiri_5.sm";
			public const string SM_SchoolKomonoOnigiri6 = "stage/school_komono_onigiri_6.sm";
			public const string SM_SchoolKomonoOnigiri7 = "stage/school_komono_onigiri_7.sm";
			public const string SM_SchoolKomonoOnigiri8 = "stage/school_komono_onigiri_8.sm";
			/// <summary>
			/// Keep this apart from SM_Plane001: this path lies under the "School_komono_" prefix,
			/// while the other is just "Plane001.sm".
			/// </summary>
			public const string SM_SchoolKomonoPlane001 = "stage/School_komono_Plane001.sm";
			public const string SM_SchoolKomonoReizoko = "stage/School_komono_reizoko.sm";
			public const string SM_SchoolKomonoRepisa003 = "stage/School_komono_repisa003.sm";
			public const string SM_SchoolKomonoSink002 = "stage/School_komono_sink002.sm";
			public const string SM_SchoolKomonoSink01 = "stage/School_komono_sink01.sm";
			/// <summary>
			/// Slipper meshes 01 to 04 and tana meshes 02 to 05, each two-digit padded with no
			/// underscore.
			/// </summary>
			public const string SM_SchoolKomonoSlipper01 = "stage/School_komono_slipper01.sm";
			public const string SM_SchoolKomonoSlipper02 = "stage/School_komono_slipper02.sm";
			public const string SM_SchoolKomonoSlipper03 = "stage/School_komono_slipper03.sm";
			public const string SM_SchoolKomonoSlipper04 = "stage/School_komono_slipper04.sm";
			public const string SM_SchoolKomonoTana02 = "stage/School_komono_tana02.sm";
			public const string SM_SchoolKomonoTana03 = "stage/School_komono_tana03.sm";
			public const string SM_SchoolKomonoTana04 = "stage/School_komono_tana04.sm";
			public const string SM_SchoolKomonoTana05 = "stage/School_komono_tana05.sm";
			/// <summary>
			/// The plain "tray.sm" comes before "tray001" and "tray002" because "." comes before
			/// the digits.
			/// </summary>
			public const string SM_SchoolKomonoTray = "stage/School_komono_tray.sm";
			public const string SM_SchoolKomonoTray001 = "stage/School_komono_tray001.sm";
			public const string SM_SchoolKomonoTray002 = "stage/School_komono_tray002.sm";
			/// <summary>
			/// Tsukue entries include a plain "tsukue" and numbers 01 to 28 with several skips,
			/// plus one "ncl1_1" variant after tsukue12. Only numbers with a constant in this list
			/// can be used.
			/// </summary>
			public const string SM_SchoolKomonoTsukue = "stage/School_komono_tsukue.sm";
			public const string SM_SchoolKomonoTsukue01 = "stage/School_komono_tsukue01.sm";
			public const string SM_SchoolKomonoTsukue02 = "stage/School_komono_tsukue02.sm";
			public const string SM_SchoolKomonoTsukue03 = "stage/School_komono_tsukue03.sm";
			public const string SM_SchoolKomonoTsukue04 = "stage/School_komono_tsukue04.sm";
			public const string SM_SchoolKomonoTsukue06 = "stage/School_komono_tsukue06.sm";
			public const string SM_SchoolKomonoTsukue07 = "stage/School_komono_tsukue07.sm";
			public const string SM_SchoolKomonoTsukue08 = "stage/School_komono_tsukue08.sm";
			public const string SM_SchoolKomonoTsukue09 = "stage/School_komono_tsukue09.sm";
			public const string SM_SchoolKomonoTsukue10 = "stage/School_komono_tsukue10.sm";
			public const string SM_SchoolKomonoTsukue11 = "stage/School_komono_tsukue11.sm";
			public const string SM_SchoolKomonoTsukue12 = "stage/School_komono_tsukue12.sm";
			public const string SM_SchoolKomonoTsukue12Ncl11 = "stage/School_komono_tsukue12_ncl1_1.sm";
			public const string SM_SchoolKomonoTsukue13 = "stage/School_komono_tsukue13.sm";
			public const string SM_SchoolKomonoTsukue14 = "stage/School_komono_tsukue14.sm";
			public const string SM_SchoolKomonoTsukue15 = "stage/School_komono_tsukue15.sm";
			public const string SM_SchoolKomonoTsukue18 = "stage/School_komono_tsukue18.sm";
			public const string SM_SchoolKomonoTsukue19 = "stage/School_komono_tsukue19.sm";
			public const string SM_SchoolKomonoTsukue20 = "stage/School_komono_tsukue20.sm";
			public const string SM_SchoolKomonoTsukue21 = "stage/School_komono_tsukue21.sm";
			public const string SM_SchoolKomonoTsukue23 = "stage/School_komono_tsukue23.sm";
			public const string SM_SchoolKomonoTsukue24 = "stage/School_komono_tsukue24.sm";
			public const string SM_SchoolKomonoTsukue25 = "stage/School_komono_tsukue25.sm";
			public const string SM_SchoolKomonoTsukue26 = "stage/School_komono_tsukue26.sm";
			public const string SM_SchoolKomonoTsukue28 = "stage/School_komono_tsukue28.sm";
			/// <summary>
			/// Night texture for the school interior, completing its base, evening and night set.
			/// </summary>
			public const string TEX_SchoolNight = "stage/school_night.tex";
			/// <summary>
			/// Outside and wall meshes for the school interior, placed after its night texture by
			/// alphabetical order.
			/// </summary>
			public const string SM_SchoolOutside = "stage/school_outside.sm";
			public const string SM_SchoolWall = "stage/school_wall.sm";
			/// <summary>
			/// Village has base, evening and night textures: village.tex, village_evening.tex and
			/// village_night.tex.
			/// </summary>
			public const string TEX_Village = "stage/village.tex";
			/// <summary>
			/// Two bench meshes and one bus mesh. The bench numbers are unpadded after an
			/// underscore.
			/// </summary>
			public const string SM_VillageBench1 = "stage/village_bench_1.sm";
			public const string SM_VillageBench2 = "stage/village_bench_2.sm";
			public const string SM_VillageBus = "stage/village_bus.sm";
			/// <summary>
			/// Village door meshes "doa_1" to "doa_8", unpadded after an underscore like the school
			/// area doors.
			/// </summary>
			public const string SM_VillageDoa1 = "stage/village_doa_1.sm";
			public const string SM_VillageDoa2 = "stage/village_doa_2.sm";
			public const string SM_VillageDoa3 = "stage/village_doa_3.sm";
			public const string SM_VillageDoa4 = "stage/village_doa_4.sm";
			public const string SM_VillageDoa5 = "stage/village_doa_5.sm";
			public const string SM_VillageDoa6 = "stage/village_doa_6.sm";
			public const string SM_VillageDoa7 = "stage/village_doa_7.sm";
			public const string SM_VillageDoa8 = "stage/village_doa_8.sm";
			/// <summary>
			/// Evening texture for the village, placed after the door meshes because "evening"
			/// comes after "doa".
			/// </summary>
			public const string TEX_VillageEvening = "stage/village_evening.tex";
			public const string SM_VillageFloor = "stage/village_floor.sm";
			/// <summary>
			/// House meshes 1 to 4, unpadded after an underscore, unlike the three-digit dormitory
			/// area houses.
			/// </summary>
			public const string SM_VillageHouse1 = "stage/village_house_1.sm";
			public const string SM_VillageHouse2 = "stage/village_house_2.sm";
			public const string SM_VillageHouse3 = "stage/village_house_3.sm";
			public const string SM_VillageHouse4 = "stage/village_house_4.sm";
			/// <summary>
			/// Night texture for the village, placed between the house and rock meshes by
			/// alphabetical order.
			/// </summary>
			public const string TEX_VillageNight = "stage/village_night.tex";
			/// <summary>
			/// Village rock meshes 001 to 007 and snow meshes 001 to 007, three-digit padded with
			/// no underscore.
			/// </summary>
			public const string SM_VillageRock001 = "stage/village_rock001.sm";
			public const string SM_VillageRock002 = "stage/village_rock002.sm";
			public const string SM_VillageRock003 = "stage/village_rock003.sm";
			public const string SM_VillageRock004 = "stage/village_rock004.sm";
			public const string SM_VillageRock005 = "stage/village_rock005.sm";
			public const string SM_VillageRock006 = "stage/village_rock006.sm";
			public const string SM_VillageRock007 = "stage/village_rock007.sm";
			/// <summary>
			/// Two saku meshes, the same path pattern as the forest B pair but with a "village_"
			/// prefix.
			/// </summary>
			public const string SM_VillageSaku1 = "stage/village_saku_1.sm";
			public const string SM_VillageSaku2 = "stage/village_saku_2.sm";
			public const string SM_VillageSnow001 = "stage/village_snow001.sm";
			public const string SM_VillageSnow002 = "stage/village_snow002.sm";
			public const string SM_VillageSnow003 = "stage/village_snow003.sm";
			public const string SM_VillageSnow004 = "stage/village_snow004.sm";
			public const string SM_VillageSnow005 = "stage/village_snow005.sm";
			public const string SM_VillageSnow006 = "stage/village_snow006.sm";
			public const string SM_VillageSnow007 = "stage/village_snow007.sm";
			public const string SM_VillageTree = "stage/village_tree.sm";
			/// <summary>
			/// Wall mesh for the village and the last constant in Stage. A new entry whose path
			/// sorts after "village_wall" would go below this line to keep the order.
			/// </summary>
			public const string SM_VillageWall = "stage/village_wall.sm";
        }
    }
}
