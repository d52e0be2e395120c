namespace Soomla.Store.Example
{
    /// <summary>
    /// The store's items.
    /// </summary>
    public class GameStoreAssets
    {
        public enum VirtualItemIds
        {
            no_ads
        }
    }
}
