using System.Collections.Generic;
using LuaInterface;

namespace Core
{
	/// <summary>
	/// Keeps (function, self) pairs; Invoke calls each function with its self and the argument.
	/// </summary>
	public class EventActionT1<T>
	{
		readonly List<(LuaFunction, LuaTable)> _listeners = new List<(LuaFunction, LuaTable)>();

		public void AddListener(LuaFunction func, LuaTable self)
		{
			_listeners.Add((func, self));
		}

		public void RemoveListener(LuaFunction func, LuaTable self)
		{
			_listeners.Remove((func, self));
		}

		public void RemoveAllListener()
		{
			_listeners.Clear();
		}

		public void Invoke(T arg)
		{
			foreach (var (func, self) in _listeners.ToArray())
				func.Call(self, arg);
		}
	}
}
