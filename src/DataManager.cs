using UnityEngine;

/// <summary>
/// Created on first use of Instance as its own object; holds the player's coins.
/// </summary>
public class DataManager : MonoBehaviour
{
    public static GameObject _GameObject;
    public static DataManager _DataManager = null;

    public static DataManager Instance
    {
        get
        {
            if (_DataManager == null)
            {
                _GameObject = new GameObject("_DataManager");
                _DataManager = _GameObject.AddComponent(typeof(DataManager)) as DataManager;
            }
            return _DataManager;
        }
    }

    public int _coin = 0;
}
