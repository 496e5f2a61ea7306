/*
 * Encodes a request with main order 207 and sub order 2 that holds a knife type, a list of fruit
 * indexes and a serial number. The body is laid out as an int, a short count, one int per index,
 * then a long. GetBufSize adds up the same parts, so allocations fit exactly. ReadUnzipBuf walks
 * the fields in the same order and checks an optional end position between them.
 */
using System;
using System.Collections.Generic;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p207_FruitOp
{
///<summary>
/// 请求消耗刀剑使用,使用刀剑一刀最大切碎60颗水果  
///</summary>
public class GC2GS_207_002_ReqHitFruit : _IALProtocolStructure
{
	///<summary>
	///刀剑类型
	///</summary>
	private int knifeType;

	///<summary>
	///刀上的水果
	///</summary>
	private System.Collections.Generic.List<int> fruitIndexList;

	///<summary>
	///查询序列
	///</summary>
	private long serial;


    //==========构造子==========//

    public GC2GS_207_002_ReqHitFruit()
{
knifeType = 0;
fruitIndexList = new System.Collections.Generic.List<int>();
serial = 0L;
}
    
    /// <summary>
    /// The caller's list itself is kept, not a copy, so later changes made through either reference
    /// are shared. The list must not be null, since GetBufSize and PutUnzipBuf read its Count.
    /// </summary>
    public GC2GS_207_002_ReqHitFruit(int _knifeType, System.Collections.Generic.List<int> _fruitIndexList, long _serial)
{
knifeType = _knifeType;
fruitIndexList = _fruitIndexList;
serial = _serial;
}

    //==========以下为方法==========//
    
    public byte getMainOrder()
{
return 207;
}
    
    public byte getSubOrder()
{
return 2;
}

    
    public int getKnifeType()
{
return knifeType;
}
    
    public void setKnifeType(int _knifeType)
{
knifeType = _knifeType;
}
    
    public System.Collections.Generic.List<int> getFruitIndexList()
{
return fruitIndexList;
}
    
    public void addFruitIndexList(int _fruitIndexList)
{
fruitIndexList.Add(_fruitIndexList);
}
    
    public long getSerial()
{
return serial;
}
    
    public void setSerial(long _serial)
{
serial = _serial;
}

    //==========以下为解析客户端传过来的数据==========//    

    public int GetBufSize()
{
// The 12 covers the int and the long, the 2 covers the count prefix, and each index adds 4. Three
// indexes give 12 + 2 + 12 = 26 bytes, or 28 as a full package.
return 12 + (2 + fruitIndexList.Count * 4);
}

    public int GetFullPackBufSize()
{
return 14 + (2 + fruitIndexList.Count * 4);
}
    
    public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
{
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
knifeType = _buf.getInt();
    
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
// The count is read as a signed 16-bit value, and a zero or negative count reads no indexes.
// Values read here are appended to whatever the list already holds; they do not replace it.
short curfruitIndexListSize = (short) _buf.getShort();
for (int i = 0; i < curfruitIndexListSize; ++i)
{
int _fruitIndexList = 0;
_fruitIndexList = _buf.getInt();
fruitIndexList.Add(_fruitIndexList);
}
    
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
serial = _buf.getLong();
}
    
    public void PutUnzipBuf(ALProtocolBuf _buf)
{
_buf.putInt(knifeType);
// The count is cast to short to match the 16-bit prefix that ReadUnzipBuf reads back.
_buf.putShort((short)fruitIndexList.Count); 
for( int i = 0; i < fruitIndexList.Count; ++i)
_buf.putInt(fruitIndexList[i]);
_buf.putLong(serial);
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
sb.Append("knifeType").Append(":").Append(knifeType.ToString()).Append(", ");
sb.Append("fruitIndexList").Append(":").Append(fruitIndexList.ToString()).Append(", ");
sb.Append("serial").Append(":").Append(serial.ToString()).Append(", ");
sb.Append("}");
return sb.ToString();
}

}
}
