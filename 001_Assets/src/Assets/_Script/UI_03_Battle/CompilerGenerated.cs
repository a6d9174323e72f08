using System;
using Boo.Lang;
using Boo.Lang.Runtime;

namespace CompilerGenerated
{
	internal sealed class Callback : ICallable
	{
		internal Action<int> handler;

		internal Callback(Action<int> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(RuntimeServices.UnboxInt32(args[0]));
			return null;
		}
	}
}
