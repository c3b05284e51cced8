/*
 * Obsolete serializable pair of test id and variant; it remains only as the element type of
 * GameStateVO.AbTestList, the old state that GameModel reads.
 */
using System;

namespace Assets.Main.src.app.model
{
    [Serializable]
    [Obsolete("ABTestVO NEPOUZIVAT!! sluzi iba na prechod zo starej verzie 3.9 a mladsej")]
    public class ABTestVO
    {
        public string TestId;
        public string TestVariant;

        public ABTestVO(string testId, string testVariant)
        {
            TestId = testId;
            TestVariant = testVariant;
        }
    }
}
