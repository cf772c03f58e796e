/*
 * Supplies string values for boolean results: _safe_true is non-null and _safe_false is null, so
 * truth is tested against null.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MarshalSupport
{
	internal struct _detail_class
	{
		public static String _safe_true = dummy_struct.dummy_string;

		public static String _safe_false = null;

		public struct dummy_struct
		{

			public static readonly String dummy_string = "";
		}
	}
}
