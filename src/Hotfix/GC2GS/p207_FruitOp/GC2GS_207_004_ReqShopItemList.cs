/*
 * Encodes a request with main order 207 and sub order 4 that holds a fruit id, a long key and a
 * count. The body is written as int, long, int, which is 4 + 8 + 4 = 16 bytes, or 18 with the two
 * order bytes. ReadUnzipBuf reads the fields in that order, with an end-position check before each
 * one.
 */
using System;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p207_FruitOp
{
///<summary>
/// 请求商品盘子  
///</summary>
public class GC2GS_207_004_ReqShopItemList : _IALProtocolStructure
{
	///<summary>
	///水果id
	///</summary>
	private int fruidId;

	///<summary>
	///最后一个key
	///</summary>
	private long lastKey;

	///<summary>
	///数量
	///</summary>
	private int count;


    //==========构造子==========//

    public GC2GS_207_004_ReqShopItemList()
{
fruidId = 0;
lastKey = 0L;
count = 0;
}
    
    /// <summary>
    /// The fields are stored as given; nothing here checks the range of the key or the count.
    /// </summary>
    public GC2GS_207_004_ReqShopItemList(int _fruidId, long _lastKey, int _count)
{
fruidId = _fruidId;
lastKey = _lastKey;
count = _count;
}

    //==========以下为方法==========//
    
    public byte getMainOrder()
{
return 207;
}
    
    public byte getSubOrder()
{
return 4;
}

    
    public int getFruidId()
{
return fruidId;
}
    
    public void setFruidId(int _fruidId)
{
fruidId = _fruidId;
}
    
    public long getLastKey()
{
return lastKey;
}
    
    public void setLastKey(long _lastKey)
{
lastKey = _lastKey;
}
    
    public int getCount()
{
return count;
}
    
    public void setCount(int _count)
{
count = _count;
}

    //==========以下为解析客户端传过来的数据==========//    

    public int GetBufSize()
{
return 16;
}

    public int GetFullPackBufSize()
{
return 18;
}
    
    public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
{
// With a positive _finalPos, reading halts at the first field found at or past that position. A
// record bounded 12 bytes after its start fills fruidId (4 bytes) and lastKey (8 bytes) but leaves
// count unchanged. readPackage passes -1, so all three fields are read.
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
fruidId = _buf.getInt();
    
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
lastKey = _buf.getLong();
    
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
count = _buf.getInt();
}
    
    public void PutUnzipBuf(ALProtocolBuf _buf)
{
// The order here, int then long then int, must match ReadUnzipBuf and the 16 bytes counted in
// GetBufSize.
_buf.putInt(fruidId);
_buf.putLong(lastKey);
_buf.putInt(count);
}
    
    ///<summary>
	///客户端使用接口
	///</summary>
	public byte[] makeFullPackage()
{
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
sb.Append("fruidId").Append(":").Append(fruidId.ToString()).Append(", ");
sb.Append("lastKey").Append(":").Append(lastKey.ToString()).Append(", ");
sb.Append("count").Append(":").Append(count.ToString()).Append(", ");
sb.Append("}");
return sb.ToString();
}

}
}
