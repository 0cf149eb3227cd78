/*
 * Keeps one pending result callback. Each RecPacket overload stores the callback before it runs
 * the request, so a result delivered during the request still finds it. RecvResult then hands the
 * result to that callback once, and a new RecPacket replaces any callback still waiting.
 */
using UnityEngine;

public static class GuildPacketProcess
{
	  public delegate void EventFunction(object param);
	  public delegate void ReqFunction();
	  public delegate void ReqFunction<T>(T param_1_);
	  public delegate void ReqFunction<T1, T2>(T1 param_1_, T2 param_2_);
	  static private EventFunction func;
	  
	  static public void RecPacket(EventFunction func_, ReqFunction req_func_)
	  {
	    func = func_;
	    req_func_();
	  }
	  
	  static public void RecPacket<T>(EventFunction func_, ReqFunction<T> req_func_, T param1_)
	  {
	    func = func_;
	    req_func_(param1_);
	  }
	  
	  static public void RecPacket<T1, T2>(EventFunction func_, ReqFunction<T1,T2> req_func_, T1 param1_, T2 param2_)
	  {
	    func = func_;
	    req_func_(param1_, param2_);
	  }
	  
	  static public void RecvResult(object result_)
	  {
	    if(func != null)
	    {
	      EventFunction tmp = func;
	      // Clearing the field before the call means a callback that starts a new request keeps
	      // the new callback.
	      func = null; //재귀호출 방지

	      tmp(result_);
	    }
	  }
}
