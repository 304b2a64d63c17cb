/// <summary>
/// Callback that APIManager calls with the server's message when a request has answered.
/// </summary>
public delegate void EventCallBackWithResponse(string response);
