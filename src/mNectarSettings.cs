/*
 * ScriptableObject asset listing the ad units, each with a name, a rewarded flag and an SDK id. It
 * is loaded through AdNetworkSettingsHelper on first access and cached in a static field.
 */
using UnityEngine;

public class mNectarSettings : ScriptableObject {

    [System.Serializable]
    public struct Unit
    {
        public string name;
        public bool isRewarded;
        public string id;
    }

    [SerializeField]
    private Unit[] _unit;

    private static mNectarSettings instance;

    public Unit[] unit { get { return _unit; } }

    public static mNectarSettings Instance
    {
        get
        {
            // A null result is not cached, so the load is tried again on the next access.
            if (instance == null)
            {
                instance = AdNetworkSettingsHelper.GetResourceInstance<mNectarSettings>("_Scripts/Advertising", "Resources", "mNectarSettings", "asset");
            }
            return instance;
        }
    }
}
