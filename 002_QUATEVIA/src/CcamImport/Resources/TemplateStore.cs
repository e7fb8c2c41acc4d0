/*
 * Holds one shared string, EncodedTemplate, which the static constructor fills from
 * StringDecoder.ac before the class is first used.
 */
namespace CcamImport.Resources;

using System.Runtime.CompilerServices;

internal class TemplateStore
{
	public static object EncodedTemplate;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public TemplateStore()
    {
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	static TemplateStore()
	{
		EncodedTemplate = StringDecoder.ac("XgBbADAALQA5AF0AewA5AH0AJAA=");
	}
}
