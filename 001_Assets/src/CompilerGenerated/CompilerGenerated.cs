/*
 * More ICallable adapters, here for game UI and data types: button, item, pool and list callbacks
 * that take an int index and a widget or JObject, plus comparers over ExtraRecord and
 * ProductEntry. Call unpacks the positional arguments, unboxing ints through RuntimeServices and
 * casting the rest. It returns null for Action handlers and the handler's boxed result for Func
 * handlers. SortAdapter and SummaryAdapter turn the comparer wrappers into Comparison delegates
 * usable with List<T>.Sort.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using Core;

namespace CompilerGenerated
{
	internal sealed class Callback : ICallable
	{
		/// <summary>
		/// Assignable after construction; Call always invokes whatever delegate is stored at that
		/// moment.
		/// </summary>
		internal Action<int> handler;

		internal Callback(Action<int> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Only the first argument is read; any further arguments are ignored.
			handler(RuntimeServices.UnboxInt32(args[0]));
			return null;
		}
	}

	internal sealed class ButtonCallback : ICallable
	{
		internal Action<DFButton2> handler;

		internal ButtonCallback(Action<DFButton2> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// A reference-type cast: null passes through to the handler, while a different widget
			// type throws InvalidCastException.
			handler((DFButton2)args[0]);
			return null;
		}
	}

	internal sealed class ItemBinder : ICallable
	{
		internal Action<JObject> handler;

		internal ItemBinder(Action<JObject> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// ItemBinder passes the JObject on as is; ItemCallback adds an int index ahead of it.
			handler((JObject)args[0]);
			return null;
		}
	}

	internal sealed class ItemCallback : ICallable
	{
		internal Action<int, JObject> handler;

		internal ItemCallback(Action<int, JObject> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Index first, then the JObject; callers must pass them in this order.
			handler(RuntimeServices.UnboxInt32(args[0]), (JObject)args[1]);
			return null;
		}
	}

	internal sealed class StageItemCallback : ICallable
	{
		internal Action<int, DFButton2> handler;

		internal StageItemCallback(Action<int, DFButton2> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(RuntimeServices.UnboxInt32(args[0]), (DFButton2)args[1]);
			return null;
		}
	}

	internal sealed class buz : ICallable
	{
		internal Action<int, DFButton2> handler;

		internal buz(Action<int, DFButton2> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// StageItemCallback and buz have the same signature and unpack their arguments
			// identically.
			handler(RuntimeServices.UnboxInt32(args[0]), (DFButton2)args[1]);
			return null;
		}
	}

	internal sealed class IndexedRenderCallable : ICallable
	{
		internal Action<int, JDynamicText> handler;

		internal IndexedRenderCallable(Action<int, JDynamicText> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// The JDynamicText is cast, not converted, so it must already be that type or null.
			handler(RuntimeServices.UnboxInt32(args[0]), (JDynamicText)args[1]);
			return null;
		}
	}

	internal sealed class BooCallAdapter : ICallable
	{
		internal Action<int, JObject, ICallable, string> handler;

		internal BooCallAdapter(Action<int, JObject, ICallable, string> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// The trailing string is optional: with three arguments the handler gets null, while
			// the first three are required.
			handler(RuntimeServices.UnboxInt32(args[0]), (JObject)args[1], (ICallable)args[2], args.Length > 3 ? (string)args[3] : null);
			return null;
		}
	}

	internal sealed class ObjectPoolCallback : ICallable
	{
		internal Action<DFCostumeItem> handler;

		internal ObjectPoolCallback(Action<DFCostumeItem> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Takes a single costume item; PoolCreateCallback below is the indexed variant for the
			// same type.
			handler((DFCostumeItem)args[0]);
			return null;
		}
	}

	internal sealed class PoolCreateCallback : ICallable
	{
		internal Action<int, DFCostumeItem> handler;

		internal PoolCreateCallback(Action<int, DFCostumeItem> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(RuntimeServices.UnboxInt32(args[0]), (DFCostumeItem)args[1]);
			return null;
		}
	}

	internal sealed class PoolFillCallback : ICallable
	{
		internal Action<DFHeroPortrait> handler;

		internal PoolFillCallback(Action<DFHeroPortrait> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Single-argument form for hero portraits; PoolItemCallback adds the int index before
			// it.
			handler((DFHeroPortrait)args[0]);
			return null;
		}
	}

	internal sealed class PoolItemCallback : ICallable
	{
		internal Action<int, DFHeroPortrait> handler;

		internal PoolItemCallback(Action<int, DFHeroPortrait> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(RuntimeServices.UnboxInt32(args[0]), (DFHeroPortrait)args[1]);
			return null;
		}
	}

	internal sealed class ItemBinder2 : ICallable
	{
		internal Action<int, DFQuestItem> handler;

		internal ItemBinder2(Action<int, DFQuestItem> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Every indexed adapter in this file reads the int from args[0] and the widget from
			// args[1].
			handler(RuntimeServices.UnboxInt32(args[0]), (DFQuestItem)args[1]);
			return null;
		}
	}

	internal sealed class RefreshCallback : ICallable
	{
		internal Action<int, DFShopItem> handler;

		internal RefreshCallback(Action<int, DFShopItem> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Guild, shop, quest and friend item adapters differ only in the widget type cast from
			// args[1].
			handler(RuntimeServices.UnboxInt32(args[0]), (DFShopItem)args[1]);
			return null;
		}
	}

	internal sealed class SlotAction : ICallable
	{
		internal Action<int, DFGuildItem> handler;

		internal SlotAction(Action<int, DFGuildItem> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(RuntimeServices.UnboxInt32(args[0]), (DFGuildItem)args[1]);
			return null;
		}
	}

	internal sealed class IndexedCallback : ICallable
	{
		internal Action<int, DFGuildMemberItem> handler;

		internal IndexedCallback(Action<int, DFGuildMemberItem> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(RuntimeServices.UnboxInt32(args[0]), (DFGuildMemberItem)args[1]);
			return null;
		}
	}

	internal sealed class FriendItemCallback : ICallable
	{
		internal Action<int, DFSelectFriendItem> handler;

		internal FriendItemCallback(Action<int, DFSelectFriendItem> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(RuntimeServices.UnboxInt32(args[0]), (DFSelectFriendItem)args[1]);
			return null;
		}
	}

	internal sealed class bvb : ICallable
	{
		internal Action<int, DFFriendListItem> handler;

		internal bvb(Action<int, DFFriendListItem> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// bvb, bvc and bvo follow the same index-then-item layout as the named adapters above.
			handler(RuntimeServices.UnboxInt32(args[0]), (DFFriendListItem)args[1]);
			return null;
		}
	}

	internal sealed class bvc : ICallable
	{
		internal Action<int, DFFriendRequestItem> handler;

		internal bvc(Action<int, DFFriendRequestItem> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(RuntimeServices.UnboxInt32(args[0]), (DFFriendRequestItem)args[1]);
			return null;
		}
	}

	internal sealed class bvo : ICallable
	{
		internal Action<int, DFMailItem> handler;

		internal bvo(Action<int, DFMailItem> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			handler(RuntimeServices.UnboxInt32(args[0]), (DFMailItem)args[1]);
			return null;
		}
	}

	internal sealed class bul : ICallable
	{
		internal Action<DFMonsterSoul> handler;

		internal bul(Action<DFMonsterSoul> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// The single-soul form; bwh takes an index with the soul and returns a callable
			// instead of null.
			handler((DFMonsterSoul)args[0]);
			return null;
		}
	}

	internal sealed class bwh : ICallable
	{
		internal Func<int, DFMonsterSoul, ICallable> handler;

		internal bwh(Func<int, DFMonsterSoul, ICallable> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Returns whatever ICallable the handler produces for the given index and soul.
			return handler(RuntimeServices.UnboxInt32(args[0]), (DFMonsterSoul)args[1]);
		}
	}

	internal sealed class bvd : ICallable
	{
		internal Func<TutorialStep, bool> handler;

		internal bvd(Func<TutorialStep, bool> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Acts as a predicate over TutorialStep; the bool result comes back boxed.
			return handler((TutorialStep)args[0]);
		}
	}

	internal sealed class EntryComparer : ICallable
	{
		internal Func<ExtraRecord, ExtraRecord, int> handler;

		internal EntryComparer(Func<ExtraRecord, ExtraRecord, int> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Returns the comparer's int boxed; SortAdapter avoids this boxing by binding handler
			// directly.
			return handler((ExtraRecord)args[0], (ExtraRecord)args[1]);
		}
	}

	internal sealed class SummaryComparer : ICallable
	{
		internal Func<ProductEntry, ProductEntry, int> handler;

		internal SummaryComparer(Func<ProductEntry, ProductEntry, int> handler)
		{
			this.handler = handler;
		}

		public object Call(object[] args)
		{
			// Two ProductEntry records in, the comparison result out as a boxed int.
			return handler((ProductEntry)args[0], (ProductEntry)args[1]);
		}
	}

	internal delegate void HitAction(DFBoardCharacter character);

	internal delegate IEnumerator btk(DFBoardCharacter[] targets_list, TutorialTrack attackType, int attackModifier);

	internal static class SortAdapter
	{
		internal static Comparison<ExtraRecord> Adapt(EntryComparer comparer)
		{
			// handler.Invoke is bound when Adapt runs, so the Comparison keeps calling the
			// delegate held at that point even if comparer.handler is reassigned later; a null
			// handler throws here.
			return new Comparison<ExtraRecord>(comparer.handler.Invoke);
		}
	}

	internal static class SummaryAdapter
	{
		internal static Comparison<ProductEntry> Adapt(SummaryComparer comparer)
		{
			// Same early binding as SortAdapter, for ProductEntry comparisons.
			return new Comparison<ProductEntry>(comparer.handler.Invoke);
		}
	}
}
