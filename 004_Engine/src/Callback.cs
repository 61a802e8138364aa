/// <summary>
/// 回调函数定义。
/// </summary>
public delegate void Callback();

/// <summary>
/// 回调函数定义。
/// </summary>
public delegate void Callback<T>(T arg1);

/// <summary>
/// 回调函数定义。
/// </summary>
public delegate void Callback<T, U>(T arg1, U arg2);
