// Stand-in for the Soomla store (billing): it never takes payment, so nothing is bought or
// restored.
using UnityEngine;

namespace Soomla.Store;

public static class SoomlaStore
{
    public static void RefreshInventory()
    {
        Debug.Log("Store inventory refreshed: no paid purchase to restore");
    }
}

public static class StoreInventory
{
    public static void BuyItem(string itemId)
    {
        Debug.Log("Purchase of " + itemId + " was not paid; nothing given");
    }
}
