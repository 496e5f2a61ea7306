/*
 * Encodes a request with main order 207 and sub order 5 that carries a 64-bit shop item id and a
 * 32-bit buy count. The long is written before the int, which gives a 12-byte body and a 14-byte
 * full package. ReadUnzipBuf reads the fields in the same order, and every package builder and
 * reader goes through these two methods.
 */
using System;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p207_FruitOp
{
///<summary>
/// 请求购买水果(可以直接购买水果或者刀剑)  
///</summary>
public class GC2GS_207_005_ReqBuyFruit : _IALProtocolStructure
{
	///<summary>
	///水果编号
	///</summary>
	private long shopItemId;

	///<summary>
	///购买数量
	///</summary>
	private int buyCount;


    //==========构造子==========//

    public GC2GS_207_005_ReqBuyFruit()
{
shopItemId = 0L;
buyCount = 0;
}
    
    public GC2GS_207_005_ReqBuyFruit(long _shopItemId, int _buyCount)
{
shopItemId = _shopItemId;
buyCount = _buyCount;
}

    //==========以下为方法==========//
    
    public byte getMainOrder()
{
return 207;
}
    
    public byte getSubOrder()
{
return 5;
}

    
    public long getShopItemId()
{
return shopItemId;
}
    
    public void setShopItemId(long _shopItemId)
{
shopItemId = _shopItemId;
}
    
    public int getBuyCount()
{
return buyCount;
}
    
    public void setBuyCount(int _buyCount)
{
buyCount = _buyCount;
}

    //==========以下为解析客户端传过来的数据==========//    

    public int GetBufSize()
{
return 12;
}

    public int GetFullPackBufSize()
{
return 14;
}
    
    public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
{
// A bounded read that has already reached its end position keeps the previous id and count. The -1
// from readPackage skips this check.
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
shopItemId = _buf.getLong();
    
// Reading the 8-byte id moves the cursor 8 bytes, so an end position 8 bytes after the start
// leaves buyCount unchanged.
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
buyCount = _buf.getInt();
}
    
    public void PutUnzipBuf(ALProtocolBuf _buf)
{
_buf.putLong(shopItemId);
_buf.putInt(buyCount);
}
    
    ///<summary>
	///客户端使用接口
	///</summary>
	public byte[] makeFullPackage()
{
// The buffer is 12 + 2 = 14 bytes: the two order bytes, then the id and the count.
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
sb.Append("shopItemId").Append(":").Append(shopItemId.ToString()).Append(", ");
sb.Append("buyCount").Append(":").Append(buyCount.ToString()).Append(", ");
sb.Append("}");
return sb.ToString();
}

}
}
