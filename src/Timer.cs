using System.Collections;
using UnityEngine;

public static class Timer
{
    /// <summary>
    /// Calls back once after the delay (a zero delay waits one frame), on a coroutine of the owner;
    /// it is dropped with the owner.
    /// </summary>
    public static Coroutine Schedule(MonoBehaviour owner, float delaySeconds, System.Action callback)
    {
        return owner.StartCoroutine(Wait(delaySeconds, callback));
    }

    static IEnumerator Wait(float delaySeconds, System.Action callback)
    {
        yield return new WaitForSeconds(delaySeconds);
        callback();
    }
}
