/*
 * Pairs a current name with the callback that applies a new one.
 */
using System;

namespace Veltafen
{
	public class InputData
	{
		public InputData(Action<string> setNewName,
                        string name)
		{
			SetNewName = setNewName;
			Name = name;
		}
		
		public Action<string> SetNewName;
		
		public string Name;
	}
}
