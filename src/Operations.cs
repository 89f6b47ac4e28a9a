/*
 * Combinable single-bit operation flags, with None as zero.
 */
using System;

namespace NationalInstruments.Web.ServerConfiguration
{
	[Flags]
	internal enum Operations
	{
		None = 0,
		Configuration = (1 << 0),
		SetupWizard = (1 << 1),
		Browse = (1 << 2),
		Repair = (1 << 3)
	}
}
