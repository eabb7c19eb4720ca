using UnityEngine;

/// <summary>
/// The loading indicator shown while the game waits on a service.
/// </summary>
public class Preloader
{
    public static bool _isShowing = false;

    public static void ShowPreloader(string title, string message)
    {
        _isShowing = true;
        Debug.Log("[Preloader] : Show " + title + " " + message);
    }

    public static void HidePreloader()
    {
        _isShowing = false;
        Debug.Log("[Preloader] : Hide");
    }
}
