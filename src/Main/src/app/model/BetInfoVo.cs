/*
 * Serializable bet limits and three bet lists for the slot named by SlotDefinitionId. The lists
 * start empty, so a new instance never has null lists.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.src.app.model
{
    [Serializable]
    public class BetInfoVo
    {
        public String SlotDefinitionId;

        public long MinBet;
        public long MaxBet;
        public long MaxSuperBet;

        public List<long> BetListAll = new List<long>();
        public List<long> BetListByLevel = new List<long>();
        public List<long> BetListSuperBet = new List<long>();
    }
}
