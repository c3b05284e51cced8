/*
 * Serializable data holders that pair a slot id with per-level minimum and maximum bets. The
 * parameterless constructors keep the field defaults: the "default" slot, an empty list and level
 * 0.
 */
using System.Collections.Generic;

namespace Assets.Main.src.app.model.server.bets
{
    [System.Serializable]
    public class BetsConfigDefinitionVo
    {
        public string SlotId = "default";
        public List<BetsConfigVo> BetsConfigList = new List<BetsConfigVo>();
        public BetsConfigDefinitionVo()
        {

        }
        /// <summary>
        /// Keeps a reference to the given list rather than copying it.
        /// </summary>
        public BetsConfigDefinitionVo(string slotId,List<BetsConfigVo> betsConfigList)
        {
            SlotId = slotId;
            BetsConfigList = betsConfigList;
        }
    }

    [System.Serializable]
    public class BetsConfigVo
    {
        public long Level = 0;
        public long MinBet;
        public long MaxBet;

        public BetsConfigVo()
        {

        }
        public BetsConfigVo(long level, long minBet, long maxBet)
        {
            this.Level = level;
            this.MinBet = minBet;
            this.MaxBet = maxBet;
        }
    }
}
