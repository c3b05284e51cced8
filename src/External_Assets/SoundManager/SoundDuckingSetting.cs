/// <summary>
/// Whether a sound effect lowers (ducks) the music while it plays; the game never ducks.
/// </summary>
public enum SoundDuckingSetting
{
    DoNotDuck
}
