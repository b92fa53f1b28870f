using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		public WWWForm() { }
		public void AddField(string fieldName, string value) { }
		public void AddField(string fieldName, int i) { }
	}
}
