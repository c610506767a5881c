/*
 * Translates between part classes and integer part IDs, and answers per-ID questions about a part:
 * which day it falls on, the weekday of that day, its clock time and its stage. GetPartID walks an
 * if-chain of exact Type comparisons, and GetPart reverses it with a switch. GetDay, GetHour and
 * GetStage are further switches keyed by the same IDs, and only GetWeekDay derives its answer,
 * from GetDay. No state is kept, so the methods can be called in any order. Because the tables are
 * separate, a new part needs a matching entry in every one of them, or the defaults take over
 * without any error.
 */
using System;
using Mikostory2.GameObjects.Parts;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
    /// <summary>
    /// パートのスクリプトを、パートタイプとの橋渡しをします
    /// </summary>
    public static class PartTranslator
    {
        /// <summary>
        /// パートの種類から、IDを取り出す
        /// </summary>
        /// <param name="part">IDを知りたいパートの種類</param>
        /// <returns></returns>
        public static int GetPartID(Type part)
        {
            // Each test compares Type objects with ==, which matches only the exact class. A
            // subclass of a listed part, or a null argument, matches none of these branches and
            // ends at the -1 below. The chain is checked from top to bottom and the first match
            // wins, so a type further down the list costs more comparisons, but the order does not
            // change which ID comes back.
            if (part == typeof(Part_01_01))
            {
                // The listed IDs follow one pattern: for Part_AA_BB the ID is AA*1000 + BB*10. So
                // Part_01_01 gives 1*1000 + 1*10 = 1010, and Part_01_07 gives 1000 + 70 = 1070. A
                // number with no class, such as BB = 06 here, leaves a gap in the IDs (1060 is not
                // listed anywhere in this class).
                return 1010;
            }
            else if (part == typeof(Part_01_02))
            {
                return 1020;
            }
            else if (part == typeof(Part_01_03))
            {
                return 1030;
            }
            else if (part == typeof(Part_01_04))
            {
                return 1040;
            }
            else if (part == typeof(Part_01_05))
            {
                return 1050;
            }
            else if (part == typeof(Part_01_07))
            {
                return 1070;
            }
            else if (part == typeof(Part_01_08))
            {
                return 1080;
            }
            else if (part == typeof(Part_02_01))
            {
                return 2010;
            }
            else if (part == typeof(Part_02_02))
            {
                return 2020;
            }
            else if (part == typeof(Part_02_04))
            {
                return 2040;
            }
            else if (part == typeof(Part_02_05))
            {
                return 2050;
            }
            else if (part == typeof(Part_02_05_01))
            {
                // A third number in the class name is added to the base ID of its parent part:
                // Part_02_05_01 is 2050 + 1 = 2051. Variants therefore sort directly after their
                // parent, and suffixes 1 to 9 stay below 2060, the next part's ID.
                return 2051;
            }
            else if (part == typeof(Part_02_06))
            {
                return 2060;
            }
            else if (part == typeof(Part_02_07))
            {
                return 2070;
            }
            else if (part == typeof(Part_02_08))
            {
                return 2080;
            }
            else if (part == typeof(Part_03_01))
            {
                return 3010;
            }
            else if (part == typeof(Part_03_02))
            {
                return 3020;
            }
            else if (part == typeof(Part_03_03))
            {
                return 3030;
            }
            else if (part == typeof(Part_03_04))
            {
                return 3040;
            }
            else if (part == typeof(Part_03_05))
            {
                return 3050;
            }
            else if (part == typeof(Part_03_06))
            {
                return 3060;
            }
            else if (part == typeof(Part_04_01))
            {
                // The rule holds across groups: Part_04_01 is 4*1000 + 1*10 = 4010, and its
                // variant Part_04_01_01 directly below is 4010 + 1 = 4011.
                return 4010;
            }
            else if (part == typeof(Part_04_01_01))
            {
                return 4011;
            }
            else if (part == typeof(Part_04_02))
            {
                return 4020;
            }
            else if (part == typeof(Part_04_04))
            {
                return 4040;
            }
            else if (part == typeof(Part_04_05))
            {
                return 4050;
            }
            else if (part == typeof(Part_04_06))
            {
                return 4060;
            }
            else if (part == typeof(Part_04_08))
            {
                return 4080;
            }
            else if (part == typeof(Part_04_10))
            {
                return 4100;
            }
            else if (part == typeof(Part_04_11))
            {
                return 4110;
            }
            else if (part == typeof(Part_04_11_01))
            {
                // The _01 and _02 variants of Part_04_11 take 4111 and 4112. The day, time and
                // stage tables give them values of their own that are not derived from the parent:
                // 4111 is at 19:10 in ForestA, while 4110 is at 20:50 in Dormitory.
                return 4111;
            }
            else if (part == typeof(Part_04_11_02))
            {
                return 4112;
            }
            else if (part == typeof(Part_04_12))
            {
                return 4120;
            }
            else if (part == typeof(Part_05_01))
            {
                return 5010;
            }
            else if (part == typeof(Part_05_02))
            {
                return 5020;
            }
            else if (part == typeof(Part_05_04))
            {
                return 5040;
            }
            else if (part == typeof(Part_05_05))
            {
                return 5050;
            }
            else if (part == typeof(Part_05_05_01))
            {
                return 5051;
            }
            else if (part == typeof(Part_05_06))
            {
                return 5060;
            }
            else if (part == typeof(Part_05_10))
            {
                // When BB reaches 10, BB*10 adds a hundreds digit: Part_05_10 is 5*1000 + 10*10 =
                // 5100. While BB stays below 100, the sum stays below the next group's 6000, so
                // the groups never overlap.
                return 5100;
            }
            else if (part == typeof(Part_06_01))
            {
                return 6010;
            }
            else if (part == typeof(Part_06_02))
            {
                return 6020;
            }
            else if (part == typeof(Part_06_04))
            {
                return 6040;
            }
            else if (part == typeof(Part_06_05))
            {
                return 6050;
            }
            else if (part == typeof(Part_06_06))
            {
                return 6060;
            }
            else if (part == typeof(Part_07_01))
            {
                return 7010;
            }
            else if (part == typeof(Part_07_02))
            {
                return 7020;
            }
            else if (part == typeof(Part_07_03))
            {
                return 7030;
            }
            else if (part == typeof(Part_07_03_01))
            {
                // Part_07_03_01 gives 7031 and Part_07_03_03 gives 7033. No class here yields
                // 7032, although the day, time and stage tables each have a 7032 entry, so that ID
                // can only be looked up there and GetPart turns it into Part_01_01.
                return 7031;
            }
            else if (part == typeof(Part_07_03_03))
            {
                return 7033;
            }
            else if (part == typeof(Part_07_04))
            {
                return 7040;
            }
            else if (part == typeof(Part_07_04_01))
            {
                return 7041;
            }
            else if (part == typeof(Part_07_05))
            {
                return 7050;
            }
            else if (part == typeof(Part_07_06))
            {
                return 7060;
            }
            else if (part == typeof(Part_07_08))
            {
                return 7080;
            }
            else if (part == typeof(Part_07_09))
            {
                return 7090;
            }
            else if (part == typeof(Part_08_01))
            {
                return 8010;
            }
            else if (part == typeof(Part_08_02))
            {
                return 8020;
            }
            else if (part == typeof(Part_08_03))
            {
                return 8030;
            }
            else if (part == typeof(Part_08_04))
            {
                return 8040;
            }
            else if (part == typeof(Part_08_04_01))
            {
                return 8041;
            }
            else if (part == typeof(Part_08_06))
            {
                return 8060;
            }
            else if (part == typeof(Part_08_07))
            {
                return 8070;
            }
            else if (part == typeof(Part_08_10))
            {
                return 8100;
            }
            else if (part == typeof(Part_08_12))
            {
                return 8120;
            }
            else if (part == typeof(Part_08_13))
            {
                return 8130;
            }
            else if (part == typeof(Part_09_01))
            {
                return 9010;
            }
            else if (part == typeof(Part_09_02))
            {
                return 9020;
            }
            else if (part == typeof(Part_09_03_GenkanL))
            {
                // The six Part_09_03 classes carry no numeric suffix in their names. They take
                // 9030 to 9035 in the order L then R for the Genkan, SideDoor and CafeteriaDoor
                // pairs. All six share the same day 9, the time 6:50 and the stage School in the
                // tables below.
                return 9030;
            }
            else if (part == typeof(Part_09_03_GenkanR))
            {
                return 9031;
            }
            else if (part == typeof(Part_09_03_SideDoorL))
            {
                return 9032;
            }
            else if (part == typeof(Part_09_03_SideDoorR))
            {
                return 9033;
            }
            else if (part == typeof(Part_09_03_CafeteriaDoorL))
            {
                return 9034;
            }
            else if (part == typeof(Part_09_03_CafeteriaDoorR))
            {
                return 9035;
            }
            else if (part == typeof(Part_09_05))
            {
                return 9050;
            }
            else if (part == typeof(Part_09_06))
            {
                return 9060;
            }
            else if (part == typeof(Part_09_07))
            {
                return 9070;
            }
            else if (part == typeof(Part_09_08))
            {
                return 9080;
            }
            else if (part == typeof(Part_09_09))
            {
                return 9090;
            }
            else if (part == typeof(Part_09_10))
            {
                return 9100;
            }
            else if (part == typeof(Part_09_11))
            {
                return 9110;
            }
            else if (part == typeof(Part_09_12))
            {
                return 9120;
            }
            else if (part == typeof(Part_09_12_01))
            {
                return 9121;
            }
            else if (part == typeof(Part_09_14))
            {
                return 9140;
            }
            else if (part == typeof(Part_09_15))
            {
                return 9150;
            }
            else if (part == typeof(Part_09_17))
            {
                return 9170;
            }
            else if (part == typeof(Part_09_17_01))
            {
                return 9171;
            }
            else if (part == typeof(Part_09_17_02))
            {
                return 9172;
            }
            else if (part == typeof(Part_10_01))
            {
                // From Part_10 onward the first number has two digits, so IDs have five digits:
                // Part_10_01 is 10*1000 + 1*10 = 10010. Plain integer comparison still places
                // every 10xxx ID above every 9xxx ID.
                return 10010;
            }
            else if (part == typeof(Part_10_02))
            {
                return 10020;
            }
            else if (part == typeof(Part_10_03))
            {
                return 10030;
            }
            else if (part == typeof(Part_10_04))
            {
                return 10040;
            }
            else if (part == typeof(Part_10_06))
            {
                return 10060;
            }
            else if (part == typeof(Part_10_07))
            {
                return 10070;
            }
            else if (part == typeof(Part_10_08))
            {
                return 10080;
            }
            else if (part == typeof(Part_10_09))
            {
                return 10090;
            }
            else if (part == typeof(Part_10_10))
            {
                return 10100;
            }
            else if (part == typeof(Part_10_12))
            {
                return 10120;
            }
            else if (part == typeof(Part_10_14))
            {
                return 10140;
            }
            else if (part == typeof(Part_10_15))
            {
                return 10150;
            }
            else if (part == typeof(Part_10_16))
            {
                return 10160;
            }
            else if (part == typeof(Part_11_04))
            {
                // The Part_11 group starts at 11_04, so 11040 is the lowest 11xxx ID. GetDay
                // places it on day 10, not 11.
                return 11040;
            }
            else if (part == typeof(Part_11_05))
            {
                return 11050;
            }
            else if (part == typeof(Part_11_07))
            {
                return 11070;
            }
            else if (part == typeof(Part_11_07_01))
            {
                return 11071;
            }
            else if (part == typeof(Part_11_07_02))
            {
                return 11072;
            }
            else if (part == typeof(Part_11_08))
            {
                return 11080;
            }
            else if (part == typeof(Part_11_08_01))
            {
                return 11081;
            }
            else if (part == typeof(Part_11_09))
            {
                return 11090;
            }
            else if (part == typeof(Part_11_11))
            {
                return 11110;
            }
            else if (part == typeof(Part_11_12))
            {
                return 11120;
            }
            else if (part == typeof(Part_11_12_01))
            {
                return 11121;
            }
            else if (part == typeof(Part_11_13))
            {
                return 11130;
            }
            else if (part == typeof(Part_11_15))
            {
                return 11150;
            }
            else if (part == typeof(Part_11_16))
            {
                return 11160;
            }
            else if (part == typeof(Part_11_17))
            {
                return 11170;
            }
            else if (part == typeof(Part_11_17_01))
            {
                return 11171;
            }
            else if (part == typeof(Part_11_17_02))
            {
                return 11172;
            }
            else if (part == typeof(Part_11_18))
            {
                return 11180;
            }
            else if (part == typeof(Part_11_19))
            {
                return 11190;
            }
            else if (part == typeof(Part_11_20))
            {
                return 11200;
            }
            else if (part == typeof(Part_11_21))
            {
                return 11210;
            }
            else if (part == typeof(Part_11_22))
            {
                return 11220;
            }
            else if (part == typeof(Part_11_23))
            {
                return 11230;
            }
            else if (part == typeof(Part_11_24))
            {
                return 11240;
            }
            else if (part == typeof(Part_11_25))
            {
                return 11250;
            }
            else if (part == typeof(Part_11_25_01))
            {
                return 11251;
            }
            else if (part == typeof(Part_11_25_02))
            {
                return 11252;
            }
            else if (part == typeof(Part_11_26))
            {
                return 11260;
            }
            else if (part == typeof(Part_11_27))
            {
                return 11270;
            }
            else if (part == typeof(Part_11_27_01))
            {
                return 11271;
            }
            else if (part == typeof(Part_11_28))
            {
                return 11280;
            }

            // Reached when no branch matched, including for null or an unlisted class. Callers
            // must check for -1 themselves. Passing it straight to GetPart returns Part_01_01
            // rather than failing, and the day, time and stage tables likewise fall back to their
            // defaults for it.
            return -1;
        }

        /// <summary>
        /// パートIDから、スクリプトのクラス名を割り出す
        /// </summary>
        /// <param name="partID">クラス名を知りたいパートのID</param>
        /// <returns>該当するパートがない場合は最初のパート</returns>
        public static Type GetPart(int partID)
        {
            // The inverse of GetPartID. Each case here holds the same ID that GetPartID gives for
            // the same class, so GetPart(GetPartID(t)) returns t for every class listed in both.
            // For example, 1010 gives Part_01_01, and GetPartID of that type gives 1010 again.
            switch (partID)
            {
                case 1010: return typeof(Part_01_01); 
                case 1020: return typeof(Part_01_02); 
                case 1030: return typeof(Part_01_03); 
                case 1040: return typeof(Part_01_04); 
                case 1050: return typeof(Part_01_05); 
                case 1070: return typeof(Part_01_07); 
                case 1080: return typeof(Part_01_08); 
                case 2010: return typeof(Part_02_01); 
                case 2020: return typeof(Part_02_02); 
                case 2040: return typeof(Part_02_04); 
                case 2050: return typeof(Part_02_05); 
                // Variant IDs map back to the variant class, not the parent: 2051 gives
                // Part_02_05_01, while 2050 gives Part_02_05.
                case 2051: return typeof(Part_02_05_01); 
                case 2060: return typeof(Part_02_06); 
                case 2070: return typeof(Part_02_07); 
                case 2080: return typeof(Part_02_08); 
                case 3010: return typeof(Part_03_01); 
                case 3020: return typeof(Part_03_02); 
                case 3030: return typeof(Part_03_03); 
                case 3040: return typeof(Part_03_04); 
                case 3050: return typeof(Part_03_05); 
                case 3060: return typeof(Part_03_06); 
                case 4010: return typeof(Part_04_01); 
                case 4011: return typeof(Part_04_01_01); 
                case 4020: return typeof(Part_04_02); 
                case 4040: return typeof(Part_04_04); 
                case 4050: return typeof(Part_04_05); 
                case 4060: return typeof(Part_04_06); 
                case 4080: return typeof(Part_04_08); 
                case 4100: return typeof(Part_04_10); 
                case 4110: return typeof(Part_04_11); 
                case 4111: return typeof(Part_04_11_01); 
                case 4112: return typeof(Part_04_11_02); 
                case 4120: return typeof(Part_04_12); 
                case 5010: return typeof(Part_05_01); 
                case 5020: return typeof(Part_05_02); 
                case 5040: return typeof(Part_05_04); 
                case 5050: return typeof(Part_05_05); 
                case 5051: return typeof(Part_05_05_01); 
                case 5060: return typeof(Part_05_06); 
                case 5100: return typeof(Part_05_10); 
                case 6010: return typeof(Part_06_01); 
                case 6020: return typeof(Part_06_02); 
                case 6040: return typeof(Part_06_04); 
                case 6050: return typeof(Part_06_05); 
                case 6060: return typeof(Part_06_06); 
                case 7010: return typeof(Part_07_01); 
                case 7020: return typeof(Part_07_02); 
                case 7030: return typeof(Part_07_03); 
                case 7031: return typeof(Part_07_03_01); 
                case 7033: return typeof(Part_07_03_03); 
                case 7040: return typeof(Part_07_04); 
                case 7041: return typeof(Part_07_04_01); 
                case 7050: return typeof(Part_07_05); 
                case 7060: return typeof(Part_07_06); 
                case 7080: return typeof(Part_07_08); 
                case 7090: return typeof(Part_07_09); 
                case 8010: return typeof(Part_08_01); 
                case 8020: return typeof(Part_08_02); 
                case 8030: return typeof(Part_08_03); 
                case 8040: return typeof(Part_08_04); 
                case 8041: return typeof(Part_08_04_01); 
                case 8060: return typeof(Part_08_06); 
                case 8070: return typeof(Part_08_07); 
                case 8100: return typeof(Part_08_10); 
                case 8120: return typeof(Part_08_12); 
                case 8130: return typeof(Part_08_13); 
                case 9010: return typeof(Part_09_01); 
                case 9020: return typeof(Part_09_02); 
                // 9030 to 9035 are the only cases here whose class name does not spell out the
                // ID's digits. They must stay in step with the L and R order used in GetPartID.
                case 9030: return typeof(Part_09_03_GenkanL); 
                case 9031: return typeof(Part_09_03_GenkanR); 
                case 9032: return typeof(Part_09_03_SideDoorL); 
                case 9033: return typeof(Part_09_03_SideDoorR); 
                case 9034: return typeof(Part_09_03_CafeteriaDoorL); 
                case 9035: return typeof(Part_09_03_CafeteriaDoorR); 
                case 9050: return typeof(Part_09_05); 
                case 9060: return typeof(Part_09_06); 
                case 9070: return typeof(Part_09_07); 
                case 9080: return typeof(Part_09_08); 
                case 9090: return typeof(Part_09_09); 
                case 9100: return typeof(Part_09_10); 
                case 9110: return typeof(Part_09_11); 
                case 9120: return typeof(Part_09_12); 
                case 9121: return typeof(Part_09_12_01); 
                case 9140: return typeof(Part_09_14); 
                case 9150: return typeof(Part_09_15); 
                case 9170: return typeof(Part_09_17); 
                case 9171: return typeof(Part_09_17_01); 
                case 9172: return typeof(Part_09_17_02); 
                case 10010: return typeof(Part_10_01); 
                case 10020: return typeof(Part_10_02); 
                case 10030: return typeof(Part_10_03); 
                case 10040: return typeof(Part_10_04); 
                case 10060: return typeof(Part_10_06); 
                case 10070: return typeof(Part_10_07); 
                case 10080: return typeof(Part_10_08); 
                case 10090: return typeof(Part_10_09); 
                case 10100: return typeof(Part_10_10); 
                case 10120: return typeof(Part_10_12); 
                case 10140: return typeof(Part_10_14); 
                case 10150: return typeof(Part_10_15); 
                case 10160: return typeof(Part_10_16); 
                case 11040: return typeof(Part_11_04); 
                case 11050: return typeof(Part_11_05); 
                case 11070: return typeof(Part_11_07); 
                case 11071: return typeof(Part_11_07_01); 
                case 11072: return typeof(Part_11_07_02); 
                case 11080: return typeof(Part_11_08); 
                case 11081: return typeof(Part_11_08_01); 
                case 11090: return typeof(Part_11_09); 
                case 11110: return typeof(Part_11_11); 
                case 11120: return typeof(Part_11_12); 
                case 11121: return typeof(Part_11_12_01); 
                case 11130: return typeof(Part_11_13); 
                case 11150: return typeof(Part_11_15); 
                case 11160: return typeof(Part_11_16); 
                case 11170: return typeof(Part_11_17); 
                case 11171: return typeof(Part_11_17_01); 
                case 11172: return typeof(Part_11_17_02); 
                case 11180: return typeof(Part_11_18); 
                case 11190: return typeof(Part_11_19); 
                case 11200: return typeof(Part_11_20); 
                case 11210: return typeof(Part_11_21); 
                case 11220: return typeof(Part_11_22); 
                case 11230: return typeof(Part_11_23); 
                case 11240: return typeof(Part_11_24); 
                case 11250: return typeof(Part_11_25); 
                case 11251: return typeof(Part_11_25_01); 
                case 11252: return typeof(Part_11_25_02); 
                case 11260: return typeof(Part_11_26); 
                case 11270: return typeof(Part_11_27); 
                case 11271: return typeof(Part_11_27_01); 
                case 11280: return typeof(Part_11_28); 
                // Any ID without a case returns Part_01_01, the same class as ID 1010. This
                // includes -1 from GetPartID, 0, any negative number, or a gap such as 1060. The
                // caller therefore cannot tell an unknown ID from 1010 by this result alone.
                default: return typeof(Part_01_01);
            }
        }

        /// <summary>
        /// 指定したパートの曜日を計算します
        /// </summary>
        /// <param name="partID">知りたいパートのID</param>
        /// <returns>0:日曜日 1:月曜日 2:火曜日 3:水曜日 4:木曜日 5:金曜日 6:土曜日</returns>
        public static int GetWeekDay(int partID)
        {
            // Adds 18 to the day number and takes the remainder modulo 7 to get 0 (Sunday) to 6
            // (Saturday). Worked: day 1 gives (1 + 18) % 7 = 19 % 7 = 5, a Friday. Day 3 gives 21
            // % 7 = 0, a Sunday. Day 13 gives 31 % 7 = 3, a Wednesday. GetDay returns only
            // positive values, so the remainder is never negative. An unknown ID uses day 1 and
            // reports 5.
            return (GetDay(partID) + 18) % 7;
        }

        /// <summary>
        /// 指定したパートの日時を取得します
        /// </summary>
        /// <param name="partID">知りたいパートのID</param>
        /// <returns>日時</returns>
        public static int GetDay(int partID)
        {
            // Returns a day number for the part. It usually equals the leading digits of the ID
            // (ID / 1000), but not always, because several IDs are placed on other days. Callers
            // must ask this method rather than divide the ID. Any ID not listed returns 1, the
            // same as 1010.
            switch (partID)
            {
                case 1010: return 1;
                case 1020: return 1;
                case 1030: return 1;
                case 1040: return 1;
                case 1050: return 1;
                case 1070: return 1;
                case 1080: return 1;
                case 2010: return 2;
                case 2020: return 2;
                case 2040: return 2;
                case 2050: return 2;
                case 2051: return 2;
                case 2060: return 2;
                case 2070: return 2;
                case 2080: return 2;
                case 3010: return 3;
                case 3020: return 3;
                case 3030: return 3;
                case 3040: return 3;
                case 3050: return 3;
                case 3060: return 3;
                case 4010: return 4;
                case 4011: return 4;
                case 4020: return 4;
                case 4040: return 4;
                case 4050: return 4;
                case 4060: return 4;
                case 4080: return 4;
                case 4100: return 4;
                case 4110: return 4;
                case 4111: return 4;
                case 4112: return 4;
                case 4120: return 4;
                case 5010: return 5;
                case 5020: return 5;
                case 5040: return 5;
                case 5050: return 5;
                case 5051: return 5;
                case 5060: return 5;
                case 5100: return 5;
                case 6010: return 6;
                case 6020: return 6;
                case 6040: return 6;
                case 6050: return 6;
                case 6060: return 6;
                case 7010: return 7;
                case 7020: return 7;
                case 7030: return 7;
                case 7031: return 7;
                // 7032 is listed here even though GetPartID never produces it. GetHour and
                // GetStage have entries for it as well, so all three tables answer for it.
                case 7032: return 7;
                case 7033: return 7;
                case 7040: return 7;
                case 7041: return 7;
                case 7050: return 7;
                case 7060: return 7;
                case 7080: return 7;
                case 7090: return 7;
                case 8010: return 8;
                case 8020: return 8;
                case 8030: return 8;
                case 8040: return 8;
                case 8041: return 8;
                case 8060: return 8;
                case 8070: return 8;
                case 8100: return 8;
                case 8120: return 8;
                case 8130: return 8;
                case 9010: return 9;
                case 9020: return 9;
                case 9030: return 9;
                case 9031: return 9;
                case 9032: return 9;
                case 9033: return 9;
                case 9034: return 9;
                case 9035: return 9;
                case 9050: return 9;
                case 9060: return 9;
                case 9070: return 9;
                case 9080: return 9;
                case 9090: return 9;
                case 9100: return 9;
                case 9110: return 9;
                case 9120: return 9;
                case 9121: return 9;
                case 9140: return 9;
                case 9150: return 9;
                // Part_09_17 and its two variants sit on day 13, not 9, so ID / 1000 would give
                // the wrong day here. Their weekday is (13 + 18) % 7 = 3.
                case 9170: return 13;
                case 9171: return 13;
                case 9172: return 13;
                case 10010: return 10;
                case 10020: return 10;
                case 10030: return 10;
                case 10040: return 10;
                case 10060: return 10;
                case 10070: return 10;
                case 10080: return 10;
                case 10090: return 10;
                case 10100: return 10;
                case 10120: return 10;
                case 10140: return 10;
                case 10150: return 10;
                // 10160 is the only 10xxx ID on day 11. Its neighbours 10010 to 10150 are all on
                // day 10.
                case 10160: return 11;
                // The 11xxx IDs start on day 10, not 11. IDs 11040 through 11110 are day 10, 11120
                // through 11172 are day 11, and most IDs from 11180 onward are day 12.
                case 11040: return 10;
                case 11050: return 10;
                case 11070: return 10;
                case 11071: return 10;
                case 11072: return 10;
                case 11080: return 10;
                case 11081: return 10;
                case 11090: return 10;
                case 11110: return 10;
                // 11120 opens day 11 at 16:50 in GetHour, after 11110 closed day 10 at 22:05.
                case 11120: return 11;
                case 11121: return 11;
                case 11130: return 11;
                case 11150: return 11;
                case 11160: return 11;
                case 11170: return 11;
                case 11171: return 11;
                case 11172: return 11;
                // 11180 is the first part on day 12. Its time in GetHour is 5 (0:05), just after
                // 11172 at 23:55 on day 11, so the change of day and the wrap of the clock past
                // midnight agree.
                case 11180: return 12;
                case 11190: return 12;
                case 11200: return 12;
                // 11210 is day 17 while its neighbours are day 12, so sorting parts by ID does not
                // sort them by day.
                case 11210: return 17;
                case 11220: return 12;
                case 11230: return 12;
                case 11240: return 12;
                case 11250: return 12;
                case 11251: return 12;
                case 11252: return 12;
                case 11260: return 12;
                case 11270: return 12;
                case 11271: return 12;
                // 11280, the highest listed ID, is day 20. Its weekday is (20 + 18) % 7 = 38 % 7 =
                // 3, a Wednesday.
                case 11280: return 20;
                // Unknown IDs, including -1, count as day 1, which matches 1010.
                default: return 1;
            }
        }

        /// <summary>
        /// パートの時間
        /// </summary>
        /// <param name="partID">パートのID</param>
        /// <returns>(800 == 8時00分)</returns>
        public static int GetHour(int partID)
        {
            // Times are stored as integers in HHMM form: hour = value / 100 and minute = value %
            // 100. So 1520 is 15:20 and 5 is 0:05. A value below 100 therefore means a time in the
            // hour after midnight. The value carries no day, so pair it with GetDay to order parts
            // in time.
            switch (partID)
            {
                // On the first day, the times of 1010 to 1080 rise with the ID, from 7:30 up to
                // 19:50. That is not a rule for every day, as 4111 and 8070 below show.
                case 1010: return 730;
                case 1020: return 740;
                case 1030: return 750;
                case 1040: return 810;
                case 1050: return 1520;
                case 1070: return 1640;
                case 1080: return 1950;

                case 2010: return 630;
                case 2020: return 640;
                case 2040: return 655;
                case 2050: return 1130;
                // 2051 is 16:30 while its parent 2050 is 11:30. A variant's time is its own and is
                // not derived from the parent.
                case 2051: return 1630;
                case 2060: return 1705;
                case 2070: return 1800;
                case 2080: return 2250;

                case 3010: return 630;
                case 3020: return 650;
                case 3030: return 700;
                case 3040: return 1640;
                case 3050: return 1915; // 19:15
                case 3060: return 1930; // 19:30

                case 4010: return 640;
                // 4011 at 6:42 is two minutes after 4010 at 6:40. Minutes run from 00 to 59, so
                // adding minutes to a value needs a carry into the hour rather than plain
                // addition. For example, 6:40 plus 25 minutes is 705, not 665.
                case 4011: return 642;
                case 4020: return 945;
                case 4040: return 1005;
                case 4050: return 1130;
                case 4060: return 1135;
                case 4080: return 1620;
                case 4100: return 1710;
                case 4110: return 2050;
                // 4111 is 19:10, earlier than 4110 at 20:50. Within a day, a higher ID does not
                // mean a later time.
                case 4111: return 1910;
                case 4112: return 2125;
                case 4120: return 2345;

                case 5010: return 645; // 06:45
                case 5020: return 710; // 07:10
                case 5040: return 755; // 07:55
                case 5050: return 1120; // 11:20
                case 5051: return 1215; // 12:15
                case 5060: return 1645; // 16:45
                case 5100: return 1915; // 19:15


                case 6010: return 715; // 7:15
                case 6020: return 745; // 7:45
                case 6040: return 1350; // 13:50
                case 6050: return 1420; // 14:20
                case 6060: return 2010; // 20:10

                case 7010: return 735; // 7:35
                case 7020: return 755;
                case 7030: return 800;
                case 7031: return 815;
                case 7032: return 825;
                case 7033: return 845;
                case 7040: return 1655;
                // 7041 at 18:20 comes after 7050 at 17:10 and 7060 at 17:20 on the clock, though
                // its ID is lower.
                case 7041: return 1820;
                case 7050: return 1710;
                case 7060: return 1720;
                case 7080: return 2015; // 20:15
                case 7090: return 2300; // 23:00

                case 8010: return 740; // 7:40
                case 8020: return 800; // 8:00
                case 8030: return 1125; // 11:25
                case 8040: return 1200; // 12:00
                case 8041: return 1215; // 12:15
                case 8060: return 1555; // 15:55
                // 8070 is 6:45, the earliest time on day 8, even though its ID comes after 8010 at
                // 7:40.
                case 8070: return 645; // 6:45
                case 8100: return 1225; // 12:25
                case 8120: return 2025; // 20:25
                case 8130: return 2145; // 21:45

                case 9010: return 620; // 6:20
                case 9020: return 640; // 6:40
                // All six 903x IDs share 650 (6:50), so time alone does not tell them apart.
                case 9030: return 650; // 6:50
                case 9031: return 650; // 6:50
                case 9032: return 650; // 6:50
                case 9033: return 650; // 6:50
                case 9034: return 650; // 6:50
                case 9035: return 650; // 6:50
                case 9050: return 700; // 7:00
                case 9060: return 1000; // 10:00
                case 9070: return 1045; // 10:45
                case 9080: return 1100; // 11:00
                case 9090: return 1115; // 11:15
                case 9100: return 1435; // 14:35
                case 9110: return 2100; // 21:00
                case 9120: return 2225; // 22:25
                case 9121: return 2350; // 23:50
                // 9140 is 7:20 on day 9, after 9121 at 23:50 on the same day. This is another case
                // where ID order and clock order differ.
                case 9140: return 720; // 7:20
                case 9150: return 750; // 7:50
                case 9170: return 830; // 8:30
                case 9171: return 1210; // 12:10
                case 9172: return 1720; // 17:20

                case 10010: return 645; // 6:45
                case 10020: return 755; // 7:55
                case 10030: return 825; // 8:25
                case 10040: return 835; // 8:35
                case 10060: return 945; // 9:45
                case 10070: return 1000; // 10:00
                case 10080: return 1205; // 12:05
                case 10090: return 1610; // 16:10
                case 10100: return 1640; // 16:40
                case 10120: return 735; // 7:35
                case 10140: return 1025; // 10:25
                case 10150: return 1700; // 17:00
                case 10160: return 1020; // 10:20

                case 11040: return 835; // 8:35
                case 11050: return 900; // 9:00
                case 11070: return 1125; // 11:25
                case 11071: return 1135; // 11:35
                case 11072: return 1645; // 16:45
                case 11080: return 1915; // 19:15
                case 11081: return 2000; // 20:00
                case 11090: return 2015; // 20:15
                case 11110: return 2205; // 22:05
                case 11120: return 1650; // 16:50
                case 11121: return 2230; // 22:30
                case 11130: return 2300; // 23:00
                case 11150: return 2310; // 23:10
                case 11160: return 2310; // 23:10
                case 11170: return 2320; // 23:20
                case 11171: return 2340; // 23:40
                case 11172: return 2355; // 23:55
                // Values from here on can be below 100 because they fall after midnight: 5 is 0:05
                // and 130 is 1:30. GetDay puts all of them on day 12.
                case 11180: return 5; // 0:05
                case 11190: return 15; // 0:15
                case 11200: return 55; // 0:55
                // 11210 at 7:00 is on day 17, so it falls outside the run of after-midnight day 12
                // times around it.
                case 11210: return 700; // 7:00
                case 11220: return 5; // 0:05
                case 11230: return 20; // 0:20
                case 11240: return 130; // 1:30
                case 11250: return 245; // 2:45
                case 11251: return 315; // 3:15
                case 11252: return 355; // 3:55
                case 11260: return 1130; // 11:30
                case 11270: return 1500; // 15:00
                case 11271: return 1645; // 16:45
                case 11280: return 1025; // 10:25

                // Unknown IDs get 730 (7:30), the same value as 1010. This matches the defaults of
                // GetPart and GetDay.
                default: return 730;
            }
        }

        /// <summary>
        /// 指定したパートのステージを計算します。
        /// </summary>
        /// <param name="partID">情報を知りたいパートのID</param>
        /// <returns>ステージ名</returns>
        public static StageType GetStage(int partID) 
        {
            // Returns the StageType where the part takes place. Several parts share a stage, and a
            // variant can differ from its parent. For example, 4010 is DormitoryArea but 4011 is
            // ForestA, so the stage must be read for each ID.
            switch (partID)
            {
                // In most groups the first entry is Dormitory. The exceptions are 4010, which is
                // DormitoryArea, and 11040, which is SchoolArea.
                case 1010: return StageType.Dormitory;
                case 1020: return StageType.DormitoryArea;
                case 1030: return StageType.ForestA;
                case 1040: return StageType.School;
                case 1050: return StageType.School;
                case 1070: return StageType.ForestA;
                case 1080: return StageType.DormitoryArea;
                
                case 2010: return StageType.Dormitory;
                case 2020: return StageType.DormitoryArea;
                case 2040: return StageType.SchoolArea;
                case 2050: return StageType.SchoolArea;
                case 2051: return StageType.SchoolArea;
                case 2060: return StageType.ForestA;
                case 2070: return StageType.Dormitory;
                case 2080: return StageType.ForestA;

                case 3010: return StageType.Dormitory;
                case 3020: return StageType.ForestA;
                case 3030: return StageType.SchoolArea;
                case 3040: return StageType.SchoolArea;
                case 3050: return StageType.Village;
                case 3060: return StageType.DormitoryArea;

                case 4010: return StageType.DormitoryArea;
                case 4011: return StageType.ForestA;
                case 4020: return StageType.SchoolArea;
                case 4040: return StageType.SchoolArea;
                case 4050: return StageType.SchoolArea;
                case 4060: return StageType.ForestA;
                case 4080: return StageType.Village;
                case 4100: return StageType.Village;
                case 4110: return StageType.Dormitory;
                case 4111: return StageType.ForestA;
                case 4112: return StageType.Dormitory;
                case 4120: return StageType.ForestB;

                case 5010: return StageType.Dormitory;
                case 5020: return StageType.ForestA;
                case 5040: return StageType.SchoolArea;
                case 5050: return StageType.SchoolArea;
                case 5051: return StageType.SchoolArea;
                case 5060: return StageType.SchoolArea;
                case 5100: return StageType.Dormitory;

                case 6010: return StageType.Dormitory;
                case 6020: return StageType.ForestA;
                case 6040: return StageType.SchoolArea;
                case 6050: return StageType.School;
                case 6060: return StageType.DormitoryArea;

                case 7010: return StageType.Dormitory;
                case 7020: return StageType.ForestA;
                case 7030: return StageType.SchoolArea;
                case 7031: return StageType.School;
                // 7032 maps to SchoolArea between two School entries. Like its day and time
                // entries, it can only be reached by passing the ID directly.
                case 7032: return StageType.SchoolArea;
                case 7033: return StageType.School;
                case 7040: return StageType.SchoolArea;
                case 7041: return StageType.SchoolArea;
                case 7050: return StageType.ForestA;
                case 7060: return StageType.ForestB;
                case 7080: return StageType.Dormitory;
                case 7090: return StageType.ForestB;

                case 8010: return StageType.Dormitory;
                case 8020: return StageType.SchoolArea;
                case 8030: return StageType.SchoolArea;
                case 8040: return StageType.ForestA;
                case 8041: return StageType.ForestB;
                case 8060: return StageType.SchoolArea;
                case 8070: return StageType.Dormitory;
                case 8100: return StageType.School;
                case 8120: return StageType.Dormitory;
                case 8130: return StageType.School;

                case 9010: return StageType.Dormitory;
                case 9020: return StageType.DormitoryArea;
                // The six door parts 9030 to 9035 all map to School, just as they all share the
                // 6:50 time.
                case 9030: return StageType.School;
                case 9031: return StageType.School;
                case 9032: return StageType.School;
                case 9033: return StageType.School;
                case 9034: return StageType.School;
                case 9035: return StageType.School;
                case 9050: return StageType.School;
                case 9060: return StageType.SchoolArea;
                case 9070: return StageType.School;
                case 9080: return StageType.School;
                case 9090: return StageType.SchoolArea;
                case 9100: return StageType.Dormitory;
                case 9110: return StageType.Dormitory;
                case 9120: return StageType.Dormitory;
                case 9121: return StageType.ForestB;
                case 9140: return StageType.ForestB;
                case 9150: return StageType.School;
                case 9170: return StageType.School;
                case 9171: return StageType.Dormitory;
                case 9172: return StageType.SchoolArea;

                case 10010: return StageType.Dormitory;
                case 10020: return StageType.DormitoryArea;
                case 10030: return StageType.SchoolArea;
                case 10040: return StageType.ForestA;
                case 10060: return StageType.School;
                case 10070: return StageType.SchoolArea;
                case 10080: return StageType.Dormitory;
                case 10090: return StageType.Dormitory;
                case 10100: return StageType.SchoolArea;
                case 10120: return StageType.SchoolArea;
                case 10140: return StageType.ForestA;
                case 10150: return StageType.ForestB;
                case 10160: return StageType.SchoolArea;

                case 11040: return StageType.SchoolArea;
                case 11050: return StageType.School;
                case 11070: return StageType.School;
                case 11071: return StageType.DormitoryArea;
                case 11072: return StageType.Dormitory;
                case 11080: return StageType.Dormitory;
                case 11081: return StageType.Dormitory;
                case 11090: return StageType.SchoolArea;
                case 11110: return StageType.Dormitory;
                case 11120: return StageType.SchoolArea;
                case 11121: return StageType.SchoolArea;
                case 11130: return StageType.Dormitory;
                case 11150: return StageType.ForestB;
                case 11160: return StageType.ForestB;
                case 11170: return StageType.ForestA;
                case 11171: return StageType.SchoolArea;
                case 11172: return StageType.School;
                case 11180: return StageType.School;
                case 11190: return StageType.SchoolArea;
                case 11200: return StageType.School;
                case 11210: return StageType.Dormitory;
                case 11220: return StageType.School;
                case 11230: return StageType.SchoolArea;
                case 11240: return StageType.School;
                case 11250: return StageType.ForestA;
                case 11251: return StageType.Dormitory;
                case 11252: return StageType.ForestB;
                case 11260: return StageType.DormitoryArea;
                case 11270: return StageType.SchoolArea;
                case 11271: return StageType.ForestA;
                case 11280: return StageType.ForestA;

                // Unknown IDs fall back to Dormitory, which is also the stage of 1010. Together
                // with the defaults of GetPart, GetDay and GetHour, an unknown ID behaves like
                // 1010 everywhere except GetPartID, which reports a miss with -1.
                default: return StageType.Dormitory;
            }
        }
    }
}
