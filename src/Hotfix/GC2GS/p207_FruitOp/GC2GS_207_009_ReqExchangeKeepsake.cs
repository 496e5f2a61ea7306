/*
 * Builds and parses a request with main order 207 and sub order 9 whose body is empty. GetBufSize
 * is 0 and GetFullPackBufSize is 2, so makeFullPackage emits only the order bytes and readPackage
 * consumes nothing from the buffer it is given.
 */
using System;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p207_FruitOp
{
///<summary>
/// 请求兑换我的珍藏水果  
///</summary>
public class GC2GS_207_009_ReqExchangeKeepsake : _IALProtocolStructure
{

    //==========构造子==========//

    public GC2GS_207_009_ReqExchangeKeepsake()
{
}

    //==========以下为方法==========//
    
    public byte getMainOrder()
{
return 207;
}
    
    public byte getSubOrder()
{
return 9;
}



    //==========以下为解析客户端传过来的数据==========//    

    public int GetBufSize()
{
return 0;
}

    public int GetFullPackBufSize()
{
return 2;
}
    
    public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
{
}
    
    public void PutUnzipBuf(ALProtocolBuf _buf)
{
}
    
    ///<summary>
	///客户端使用接口
	///</summary>
	public byte[] makeFullPackage()
{
// This allocates exactly the 2 bytes that GetFullPackBufSize reports, for main order 207 and sub
// order 9.
ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
_buf.put(getMainOrder());
_buf.put(getSubOrder());
PutUnzipBuf(_buf);
return _buf.getBuf();
}
    
    public void makeFullPackage(ALProtocolBuf _recBuf)
{
// When the target is null, the method returns before writing any order byte.
if (_recBuf == null) return;
_recBuf.put(getMainOrder());
_recBuf.put(getSubOrder());
PutUnzipBuf(_recBuf);
}

	///<summary>
	///服务器使用接口
	///</summary>
	public byte[] makePackage()
{
ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize());
PutUnzipBuf(_buf);
return _buf.getBuf();
}
    
    public void readPackage(byte[] _buf)
{
ALProtocolBuf pb = new ALProtocolBuf(_buf);
ReadUnzipBuf(pb, -1);
}
    
    public void readPackage(ALProtocolBuf _buf)
{
ReadUnzipBuf(_buf, -1);
}
    
    //==========以下是调试方法==========//
	///<summary>
	///调试信息
	///</summary>
	public override String ToString()
{
System.Text.StringBuilder sb = new System.Text.StringBuilder();
sb.Append("{");
sb.Append("}");
return sb.ToString();
}

}
}
