/// <summary>
/// Void delegates taking one to five generic parameters, sharing one name and told apart by type
/// parameter count.
/// </summary>
public delegate void VoidPDelegate<P>(P t);

public delegate void VoidPDelegate<P1, P2>(P1 p1, P2 p2);

public delegate void VoidPDelegate<P1, P2, P3>(P1 p1, P2 p2, P3 p3);

public delegate void VoidPDelegate<P1, P2, P3, P4>(P1 p1, P2 p2, P3 p3, P4 p4);

public delegate void VoidPDelegate<P1, P2, P3, P4, P5>(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5);
