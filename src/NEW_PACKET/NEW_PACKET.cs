/*
 * Plain data shapes for the web command layer: a login reply, a request base that pairs a WebCmd
 * with its text name, a result that serializes its payload through NetUtil.ToJson, and a
 * field-for-field transport form of a result.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;

namespace NEW_PACKET
{
    public class LoginResult
    {

        public ResultCode result;
        public string tokenID;
        public long u64Account;
        public int status;
        public int data;
        public string nickName;
    }  



    public class REQ_BASEEntity
    {

        protected WebCmd mCmd;
        /// <summary>
        /// The setter also refreshes cmdString from the enum's ToString, so the two match only when
        /// callers assign through this property rather than mCmd.
        /// </summary>
        public WebCmd cmd { 
            get {
                return mCmd;
            }
            set {
                mCmd = value;
                cmdString = mCmd.ToString();
            }
        }
        public string cmdString;
        public int seq;
        public string lastSoul;

    }



    public class CmdResult
    {
        public Ref_CmdResult m_cmdResult;
        public string m_datajsonString;
        public System.Collections.Generic.List<string> m_subParams;    ////서브 파라메터 목록

        /// <summary>
        /// Default state is UNDEFINED_REQUEST with no JSON data and an empty, non-null sub
        /// parameter list.
        /// </summary>
        public CmdResult()
        {
            m_cmdResult = Ref_CmdResult.UNDEFINED_REQUEST;


            m_datajsonString = null;
            m_subParams = new System.Collections.Generic.List<string>();
        }


        /// <summary>
        /// 가장 일반적인 성공
        /// </summary>
        public CmdResult(object obj)
        {
            // The object goes to JSON and m_subParams stays null, unlike the list-based
            // constructors, so readers of m_subParams must allow for null.
            m_cmdResult = Ref_CmdResult.SUCCESS;

            m_datajsonString = NetUtil.ToJson(obj, false);
            m_subParams = null;
        }

        public CmdResult(Ref_CmdResult cmdResult, params string[] subParams)
        {
            m_cmdResult = cmdResult;


            m_datajsonString = null;
            m_subParams = new System.Collections.Generic.List<string>();
            // subParams is null only when a caller passes an explicit null; the list then stays
            // empty. CmdResult(code, "a", "b") gives ["a","b"].
            if(subParams != null)
            {
                for(int i=0; i<subParams.Length; i++)
                {
                    m_subParams.Add(subParams[i]);
                }
            }

        }

        /// <summary>
        /// 에러가 발생해도 그 메세지를 데이터로 보내주고 싶을때.
        /// </summary>
        public CmdResult(Ref_CmdResult cmdResult, object obj)
        {
            m_cmdResult = cmdResult;

            // As with the success constructor, m_subParams is null here.
            m_datajsonString = NetUtil.ToJson(obj, false);
            m_subParams = null;
        }
    }

    public class CommandResult
    {
        public WebCmd cmd;
        public string cmdString;
        public Ref_CmdResult cmdResult;
        public string data;
        public System.Collections.Generic.List<string> subParams;

        public CommandResult()
        {
        }

    }
}
