using UnityEngine;

/// <summary>
/// Created on first use of Instance as its own object; shows one popup at a time and runs its
/// callback when the player closes it.
/// </summary>
public class PopupManager : MonoBehaviour
{
    public static GameObject _GameObject;
    public static PopupManager _PopupManager = null;

    public static PopupManager Instance
    {
        get
        {
            if (_PopupManager == null)
            {
                _GameObject = new GameObject("_PopupManager");
                _PopupManager = _GameObject.AddComponent(typeof(PopupManager)) as PopupManager;
            }
            return _PopupManager;
        }
    }

    public string _popupName = null;
    public string _popupMessage = null;
    CallbackDelegate _callback = null;

    public void ActivePopup(string popupName, CallbackDelegate callback, string title, string message)
    {
        _popupName = popupName;
        _popupMessage = message;
        _callback = callback;
        Debug.Log("[PopupManager] : ActivePopup " + popupName + " " + title + " " + message);
    }

    public void GetCurrencyFail()
    {
        ActivePopup("GetCurrencyFail", null, "Offerwall", "Could not get your reward.");
    }

    public void GetOfferwallReward(int amount)
    {
        ActivePopup("OfferwallReward", null, "Offerwall", amount.ToString());
    }

    // The popup's close button.
    public void OnClickClose()
    {
        string popupName = _popupName;
        CallbackDelegate callback = _callback;
        _popupName = null;
        _popupMessage = null;
        _callback = null;
        if (callback != null)
        {
            callback(popupName);
        }
    }
}
