/*
 * Carries one 64-bit task id as a request with main order 206 and sub order 2. PutUnzipBuf writes
 * the id as a long and ReadUnzipBuf reads it back, so the body is 8 bytes and the full package is
 * 10 with the two order bytes in front. Both package builders and both readPackage overloads go
 * through these two methods.
 */
using System;
using ALBasicProtocolPack;

namespace Hotfix.GC2GS.p206_TaskOp
{
///<summary>
/// 领取任务奖励  
///</summary>
public class GC2GS_206_002_ReqTakeOneTask : _IALProtocolStructure
{
	///<summary>
	///任务id
	///</summary>
	private long taskId;


    //==========构造子==========//

    public GC2GS_206_002_ReqTakeOneTask()
{
taskId = 0L;
}
    
    public GC2GS_206_002_ReqTakeOneTask(long _taskId)
{
taskId = _taskId;
}

    //==========以下为方法==========//
    
    public byte getMainOrder()
{
return 206;
}
    
    public byte getSubOrder()
{
return 2;
}

    
    public long getTaskId()
{
return taskId;
}
    
    public void setTaskId(long _taskId)
{
taskId = _taskId;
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
// A positive _finalPos marks where an enclosing record ends; if the cursor is already there, the
// id keeps its current value. readPackage passes -1, which turns this check off.
if (_finalPos > 0 && _buf.getCurPos() >= _finalPos)
return;
    
taskId = _buf.getLong();
}
    
    public void PutUnzipBuf(ALProtocolBuf _buf)
{
_buf.putLong(taskId);
}
    
    ///<summary>
	///客户端使用接口
	///</summary>
	public byte[] makeFullPackage()
{
// GetBufSize returns 8, so the buffer holds the 2 order bytes followed by the 8-byte id.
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
sb.Append("taskId").Append(":").Append(taskId.ToString()).Append(", ");
sb.Append("}");
return sb.ToString();
}

}
}
