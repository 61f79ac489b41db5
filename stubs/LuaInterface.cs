// Stand-in for ToLua's LuaInterface: LuaFunction and LuaTable wrap NLua's, so a listener is a real
// Lua 5.4 function and its self a real Lua table.
using System;

namespace LuaInterface
{
	public class LuaTable
	{
		public readonly NLua.LuaTable table;

		public LuaTable(NLua.LuaTable table) { this.table = table; }
	}

	public class LuaFunction
	{
		readonly NLua.LuaFunction function;

		public LuaFunction(NLua.LuaFunction function) { this.function = function; }

		public object[] Call(params object[] args)
		{
			return function.Call(Array.ConvertAll(args, arg => arg is LuaTable t ? t.table : arg));
		}
	}
}
