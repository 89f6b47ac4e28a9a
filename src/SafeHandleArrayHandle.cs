/*
 * Holds an unmanaged block with a packed array of pointer-sized handle values. The block is copied
 * from a collection by the base class.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace NationalInstruments.Web.ServerConfiguration
{
	internal class SafeHandleArrayHandle : SafeStructArrayHandle<IntPtr>
	{
		public static SafeHandleArrayHandle AllocateHandle(ICollection<IntPtr> handles)
		{
			SafeHandleArrayHandle safeHandleArrayHandle = new SafeHandleArrayHandle();
			// A null or empty collection allocates nothing, so the returned handle is invalid.
			safeHandleArrayHandle.Allocate(handles);
			return safeHandleArrayHandle;
		}
	}
}
