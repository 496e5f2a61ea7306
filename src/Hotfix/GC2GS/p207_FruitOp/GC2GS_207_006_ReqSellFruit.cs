/*
 * Encodes a request with main order 207 and sub order 6 that carries a list of Fruit_Num entries.
 * A short count leads the list. Each entry is framed by an int giving its encoded length, which
 * comes from the entry's own GetBufSize. ReadUnzipBuf uses each length to bound the entry's read
 * and then jumps to the end of that frame.
 */
using System;
using System.Collections.Generic;
using ALBasicProtocolPack;
using Hotfix.HotfixCommon;

namespace Hotfix.GC2GS.p207_FruitOp
{
///<summary>
/// 请求出售水果  
///</summary>
public class GC2GS_207_006_ReqSellFruit : _IALProtocolStructure
{
	///<summary>
	///出售水果
	///</summary>
	private System.Collections.Generic.List<Fruit_Num> fruits;


    //==========构造子==========//

    public GC2GS_207_006_ReqSellFruit()
{
fruits = new System.Collections.Generic.List<Fruit_Num>();
}
    
    public GC2GS_207_006_ReqSellFruit(System.Collections.Generic.List<Fruit_Num> _fruits)
{
fruits = _fruits;
}

    //==========以下为方法==========//
    
    public byte getMainOrder()
{
return 207;
}
    
    public byte getSubOrder()
{
return 6;
}

    
    public System.Collections.Generic.List<Fruit_Num> getFruits()
{
return fruits;
}
    
    public void addFruits(Fruit_Num _fruits)
{
fruits.Add(_fruits);
}

    //==========以下为解析客户端传过来的数据==========//    

    public int GetBufSize()
{
// This counts 2 bytes for the list prefix and a fixed 12 per entry. Three entries give 2 + 36 = 38
// bytes, or 40 as a full package.
return 0 + (2 + fruits.Count * 12);
}

    public int GetFullPackBufSize()
{
return 2 + (2 + fruits.Count * 12);
}
    
    public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
{
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
short curfruitsSize = (short) _buf.getShort();
for (int i = 0; i < curfruitsSize; ++i)
{
Fruit_Num _fruits = new Fruit_Num();
int _fruitsLength = _buf.getInt();
// The end of this entry is its start plus the announced length. Passing that end to
// Fruit_Num.ReadUnzipBuf bounds the read, and the setPosition call after it puts the cursor on the
// next entry even if fewer bytes were consumed.
int _after_fruitsPos = _buf.getCurPos() + _fruitsLength;
_fruits.ReadUnzipBuf(_buf, _after_fruitsPos);
_buf.setPosition(_after_fruitsPos);
fruits.Add(_fruits);
}
}
    
    public void PutUnzipBuf(ALProtocolBuf _buf)
{
_buf.putShort((short)fruits.Count); 
for( int i = 0; i < fruits.Count; ++i)
{
// The length prefix goes before the entry so that the reader can work out where the entry ends.
_buf.putInt(fruits[i].GetBufSize());
fruits[i].PutUnzipBuf(_buf);;
}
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
sb.Append("fruits").Append(":").Append(fruits.ToString()).Append(", ");
sb.Append("}");
return sb.ToString();
}

}
}
