/*
 * Holds a string name paired with an untyped value, and doubles as a comparer that orders such
 * pairs by name.
 */
using System;
using System.Collections.Generic;

namespace Common
{
	public class NameValuePairType : IComparer<NameValuePairType>
	{
		// =======================================================================
		// Member variables
		// =======================================================================
		string sName;
		object oValue;

		// =======================================================================
		// Properties
		// =======================================================================
		public string Name
		{
			get { return sName; }
			set { sName = value; }
		}
		public object Value
		{
			get { return oValue; }
			set { oValue = value; }
		}

		public int Compare(NameValuePairType nvp1, NameValuePairType nvp2)
		{
			// Uses culture-sensitive string comparison of the names; a null pair or a null first
			// name throws, while a null second name sorts before any non-null name.
			return nvp1.Name.CompareTo(nvp2.Name);
		}
	}
}
