// Stand-in for DOTween's DG.Tweening.Core types (DOTween is not available here): the typed tweener and its getter/setter delegates.
using DG.Tweening.Plugins.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal T2 startValue, endValue, changeValue;
        internal TPlugOptions plugOptions;
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal ABSTweenPlugin<T1, T2, TPlugOptions> tweenPlugin;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            ABSTweenPlugin<T1, T2, TPlugOptions> plugin, TPlugOptions options = default)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            tweenPlugin = plugin;
            plugOptions = options;
        }

        internal override void Startup()
        {
            if (!hasManuallySetStartValue) startValue = tweenPlugin.ConvertToStartValue(this, getter());
            tweenPlugin.SetChangeValue(this);
        }

        // The given end value becomes the start: the target jumps there and the tween goes back to where it was.
        internal override void SetFrom()
        {
            T2 from = endValue;
            endValue = tweenPlugin.ConvertToStartValue(this, getter());
            startValue = from;
            tweenPlugin.Evaluate(this, 0);
            hasManuallySetStartValue = true;
        }

        internal override void ApplyEased(float easedFraction) => tweenPlugin.Evaluate(this, easedFraction);
    }
}
