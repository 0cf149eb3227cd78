using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Server Packet의 결과를 처리하기 위한 Class
/// </summary>
public static class PacketProcessResult
{
    /// <summary>
    /// Holds the success, failure and exception callbacks for one pending request.
    /// </summary>
    public class Funcs
    {
        public EventFunction func;
        public EventFunction result_fail_func;
        public EventFunction exception_func;
    }

    /// <summary>
    /// Pending callback sets by request key; at most one per key.
    /// </summary>
    private static Dictionary<string, Funcs> dic_func = new Dictionary<string, Funcs>();
    /// <summary>
    /// Released Funcs objects are reused by GetFuncs instead of allocating new ones.
    /// </summary>
    private static Queue<Funcs> queue_func = new Queue<Funcs>();

    /// <summary>
    /// Request할 packet의 key
    /// </summary>
    public static Funcs GetFuncs(string key_)
    {
        Funcs funcs = null;
        LogMgr.Log(LogEnum.PakcetProcessResult, "PacketProcessResult GetFuncs, Key : " + key_);

        // A repeated key returns the existing set, which the caller then overwrites, so the
        // earlier request's callbacks are replaced.
        if (dic_func.TryGetValue(key_, out funcs) == true)
        {
            LogMgr.LogWarning(LogEnum.PakcetProcessResult, "Same Packet is Request : " + key_);
        }
        else
        {
            if (queue_func.Count > 0)
            {
                funcs = queue_func.Dequeue();
            }
            else
            {
                funcs = new Funcs();
            }
            // Any call adds an entry for an unknown key, including the result handlers below.
            dic_func.Add(key_, funcs);
        }
        return funcs;
    }

    /// <summary>
    /// Process Pass 정보가 없이 Callback을 등록할때 Call Back등록
    /// </summary>
    public static void RegisterCallBack(string key_, EventFunction func_, EventFunction exception_func_ = null)
    {
        Funcs funcs = GetFuncs(key_);
        funcs.func = func_;
        funcs.exception_func = exception_func_;
    }

    /// <summary>
    /// Process Pass 정보가 없고 Req Function과 Callback을 인자로 전달받아 Request할 때 사용하는 Packet 수신 처리 함수
    /// </summary>
    public static void RecPacket(string key_, EventFunction func_, ReqFunction req_func_)
    {
        // Callbacks are registered before the request is sent so a reply arriving during req_func_
        // still finds them.
        Funcs funcs = GetFuncs(key_);
        // Only func is set here; exception and failure callbacks keep whatever the key already
        // held.
        funcs.func = func_;

        req_func_();
    }
    
    /// <summary>
    /// Process Pass 정보가 없고 Req Function과 두개의 Callback을 인자로 전달받아 Request를 할때 사용하는 Packet 수신 처리 함수
    /// </summary>
    public static void RecPacket(string key_, EventFunction func_, EventFunction exception_func_, ReqFunction req_func_)
    {
        Funcs funcs = GetFuncs(key_);
        funcs.func = func_;
        funcs.exception_func = exception_func_;

        req_func_();
    }


    /// <summary>
    /// Process Pass 정보가 있는 로그인쪽 패킷 처리 시 사용 중 parameter가 하나 있는 경우 fuction 연결
    /// </summary>
    public static void RecPacket<T>(string key_, EventFunction func_, ReqFunction<T> req_func_, T param1_, EventFunction result_fail_func_ = null, EventFunction exception_func_ = null)
    {
        SetFuncs(key_, func_, result_fail_func_, exception_func_);

        req_func_(param1_);
    }

    /// <summary>
    /// Process Pass 정보가 있는 로그인쪽 패킷 처리 시 사용 중 parameter가 두개인 경우 fuction 연결
    /// </summary>
    public static void RecPacket<T1, T2>(string key_, EventFunction func_, ReqFunction<T1, T2> req_func_, T1 param1_, T2 param2_, EventFunction result_fail_func_ = null, EventFunction exception_func_ = null)
    {
        SetFuncs(key_, func_, result_fail_func_, exception_func_);

        req_func_(param1_, param2_);
    }

    /// <summary>
    /// Process Pass 정보가 있는 로그인쪽 패킷 처리 시 사용 중 parameter가 세개인 경우 fuction 연결
    /// </summary>
    public static void RecPacket<T1, T2, T3>(string key_, EventFunction func_, ReqFunction<T1, T2, T3> req_func_, T1 param1_, T2 param2_, T3 param3_, EventFunction result_fail_func_ = null, EventFunction exception_func_ = null)
    {
        SetFuncs(key_, func_, result_fail_func_, exception_func_);

        req_func_(param1_, param2_, param3_);
    }

    /// <summary>
    /// Process Pass 정보가 있는 로그인쪽 패킷 처리 시 사용 중 parameter가 네개인 경우 fuction 연결
    /// </summary>
    public static void RecPacket<T1, T2, T3, T4>(string key_, EventFunction func_, ReqFunction<T1, T2, T3, T4> req_func_, T1 param1_, T2 param2_, T3 param3_, T4 param4_, EventFunction result_fail_func_ = null, EventFunction exception_func_ = null)
    {
        SetFuncs(key_, func_, result_fail_func_, exception_func_);

        req_func_(param1_, param2_, param3_, param4_);
    }

    /// <summary>
    /// Process Pass 정보가 있는 로그인쪽 패킷 처리 시 사용 중 parameter가 다섯개인 경우 fuction 연결
    /// </summary>
    public static void RecPacket<T1, T2, T3, T4, T5>(string key_, EventFunction func_, ReqFunction<T1, T2, T3, T4, T5> req_func_, T1 param1_, T2 param2_, T3 param3_, T4 param4_, T5 param5_, EventFunction result_fail_func_ = null, EventFunction exception_func_ = null)
    {
        SetFuncs(key_, func_, result_fail_func_, exception_func_);

        req_func_(param1_, param2_, param3_, param4_, param5_);
    }

    /// <summary>
    /// Process Pass 정보가 있는 로그인쪽 패킷 처리 시 사용 중 parameter가 여섯개인 경우 fuction 연결
    /// </summary>
    public static void RecPacket<T1, T2, T3, T4, T5, T6>(string key_, EventFunction func_, ReqFunction<T1, T2, T3, T4, T5, T6> req_func_, T1 param1_, T2 param2_, T3 param3_, T4 param4_, T5 param5_, T6 param6_, EventFunction result_fail_func_ = null, EventFunction exception_func_ = null)
    {
        SetFuncs(key_, func_, result_fail_func_, exception_func_);

        req_func_(param1_, param2_, param3_, param4_, param5_, param6_);
    }

    /// <summary>
    /// Process Pass 정보가 있는 로그인쪽 패킷 처리 시 사용 중 parameter가 일곱개인 경우 fuction 연결
    /// </summary>
    public static void RecPacket<T1, T2, T3, T4, T5, T6, T7>(string key_, EventFunction func_, ReqFunction<T1, T2, T3, T4, T5, T6, T7> req_func_, T1 param1_, T2 param2_, T3 param3_, T4 param4_, T5 param5_, T6 param6_, T7 param7_, EventFunction result_fail_func_ = null, EventFunction exception_func_ = null)
    {
        SetFuncs(key_, func_, result_fail_func_, exception_func_);

        req_func_(param1_, param2_, param3_, param4_, param5_, param6_, param7_);
    }

    /// <summary>
    /// Process Pass 정보가 있는 로그인쪽 패킷 처리 시 사용 중 parameter가 여덟개인 경우 fuction 연결
    /// </summary>
    public static void RecPacket<T1, T2, T3, T4, T5, T6, T7, T8>(string key_, EventFunction func_, ReqFunction<T1, T2, T3, T4, T5, T6, T7, T8> req_func_, T1 param1_, T2 param2_, T3 param3_, T4 param4_, T5 param5_, T6 param6_, T7 param7_, T8 param8_, EventFunction result_fail_func_ = null, EventFunction exception_func_ = null)
    {
        SetFuncs(key_, func_, result_fail_func_, exception_func_);

        req_func_(param1_, param2_, param3_, param4_, param5_, param6_, param7_, param8_);
    }

    /// <summary>
    /// Process Pass 정보가 있는 로그인쪽 패킷 처리 시 사용 중 parameter가 아홉개인 경우 fuction 연결
    /// </summary>
    public static void RecPacket<T1, T2, T3, T4, T5, T6, T7, T8, T9>(string key_, EventFunction func_, ReqFunction<T1, T2, T3, T4, T5, T6, T7, T8, T9> req_func_, T1 param1_, T2 param2_, T3 param3_, T4 param4_, T5 param5_, T6 param6_, T7 param7_, T8 param8_, T9 param9_, EventFunction result_fail_func_ = null, EventFunction exception_func_ = null)
    {
        SetFuncs(key_, func_, result_fail_func_, exception_func_);

        req_func_(param1_, param2_, param3_, param4_, param5_, param6_, param7_, param8_, param9_);
    }

    /// <summary>
    /// Sets all three callbacks, so null arguments clear any earlier ones for the key.
    /// </summary>
    private static void SetFuncs(string key_, EventFunction func_, EventFunction result_fail_func_, EventFunction exception_func_)
    {
        Funcs funcs = GetFuncs(key_);
        funcs.func = func_;
        funcs.result_fail_func = result_fail_func_;
        funcs.exception_func = exception_func_;
    }

    /// <summary>
    /// key 값으로 등록된 결과 처리 함수를 찾아서 결과 처리 함수에 인자를 넘겨주는 처리를 함
    /// </summary>
    public static bool RecvResult(string key_, object result_)
    {
        // result_ must not be null; ToString and GetType are called on it.
        LogMgr.Log(LogEnum.Default, "result name {0}, {1}{2}", result_.ToString(), result_.GetType().Name, result_.GetType().FullName);
        // A key with nothing registered gets a new empty entry here, which stays registered when
        // false is returned.
        Funcs funcs = GetFuncs(key_);

        if (funcs != null && funcs.func != null)
        {
            EventFunction func = funcs.func;
            // Released before the callback runs so the callback can register the same key again
            // without it being cleared afterwards.
            ReleaseFunc(key_);

            func(result_);
            return true;
        }

        // Without a success callback the entry is kept, along with any exception or failure
        // callbacks.
        return false;
    }

    /// <summary>
    /// Exception 발생시 exception_func를 넘겨준다.
    /// </summary>
    public static void RecvResultException(string key_, object result_)
    {
        Funcs funcs = GetFuncs(key_);

        // Only the exception callback is checked; with none set, the entry stays registered.
        if (funcs != null && funcs.exception_func != null)
        {
            EventFunction exception_func = funcs.exception_func;
            ReleaseFunc(key_);

            exception_func(result_);
        }
    }

    /// <summary>
    /// Process Fail 결과로 오는 경우 fail func를 넘겨준다.
    /// </summary>
    public static void RecvResultFail(string key_, object result_)
    {
        Funcs funcs = GetFuncs(key_);

        // Only the failure callback is checked; with none set, the entry stays registered.
        if (funcs != null && funcs.result_fail_func != null)
        {
            EventFunction result_fail_func = funcs.result_fail_func;
            ReleaseFunc(key_);

            result_fail_func(result_);
        }
    }

    public static void ReleaseFunc(string key_)
    {
        // A key already released only logs a warning, so a second call is harmless.
        if ( dic_func.ContainsKey( key_ ) == false )
        {
            LogMgr.LogWarning(LogEnum.Default, "key is aleady release : {0}", key_);
            return;
        }

        Funcs funcs = dic_func[ key_ ];
        // Callbacks are cleared before pooling so a reused Funcs never carries old handlers.
        funcs.func = null;
        funcs.result_fail_func = null;
        funcs.exception_func = null;

        dic_func.Remove( key_ );

        queue_func.Enqueue( funcs );
    }
}
