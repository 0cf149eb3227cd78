/// <summary>
/// Generic function type that takes one P and returns an R.
/// </summary>
public delegate R RPDelegate<R, P>(P p);
