/*
 * Holds the collected item set and the item in use as static flags.
 */
using UnityEngine;
using Fanguard.Enums;

namespace Fanguard.Managers
{
    public class InventoryManager : MonoBehaviour
    {
        public static Items collectedItems;
        public static Items usingItem;

        void Awake()
        {
            DontDestroyOnLoad(this);
        }
    }
}
