/*
 * Attaches NGUI tween components to a GameObject, replacing any existing tween of the same kind by
 * default. Each method sets from, to and duration, registers the finish callback unless it is
 * null, and returns the new component so callers can adjust it further.
 */
using UnityEngine;
public class TweenUtil
{
    #region Position
    public static TweenPosition AddTweenPosition(GameObject gameObj, Vector3 _from, Vector3 _to, float time, EventDelegate.Callback callback)
    {
        TweenPosition tweenPos = gameObj.GetComponent<TweenPosition>();
        if (tweenPos != null)
        {
            // Destroy is deferred to the end of the frame, so the old component still exists while
            // the new one is added.
            GameObject.Destroy(tweenPos);
        }

        // Style is not set here, so the position tween keeps the component's default style, unlike
        // rotation and scale, which force Style.Once.
        tweenPos = gameObj.AddComponent<TweenPosition>();
        tweenPos.duration = time;
        tweenPos.from = _from;
        tweenPos.to = _to;
        if (callback != null)
        {
            tweenPos.AddOnFinished(callback);
        }

        return tweenPos;
    }
    #endregion

    #region Rotation

    public static TweenRotation AddTweenRotation(GameObject gameObj, Vector3 _from, Vector3 _to, float time, EventDelegate.Callback callback)
    {
        TweenRotation tweenRot = gameObj.GetComponent<TweenRotation>();
        if (tweenRot != null)
        {
            GameObject.Destroy(tweenRot);
        }

        tweenRot = gameObj.AddComponent<TweenRotation>();
        tweenRot.from = _from;
        tweenRot.to = _to;
        tweenRot.style = UITweener.Style.Once;
        tweenRot.duration = time;
        if (callback != null)
        {
            tweenRot.AddOnFinished(callback);
        }

        return tweenRot;
    }
    #endregion

    #region Scale
    public static TweenScale AddTweenScale(GameObject gameObj, Vector3 _from, Vector3 _to, float time, EventDelegate.Callback callback)
    {
        return AddTweenScale(gameObj, _from, _to, time, callback, true);
    }

    /// <summary>
    /// With DestoryAlreadyTweenScale false, an existing TweenScale stays and the object ends up
    /// with two. Later GetComponent calls then find only the first of them.
    /// </summary>
    public static TweenScale AddTweenScale(GameObject gameObj, Vector3 _from, Vector3 _to, float time, EventDelegate.Callback callback, bool DestoryAlreadyTweenScale)
    {
        TweenScale tweenSca = gameObj.GetComponent<TweenScale>();
        if (tweenSca != null && DestoryAlreadyTweenScale == true)
        {
            GameObject.Destroy(tweenSca);
        }

        tweenSca = gameObj.AddComponent<TweenScale>();
        tweenSca.from = _from;
        tweenSca.to = _to;
        tweenSca.style = UITweener.Style.Once;
        tweenSca.duration = time;
        if (callback != null)
        {
            tweenSca.AddOnFinished(callback);
        }

        return tweenSca;
    }
    #endregion
}
