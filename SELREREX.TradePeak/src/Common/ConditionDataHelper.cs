/*
 * Builds the default condition entries for the entry, exit, stop and goal categories, filters a
 * collection down to the checked entries of one category, and converts entities into ConditionData
 * parameter lists. Each default is assembled by the five-argument factory, which sets slot 0,
 * followed by exactly three AddConditionParam calls, so every built entry has four parameters in
 * fixed slots. CoverToConditionDataList reads those slots by position and rescales, negates, folds
 * or replaces them according to the entity's DeviationText, CalcText, TimeText and GreateText
 * flags. The slot order set up by the factory is therefore a contract: reordering or shortening a
 * parameter list changes what the converter emits, or makes it throw.
 */
using CppBllWrapper;
using System;
using System.Collections.Generic;
using SELREREX.TradePeak.Entity;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Common
{
    /// <summary>
    /// Every member is static and the class has no fields, so its methods share no state. What ties
    /// them together is the four-slot parameter layout that the factories produce and the converter
    /// indexes.
    /// </summary>
    public class ConditionDataHelper
    {
        /// <summary>
        /// Creates one enabled entity for a category and condition id, writes the condition type
        /// onto its nested ConditionData and appends the first parameter as slot 0. ConditionData
        /// is read straight off the new entity without a null check, so the entity must already
        /// hold a ConditionData instance or this throws NullReferenceException. The paramValue text
        /// is stored exactly as given; nothing is parsed until CoverToConditionDataList runs.
        /// </summary>
        public static ConditionDataEntity GetConditionDataEntity(ConditionCategory condCategory,ConditionID condId,
            ConditionType condType,ConditionParamType paramType,string paramValue)
        {
            // IsEnabled is forced to true for every entity built here. Every other entity property
            // keeps whatever value the entity type starts with.
            ConditionDataEntity conditionDataEntity = new ConditionDataEntity
            {
                ConditionCategory = condCategory,
                ConditionId = condId,
                IsEnabled = true
            };
            // The type is stored on the nested ConditionData rather than on the entity, because
            // CoverToConditionDataList copies condType from there.
            conditionDataEntity.ConditionData.condType = condType;
            // The parameter added here becomes slot 0. Depending on its type and the entity flags,
            // the converter treats it as a deviation that may be divided by 100, or as a
            // time-of-day string.
            ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, paramType, paramValue);
            return conditionDataEntity;
        }

        /// <summary>
        /// Appends one parameter to the end of the list, so the order of calls decides each
        /// parameter's slot index. There is no check for duplicates, slot count or type, so an
        /// extra call simply pushes a value into the next slot. A null ConditionData argument
        /// throws when its list is read.
        /// </summary>
        public static void AddConditionParam(ConditionData ConditionData,ConditionParamType paramType, string paramValue)
        {
            // A null list is replaced with an empty one before the append. An existing list is
            // kept, and the new value goes after whatever it already holds.
            if (ConditionData.paramList == null)
            {
                ConditionData.paramList = new List<ConditionParamValue>();
            }
            // The value is stored as text. The type tag is what the converter later compares
            // against None, DeviationPercent and the line or date-time types.
            ConditionData.paramList.Add(new ConditionParamValue
            {
                type = paramType,
                value = paramValue
            });
        }

        /// <summary>
        /// Returns a new list of the entities that are both checked and in the requested category,
        /// in the order the input yields them. Entities are reference types here, so the same
        /// objects are returned and edits through the result also show in the source collection. An
        /// empty input or no matches gives an empty list, and a null input throws when the loop
        /// starts.
        /// </summary>
        public static List<ConditionDataEntity> GetConditionDataList(IEnumerable<ConditionDataEntity> conditionList,
            ConditionCategory conditionCategory)
        {
            List<ConditionDataEntity> result = new List<ConditionDataEntity>();
            foreach (ConditionDataEntity current in conditionList)
            {
                // Both tests must pass. An entity that is checked but in another category is
                // skipped, and so is one in the right category that is unchecked. IsEnabled is not
                // consulted.
                if (current.IsChecked && current.ConditionCategory == conditionCategory)
                {
                    result.Add(current);
                }
            }
            // A new list is always returned, even when nothing matched, so callers never get null
            // from this method.
            return result;
        }

        /// <summary>
        /// 获得所有条件列表
        /// </summary>
        public static List<ConditionDataEntity> GetAllConditionDataEntity()
        {
            // Concatenates the four category lists in the fixed order Entry, Exit, Stop, Goal. The
            // result holds 17 entry defaults, then 13 each for exit, stop and goal, for 56 entries
            // in all. Each call builds new objects, so two calls never share an entity.
            List<ConditionDataEntity> result = new List<ConditionDataEntity>();
            result.AddRange(ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry));
            result.AddRange(ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit));
            result.AddRange(ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop));
            result.AddRange(ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal));
            return result;
        }

        /// <summary>
        /// Builds fresh default entities for one category, with every numeric parameter set to "0"
        /// and date-time entries preset to midnight and today's date. Each entry is made by the
        /// five-argument overload plus three AddConditionParam calls, so each has exactly the four
        /// slots that CoverToConditionDataList indexes as 0 to 3. A category value outside the four
        /// cases matches no case, and the method returns an empty list.
        /// </summary>
        public static List<ConditionDataEntity> GetConditionDataEntity(ConditionCategory conditionCategory)
        {
            List<ConditionDataEntity> list = new List<ConditionDataEntity>();
            // One variable is reused for every entry. Each new object is added to the list before
            // the variable is reassigned, so the list never holds the same reference twice.
            ConditionDataEntity conditionDataEntity = null;
            switch (conditionCategory)
            {
                // Entry has 17 defaults, four more than each other category. The start-time,
                // open-line, down-line and previous-candle conditions appear only in this block.
                case ConditionCategory.Entry:
                    // Start-time condition of type ConditionTime, with only slot 0 filled. Slots 1
                    // to 3 are None, so conversion emits a single parameter for it.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryAtStartDateTime, ConditionType.ConditionTime, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    // Each entry is added right after its fourth parameter is appended, so every
                    // list element is complete when it is stored.
                    list.Add(conditionDataEntity);
                    // Previous-bar line comparisons: slot 1 holds ActiveGreatePriceLine here and
                    // ActiveAllowPriceLine in the next entry. For PrevKLineCompareySOrXS, the
                    // converter does not emit slot 1. It turns slot 1 into greate true or false
                    // instead.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryOpenLine, ConditionType.PrevKLineCompareySOrXS, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveGreatePriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryDownLine, ConditionType.PrevKLineCompareySOrXS, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveAllowPriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // Only slot 0 is set here and every later slot is None, so conversion outputs
                    // just the deviation parameter for the previous-candle comparison.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryPreviousCandle, ConditionType.PrevKLineComparePrevPrevKLine, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // The volume condition puts CurrNeedTwoHandVol in slot 0 instead of a
                    // deviation type. The converter still sends that slot through its deviation
                    // branches: with DeviationText false it is divided by 100 and retyped as
                    // DeviationPercent, and with CalcText false it is negated.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryVol, ConditionType.PrevKLineVolCompareThreshold, ConditionParamType.CurrNeedTwoHandVol, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // The three KD entries share condition type PrevKLineAndPreKLineKdIndicators.
                    // They differ only by id and by the slot-1 type: UpKdIndicatorsJ,
                    // DownKdIndicatorsD or UpKdIndicatorsK. That condition type is not one of the
                    // price-line types, so the converter passes slot 1 through as its own output
                    // parameter.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryKdIndicatorsJ, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.UpKdIndicatorsJ, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryKdIndicatorsD, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.DownKdIndicatorsD, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryKdIndicatorsK, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.UpKdIndicatorsK, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // The two MACD bar entries differ only in id and in whether slot 1 is
                    // CurrMacdBarValueNum or PrevMacdBarValueNum. During conversion, slot 1 is
                    // copied unchanged as the second output parameter.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryCurrMacdBarValue, ConditionType.PrevKLineMacdBarValue, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CurrMacdBarValueNum, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryPrevMacdBarValue, ConditionType.PrevKLineMacdBarValue, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.PrevMacdBarValueNum, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // Current-price line comparisons. As with the previous-bar ones, slot 1 only
                    // selects the greate flag during conversion: ActiveAllowPriceLine gives false,
                    // ActiveGreatePriceLine gives true. Slot 1 itself is not emitted.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryPriceDownLine, ConditionType.CurrPriceCompareySOrXS, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveAllowPriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryPriceOpenLine, ConditionType.CurrPriceCompareySOrXS, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveGreatePriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // The seconds variants add SecondValue in slot 2, and they are the only
                    // defaults whose slot 2 is not None. In conversion, slot 1 again sets greate
                    // and is dropped. Slot 2 is multiplied by 60 unless TimeText is set, so a
                    // stored 3 leaves as 180.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryOpenLineSeconds, ConditionType.CurrPriceCompareySOrXSAndSeconds, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveGreatePriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.SecondValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // Same shape as the entry above, except that slot 1 is ActiveAllowPriceLine,
                    // so conversion sets greate to false for this one.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryDownLineSeconds, ConditionType.CurrPriceCompareySOrXSAndSeconds, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveAllowPriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.SecondValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // Date-time condition: slot 0 holds a time-of-day string and slot 3 holds a
                    // date taken from DateTime.Today. The converter joins the date part of slot 3
                    // with the time in slot 0. It then replaces the entire output list with that
                    // single combined value.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryAtDateTime, ConditionType.EntryDate, ConditionParamType.DateTimeConditionType, "00:00:00");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    // DateTime.Today.ToString() follows the current culture's format, so the
                    // stored text depends on the machine's settings. The converter later swaps '/'
                    // for '-' and reads it back with Convert.ToDateTime under the culture in
                    // effect at that time.
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.DateTimeConditionType, DateTime.Today.ToString());
                    list.Add(conditionDataEntity);
                    // The turn-down and turn-up entries use DeviationPercent in slot 0, so the
                    // converter always divides that value by 100, whatever DeviationText says. A
                    // stored 5 becomes 0.05, and then -0.05 if CalcText is false.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryKdIndicatorsTurnDown, ConditionType.CommonIndicatorTurnDown, ConditionParamType.DeviationPercent, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CommonIndicatorTurnDownBar, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Entry, ConditionID.EntryKdIndicatorsTurnUp, ConditionType.CommonIndicatorTurnUp, ConditionParamType.DeviationPercent, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CommonIndicatorTurnUpBar, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    break;
                // Exit, Stop and Goal each build the same 13 entries, in the same order, with the
                // same parameter layout, differing only in category and ConditionID. The three
                // blocks stay parallel only if they are edited together.
                case ConditionCategory.Exit:
                    // The exit list starts with the volume condition. Unlike Entry, there is no
                    // start-time, open-line, down-line or previous-candle default here.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitVol, ConditionType.PrevKLineVolCompareThreshold, ConditionParamType.CurrNeedTwoHandVol, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // The exit KD entries mirror the entry ones: condition type
                    // PrevKLineAndPreKLineKdIndicators, with J, D or K chosen by the slot-1 type.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitKdIndicatorsJ, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.UpKdIndicatorsJ, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitKdIndicatorsD, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.DownKdIndicatorsD, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitKdIndicatorsK, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.UpKdIndicatorsK, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitCurrMacdBarValue, ConditionType.PrevKLineMacdBarValue, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CurrMacdBarValueNum, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitPrevMacdBarValue, ConditionType.PrevKLineMacdBarValue, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.PrevMacdBarValueNum, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // Exit price-line comparisons. Slot 1 becomes the greate flag in conversion
                    // and is not emitted.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitPriceDownLine, ConditionType.CurrPriceCompareySOrXS, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveAllowPriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitPriceOpenLine, ConditionType.CurrPriceCompareySOrXS, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveGreatePriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // The exit seconds variants carry SecondValue in slot 2, which the converter
                    // multiplies by 60 when TimeText is false.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitOpenLineSeconds, ConditionType.CurrPriceCompareySOrXSAndSeconds, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveGreatePriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.SecondValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitDownLineSeconds, ConditionType.CurrPriceCompareySOrXSAndSeconds, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveAllowPriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.SecondValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // The exit date-time entry uses ConditionType.EntryDate, as in the Entry
                    // block, with the same slot 0 time and slot 3 date layout.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitAtDateTime, ConditionType.EntryDate, ConditionParamType.DateTimeConditionType, "00:00:00");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.DateTimeConditionType, DateTime.Today.ToString());
                    list.Add(conditionDataEntity);
                    // Slot 0 is typed DeviationPercent, so it is divided by 100 during conversion
                    // regardless of DeviationText.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitKdIndicatorsTurnDown, ConditionType.CommonIndicatorTurnDown, ConditionParamType.DeviationPercent, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CommonIndicatorTurnDownBar, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Exit, ConditionID.ExitKdIndicatorsTurnUp, ConditionType.CommonIndicatorTurnUp, ConditionParamType.DeviationPercent, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CommonIndicatorTurnUpBar, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    break;
                // Stop block: the same 13-entry sequence as Exit, tagged with the Stop category
                // and StopLoss ids.
                case ConditionCategory.Stop:
                    // Volume stop condition, with CurrNeedTwoHandVol in slot 0 and the remaining
                    // slots set to None.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossVol, ConditionType.PrevKLineVolCompareThreshold, ConditionParamType.CurrNeedTwoHandVol, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossKdIndicatorsJ, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.UpKdIndicatorsJ, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossKdIndicatorsD, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.DownKdIndicatorsD, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossKdIndicatorsK, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.UpKdIndicatorsK, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossCurrMacdBarValue, ConditionType.PrevKLineMacdBarValue, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CurrMacdBarValueNum, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossPrevMacdBarValue, ConditionType.PrevKLineMacdBarValue, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.PrevMacdBarValueNum, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossPriceDownLine, ConditionType.CurrPriceCompareySOrXS, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveAllowPriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossPriceOpenLine, ConditionType.CurrPriceCompareySOrXS, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveGreatePriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossOpenLineSeconds, ConditionType.CurrPriceCompareySOrXSAndSeconds, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveGreatePriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.SecondValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossDownLineSeconds, ConditionType.CurrPriceCompareySOrXSAndSeconds, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveAllowPriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.SecondValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // The stop date-time entry has the same midnight time in slot 0 and today's
                    // date in slot 3, so it converts into one combined date-time parameter.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossAtDateTime, ConditionType.EntryDate, ConditionParamType.DateTimeConditionType, "00:00:00");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.DateTimeConditionType, DateTime.Today.ToString());
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossKdIndicatorsTurnDown, ConditionType.CommonIndicatorTurnDown, ConditionParamType.DeviationPercent, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CommonIndicatorTurnDownBar, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Stop, ConditionID.StopLossKdIndicatorsTurnUp, ConditionType.CommonIndicatorTurnUp, ConditionParamType.DeviationPercent, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CommonIndicatorTurnUpBar, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    break;
                // Goal block: the same sequence again with the Goal category and ids. It is the
                // last group that GetAllConditionDataEntity appends.
                case ConditionCategory.Goal:
                    // Volume goal condition, laid out exactly like the volume entries of the other
                    // three categories.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalVol, ConditionType.PrevKLineVolCompareThreshold, ConditionParamType.CurrNeedTwoHandVol, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalKdIndicatorsJ, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.UpKdIndicatorsJ, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalKdIndicatorsD, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.DownKdIndicatorsD, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalKdIndicatorsK, ConditionType.PrevKLineAndPreKLineKdIndicators, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.UpKdIndicatorsK, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalCurrMacdBarValue, ConditionType.PrevKLineMacdBarValue, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CurrMacdBarValueNum, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalPrevMacdBarValue, ConditionType.PrevKLineMacdBarValue, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.PrevMacdBarValueNum, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalPriceDownLine, ConditionType.CurrPriceCompareySOrXS, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveAllowPriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalPriceOpenLine, ConditionType.CurrPriceCompareySOrXS, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveGreatePriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalOpenLineSeconds, ConditionType.CurrPriceCompareySOrXSAndSeconds, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveGreatePriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.SecondValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalDownLineSeconds, ConditionType.CurrPriceCompareySOrXSAndSeconds, ConditionParamType.DeviationValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.ActiveAllowPriceLine, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.SecondValue, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    // Goal date-time entry, with the same slot layout and culture-dependent date
                    // text as the other date-time defaults.
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalAtDateTime, ConditionType.EntryDate, ConditionParamType.DateTimeConditionType, "00:00:00");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.DateTimeConditionType, DateTime.Today.ToString());
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalKdIndicatorsTurnDown, ConditionType.CommonIndicatorTurnDown, ConditionParamType.DeviationPercent, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CommonIndicatorTurnDownBar, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    conditionDataEntity = ConditionDataHelper.GetConditionDataEntity(ConditionCategory.Goal, ConditionID.GoalKdIndicatorsTurnUp, ConditionType.CommonIndicatorTurnUp, ConditionParamType.DeviationPercent, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.CommonIndicatorTurnUpBar, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    ConditionDataHelper.AddConditionParam(conditionDataEntity.ConditionData, ConditionParamType.None, "0");
                    list.Add(conditionDataEntity);
                    break;
            }
            // Returns the freshly built list. A category value not handled by the switch skips
            // every case and returns the list empty.
            return list;
        }

        /// <summary>
        /// Converts each entity into a new ConditionData, producing exactly one output per input,
        /// in the same order. Slot 0 is rescaled and possibly negated. Slot 1 is copied or folded
        /// into greate, and slot 2 is copied or multiplied by 60. A non-None slot 3 discards
        /// everything built so far and leaves one date-time value. Every input needs at least four
        /// parameters, or indexing throws ArgumentOutOfRangeException. Non-numeric text where a
        /// number is parsed throws FormatException.
        /// </summary>
        public static List<ConditionData> CoverToConditionDataList(List<ConditionDataEntity> assistList)
        {
            List<ConditionData> list = new List<ConditionData>();
            foreach (ConditionDataEntity item in assistList)
            {
                // A new ConditionData is built for every entity, so the input entity's own
                // parameter list is never modified by the conversion.
                ConditionData item2 = new ConditionData();
                item2.paramList = new List<ConditionParamValue>();
                item2.condType = item.ConditionData.condType;
                // The greate flag starts from the entity's GreateText. For the price-line
                // comparison types it is overwritten below by which line parameter sits in slot 1.
                item2.greate = item.GreateText;
                // Slot 0 always yields the first output parameter. Its type is copied first, and
                // the branches below may rewrite both its type and its value.
                ConditionParamValue item3 = new ConditionParamValue();
                item3.type = item.ConditionData.paramList[0].type;
                // Defaults that every branch below overwrites. They only keep the compiler's
                // definite-assignment rules satisfied.
                string value = "0";
                double num = 0;
                // A slot already typed DeviationPercent is divided by 100 regardless of
                // DeviationText, so a stored 5 becomes 0.05.
                if (item3.type == ConditionParamType.DeviationPercent)
                {
                    num = double.Parse(item.ConditionData.paramList[0].value) / 100.0;
                    item3.type = ConditionParamType.DeviationPercent;
                    value = num.ToString();
                }
                else if (!item.DeviationText && item3.type != ConditionParamType.DateTimeConditionType)
                {
                    // Reached when DeviationText is false and the slot is not a date-time. The
                    // value is divided by 100 and retyped as DeviationPercent, so a DeviationValue
                    // of 3 leaves as a DeviationPercent of 0.03.
                    num = double.Parse(item.ConditionData.paramList[0].value) / 100.0;
                    item3.type = ConditionParamType.DeviationPercent;
                    value = num.ToString();
                }
                else
                {
                    // With DeviationText true, or for a DateTimeConditionType slot, the text
                    // passes through unchanged. A time of day such as 09:30:00 takes this path.
                    value = item.ConditionData.paramList[0].value;
                }
                // This test reads the type after any retyping above, so only DateTimeConditionType
                // escapes negation. With CalcText false the sign is flipped: 0.05 becomes -0.05,
                // and a raw 3 kept by the branch above becomes -3.
                if (!item.CalcText && item3.type != ConditionParamType.DateTimeConditionType)
                {
                    // value was either produced by ToString above or copied raw from slot 0. Raw
                    // text that is not a number throws FormatException here.
                    double num2 = double.Parse(value) * -1.0;
                    item3.value = num2.ToString();
                }
                else
                {
                    // CalcText true, or a date-time slot, keeps the value produced by the
                    // deviation step unchanged.
                    item3.value = value;
                }
                item2.paramList.Add(item3);
                // Slot 1 is handled only when its type is not None. A None slot adds nothing and
                // leaves greate at its GreateText value.
                if (item.ConditionData.paramList[1].type != ConditionParamType.None)
                {
                    // This copy is built before the condition type is checked, but it is added to
                    // the output only in the final else branch. For the price-line condition types
                    // it is discarded.
                    ConditionParamValue conditionParamValue = new ConditionParamValue();
                    conditionParamValue.value = item.ConditionData.paramList[1].value;
                    conditionParamValue.type = item.ConditionData.paramList[1].type;
                    // For the two price-line comparison types, slot 1 names which line is used.
                    // Instead of emitting it, the code maps ActiveGreatePriceLine to greate true
                    // and ActiveAllowPriceLine to false. Any other slot-1 type leaves GreateText
                    // in place and is still not emitted.
                    if (item.ConditionData.condType == ConditionType.CurrPriceCompareySOrXS || item.ConditionData.condType == ConditionType.PrevKLineCompareySOrXS)
                    {
                        if (item.ConditionData.paramList[1].type == ConditionParamType.ActiveGreatePriceLine)
                        {
                            item2.greate = true;
                        }
                        else if (item.ConditionData.paramList[1].type == ConditionParamType.ActiveAllowPriceLine)
                        {
                            item2.greate = false;
                        }
                    }
                    else if (item.ConditionData.condType == ConditionType.CurrPriceCompareySOrXSAndSeconds)
                    {
                        // The seconds variant maps slot 1 to greate the same way as the branch
                        // above, and slot 1 is again left out of the output.
                        if (item.ConditionData.paramList[1].type == ConditionParamType.ActiveGreatePriceLine)
                        {
                            item2.greate = true;
                        }
                        else if (item.ConditionData.paramList[1].type == ConditionParamType.ActiveAllowPriceLine)
                        {
                            item2.greate = false;
                        }
                    }
                    else
                    {
                        // Every other condition type passes slot 1 through unchanged as the second
                        // output parameter, for example the KD and MACD slot-1 types.
                        item2.paramList.Add(conditionParamValue);
                    }
                }
                // Slot 2 is appended only when it is set. Among the factory defaults, that is the
                // SecondValue of the seconds variants.
                if (item.ConditionData.paramList[2].type != ConditionParamType.None)
                {
                    ConditionParamValue conditionParamValue2 = new ConditionParamValue();
                    if (!item.TimeText)
                    {
                        // With TimeText false, the text is read as an integer and multiplied by
                        // 60, so 2 becomes 120. int.Parse rejects decimals such as 1.5, and
                        // numbers outside the int range.
                        int num3 = int.Parse(item.ConditionData.paramList[2].value) * 60;
                        conditionParamValue2.value = num3.ToString();
                    }
                    else
                    {
                        // With TimeText true, the stored text is copied without parsing, so any
                        // format reaches the output as is.
                        conditionParamValue2.value = item.ConditionData.paramList[2].value;
                    }
                    // The slot-2 type is copied unchanged. Only the value may be scaled.
                    conditionParamValue2.type = item.ConditionData.paramList[2].type;
                    item2.paramList.Add(conditionParamValue2);
                }
                // A non-None slot 3 marks a date-time condition. It overrides every parameter
                // already produced for this entity.
                if (item.ConditionData.paramList[3].type != ConditionParamType.None)
                {
                    ConditionParamValue conditionParamValue3 = new ConditionParamValue();
                    // Slashes are replaced with dashes before Convert.ToDateTime reads the date.
                    // Only the date part is kept, and it is reformatted as yyyy-MM-dd.
                    string value2 = item.ConditionData.paramList[3].value.ToString().Replace("/", "-");
                    // The time of day comes from the raw slot 0 value, not from the converted
                    // first output parameter. With slot 0 at 00:00:00, the result is midnight of
                    // the slot-3 date.
                    string s = Convert.ToDateTime(value2).ToString("yyyy-MM-dd") + " " + item.ConditionData.paramList[0].value;
                    Convert.ToDateTime(s);
                    // DateTime.Parse reads the combined text. A slot 0 value that is not a valid
                    // time makes it throw FormatException.
                    DateTime dateTime = DateTime.Parse(s);
                    // The combined moment goes through ClientUtils.DateTimeToLongDate, and its
                    // string form is stored with type DateTimeConditionType.
                    conditionParamValue3.value = ClientUtils.DateTimeToLongDate(dateTime).ToString();
                    conditionParamValue3.type = ConditionParamType.DateTimeConditionType;
                    // Assigning a new list drops the slot 0, 1 and 2 parameters already added, so
                    // a date-time condition ends up with exactly one parameter.
                    item2.paramList = new List<ConditionParamValue>();
                    item2.paramList.Add(conditionParamValue3);
                }
                // Exactly one ConditionData is added per input entity, so the output keeps the
                // input's order and count.
                list.Add(item2);
            }
            // An empty input returns an empty list. A null input throws when the loop starts.
            return list;
        }
    }
}
