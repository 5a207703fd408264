/*
 * Marker attribute whose single string argument is discarded and never stored.
 */
using System;
namespace Licensing
{
	class AssemblyInfoAttribute : Attribute
	{
		public AssemblyInfoAttribute( string str)
		{
		}
	}
}
