/*
 * Scene singleton exposing a FreeHint test flag, reachable through Instance after Awake.
 */
using UnityEngine;

public class TestConfig : MonoBehaviour
{
    private static TestConfig instance;

    public static TestConfig Instance
    {
        get { return instance; }
    }

    //test
    public bool FreeHint;

    void Awake()
    {
        instance = this;
    }
}
