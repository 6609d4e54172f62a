/// <summary>
/// Callback that receives whether a request succeeded and the id it concerned.
/// </summary>
public delegate void GPlayServiceHandler(bool success, string id);
