/// <summary>
/// Generic function type that takes no arguments and returns an R.
/// </summary>
public delegate R RVoidDelegate<R>();
