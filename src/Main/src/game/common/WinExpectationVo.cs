/*
 * Holds the weighted multiplier tables for a set of slot games, plus the value objects that
 * describe one planned win. Each static factory builds three WinExpectationVo entries, for
 * BrainType 1, 2 and 3, in that order. Each entry carries an ordered list of MultiplierChanceVo
 * weights. The factory then passes the finished list through RecountWinExpectationsList, which
 * sets every entry's SumCount to the running total of Count, so the last entry in each list holds
 * the table's whole weight. Every call builds new objects, so changing a returned table never
 * affects another call. The WinPrototypeVo classes are plain data holders: a base class with
 * symbol types, a win flag and a bet multiplier, and one subclass per game that adds its own
 * flags.
 */
using System;
using System.Collections.Generic;


namespace Assets.Main.src.game.common
{

    /// <summary>
    /// One brain type's weight table. The order of MultiplierChanceList matters, because
    /// RecountWinExpectationsList builds SumCount from the first entry to the last.
    /// </summary>
    [Serializable]
    public class WinExpectationVo
    {
        /// <summary>
        /// Brain Types goes from 1 (full bankroll/low wagger) to 3 (low bankroll/high wagger).
        /// </summary>
        public int BrainType;

        /// <summary>
        /// Each entry's SumCount depends on every entry before it. Inserting, removing, reordering
        /// or re-weighting entries after a factory returns leaves SumCount stale, and the recount
        /// method is private, so only the factories in this class can refresh it.
        /// </summary>
        public List<MultiplierChanceVo> MultiplierChanceList;


        /// <summary>
        /// Stores the given list reference as it is, with no copy and no null check, and BrainType
        /// is not range-checked. A null list would make RecountWinExpectationsList throw when it
        /// reads Count.
        /// </summary>
        public WinExpectationVo(int brainType, List<MultiplierChanceVo> multiplierChanceList)
        {
            BrainType = brainType;
            MultiplierChanceList = multiplierChanceList;
        }


        /// <summary>
        /// Builds the Sizzling table. Brain 1's weights sum to 403, and its 1x to 4x entries hold
        /// 320 of them: SumCount reaches 80, 160, 240, 320 before the rarer entries from 5x up to
        /// 100x. Brain 2 spreads less weight on 2x to 4x and totals 266. Brain 3 keeps only 1x to
        /// 4x with weights 150, 150, 35, 35, which gives SumCount 150, 300, 335, 370.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsSizzling()
        {
            // The entries are written in BrainType order 1, 2, 3, so in this list the index equals
            // BrainType minus one. Nothing in the code enforces that link; it holds only because
            // of how the list is written.
            List<WinExpectationVo> winExpectationsList = new List<WinExpectationVo>
            {
                new WinExpectationVo
                    (
                        1,
                        new List<MultiplierChanceVo>
                        {
                            new MultiplierChanceVo(1f,80),
                            new MultiplierChanceVo(2f,80),
                            new MultiplierChanceVo(3f,80),
                            new MultiplierChanceVo(4f,80),
                            new MultiplierChanceVo(5f,9),
                            new MultiplierChanceVo(6f,9),
                            new MultiplierChanceVo(7f,9),
                            new MultiplierChanceVo(8f,9),
                            new MultiplierChanceVo(9f,9),
                            new MultiplierChanceVo(10f,9),
                            new MultiplierChanceVo(15f,9),
                            new MultiplierChanceVo(20f,13),
                            new MultiplierChanceVo(30f,3),
                            new MultiplierChanceVo(40f,3),
                            new MultiplierChanceVo(100f,1)
                        }
                    ),

                new WinExpectationVo
                    (
                        2,
                        new List<MultiplierChanceVo>
                        {
                            new MultiplierChanceVo(1,80),
                            new MultiplierChanceVo(2f,60),
                            new MultiplierChanceVo(3f,40),
                            new MultiplierChanceVo(4f,40),
                            new MultiplierChanceVo(5f,3),
                            new MultiplierChanceVo(6f,3),
                            new MultiplierChanceVo(7f,3),
                            new MultiplierChanceVo(8f,3),
                            new MultiplierChanceVo(9f,3),
                            new MultiplierChanceVo(10f,3),
                            new MultiplierChanceVo(15f,3),
                            new MultiplierChanceVo(20f,14),
                            new MultiplierChanceVo(30f,5),
                            new MultiplierChanceVo(40f,5),
                            new MultiplierChanceVo(100f,1)
                        }
                    ),

                new WinExpectationVo
                    (
                        3,
                        new List<MultiplierChanceVo>
                        {
                            new MultiplierChanceVo(1f,150),
                            new MultiplierChanceVo(2f,150),
                            new MultiplierChanceVo(3f,35),
                            new MultiplierChanceVo(4f,35)
                        }
                    )
            };


            // The recount runs only after the whole list exists, because each SumCount is derived
            // from the entry before it. The same list object is returned with its entries updated
            // in place.
            return RecountWinExpectationsList(winExpectationsList);
        }


        
        /// <summary>
        /// Builds the ChipRunner table, whose positive multipliers climb from 2x to 60x. Brain 1's
        /// SumCounts run 40, 120, 240, 242, 252, 256, 258, 259, 260, 261, 267. The last entry, the
        /// -1, still adds its weight of 6 to the running total like any other entry. Brain 2 totals
        /// 189, with the same -1 entry last. Brain 3 has no negative entry and stops at 8x, giving
        /// SumCount 100, 200, 225.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsChipRunner()
        {
            List<WinExpectationVo> winExpectationsList = new List<WinExpectationVo>
                {
                    new WinExpectationVo
                        (
                            1,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(2f,40),
                                new MultiplierChanceVo(4f,80),
                                new MultiplierChanceVo(8f,120),
                                new MultiplierChanceVo(12f,2),
                                new MultiplierChanceVo(16f,10),
                                new MultiplierChanceVo(20f,4),
                                new MultiplierChanceVo(24f,2),
                                new MultiplierChanceVo(32f,1),
                                new MultiplierChanceVo(40f,1),
                                new MultiplierChanceVo(60f,1),
                                new MultiplierChanceVo(-1f,6) //CHIP CHANCE
                            }
                        ),

                    new WinExpectationVo
                        (
                            2,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(2f,40),
                                new MultiplierChanceVo(4f,60),
                                new MultiplierChanceVo(8f,60),
                                new MultiplierChanceVo(12f,4),
                                new MultiplierChanceVo(16f,10),
                                new MultiplierChanceVo(20f,4),
                                new MultiplierChanceVo(24f,2),
                                new MultiplierChanceVo(32f,1),
                                new MultiplierChanceVo(40f,1),
                                new MultiplierChanceVo(60f,1),
                                new MultiplierChanceVo(-1f,6) //CHIP CHANCE
                            }
                        ),

                    new WinExpectationVo
                        (
                            3,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(2f,100),
                                new MultiplierChanceVo(4f,100),
                                new MultiplierChanceVo(8f,25)
                            }
                        )
                };


            // At this point every entry's SumCount is filled in; before this call every SumCount
            // is 0, the constructor default.
            return RecountWinExpectationsList(winExpectationsList);
        }

        
        
        /// <summary>
        /// Builds the Multiplay81 table. Its brain 1 and brain 2 entries match Sizzling up to 20x;
        /// the tail then runs 25x to 40x in steps of 5 and ends at 60x instead of 100x. Brain 1
        /// totals 405: 320 on 1x to 4x, 63 on 5x to 15x, 13 on 20x, 8 on 25x to 40x and 1 on 60x.
        /// Brain 2 totals 278. Brain 3 has four entries, giving SumCount 200, 320, 440, 560.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsMultiplay81()
        {
            List<WinExpectationVo> winExpectationsList = new List<WinExpectationVo>
                {
                    new WinExpectationVo
                        (
                            1,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(1f,80),
                                new MultiplierChanceVo(2f,80),
                                new MultiplierChanceVo(3f,80),
                                new MultiplierChanceVo(4f,80),
                                new MultiplierChanceVo(5f,9),
                                new MultiplierChanceVo(6f,9),
                                new MultiplierChanceVo(7f,9),
                                new MultiplierChanceVo(8f,9),
                                new MultiplierChanceVo(9f,9),
                                new MultiplierChanceVo(10f,9),
                                new MultiplierChanceVo(15f,9),
                                new MultiplierChanceVo(20f,13),
                                new MultiplierChanceVo(25f,2),
                                new MultiplierChanceVo(30f,2),
                                new MultiplierChanceVo(35f,2),
                                new MultiplierChanceVo(40f,2),
                                new MultiplierChanceVo(60f,1)
                            }
                        ),

                    new WinExpectationVo
                        (
                            2,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(1f,80),
                                new MultiplierChanceVo(2f,60),
                                new MultiplierChanceVo(3f,40),
                                new MultiplierChanceVo(4f,40),
                                new MultiplierChanceVo(5f,3),
                                new MultiplierChanceVo(6f,3),
                                new MultiplierChanceVo(7f,3),
                                new MultiplierChanceVo(8f,3),
                                new MultiplierChanceVo(9f,3),
                                new MultiplierChanceVo(10f,3),
                                new MultiplierChanceVo(15f,3),
                                new MultiplierChanceVo(20f,14),
                                new MultiplierChanceVo(25f,3),
                                new MultiplierChanceVo(30f,3),
                                new MultiplierChanceVo(35f,3),
                                new MultiplierChanceVo(40f,3),
                                new MultiplierChanceVo(60f,1)
                            }
                        ),

                    new WinExpectationVo
                        (
                            3,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(1f,200),
                                new MultiplierChanceVo(2f,120),
                                new MultiplierChanceVo(3f,120),
                                new MultiplierChanceVo(4f,120)
                            }
                        )
                };


            // Same final step as every factory here: fill SumCount in place and hand back the same
            // list.
            return RecountWinExpectationsList(winExpectationsList);
        }


        
        /// <summary>
        /// Builds the Books table, the first here to use half-step multipliers and a 0.5x entry.
        /// Brain 1's SumCounts are 40, 120, 200, 280, 360, 400, 440, 480, 490, 500, 511, and the -1
        /// entry lifts the total to 517. Brain 2 totals 40+60+40*3+20*3+9+10+10+6 = 315. Brain 3
        /// drops the negative entry, tops out at 4x and reaches a SumCount of 350.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsBooks()
        {
            List<WinExpectationVo> winExpectationsList = new List<WinExpectationVo>
                {
                    new WinExpectationVo
                        (
                            1,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,40),
                                new MultiplierChanceVo(1f,80),
                                new MultiplierChanceVo(1.5f,80),
                                new MultiplierChanceVo(2f,80),
                                new MultiplierChanceVo(2.5f,80),
                                new MultiplierChanceVo(3f,40),
                                new MultiplierChanceVo(4f,40),
                                new MultiplierChanceVo(5f,40),
                                new MultiplierChanceVo(10f,10),
                                new MultiplierChanceVo(15f,10),
                                new MultiplierChanceVo(20f,11),
                                new MultiplierChanceVo(-1f,6)
                            }
                        ),

                    new WinExpectationVo
                        (
                            2,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,40),
                                new MultiplierChanceVo(1f,60),
                                new MultiplierChanceVo(1.5f,40),
                                new MultiplierChanceVo(2f,40),
                                new MultiplierChanceVo(2.5f,40),
                                new MultiplierChanceVo(3f,20),
                                new MultiplierChanceVo(4f,20),
                                new MultiplierChanceVo(5f,20),
                                new MultiplierChanceVo(10f,9),
                                new MultiplierChanceVo(15f,10),
                                new MultiplierChanceVo(20f,10),
                                new MultiplierChanceVo(-1f,6)
                            }
                        ),

                    new WinExpectationVo
                        (
                            3,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,70),
                                new MultiplierChanceVo(1f,60),
                                new MultiplierChanceVo(1.5f,60),
                                new MultiplierChanceVo(2f,40),
                                new MultiplierChanceVo(2.5f,40),
                                new MultiplierChanceVo(3f,40),
                                new MultiplierChanceVo(4f,40)
                            }
                        )
                };


            // The recount gives each of the three lists its own running total; totals never carry
            // over from one BrainType to the next.
            return RecountWinExpectationsList(winExpectationsList);
        }


        
        /// <summary>
        /// Builds the Lucky table. The leading entries, from 0.1x to 0.9x in brain 1 and 2 (0.1x to
        /// 0.8x in brain 3, where the written comment stops), carry the existing comment. In brain
        /// 1 those nine entries take SumCount 20 to 180 of a 546 total, which ends with the -1
        /// entry. Brain 2 halves the low weights and totals 304. Brain 3's weights are 100 each for
        /// 0.1x to 0.8x (SumCount 100 to 800), then 20 each for 0.9x, 1x, 1.5x, 2x and 4x (820 to
        /// 900). So 800 of brain 3's 900 weight sits below 0.9x.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsLucky()
        {
            List<WinExpectationVo> winExpectationsList = new List<WinExpectationVo>
                {
                    new WinExpectationVo
                        (
                            1,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.1f,20), //0 WIN RESPIN
                                new MultiplierChanceVo(0.2f,20), //0 WIN RESPIN
                                new MultiplierChanceVo(0.3f,20), //0 WIN RESPIN
                                new MultiplierChanceVo(0.4f,20), //0 WIN RESPIN
                                new MultiplierChanceVo(0.5f,20), //0 WIN RESPIN
                                new MultiplierChanceVo(0.6f,20), //0 WIN RESPIN
                                new MultiplierChanceVo(0.7f,20), //0 WIN RESPIN
                                new MultiplierChanceVo(0.8f,20), //0 WIN RESPIN
                                new MultiplierChanceVo(0.9f,20), //0 WIN RESPIN
                                new MultiplierChanceVo(1f,50),
                                new MultiplierChanceVo(1.5f,50),
                                new MultiplierChanceVo(2f,80),
                                new MultiplierChanceVo(4f,120),
                                new MultiplierChanceVo(6f,9),
                                new MultiplierChanceVo(8f,9),
                                new MultiplierChanceVo(10f,9),
                                new MultiplierChanceVo(12f,9),
                                new MultiplierChanceVo(16f,6),
                                new MultiplierChanceVo(20f,10),
                                new MultiplierChanceVo(30f,5),
                                new MultiplierChanceVo(40f,3),
                                new MultiplierChanceVo(-1f,6) //FEATURE
                            }
                        ),

                    new WinExpectationVo
                        (
                            2,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.1f,10), //0 WIN RESPIN
                                new MultiplierChanceVo(0.2f,10), //0 WIN RESPIN
                                new MultiplierChanceVo(0.3f,10), //0 WIN RESPIN
                                new MultiplierChanceVo(0.4f,10), //0 WIN RESPIN
                                new MultiplierChanceVo(0.5f,10), //0 WIN RESPIN
                                new MultiplierChanceVo(0.6f,10), //0 WIN RESPIN
                                new MultiplierChanceVo(0.7f,10), //0 WIN RESPIN
                                new MultiplierChanceVo(0.8f,10), //0 WIN RESPIN
                                new MultiplierChanceVo(0.9f,10), //0 WIN RESPIN
                                new MultiplierChanceVo(1f,30),
                                new MultiplierChanceVo(1.5f,30),
                                new MultiplierChanceVo(2f,40),
                                new MultiplierChanceVo(4f,60),
                                new MultiplierChanceVo(6f,6),
                                new MultiplierChanceVo(8f,6),
                                new MultiplierChanceVo(10f,6),
                                new MultiplierChanceVo(12f,6),
                                new MultiplierChanceVo(16f,6),
                                new MultiplierChanceVo(20f,10),
                                new MultiplierChanceVo(30f,5),
                                new MultiplierChanceVo(40f,3),
                                new MultiplierChanceVo(-1f,6) //FEATURE
                            }
                        ),

                    new WinExpectationVo
                        (
                            3,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.1f,100), //0 WIN RESPIN
                                new MultiplierChanceVo(0.2f,100), //0 WIN RESPIN
                                new MultiplierChanceVo(0.3f,100), //0 WIN RESPIN
                                new MultiplierChanceVo(0.4f,100), //0 WIN RESPIN
                                new MultiplierChanceVo(0.5f,100), //0 WIN RESPIN
                                new MultiplierChanceVo(0.6f,100), //0 WIN RESPIN
                                new MultiplierChanceVo(0.7f,100), //0 WIN RESPIN
                                new MultiplierChanceVo(0.8f,100), //0 WIN RESPIN
                                new MultiplierChanceVo(0.9f,20),
                                new MultiplierChanceVo(1f,20),
                                new MultiplierChanceVo(1.5f,20),
                                new MultiplierChanceVo(2f,20),
                                new MultiplierChanceVo(4f,20)
                            }
                        )
                };


            // Brain 3 here has no negative entry, as in every factory in this file that uses one.
            return RecountWinExpectationsList(winExpectationsList);
        }


        /// <summary>
        /// Builds the JokerPlus2 table. Above 4x its multipliers are 6, 9, 12, 18, 20, 27, 30, 54
        /// and 66, and none of its brains has a negative entry. Brain 1 totals 383: 320 on 1x to
        /// 4x, then 12, 10, 10, 5, 15, 5, 2, 2, 2. Brain 2 totals 264. Brain 3 gives SumCount 100,
        /// 150, 200, 250, so half its weight falls on 2x to 4x.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsJokerPlus2()
        {
            List<WinExpectationVo> winExpectationsList = new List<WinExpectationVo>
                {
                    new WinExpectationVo
                        (
                            1,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(1f,80),
                                new MultiplierChanceVo(2f,80),
                                new MultiplierChanceVo(3f,80),
                                new MultiplierChanceVo(4f,80),
                                new MultiplierChanceVo(6f,12),
                                new MultiplierChanceVo(9f,10),
                                new MultiplierChanceVo(12f,10),
                                new MultiplierChanceVo(18f,5),
                                new MultiplierChanceVo(20f,15),
                                new MultiplierChanceVo(27f,5),
                                new MultiplierChanceVo(30f,2),
                                new MultiplierChanceVo(54f,2),
                                new MultiplierChanceVo(66f,2)
                            }
                        ),

                    new WinExpectationVo
                        (
                            2,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(1f,80),
                                new MultiplierChanceVo(2f,60),
                                new MultiplierChanceVo(3f,40),
                                new MultiplierChanceVo(4f,40),
                                new MultiplierChanceVo(6f,6),
                                new MultiplierChanceVo(9f,5),
                                new MultiplierChanceVo(12f,5),
                                new MultiplierChanceVo(18f,3),
                                new MultiplierChanceVo(20f,15),
                                new MultiplierChanceVo(27f,4),
                                new MultiplierChanceVo(30f,2),
                                new MultiplierChanceVo(54f,2),
                                new MultiplierChanceVo(66f,2)
                            }                            
                        ),

                    new WinExpectationVo
                        (
                            3,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(1f,100),
                                new MultiplierChanceVo(2f,50),
                                new MultiplierChanceVo(3f,50),
                                new MultiplierChanceVo(4f,50)
                            }                              
                        )
                };


            // Every entry's SumCount is updated in place, and the returned list is the one built
            // above.
            return RecountWinExpectationsList(winExpectationsList);
        }

        /// <summary>
        /// Builds the JokerStrong table, which ends brain 1 and brain 2 with two negative entries,
        /// -1 and -2. Brain 1 follows Sizzling up to 9x, then cuts 10x and 15x to weight 3 and 40x
        /// to weight 1. Its SumCount reaches 389 at 100x, then 394 and 399 across the two negative
        /// entries. Brain 2 reaches 261 at 100x, then 271 and 274, so there -1 outweighs -2. Brain
        /// 3 matches Sizzling's: 150, 300, 335, 370.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsJokerStrong()
        {
            List<WinExpectationVo> winExpectationsList = new List<WinExpectationVo>
                {
                    new WinExpectationVo
                        (
                            1,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(1f,80),
                                new MultiplierChanceVo(2f,80),
                                new MultiplierChanceVo(3f,80),
                                new MultiplierChanceVo(4f,80),
                                new MultiplierChanceVo(5f,9),
                                new MultiplierChanceVo(6f,9),
                                new MultiplierChanceVo(7f,9),
                                new MultiplierChanceVo(8f,9),
                                new MultiplierChanceVo(9f,9),
                                new MultiplierChanceVo(10f,3),
                                new MultiplierChanceVo(15f,3),
                                new MultiplierChanceVo(20f,13),
                                new MultiplierChanceVo(30f,3),
                                new MultiplierChanceVo(40f,1),
                                new MultiplierChanceVo(100f,1),
                                new MultiplierChanceVo(-1f,5), //low FEATURE
                                new MultiplierChanceVo(-2f,5) //HIGH FEATURE
                            }
                        ),

                    new WinExpectationVo
                        (
                            2,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(1f,80),
                                new MultiplierChanceVo(2f,60),
                                new MultiplierChanceVo(3f,40),
                                new MultiplierChanceVo(4f,40),
                                new MultiplierChanceVo(5f,3),
                                new MultiplierChanceVo(6f,3),
                                new MultiplierChanceVo(7f,3),
                                new MultiplierChanceVo(8f,3),
                                new MultiplierChanceVo(9f,3),
                                new MultiplierChanceVo(10f,3),
                                new MultiplierChanceVo(15f,3),
                                new MultiplierChanceVo(20f,15),
                                new MultiplierChanceVo(30f,3),
                                new MultiplierChanceVo(40f,1),
                                new MultiplierChanceVo(100f,1),
                                new MultiplierChanceVo(-1f,10), //low FEATURE
                                new MultiplierChanceVo(-2f,3) //HIGH FEATURE
                            }
                        ),

                    new WinExpectationVo
                        (
                            3,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(1f,150),
                                new MultiplierChanceVo(2f,150),
                                new MultiplierChanceVo(3f,35),
                                new MultiplierChanceVo(4f,35)
                            }
                        )
                };


            // The two negative entries sit last, so they occupy the top of each running total: 389
            // to 399 in brain 1.
            return RecountWinExpectationsList(winExpectationsList);
        }


        /// <summary>
        /// Builds the Tigers table, with half-steps below 2x and two negative entries, -1 and -2,
        /// at the end of brain 1 and brain 2. Brain 1's SumCount is 50, 100, 175, 250, 325, 400
        /// through 4x, reaches 441 at 60x, then 447 and 451. Brain 2 totals 282, with 269 before
        /// the negative entries. Brain 3 puts 140 of its 370 weight on 1x: SumCount 30, 170, 220,
        /// 270, 320, 370.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsTigers()
        {
            List<WinExpectationVo> winExpectationsList = new List<WinExpectationVo>
                {
                    new WinExpectationVo
                        (
                            1,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,50),
                                new MultiplierChanceVo(1f,50),
                                new MultiplierChanceVo(1.5f,75),
                                new MultiplierChanceVo(2f,75),
                                new MultiplierChanceVo(3f,75),
                                new MultiplierChanceVo(4f,75),
                                new MultiplierChanceVo(5f,5),
                                new MultiplierChanceVo(6f,5),
                                new MultiplierChanceVo(9f,5),
                                new MultiplierChanceVo(10f,5),
                                new MultiplierChanceVo(12f,5),
                                new MultiplierChanceVo(15f,5),
                                new MultiplierChanceVo(20f,9),
                                new MultiplierChanceVo(40f,1),
                                new MultiplierChanceVo(60f,1),
                                new MultiplierChanceVo(-1f,6), //TIGERS
                                new MultiplierChanceVo(-2f,4) //TIGER EYE
                            }
                        ),

                    new WinExpectationVo
                        (
                            2,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,50),
                                new MultiplierChanceVo(1f,30),
                                new MultiplierChanceVo(1.5f,40),
                                new MultiplierChanceVo(2f,40),
                                new MultiplierChanceVo(3f,40),
                                new MultiplierChanceVo(4f,40),
                                new MultiplierChanceVo(5f,3),
                                new MultiplierChanceVo(6f,3),
                                new MultiplierChanceVo(9f,3),
                                new MultiplierChanceVo(10f,3),
                                new MultiplierChanceVo(12f,3),
                                new MultiplierChanceVo(15f,3),
                                new MultiplierChanceVo(20f,9),
                                new MultiplierChanceVo(40f,1),
                                new MultiplierChanceVo(60f,1),
                                new MultiplierChanceVo(-1f,10), //TIGERS
                                new MultiplierChanceVo(-2f,3) //TIGER EYE
                            }                   
                        ),

                    new WinExpectationVo
                        (
                            3,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,30),
                                new MultiplierChanceVo(1f,140),
                                new MultiplierChanceVo(1.5f,50),
                                new MultiplierChanceVo(2f,50),
                                new MultiplierChanceVo(3f,50),
                                new MultiplierChanceVo(4f,50)
                            }
                        )
                };


            // The recount covers the negative entries too, since it handles every entry the same
            // way whatever its Multiplier.
            return RecountWinExpectationsList(winExpectationsList);
        }


        /// <summary>
        /// Builds the Hunters table, the longest brain 1 list here at 20 entries. Its positive
        /// entries run from 0.5x to 60x, followed by -1 and -2 with weight 6 each. Brain 1's
        /// SumCount reaches 370 at 4x, 420 at 60x, then 426 and 432. Brain 2 totals 299, with 284
        /// before its -1 (weight 10) and -2 (weight 5). Brain 3 gives SumCount 60, 140, 220, 270,
        /// 320, 360.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsHunters()
        {
            List<WinExpectationVo> winExpectationsList = new List<WinExpectationVo>
                {
                    new WinExpectationVo
                        (
                            1,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,50),
                                new MultiplierChanceVo(1f,40),
                                new MultiplierChanceVo(1.5f,70),
                                new MultiplierChanceVo(2f,70),
                                new MultiplierChanceVo(3f,70),
                                new MultiplierChanceVo(4f,70),
                                new MultiplierChanceVo(5f,5),
                                new MultiplierChanceVo(6f,5),
                                new MultiplierChanceVo(8f,5),
                                new MultiplierChanceVo(9f,5),
                                new MultiplierChanceVo(10f,5),
                                new MultiplierChanceVo(12f,4),
                                new MultiplierChanceVo(15f,4),
                                new MultiplierChanceVo(20f,4),
                                new MultiplierChanceVo(24f,4),
                                new MultiplierChanceVo(30f,4),
                                new MultiplierChanceVo(40f,4),
                                new MultiplierChanceVo(60f,1),
                                new MultiplierChanceVo(-1f,6), //HUNTERS
                                new MultiplierChanceVo(-2f,6) //MONKEY
                            }
                        ),

                    new WinExpectationVo
                        (
                            2,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,50),
                                new MultiplierChanceVo(1f,40),
                                new MultiplierChanceVo(1.5f,50),
                                new MultiplierChanceVo(2f,35),
                                new MultiplierChanceVo(3f,35),
                                new MultiplierChanceVo(4f,35),
                                new MultiplierChanceVo(5f,4),
                                new MultiplierChanceVo(6f,4),
                                new MultiplierChanceVo(8f,4),
                                new MultiplierChanceVo(9f,4),
                                new MultiplierChanceVo(10f,4),
                                new MultiplierChanceVo(12f,3),
                                new MultiplierChanceVo(15f,3),
                                new MultiplierChanceVo(20f,3),
                                new MultiplierChanceVo(24f,3),
                                new MultiplierChanceVo(30f,3),
                                new MultiplierChanceVo(40f,3),
                                new MultiplierChanceVo(60f,1),
                                new MultiplierChanceVo(-1f,10), //HUNTERS
                                new MultiplierChanceVo(-2f,5) //MONKEY
                            }
                        ),

                    new WinExpectationVo
                        (
                            3,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,60),
                                new MultiplierChanceVo(1f,80),
                                new MultiplierChanceVo(1.5f,80),
                                new MultiplierChanceVo(2f,50),
                                new MultiplierChanceVo(3f,50),
                                new MultiplierChanceVo(4f,40)
                            }                                
                        )
                };


            // The returned list holds fresh objects, so callers may change them without affecting
            // later calls to this factory.
            return RecountWinExpectationsList(winExpectationsList);
        }



        /// <summary>
        /// Builds the MegaJoker table, which has no negative entries and reaches 80x in brain 1 and
        /// brain 2. Brain 1 totals 464: 400 on 0.5x to 4x, 42 on 5x to 15x, 15 on 20x, 2 on 25x and
        /// 1 each on 30x, 40x, 50x, 60x and 80x. Brain 2 totals 294. Brain 3 weights its six
        /// entries equally at 50, so SumCount steps 50, 100, 150, 200, 250, 300.
        /// </summary>
        public static List<WinExpectationVo> CreateWinExpectationsMegaJoker()
        {
            List<WinExpectationVo> winExpectationsList = new List<WinExpectationVo>
                {
                    new WinExpectationVo
                        (
                            1,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,40),
                                new MultiplierChanceVo(1f,40),
                                new MultiplierChanceVo(1.5f,80),
                                new MultiplierChanceVo(2f,80),
                                new MultiplierChanceVo(3f,80),
                                new MultiplierChanceVo(4f,80),
                                new MultiplierChanceVo(5f,6),
                                new MultiplierChanceVo(6f,6),
                                new MultiplierChanceVo(8f,6),
                                new MultiplierChanceVo(9f,6),
                                new MultiplierChanceVo(10f,6),
                                new MultiplierChanceVo(12f,6),
                                new MultiplierChanceVo(15f,6),
                                new MultiplierChanceVo(20f,15),
                                new MultiplierChanceVo(25f,2),
                                new MultiplierChanceVo(30f,1),
                                new MultiplierChanceVo(40f,1),
                                new MultiplierChanceVo(50f,1),
                                new MultiplierChanceVo(60f,1),
                                new MultiplierChanceVo(80f,1)
                            }
                        ),

                    new WinExpectationVo
                        (
                            2,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,40),
                                new MultiplierChanceVo(1f,40),
                                new MultiplierChanceVo(1.5f,40),
                                new MultiplierChanceVo(2f,40),
                                new MultiplierChanceVo(3f,40),
                                new MultiplierChanceVo(4f,40),
                                new MultiplierChanceVo(5f,5),
                                new MultiplierChanceVo(6f,5),
                                new MultiplierChanceVo(8f,5),
                                new MultiplierChanceVo(9f,5),
                                new MultiplierChanceVo(10f,5),
                                new MultiplierChanceVo(12f,3),
                                new MultiplierChanceVo(15f,3),
                                new MultiplierChanceVo(20f,15),
                                new MultiplierChanceVo(25f,2),
                                new MultiplierChanceVo(30f,2),
                                new MultiplierChanceVo(40f,1),
                                new MultiplierChanceVo(50f,1),
                                new MultiplierChanceVo(60f,1),
                                new MultiplierChanceVo(80f,1)
                            }                           
                        ),

                    new WinExpectationVo
                        (
                            3,
                            new List<MultiplierChanceVo>
                            {
                                new MultiplierChanceVo(0.5f,50),
                                new MultiplierChanceVo(1f,50),
                                new MultiplierChanceVo(1.5f,50),
                                new MultiplierChanceVo(2f,50),
                                new MultiplierChanceVo(3f,50),
                                new MultiplierChanceVo(4f,50)
                            }                            
                        )
                };


            // The table returned by this factory is the same list with SumCount filled in.
            return RecountWinExpectationsList(winExpectationsList);
        }


        /// <summary>
        /// Turns each brain's Count weights into cumulative SumCount values, in place, and returns
        /// the same list it was given. For example, counts 100, 50, 50 become SumCounts 100, 150,
        /// 200. Each entry then covers the span from the previous SumCount up to its own, a span as
        /// wide as its Count, and the last SumCount equals the list's total weight. The method
        /// overwrites values rather than adding to them, so running it twice gives the same result.
        /// </summary>
        private static List<WinExpectationVo> RecountWinExpectationsList(List<WinExpectationVo> winExpectationsList)
        {
            // Each WinExpectationVo is totalled on its own: the running sum restarts at the first
            // entry of every MultiplierChanceList.
            foreach (WinExpectationVo winExpectationVo in winExpectationsList)
            {
                // An empty MultiplierChanceList skips this loop and is left unchanged. A null list
                // throws here when Count is read.
                for (int j = 0; j < winExpectationVo.MultiplierChanceList.Count; j++)
                {
                    // The first entry has no previous total, so its SumCount is just its own
                    // Count. That is also why this branch must come before any use of index j - 1.
                    if (j == 0)
                    {
                        winExpectationVo.MultiplierChanceList[j].SumCount = winExpectationVo.MultiplierChanceList[j].Count;
                    }
                    else
                    {
                        // This reads the SumCount set on the previous pass of the loop, so the
                        // entries must be visited in ascending order. With brain 1 of Sizzling,
                        // entry 4 (5x, Count 9) gets 320 + 9 = 329.
                        winExpectationVo.MultiplierChanceList[j].SumCount = winExpectationVo.MultiplierChanceList[j - 1].SumCount + winExpectationVo.MultiplierChanceList[j].Count;
                    }
                }
            }


            // The caller gets back the same list object it passed in, now fully filled; there is
            // no copy.
            return winExpectationsList;
        }

    }


    /// <summary>
    /// One weighted row of a win-expectation table. Every factory in this file gives a positive
    /// Count, and some use a negative Multiplier, marked by the existing comments.
    /// </summary>
    [Serializable]
    public class MultiplierChanceVo
    {
        /// <summary>
        /// A float, so entries such as 0.5x or 1.5x are possible alongside whole multipliers. The
        /// -1 and -2 entries are still ordinary values of this field, with nothing in the type
        /// setting them apart.
        /// </summary>
        public float Multiplier;
        /// <summary>
        /// The entry's own weight. Changing it after a factory returns leaves this entry's SumCount
        /// and every later one out of step, because the recount is not repeated.
        /// </summary>
        public int Count;
        /// <summary>
        /// The running total of Count up to and including this entry, written by
        /// RecountWinExpectationsList. It stays 0 until that method runs.
        /// </summary>
        public int SumCount;


        /// <summary>
        /// The sumCount parameter defaults to 0. Every call in this file passes only two arguments,
        /// so the recount is what sets the real value.
        /// </summary>
        public MultiplierChanceVo(float multiplier, int count, int sumCount = 0)
        {
            Multiplier = multiplier;
            Count = count;
            SumCount = sumCount;
        }
    }


    /// <summary>
    /// The base value object for one planned win. It holds the symbol types involved, plus the
    /// IsWin and BetWinMultiplier values. Each game's subclass adds its own flags and inherits
    /// these members.
    /// </summary>
    [Serializable]
    public class WinPrototypeVo


	: IWinPrototypeVo
    {
        /// <summary>
        /// A public field, so callers can replace or change the list directly; this class does no
        /// copying or checking.
        /// </summary>
        public List<int> SymbolTypes;


        /// <summary>
        /// Starts SymbolTypes as an empty, non-null list, so a new prototype can take Add calls at
        /// once.
        /// </summary>
        public WinPrototypeVo()
        {
            SymbolTypes = new List<int>();
        }

        /// <summary>
        /// An auto-property, false until a caller sets it; nothing in this class ties it to
        /// SymbolTypes or BetWinMultiplier.
        /// </summary>
        public bool IsWin { get; set; }
        /// <summary>
        /// Starts at 0. This class does not check that it matches a MultiplierChanceVo value or
        /// agrees with IsWin.
        /// </summary>
        public float BetWinMultiplier { get; set; }
    }

    /// <summary>
    /// Adds PadliKnihy and PocetKnih to the base prototype; they start as false and 0.
    /// </summary>
    [Serializable]
    public class BooksWinPrototypeVo : WinPrototypeVo
    {
        public bool PadliKnihy;
		public int PocetKnih;


        /// <summary>
        /// The base constructor runs first; this one leaves SymbolTypes as an empty, non-null list
        /// as well.
        /// </summary>
        public BooksWinPrototypeVo()
        {
            SymbolTypes = new List<int>();
        }
    }


    /// <summary>
    /// A prototype for the ChipRunner game, adding one flag to the base fields.
    /// </summary>
    [Serializable]
    public class ChipRunnerWinPrototypeVo : WinPrototypeVo
    {
        /// <summary>
        /// False by default, and nothing in this file sets it, so IsChipChance and IsWin can take
        /// any combination of values.
        /// </summary>
        public bool IsChipChance;


        /// <summary>
        /// Like the other subclasses, this leaves SymbolTypes empty and non-null once construction
        /// finishes.
        /// </summary>
        public ChipRunnerWinPrototypeVo()
        {
            SymbolTypes = new List<int>();
        }
    }


    /// <summary>
    /// A prototype for the Lucky game, adding a feature flag and a list of reel indexes.
    /// </summary>
    [Serializable]
    public class LuckyWinPrototypeVo : WinPrototypeVo
    {
        public bool IsFeature;
        /// <summary>
        /// Starts as an empty list rather than null, so callers can add reel indexes or take Count
        /// without a null check.
        /// </summary>
        public List<int> ReelsToRespin;


        /// <summary>
        /// Creates both lists, which is why neither SymbolTypes nor ReelsToRespin is ever null on a
        /// new instance.
        /// </summary>
        public LuckyWinPrototypeVo()
        {
            SymbolTypes = new List<int>();
            ReelsToRespin = new List<int>();
        }
    }


    /// <summary>
    /// A prototype for the JokerStrong game, adding two separate feature flags.
    /// </summary>
    [Serializable]
    public class JokerStrongWinPrototypeVo : WinPrototypeVo
    {
        /// <summary>
        /// IsFeatureLow and IsFeatureHigh are independent booleans: nothing in this class stops
        /// both, or neither, from being true.
        /// </summary>
        public bool IsFeatureLow;
        public bool IsFeatureHigh;


        /// <summary>
        /// Leaves SymbolTypes empty and non-null; both feature flags start false.
        /// </summary>
        public JokerStrongWinPrototypeVo()
        {
            SymbolTypes = new List<int>();
        }
    }


    /// <summary>
    /// A prototype for the Tigers game, with three flags and three float fields.
    /// </summary>
    [Serializable]
    public class TigersWinPrototypeVo : WinPrototypeVo
    {
        /// <summary>
        /// IsBonusGame, IsLow and IsTigerEye are all independent and start false. The class
        /// enforces no combination of them.
        /// </summary>
        public bool IsBonusGame;
        public bool IsLow;
        public bool IsTigerEye;
        /// <summary>
        /// Fg1X, Fg2X and Fg3X start at 0 and are not tied to BetWinMultiplier by anything in this
        /// class.
        /// </summary>
        public float Fg1X;
        public float Fg2X;
        public float Fg3X;


        /// <summary>
        /// Leaves SymbolTypes empty and non-null; every added field keeps its default.
        /// </summary>
        public TigersWinPrototypeVo()
        {
            SymbolTypes = new List<int>();
        }
    }


    /// <summary>
    /// A prototype for the Hunters game, with the same two flags as the Tigers prototype but
    /// without its other fields.
    /// </summary>
    [Serializable]
    public class HuntersWinPrototypeVo : WinPrototypeVo
    {
        /// <summary>
        /// Both IsBonusGame and IsLow start false, and this class leaves any combination of them
        /// possible.
        /// </summary>
        public bool IsBonusGame;
        public bool IsLow;


        /// <summary>
        /// Leaves SymbolTypes empty and non-null after construction.
        /// </summary>
        public HuntersWinPrototypeVo()
        {
            SymbolTypes = new List<int>();
        }
    }


    /// <summary>
    /// A prototype for the MegaJoker game, with a feature flag and a second multiplier.
    /// </summary>
    [Serializable]
    public class MegaJokerWinPrototypeVo : WinPrototypeVo
    {
        /// <summary>
        /// Starts false; nothing here links it to FeatureBetWinMultiplier.
        /// </summary>
        public bool IsFeature;


        /// <summary>
        /// Leaves SymbolTypes empty and non-null; IsFeature stays false and FeatureBetWinMultiplier
        /// stays 0.
        /// </summary>
        public MegaJokerWinPrototypeVo()
        {
            SymbolTypes = new List<int>();
        }


        /// <summary>
        /// A separate value from the inherited BetWinMultiplier; both start at 0, and neither is
        /// derived from the other.
        /// </summary>
        public float FeatureBetWinMultiplier { get; set; }
    }


}
