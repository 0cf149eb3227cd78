namespace Network
{
    /// <summary>
    /// Returned by PreCommonResponse and NetCommandEvent handlers. NextExecute is 0, so an
    /// unassigned or default value means NextExecute.
    /// </summary>
    public enum eCommonResponse
    {
        NextExecute = 0,   // 다음 함수 실행
        PassThrough,       // 그대로 실행
    }
 
    /// <summary>
    /// 네트워크 대리자
    /// </summary>
    public interface INetDelegate
    {
        /// <summary>
        /// 명령 실행
        /// </summary>
        CmdResult Execute(string json, bool bLoadingCircleHide = true);
    }

    /// <summary>
    /// 명령난 함수
    /// </summary>
    public interface INetFunction
    {
        /// <summary>
        /// 명령 실행
        /// </summary>
        void Execute(string json, bool bLoadingCircleHide = true);
        /// <summary>
        /// 만료 실행 여부
        /// </summary>
        bool IsExpired();
        /// <summary>
        /// 만료시 실행 메소드
        /// </summary>
        void TimeOut();
    }
 
    public delegate void NetEvent<TEventArgs>(TEventArgs e);
    public delegate void NetEvent<T1, T2>(T1 e, T2 ee);
    public delegate CmdResult NetHandler<REQ>(REQ req);
    public delegate eCommonResponse PreCommonResponse(Ref_CmdResult cmdesult, System.Collections.Generic.List<string> subParams);
    public delegate void PostCommonResponse(Ref_CmdResult cmdesult, System.Collections.Generic.List<string> subParams);
    /// <summary>
    /// Per-command handler returning eCommonResponse, like PreCommonResponse; PostCommonResponse
    /// returns nothing.
    /// </summary>
    public delegate eCommonResponse NetCommandEvent<T1>(Ref_CmdResult cmdesult, T1 e);
}
