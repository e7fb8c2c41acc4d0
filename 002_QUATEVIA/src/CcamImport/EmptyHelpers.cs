/*
 * Declares an empty helper class whose constructors do nothing.
 */
namespace CcamImport;

using System.Runtime.CompilerServices;

internal class EmptyHelpers
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public EmptyHelpers()
    {
    }

	static EmptyHelpers()
	{
	}
}
