/*
 * Declares an empty sealed internal attribute with no usage restrictions.
 */
using System;

namespace Microsoft.CodeAnalysis
{
	internal sealed class EmbeddedAttribute : System.Attribute
	{
	}
}
