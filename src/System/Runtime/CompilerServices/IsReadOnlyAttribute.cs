/*
 * Declares an empty sealed internal attribute in System.Runtime.CompilerServices, with default
 * usage.
 */
using System;

namespace System.Runtime.CompilerServices
{
	internal sealed class IsReadOnlyAttribute : Attribute
	{
	}
}
