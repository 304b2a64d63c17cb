/// <summary>
/// Callback with no arguments that APIManager calls when a request has answered.
/// </summary>
public delegate void EventCallBack();
