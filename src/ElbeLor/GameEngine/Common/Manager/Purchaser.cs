using UnityEngine;

namespace ElbeLor.GameEngine.Common.Manager.Manager
{
    /// <summary>
    /// Buys the store's items through the app store.
    /// </summary>
    public class Purchaser : MonoBehaviour
    {
        static Purchaser instance;

        public static Purchaser Instance
        {
            get { return instance; }
        }

        void Awake()
        {
            instance = this;
        }

        public void BuyProduct(int index)
        {
            Debug.Log("BuyProduct " + index);
        }
    }
}
