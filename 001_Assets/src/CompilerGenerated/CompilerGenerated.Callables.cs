/*
 * Adapters that let typed delegates be invoked through Boo's ICallable interface. Each class holds
 * one delegate in handler. Call reads the object[] arguments strictly by position and casts or
 * unboxes each one to the delegate's parameter type. It then returns the delegate's result, or
 * null for Action handlers. A wrong argument type makes the cast throw, and too few arguments fail
 * on the array index, except where a trailing argument is marked optional. The static
 * CallbackAdapter turns one of these wrappers back into a plain Action for tk2d UI events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

namespace CompilerGenerated
{
	internal sealed class VoidCallback : ICallable
	{
		/// <summary>
		/// The field is internal and not readonly, so the delegate can be swapped after
		/// construction; Call always uses the current value.
		/// </summary>
		internal Action handler;

		internal VoidCallback(Action handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler();
			// Void handlers hand back null so every Call returns an object.
			return null;
		}
	}

	internal sealed class ScriptHandler : ICallable
	{
		internal Func<string, string> handler;

		internal ScriptHandler(Func<string, string> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Only args[0] is read and must be a string or null; the handler's string result is
			// returned as is.
			return handler((string)args[0]);
		}
	}

	internal sealed class ErrorCallback : ICallable
	{
		internal Action<object, int, Dictionary<string, object>> handler;

		internal ErrorCallback(Action<object, int, Dictionary<string, object>> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Numbers come boxed from Boo, so the int goes through RuntimeServices.UnboxInt32
			// instead of a direct cast.
			handler(args[0], RuntimeServices.UnboxInt32(args[1]), (Dictionary<string, object>)args[2]);
			return null;
		}
	}

	internal sealed class CoroutineCallback : ICallable
	{
		internal Action<object, object, Dictionary<string, object>> handler;

		internal CoroutineCallback(Action<object, object, Dictionary<string, object>> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(args[0], args[1], (Dictionary<string, object>)args[2]);
			return null;
		}
	}

	internal sealed class AssetsLoadedCallable : ICallable
	{
		internal Action<List<tk2dSpriteCollectionData>, List<tk2dSpriteAnimation>> handler;

		internal AssetsLoadedCallable(Action<List<tk2dSpriteCollectionData>, List<tk2dSpriteAnimation>> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler((List<tk2dSpriteCollectionData>)args[0], (List<tk2dSpriteAnimation>)args[1]);
			return null;
		}
	}

	internal sealed class BoardCallback : ICallable
	{
		internal Action<Vector2> handler;

		internal BoardCallback(Action<Vector2> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// A Vector2 arrives boxed; the unboxing cast needs an actual Vector2 and throws on
			// null.
			handler((Vector2)args[0]);
			return null;
		}
	}

	internal sealed class TimerCallback : ICallable
	{
		internal Action<float, bool> handler;

		internal TimerCallback(Action<float, bool> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Argument order is fixed: args[0] is the float and args[1] the bool.
			handler(RuntimeServices.UnboxSingle(args[0]), RuntimeServices.UnboxBoolean(args[1]));
			return null;
		}
	}

	internal sealed class TimerCallback2 : ICallable
	{
		internal Action<object, bool> handler;

		internal TimerCallback2(Action<object, bool> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(args[0], RuntimeServices.UnboxBoolean(args[1]));
			return null;
		}
	}

	internal sealed class VoidCallable : ICallable
	{
		internal Action<string, bool> handler;

		internal VoidCallable(Action<string, bool> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// The same positional rule holds here: args[0] must be a string, args[1] a boxed
			// boolean.
			handler((string)args[0], RuntimeServices.UnboxBoolean(args[1]));
			return null;
		}
	}

	internal sealed class TextInputCallback : ICallable
	{
		internal Action<string> handler;

		internal TextInputCallback(Action<string> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler((string)args[0]);
			return null;
		}
	}

	internal sealed class bub : ICallable
	{
		internal Action<string> handler;

		internal bub(Action<string> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler((string)args[0]);
			return null;
		}
	}

	internal sealed class buk : ICallable
	{
		internal Action<bool> handler;

		internal buk(Action<bool> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(RuntimeServices.UnboxBoolean(args[0]));
			return null;
		}
	}

	internal sealed class bvt : ICallable
	{
		internal Action<string, bool, bool> handler;

		internal bvt(Action<string, bool, bool> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Read strictly by position: a string, then two booleans unboxed through
			// RuntimeServices.
			handler((string)args[0], RuntimeServices.UnboxBoolean(args[1]), RuntimeServices.UnboxBoolean(args[2]));
			return null;
		}
	}

	internal sealed class ResultThunk : ICallable
	{
		internal Action<object, int, string> handler;

		internal ResultThunk(Action<object, int, string> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Carries an object, an int unboxed through RuntimeServices and a string, in that
			// order; the string is required, unlike the optional tail in ChapterCallback.
			handler(args[0], RuntimeServices.UnboxInt32(args[1]), (string)args[2]);
			return null;
		}
	}

	internal sealed class CallableWrapper : ICallable
	{
		internal Func<bool> handler;

		internal CallableWrapper(Func<bool> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// The bool result is boxed on return, so the caller gets an object it must unbox.
			return handler();
		}
	}

	internal sealed class DelegateAdapter : ICallable
	{
		internal Func<object> handler;

		internal DelegateAdapter(Func<object> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			return handler();
		}
	}

	internal sealed class CoroutineCallbackAdapter : ICallable
	{
		internal Func<Coroutine> handler;

		internal CoroutineCallbackAdapter(Func<Coroutine> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			return handler();
		}
	}

	internal sealed class StringCoroutineCallable : ICallable
	{
		internal Func<string, Coroutine> handler;

		internal StringCoroutineCallable(Func<string, Coroutine> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			return handler((string)args[0]);
		}
	}

	internal sealed class bvr : ICallable
	{
		internal Func<Dictionary<string, object>, ICallable, IEnumerator> handler;

		internal bvr(Func<Dictionary<string, object>, ICallable, IEnumerator> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Returns the handler's IEnumerator without stepping it; the caller decides when to
			// run it.
			return handler((Dictionary<string, object>)args[0], (ICallable)args[1]);
		}
	}

	internal sealed class PacketCallback : ICallable
	{
		internal Action<string, string, string, string> handler;

		internal PacketCallback(Action<string, string, string, string> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler((string)args[0], (string)args[1], (string)args[2], (string)args[3]);
			return null;
		}
	}

	internal sealed class ChapterCallback : ICallable
	{
		internal Action<Core.ChapterData, int, string> handler;

		internal ChapterCallback(Action<Core.ChapterData, int, string> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// The string argument is optional: when only two arguments are passed, the handler
			// receives null for it.
			handler((Core.ChapterData)args[0], RuntimeServices.UnboxInt32(args[1]), args.Length > 2 ? (string)args[2] : null);
			return null;
		}
	}

	internal delegate IEnumerator StartAction(Vector2[] points, string[] keys, float delay, float duration);

	internal delegate void TickAction(float deltaTime);

	internal static class CallbackAdapter
	{
		internal static Action<tk2dUIScrollableArea> Adapt(VoidCallback callback)
		{
			// The lambda reads callback.handler each time it runs, so assigning a new handler to
			// that wrapper later changes what the UI event calls; the scrollable-area argument is
			// dropped.
			return (area) => callback.handler();
		}
	}
}
