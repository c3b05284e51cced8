/*
 * Pairs a level with its ExperienceNeeded; the constructor copies both long values without checks.
 */
namespace Assets.Main.src.app.definitions
{
    public class LevelExpDefinition
    {
        public long Level;
        public long ExperienceNeeded;

        public LevelExpDefinition(long level, long experienceNeeded)
        {
            Level = level;
            ExperienceNeeded = experienceNeeded;
        }
    }
}
