/*
 * Carries one 32-bit step number as a request with main order 206 and sub order 3. The step is
 * written with putInt and read with getInt, which gives a 4-byte body and a 6-byte full package
 * once the two order bytes are added. Every build and read path goes through PutUnzipBuf and
 * ReadUnzipBuf.
 */
using System;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p206_TaskOp
{
///<summary>
/// 领取一步奖励  
///</summary>
public class GC2GS_206_003_ReqTakeOneStep : _IALProtocolStructure
{
	///<summary>
	///任务步骤
	///</summary>
	private int step;


    //==========构造子==========//

    public GC2GS_206_003_ReqTakeOneStep()
{
step = 0;
}
    
    public GC2GS_206_003_ReqTakeOneStep(int _step)
{
step = _step;
}

    //==========以下为方法==========//
    
    public byte getMainOrder()
{
return 206;
}
    
    public byte getSubOrder()
{
return 3;
}

    
    public int getStep()
{
return step;
}
    
    public void setStep(int _step)
{
step = _step;
}

    //==========以下为解析客户端传过来的数据==========//    

    public int GetBufSize()
{
return 4;
}

    public int GetFullPackBufSize()
{
return 6;
}
    
    public void ReadUnzipBuf(ALProtocolBuf _buf, int _finalPos)
{
// If a positive end position has already been reached, reading stops before the step and the
// previous value is kept. The -1 from readPackage disables this stop.
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
step = _buf.getInt();
}
    
    public void PutUnzipBuf(ALProtocolBuf _buf)
{
_buf.putInt(step);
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
// The server form is 4 bytes holding only the step, with no order bytes. This is the layout the
// readPackage overloads read.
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
sb.Append("step").Append(":").Append(step.ToString()).Append(", ");
sb.Append("}");
return sb.ToString();
}

}
}
