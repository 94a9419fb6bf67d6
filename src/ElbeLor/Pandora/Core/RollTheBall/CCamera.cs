/*
 * A camera behaviour whose empty Awake lets subclasses add their own setup.
 */
using UnityEngine;

namespace ElbeLor.Pandora.Core.RollTheBall
{
    public class CCamera : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }
}
