// Stand-in for DOTween's public enums and callback delegate (DOTween is not available here): the values the game names.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutSine,
        OutQuad,
        OutCubic,
        InExpo,
        OutExpo,
        OutElastic,
        OutBack,
        InOutBack,
        OutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        LocalAxisAdd
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    internal enum AxisConstraint
    {
        None,
        X,
        Y,
        Z
    }
}
