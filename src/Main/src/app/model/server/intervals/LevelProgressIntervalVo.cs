/*
 * Computes a value that grows with player level from a list of intervals, each with an upper level
 * limit, a step in levels and an increase per step. A level belongs to the first interval whose
 * limit it does not exceed, the full steps of earlier intervals are summed recursively, and levels
 * past the last limit are clamped to it. Example with {10, 2, 5} and {30, 5, 10}: the first
 * interval gives 10 / 2 = 5 steps of 5, which is 25, and level 22 gives 25 + ((22 - 10) / 5) * 10
 * = 45.
 */
using Assets.Main.src.app.components;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Assets.Main.src.app.model.server.intervals
{
    public class LevelProgressIntervalVo
    {
        public int IntervalLimit = 0;
        public long Step = 0;
        public long StepIncrease = 0;
        public LevelProgressIntervalVo()
        {

        }
        public LevelProgressIntervalVo(int intervalLimit, long step, long stepIncrease)
        {
            this.IntervalLimit = intervalLimit;
            this.Step = step;
            this.StepIncrease = stepIncrease;
        }

        /// <summary>
        /// Returns the number of whole steps inside interval i, counted from the previous limit or
        /// from 0 for the first interval. Returns -1 when i is past the end of the list, and 1 for
        /// the first interval when its limit or step is not positive.
        /// </summary>
        private static int GetSegmentsCountByIntervalIndexFromIntervalList(int i, List<LevelProgressIntervalVo> intervalList)
        {
            if (intervalList.Count > i)
            {
                if (i >= 1)
                {
                    return (int)Mathf.Floor((float)(intervalList[i].IntervalLimit - intervalList[i - 1].IntervalLimit) / (float)intervalList[i].Step);
                }
                else
                {                    
                    if (intervalList[i].IntervalLimit > 0 && intervalList[i].Step > 0)
                    {
                        return (int)Mathf.Floor((float)intervalList[i].IntervalLimit / (float)intervalList[i].Step);
                    }
                    else
                    {
                        return 1;                        
                    }                    
                }
            }
            return -1;
        }        
        /// <summary>
        /// Total increase accumulated by the end of interval i. With the example list, index 0
        /// gives 5 * 5 = 25 and index 1 gives 25 + 4 * 10 = 65.
        /// </summary>
        private static long GetStepIncreaseLimitByIntervalIndex(int i, List<LevelProgressIntervalVo> intervalList)
        {
            if (intervalList.Count > i)
            {
                if (i >= 1)
                {
                    return GetStepIncreaseLimitByIntervalIndex(i - 1, intervalList) + GetSegmentsCountByIntervalIndexFromIntervalList(i,intervalList) * intervalList[i].StepIncrease;
                }
                return GetSegmentsCountByIntervalIndexFromIntervalList(i, intervalList) * intervalList[i].StepIncrease;
            }
            return -1;
        }

        /// <summary>
        /// A linear search, so limits are expected in ascending order. Returns -1 when the level
        /// exceeds every limit or the list is empty.
        /// </summary>
        private static int GetIntervalIndexByPlayerLevel(int playerLevel, List<LevelProgressIntervalVo> intervalList)
        {
            int index = -1;
            for (int i = 0; i < intervalList.Count; i++)
            {
                if (playerLevel <= intervalList[i].IntervalLimit)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        public static long GetIntervalValueByPlayerLevel(int playerLevel, List<LevelProgressIntervalVo> intervalList)
        {
            long value = 0;

            //implementacia pre posledny interval (prekonanie max levela a intervalu)
            int intervalIndex = GetIntervalIndexByPlayerLevel(playerLevel, intervalList);
            // Above the last limit, for example level 50 with limits 10 and 30, the level is
            // clamped to 30, giving 25 + (20 / 5) * 10 = 65, the full total.
            if (intervalIndex < 0)
            {
                if (intervalList.Count > 0)
                {
                    playerLevel = intervalList[intervalList.Count - 1].IntervalLimit;
                    intervalIndex = GetIntervalIndexByPlayerLevel(playerLevel, intervalList);
                }
                else
                {
                    AnalyticsWrapper.TrackException("LevelProgressIntervalVo/" + MethodBase.GetCurrentMethod().Name + "/ error: nemam definiciu intervalu" + playerLevel);
                    return 0;
                }
            }

            if (intervalList.Count > intervalIndex)
            {
                if (intervalIndex >= 1)
                {
                    // Long integer division drops partial steps: level 22 in the example's second
                    // interval counts 12 / 5 = 2 steps.
                    value = GetStepIncreaseLimitByIntervalIndex(intervalIndex - 1, intervalList) + ((playerLevel - intervalList[intervalIndex - 1].IntervalLimit) / intervalList[intervalIndex].Step) * intervalList[intervalIndex].StepIncrease;
                }
                else if (intervalIndex == 0)
                {
                    value = (1 / intervalList[intervalIndex].Step) * intervalList[intervalIndex].StepIncrease;
                }
                else
                {
                    AnalyticsWrapper.TrackException("LevelProgressIntervalVo/" + MethodBase.GetCurrentMethod().Name + "/ error: GetIntervalIndexByPlayerLevel(playerLevel); je zaporne" + playerLevel);
                }
            }           

            return value;
        }
    }
}
