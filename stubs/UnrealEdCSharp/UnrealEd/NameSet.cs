// Stand-in for the control library's name set: a set of editor names, which compare without case.
using System;
using System.Collections.Generic;

namespace UnrealEd
{
	public class NameSet : HashSet<string>
	{
		public NameSet() : base(StringComparer.OrdinalIgnoreCase)
		{
		}
	}
}
