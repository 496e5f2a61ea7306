/*
 * Builds and parses a request with main order 205 and sub order 1 that has no fields. Its body is
 * empty, so its full package is just the two order bytes. The request classes here share one
 * shape. GetBufSize gives the body length, PutUnzipBuf and ReadUnzipBuf write and read the body,
 * and the package methods wrap those two.
 */
using System;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p205_FoodOp
{
public class GC2GS_205_001_ReqFoodInit : _IALProtocolStructure
{

    //==========构造子==========//

    public GC2GS_205_001_ReqFoodInit()
{
}

    //==========以下为方法==========//
    
    public byte getMainOrder()
{
return 205;
}
    
    public byte getSubOrder()
{
return 1;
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
// GetBufSize is 0, so this allocates exactly 2 bytes. That matches GetFullPackBufSize, and the two
// order bytes below fill it.
ALProtocolBuf _buf = ALProtocolBuf.allocate(GetBufSize() + 2);
_buf.put(getMainOrder());
_buf.put(getSubOrder());
PutUnzipBuf(_buf);
return _buf.getBuf();
}
    
    public void makeFullPackage(ALProtocolBuf _recBuf)
{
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
