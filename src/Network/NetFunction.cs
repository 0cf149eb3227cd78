/*
 * Runs response callbacks from JSON. NetFunction<T> deserializes straight into T.
 * NetCommandFunction<T2> first reads a CommandResult envelope: on failure it shows an error
 * tooltip and may trigger a reconnect, then lets a pre-hook decide whether the handler runs with
 * an empty T2. On success it parses the payload into T2, forwards alarm data and calls the
 * handler. The RequestQueue classes pair a pending request with the function that handles its
 * reply.
 */
using System;

namespace Network
{
//실사용함수
    public class NetFunction<T> : INetFunction
    {
        private NetEvent<T> m_func;
        private NetEvent<T> m_postFunc;

        public NetFunction(NetEvent<T> func)
        {
            m_func = func;
        }

        public NetFunction(NetEvent<T> func, NetEvent<T> postFunc)
        {
            m_func = func;
            m_postFunc = postFunc;
        }

        public void Execute(string json, bool bLoadingCircleHide = true)
        {
            T result = NetUtil.ToObject<T>(json);

            LogMgr.LogWarning(LogEnum.Default, "result = {0}", result.GetType().ToString());

            // The optional second callback runs before m_func, on the same result object.
            if (m_postFunc != null)
                m_postFunc(result);

            m_func(result);
        }

        /// <summary>
        /// A NetFunction never expires, and its TimeOut does nothing.
        /// </summary>
        public bool IsExpired()
        {
            return false;
        }

        public void TimeOut()
        {
        }
    }
    //실사용함수2
    public class NetCommandFunction<T2> : INetFunction
    where T2 : RES_BASEEntity, new()
    {
        private NetCommandEvent<T2> m_func;
        private PreCommonResponse m_PreCommonResponseFunc;  //eCommonResponse : DialogClickYes, DialogClickNO 식으로 세분화하여 Send/SendTcp 처리.
        private PostCommonResponse m_PostCommonResponseFunc;//처리 없음 
        private NetEvent<CommandResult> m_postFunc;
        /// <summary>
        /// Creation time, used by IsExpired.
        /// </summary>
        private DateTime m_createTime;

        public NetCommandFunction(NetCommandEvent<T2> func, PreCommonResponse preCommonFunc, PostCommonResponse postCommonFunc)
        {
            m_func = func;
            m_PreCommonResponseFunc = preCommonFunc;
            m_PostCommonResponseFunc = postCommonFunc;

            m_createTime = DateTime.Now;
        }

        public NetCommandFunction(NetCommandEvent<T2> func, PreCommonResponse preCommonFunc, PostCommonResponse postCommonFunc,
            NetEvent<CommandResult> postFunc)
        {
            m_func = func;
            m_PreCommonResponseFunc = preCommonFunc;
            m_PostCommonResponseFunc = postCommonFunc;
            m_postFunc = postFunc;

            m_createTime = DateTime.Now;
        }

        public void Execute(string json, bool bLoadingCircleHide)
        {
            // The JSON is only the envelope; the typed payload stays as the string result.data
            // until the success path parses it.
            CommandResult result = NetUtil.ToObject<CommandResult>(json);

            if (m_postFunc != null)
                m_postFunc(result);

            Execute(result);
        }

        public void Execute(CommandResult result)
        {
            // Any code other than SUCCESS takes this failure path.
            if (result.cmdResult != Ref_CmdResult.SUCCESS)	//	Try Re-connect with AccountPortal.
            {
                //! 항상 export 하는 String 테이블 데이터통신용 String메세지. (예)팝업내용텍스트 등등등..
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalTextPacketError(result.cmdResult.ToString()));

                UnityEngine.Debug.LogWarning(result.cmdString);

                //! 씬 전환 중, WorldMap_PacketManager.instance = null;
                if (WorldMap_PacketManager.instance == null)
                {
                    string curScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
                    if (curScene.Equals("Login") == false &&
                        curScene.Equals("GameOption") == false)
                    {
                        if (curScene.Equals("Lobby", StringComparison.OrdinalIgnoreCase) && result.cmd == WebCmd.REQUEST_QUEST_INFO)
                        {
                            UnityEngine.Debug.LogWarning("개인로비에서 WebCmd.REQUEST_QUEST_INFO 패킷 응답 없을때 메세지 Skip");
                        }
                        else if (result.cmdResult == Ref_CmdResult.SERVER_TIMEOUT)
                        {
                            NetworkManager.instance.isreconnet = true;
                            CommonMethod.WebRevonnect(result.cmdResult);
                        }
                        else if (result.cmdString.Equals("Unknown Error") || result.cmdString.Equals("Cannot connect to destination host"))
                        {
                            NetworkManager.instance.isreconnet = true;
                            CommonMethod.WebRevonnect(result.cmdResult);
                        }
                    }
                }

                //! 서버 오류 시 클라이언트 처리
                eCommonResponse response = eCommonResponse.NextExecute;
                if (m_PreCommonResponseFunc != null)
                {
                    response = m_PreCommonResponseFunc(result.cmdResult, result.subParams);
                }

                if (response == eCommonResponse.NextExecute)
                {
                    // On failure the handler gets a new T2 that is not parsed; only cmd and the
                    // raw data string are copied into it. Since T2 is constrained to
                    // RES_BASEEntity, the cast below always succeeds.
                    T2 data = new T2();

                    //! BaseResult 가 응답으로 왔을 경우 처리
                    RES_BASEEntity baseResult = data as RES_BASEEntity;
                    if (baseResult != null)
                    {
                        baseResult.cmd = result.cmd;
                        baseResult.data = result.data;        //! data = badparamGlobalType; RES_DIALOGYN
                    }

                    // The handler's return value decides whether the post-hook runs.
                    response = m_func(result.cmdResult, data);

                    //!  해당 프로퍼티 실행 
                    if (response == eCommonResponse.NextExecute)
                    {
                        if (m_PostCommonResponseFunc != null)
                            m_PostCommonResponseFunc(result.cmdResult, result.subParams);  //! 처리 없음
                    }
                }
            }
            else
            {
                //! 항상 export 하는 data통신용 String메세지. (예) 팝업 내용 등
                T2 data = NetUtil.ToObject<T2>(result.data);
                // Alarm data is forwarded only while SupportManager.instance exists, so it is
                // dropped during a scene change.
                if (data is RES_BASE)
                {
                    RES_BASE otherResult = data as RES_BASE;

                    if (SupportManager.instance != null)    //! 씬 전환 중 Alarm 처리가 필요 할 경우 처리해 놓지 않음
                        SupportManager.instance.AlarmDataStting(otherResult.Alarm);
                }

                //! BaseResult 가 응답으로 왔을 경우 처리
                RES_BASEEntity baseResult = data as RES_BASEEntity;
                if (baseResult != null)
                {
                    baseResult.cmd = result.cmd; //! 유니티 내부 처리위한 커멘드 설정

                    if (SupportManager.instance != null)    //! 씬 전환 중 Alarm 처리가 필요 할 경우 처리해 놓지 않음
                        SupportManager.instance.AlarmDataStting(baseResult.Alarm);
                }

                // On success the handler's return value is not used.
                m_func(result.cmdResult, data);
            }
        }

        public bool IsExpired()
        {
            // For an object created at second 0, this returns false until second 5 and true from
            // then on.
            if (m_createTime.AddSeconds(5) > System.DateTime.Now)
            {
                return false;
            }

            return true;
        }

        public void TimeOut()
        {
        }
    }

    /// <summary>
    /// Holds a queued REQ_BASE request with its response function, a delay in seconds and whether
    /// to show the waiting image.
    /// </summary>
    public class RequestQueue
    {
        public INetFunction func;
        public REQ_BASE req;
        public float waitForSeconds = 0;
        public bool showWaitingImage = true;
    }

    /// <summary>
    /// Same as RequestQueue, but for a NEW_PACKET.REQ_BASEEntity request.
    /// </summary>
    public class RequestQueue_New
    {
        public INetFunction func;
        //! new protocol
        public NEW_PACKET.REQ_BASEEntity req;

        public float waitForSeconds = 0;
        public bool showWaitingImage = true;
    }
}
