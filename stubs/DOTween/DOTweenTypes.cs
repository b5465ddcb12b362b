// Stand-in for DOTween's small types (DG.Tweening, Demigiant): callbacks, getter/setter delegates, Ease, RotateMode.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    // Unset means the default ease (OutQuad), as in DOTween.
    public enum Ease
    {
        Unset,
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }

    // Fast: shortest way to the end rotation. FastBeyond360: through the euler angles as given.
    // WorldAxisAdd / LocalAxisAdd: the end value is an amount added around world / local axes.
    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // Namespace marker: the game imports this namespace but uses none of its types.
    public struct ControlPoint
    {
    }
}
