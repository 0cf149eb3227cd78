/*
 * Deserializes JSON into T with NetUtil.ToObject and returns the wrapped handler's CmdResult.
 */
namespace Network
{
    //! 커멘드매니저에 등록 실행함수 타입 (예)SuccessFunc
    public class NetDelegate<T> : INetDelegate
    {
        private NetHandler<T> m_func;

        public NetDelegate(NetHandler<T> func)
        {
            m_func = func;
        }

        public CmdResult Execute(string json, bool bLoadingCircleHide = true)
        {
            return m_func(NetUtil.ToObject<T>(json));
        }
    }
}
