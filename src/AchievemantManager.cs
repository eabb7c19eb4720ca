using UnityEngine;

/// <summary>
/// Scene singleton; _everyplayRec is the recording indicator that EveryplayManager turns on and off.
/// </summary>
public class AchievemantManager : MonoBehaviour
{
    private static AchievemantManager _instance = null;
    public GameObject _everyplayRec;

    public static AchievemantManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
