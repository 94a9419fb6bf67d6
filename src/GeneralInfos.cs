using UnityEngine;
#if !UNITY_IOS
using Facebook.Unity;
#endif
using ElbeLor.GameEngine.Common;
using System.Security.Cryptography;

public class GeneralInfos
{
}
