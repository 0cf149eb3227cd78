/// <summary>
/// Void callback types that share one name and are overloaded by arity from zero to nine
/// parameters; C# picks the type by the number of type arguments, so ReqFunction&lt;int, string&gt;
/// is the two-parameter form.
/// </summary>
public delegate void ReqFunction();

public delegate void ReqFunction<T>(T param_1_);

public delegate void ReqFunction<T1, T2>(T1 param_1_, T2 param_2_);

public delegate void ReqFunction<T1, T2, T3>(T1 param_1_, T2 param_2_, T3 param_3_);

public delegate void ReqFunction<T1, T2, T3, T4>(T1 param_1_, T2 param_2_, T3 param_3_, T4 param_4_);

public delegate void ReqFunction<T1, T2, T3, T4, T5>(T1 param_1_, T2 param_2_, T3 param_3_, T4 param_4_, T5 param_5_);

public delegate void ReqFunction<T1, T2, T3, T4, T5, T6>(T1 param_1_, T2 param_2_, T3 param_3_, T4 param_4_, T5 param_5_, T6 param_6_);

public delegate void ReqFunction<T1, T2, T3, T4, T5, T6, T7>(T1 param_1_, T2 param_2_, T3 param_3_, T4 param_4_, T5 param_5_, T6 param_6_, T7 param_7_);

public delegate void ReqFunction<T1, T2, T3, T4, T5, T6, T7, T8>(T1 param_1_, T2 param_2_, T3 param_3_, T4 param_4_, T5 param_5_, T6 param_6_, T7 param_7_, T8 param_8_);

/// <summary>
/// The largest form here has nine parameters, so a ten-argument callback has no matching
/// ReqFunction.
/// </summary>
public delegate void ReqFunction<T1, T2, T3, T4, T5, T6, T7, T8, T9>(T1 param_1_, T2 param_2_, T3 param_3_, T4 param_4_, T5 param_5_, T6 param_6_, T7 param_7_, T8 param_8_, T9 param_9_);
