/*
 * Builds an unmanaged array of pointers to UTF-16 copies of the given strings, each string in its
 * own HGlobal block. On release, each string is freed and then the array itself.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NationalInstruments.Web.ServerConfiguration
{
	internal class SafeStringArrayHandle : SafeHandle
	{
		private int _length;

		public override bool IsInvalid
		{
			get
			{
				return base.handle == IntPtr.Zero;
			}
		}

		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
		private SafeStringArrayHandle()
			: base(IntPtr.Zero, true)
		{
		}

		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
		public static SafeStringArrayHandle AllocateHandle(string[] strings)
		{
			SafeStringArrayHandle safeStringArrayHandle = new SafeStringArrayHandle();
			// Nothing is allocated here. The handle stays zero and IsInvalid is true, so
			// SafeHandle never calls ReleaseHandle.
			if (strings == null || strings.Length == 0)
			{
				return safeStringArrayHandle;
			}
			IntPtr pointer;
			// The array needs size times count bytes. For example, three strings in a 64-bit
			// process need 3 × 8 = 24 bytes.
			int size = Marshal.SizeOf<IntPtr>();
			RuntimeHelpers.PrepareConstrainedRegions();
			// The empty try makes the finally block a constrained region. A thread abort therefore
			// cannot fall between AllocHGlobal and SetHandle, which would leak the array.
			try
			{
			}
			finally
			{
				pointer = Marshal.AllocHGlobal(size * strings.Length);
				safeStringArrayHandle.SetHandle(pointer);
				// ReleaseHandle reads exactly _length slots, so this count must match the number
				// of pointers written below.
				safeStringArrayHandle._length = strings.Length;
				foreach (string s in strings)
				{
					IntPtr stringPointer = Marshal.StringToHGlobalUni(s);
					Marshal.WriteIntPtr(pointer, stringPointer);
					pointer += size;
				}
			}
			return safeStringArrayHandle;
		}

		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
		protected override bool ReleaseHandle()
		{
			try
			{
				IntPtr handle = base.handle;
				int size = Marshal.SizeOf<IntPtr>();
				// Slot i is read at offset i × size, and the string it points to is freed.
				for (int i = 0; i < this._length; i++)
				{
					Marshal.FreeHGlobal(Marshal.ReadIntPtr(handle));
					handle += size;
				}
			}
			finally
			{
				// The array block is freed in finally, so it is released even if freeing a string
				// throws.
				Marshal.FreeHGlobal(base.handle);
			}
			return true;
		}
	}
}
