/// <summary>
/// Two delegate types: one taking no arguments, one taking a single generic argument.
/// </summary>
public delegate void Delegate0Args();

public delegate void Delegate1Args<T>(T t);
