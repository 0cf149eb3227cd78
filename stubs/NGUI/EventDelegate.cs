// Stand-in for NGUI's EventDelegate: a callback, or a method found by name on a target with its parameters, run by Execute.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		public Type expectedType = typeof(void);

		public Parameter()
		{
		}

		public Parameter(UnityEngine.Object obj, string field)
		{
			this.obj = obj;
			this.field = field;
		}

		// The object itself, or the field or property named by `field` read from it at the moment of the call.
		public object value
		{
			get
			{
				if ((object)obj == null || string.IsNullOrEmpty(field))
					return obj;
				Type type = obj.GetType();
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo fi = type.GetField(field, flags);
				if (fi != null)
					return fi.GetValue(obj);
				PropertyInfo pi = type.GetProperty(field, flags);
				if (pi != null)
					return pi.GetValue(obj, null);
				return null;
			}
		}
	}

	// Removed from its list by Execute(list) after it runs once.
	public bool oneShot;

	Callback mCachedCallback;
	MonoBehaviour mTarget;
	string mMethodName;
	MethodInfo mMethod;
	Parameter[] mParameters;

	public EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		mCachedCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		mMethod = FindMethod(target, methodName);
		int count = mMethod != null ? mMethod.GetParameters().Length : 0;
		mParameters = new Parameter[count];
	}

	static MethodInfo FindMethod(MonoBehaviour target, string methodName)
	{
		if ((object)target == null || string.IsNullOrEmpty(methodName))
			return null;
		for (Type type = target.GetType(); type != null; type = type.BaseType)
			foreach (MethodInfo mi in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (mi.Name == methodName)
					return mi;
		return null;
	}

	// One slot per argument of the named method.
	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null)
				mParameters = new Parameter[0];
			return mParameters;
		}
	}

	public bool Execute()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		// A copy made by Instantiate keeps the target (remapped) and the name; its method is found again.
		if (mMethod == null)
			mMethod = FindMethod(mTarget, mMethodName);
		// A destroyed target is no longer called.
		if (mTarget == null || mMethod == null)
			return false;
		object[] args = null;
		ParameterInfo[] infos = mMethod.GetParameters();
		if (infos.Length > 0)
		{
			args = new object[infos.Length];
			for (int i = 0; i < infos.Length; i++)
			{
				Parameter p = i < mParameters.Length ? mParameters[i] : null;
				object v = p != null ? p.value : null;
				if (v == null && infos[i].ParameterType.IsValueType)
					v = Activator.CreateInstance(infos[i].ParameterType);
				args[i] = v;
			}
		}
		try
		{
			mMethod.Invoke(mTarget, args);
		}
		catch (TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
		}
		return true;
	}

	public override bool Equals(object obj)
	{
		if (ReferenceEquals(this, obj))
			return true;
		if (obj is Callback call)
			return mCachedCallback != null && mCachedCallback.Equals(call);
		EventDelegate other = obj as EventDelegate;
		if (other == null)
			return false;
		if (mCachedCallback != null || other.mCachedCallback != null)
			return mCachedCallback != null && mCachedCallback.Equals(other.mCachedCallback);
		return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	public override int GetHashCode()
	{
		if (mCachedCallback != null)
			return mCachedCallback.GetHashCode();
		return mMethodName == null ? 0 : mMethodName.GetHashCode();
	}

	// Runs every delegate of the list (a copy, so a callback may change the list); a one-shot one is then dropped from it.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		EventDelegate[] copy = list.ToArray();
		for (int i = 0; i < copy.Length; i++)
		{
			if (copy[i] != null)
			{
				copy[i].Execute();
				if (copy[i].oneShot)
					list.Remove(copy[i]);
			}
		}
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null)
			return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		Set(list, del);
		return del;
	}

	// Adds the delegate unless the list holds an equal one.
	public static void Add(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null || del == null || list.Contains(del))
			return;
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Equals(callback))
				return d;
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}
}
