// Stand-in for iTween: PunchScale as a real punch over the simulated frames (through the DOTween stand-in).
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static void PunchScale(GameObject target, Hashtable args)
    {
        if (!target) return;
        Vector3 amount = args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero;
        float time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        target.transform.DOPunchScale(amount, time, 10, 1);
    }
}
