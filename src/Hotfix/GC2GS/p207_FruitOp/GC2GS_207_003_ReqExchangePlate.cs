/*
 * Encodes a request with main order 207 and sub order 3 that carries a plate id and a quantity,
 * both 32-bit. PutUnzipBuf writes plateId then num, and ReadUnzipBuf reads them in that same
 * order, so the two methods must change together. The body is 8 bytes and the full package 10.
 */
using System;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p207_FruitOp
{
///<summary>
/// 兑换一摞盘子  
///</summary>
public class GC2GS_207_003_ReqExchangePlate : _IALProtocolStructure
{
	///<summary>
	///盘子类型
	///</summary>
	private int plateId;

	///<summary>
	///兑换数量
	///</summary>
	private int num;


    //==========构造子==========//

    public GC2GS_207_003_ReqExchangePlate()
{
plateId = 0;
num = 0;
}
    
    public GC2GS_207_003_ReqExchangePlate(int _plateId, int _num)
{
plateId = _plateId;
num = _num;
}

    //==========以下为方法==========//
    
    public byte getMainOrder()
{
return 207;
}
    
    public byte getSubOrder()
{
return 3;
}

    
    public int getPlateId()
{
return plateId;
}
    
    public void setPlateId(int _plateId)
{
plateId = _plateId;
}
    
    public int getNum()
{
return num;
}
    
    public void setNum(int _num)
{
num = _num;
}

    //==========以下为解析客户端传过来的数据==========//    

    public int GetBufSize()
{
return 8;
}

    public int GetFullPackBufSize()
{
return 10;
}
    
    public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
{
// Each field read is preceded by the end-position check, so a bounded read that ends right after
// plateId keeps the old num. With the -1 from readPackage, both fields are read.
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
plateId = _buf.getInt();
    
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
num = _buf.getInt();
}
    
    public void PutUnzipBuf(ALProtocolBuf _buf)
{
_buf.putInt(plateId);
_buf.putInt(num);
}
    
    ///<summary>
	///客户端使用接口
	///</summary>
	public byte[] makeFullPackage()
{
// The buffer is the 8 body bytes plus 2 for the order bytes: main order 207 first, then sub order
// 3, then plateId and num.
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
// The server form has no order bytes. Going by the 4-per-int count in GetBufSize, plateId takes
// the first four bytes and num the next four.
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
sb.Append("plateId").Append(":").Append(plateId.ToString()).Append(", ");
sb.Append("num").Append(":").Append(num.ToString()).Append(", ");
sb.Append("}");
return sb.ToString();
}

}
}
