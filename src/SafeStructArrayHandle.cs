/*
 * A generic base class that copies a collection of structs into one contiguous unmanaged block,
 * one Marshal.SizeOf<TStruct>() slot per item. On release it calls DestroyStructure on each slot
 * so unmanaged memory held by marshalled fields is freed, then frees the block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NationalInstruments.Web.ServerConfiguration
{
	internal abstract class SafeStructArrayHandle<TStruct> : SafeHandle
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
		protected SafeStructArrayHandle()
			: base(IntPtr.Zero, true)
		{
		}

		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
		protected void Allocate(ICollection<TStruct> items)
		{
			// An empty or null collection leaves the handle at zero (invalid), so ReleaseHandle
			// never runs.
			if (items == null || items.Count == 0)
			{
				return;
			}
			IntPtr pointer;
			int size = Marshal.SizeOf<TStruct>();
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				// The allocation, SetHandle and the length are set inside the constrained finally,
				// so the block is owned before anything can interrupt.
				pointer = Marshal.AllocHGlobal(size * items.Count);
				this.SetHandle(pointer);
				this._length = items.Count;
			}
			foreach (TStruct item in items)
			{
				// false means no old contents are destroyed first, since the block is newly
				// allocated. Three 8-byte items land at offsets 0, 8 and 16.
				Marshal.StructureToPtr<TStruct>(item, pointer, false);
				pointer += size;
			}
		}

		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
		protected override bool ReleaseHandle()
		{
			try
			{
				IntPtr handle = base.handle;
				int size = Marshal.SizeOf<TStruct>();
				for (int i = 0; i < this._length; i++)
				{
					// This frees memory owned by fields of the marshalled struct in this slot. The
					// block itself is freed below.
					Marshal.DestroyStructure<TStruct>(handle);
					handle += size;
				}
			}
			finally
			{
				Marshal.FreeHGlobal(base.handle);
			}
			return true;
		}
	}
}
