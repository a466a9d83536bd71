/// <summary>
/// Delegate for handlers that take one untyped argument.
/// </summary>
public delegate void MyEventHandler(object obj);
