/*
 * Static logging gate in front of Unity's Debug console. Each call must pass three checks before
 * it reaches Debug: a compile-time symbol check, a check against LOG_LEVEL, and a group filter
 * held in dic_group. SetGroup enables a group and ReleaseGroup disables it; Build is enabled from
 * the start.
 */
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public static class LogMgr
{

	public static eSHOW_LOG_LEVEL LOG_LEVEL = eSHOW_LOG_LEVEL.ALL;
	/// <summary>
	/// Used as a set: the key and value are always the same group, and only groups present here
	/// produce output.
	/// </summary>
	public static Dictionary<LogEnum, LogEnum> dic_group = new Dictionary<LogEnum, LogEnum>();

	static LogMgr()
	{
		// Without this, no group passes the filter until someone calls SetGroup.
		SetGroup(LogEnum.Build);
	}

	public static void SetGroup(LogEnum group_)
	{
		// Adding a group that is already present is ignored, so repeated calls never throw, and
		// releasing an absent group is likewise a no-op.
		if (dic_group.ContainsKey(group_) == true)
			return;
		dic_group.Add(group_, group_);
	}

	public static void ReleaseGroup(LogEnum group_)
	{
		if (dic_group.ContainsKey(group_) == false)
			return;
		dic_group.Remove(group_);
	}

	/// <summary>
	/// Calls to this and the other logging methods are removed at compile time unless the symbol
	/// held in ENABLE_LOGS is defined. When kept, a message shows only if three things hold:
	/// LOG_LEVEL ranks above WARNING in the enum's numeric order, its group is enabled, and the
	/// message is not null.
	/// </summary>
	[Conditional(ENABLE_LOGS)]
	public static void Log(LogEnum group_ = LogEnum.Default, object message = null)
	{
		if (LOG_LEVEL <= eSHOW_LOG_LEVEL.WARNING || dic_group.ContainsKey(group_) == false || message == null)
			return;
		UnityEngine.Debug.Log(message);
	}

	[Conditional(ENABLE_LOGS)]
	public static void LogWarning(LogEnum group_ = LogEnum.Default, object message = null)
	{
		// Warnings need LOG_LEVEL above ERROR, and errors need it only above NONE, so errors
		// survive the strictest setting.
		if (LOG_LEVEL <= eSHOW_LOG_LEVEL.ERROR || dic_group.ContainsKey(group_) == false || message == null)
			return;
		UnityEngine.Debug.LogWarning(message);
	}

	[Conditional(ENABLE_LOGS)]
	public static void LogError(LogEnum group_ = LogEnum.Default, object message = null)
	{
		if (LOG_LEVEL <= eSHOW_LOG_LEVEL.NONE || dic_group.ContainsKey(group_) == false || message == null)
			return;
		UnityEngine.Debug.LogError(message);
	}

	[Conditional(ENABLE_LOGS)]
	public static void Log(LogEnum group_ = LogEnum.Default, string format = null, params object[] args)
	{
		if (LOG_LEVEL <= eSHOW_LOG_LEVEL.WARNING || dic_group.ContainsKey(group_) == false || format == null)
			return;
		UnityEngine.Debug.LogFormat(format, args);
	}

	[Conditional(ENABLE_LOGS)]
	public static void LogWarning(LogEnum group_ = LogEnum.Default, string format = null, params object[] args)
	{
		if (LOG_LEVEL <= eSHOW_LOG_LEVEL.ERROR || dic_group.ContainsKey(group_) == false || format == null)
			return;
		UnityEngine.Debug.LogWarningFormat(format, args);
	}

	[Conditional(ENABLE_LOGS)]
	public static void LogError(LogEnum group_ = LogEnum.Default, string format = null, params object[] args)
	{
		if (LOG_LEVEL <= eSHOW_LOG_LEVEL.NONE || dic_group.ContainsKey(group_) == false || format == null)
			return;
		UnityEngine.Debug.LogErrorFormat(format, args);
	}

	public const string ENABLE_LOGS
	= "ENABLE_LOGS2";
}
