/*
 * Bit flags choosing scopes; All combines Local, Domain and ExternalDomain.
 */
using System;

namespace NationalInstruments.Web.ServerConfiguration.ObjectPicker
{
	[Flags]
	internal enum Scopes
	{
		None = 0,
		Local = (1 << 0),
		Domain = (1 << 1),
		JoinedDomain = (1 << 2),
		ExternalDomain = (1 << 3),
		All = Local | Domain | ExternalDomain,
	}
}
