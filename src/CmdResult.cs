using System.Collections.Generic;
using System.Linq;
using LitJson;

/// <summary>
/// A command outcome: a result code plus either a JSON payload or string parameters. The
/// constructors fill one of these and leave the other null.
/// </summary>
public class CmdResult
{
    public Ref_CmdResult    m_cmdResult;
    public string           m_datajsonString;
    public List<string>     m_subParams;

    /// <summary>
    /// Starts as UNDEFINED_REQUEST with an empty parameter list and no JSON.
    /// </summary>
    public CmdResult()
    {
        m_cmdResult = Ref_CmdResult.UNDEFINED_REQUEST;
        m_subParams = new List<string>();
    }

    //When just send Data
    //결과가 정상적이며 jsonstring 만 보낼 때 쓰이는 함수
    public CmdResult( object obj )
    {
        m_cmdResult = Ref_CmdResult.SUCCESS;
        // JsonMapper serializes the public fields and properties of obj.
        m_datajsonString = JsonMapper.ToJson( obj );
        m_subParams = null;
    }
    //Default
    public CmdResult(Ref_CmdResult cmdResult, params string[] subParams )
    {
        m_cmdResult = cmdResult;
        m_datajsonString = null;
        // With no extra arguments this gives an empty list. An explicit null array makes ToList
        // throw.
        m_subParams = subParams.ToList();
    }
    //When Send error , and data
    //특별한 경우 패킷의 결과를 보낼 때 쓰는 함수
    public CmdResult(Ref_CmdResult cmdResult, object obj)
    {
        m_cmdResult = cmdResult;
        m_datajsonString = JsonMapper.ToJson(obj);
        m_subParams = null;
    }
}
