/*
 * A serializable managed record of one kernel handle and its type, filled by MapUserEvent.Map.
 */
using System;

[Serializable]
public class gcKernelHandle
{
	public uint hKernelHandle;
	public int iKernelHandleType;
}
