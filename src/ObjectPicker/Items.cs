/*
 * Bit flags choosing item kinds; All combines all three bits.
 */
using System;

namespace NationalInstruments.Web.ServerConfiguration.ObjectPicker
{
	[Flags]
	internal enum Items
	{
		None = 0,
		Users = (1 << 0),
		Groups = (1 << 1),
		Bultin = (1 << 2),
		All = Users | Groups | Bultin,
	}
}
