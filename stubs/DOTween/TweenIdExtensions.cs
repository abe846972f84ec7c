// Stand-in for DOTween (DG.Tweening): SetId, global: CarParkUICtrl calls it without `using DG.Tweening`.
public static class TweenIdExtensions
{
    public static T SetId<T>(this T t, object id) where T : DG.Tweening.Tween { t.id = id; return t; }
}
