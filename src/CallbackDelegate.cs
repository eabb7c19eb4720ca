/// <summary>
/// Called by PopupManager when the popup that was given it closes, with the popup's name.
/// </summary>
public delegate void CallbackDelegate(object value);
