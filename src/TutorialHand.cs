/*
 * Moves a hand image along a path of points in a loop. MoveTo stops any earlier tween on this
 * transform, shows the hand and places it at the first point. It then tweens a float from 0 to the
 * last point's index, and a setter maps that float onto the path. The position is local or world
 * depending on the flag.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pointing hand of a tutorial: it moves along the shown gesture again and again.
/// </summary>
public class TutorialHand : MonoBehaviour
{
    public Image handImage;
    const float MoveTime = 1f;

    public void MoveTo(Vector3 from, Vector3 to, bool isLocal)
    {
        MoveTo(new Vector3[] { from, to }, isLocal);
    }

    public void MoveTo(Vector3[] path, bool isLocal)
    {
        // Tweens are tagged with this transform through SetTarget, so this removes the earlier
        // looping movement instead of running two at once.
        DOTween.Kill(transform);
        gameObject.SetActive(true);
        // Holds the current tween value for the getter, because the path position itself is not
        // stored anywhere.
        float position = 0;
        DOSetter<float> place = x =>
        {
            position = x;
            // The integer part picks the segment and the fraction the place within it. It is
            // capped at the last segment, so with 3 points x = 1.5 is halfway from point 1 to
            // point 2, and x = 2 gives segment 1 at fraction 1, which is point 2.
            int i = Mathf.Min(Mathf.FloorToInt(x), path.Length - 2);
            // A one-point path keeps the hand on that point.
            Vector3 point = path.Length < 2 ? path[0] : Vector3.Lerp(path[i], path[i + 1], x - i);
            if (isLocal)
            {
                transform.localPosition = point;
            }
            else
            {
                transform.position = point;
            }
        };
        // Places the hand at the start before the tween's first update.
        place(0);
        // Takes one second per segment and at least one second. Three points tween 0 to 2 over 2
        // seconds and then restart from the first point, with no end.
        DOTween.To(() => position, place, Mathf.Max(path.Length - 1, 0), MoveTime * Mathf.Max(path.Length - 1, 1))
            .SetTarget(transform).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
    }
}
