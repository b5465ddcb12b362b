/// <summary>
/// Change callbacks, one with no arguments and one that receives an Observable&lt;T&gt;.
/// </summary>
public delegate void ValueChangedEvent();

public delegate void ValueChangedEvent<T>(Observable<T> value);
