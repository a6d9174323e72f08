/*
 * Recycles a fixed set of child slots to show a scrolling grid of any number of data items.
 * GetItems finds and caches the slots, and OnLayoutChanged derives the column and row counts from
 * the view size. A SetItems overload records the item count, the callback that fills a slot, and
 * optional per-row heights or expanded rows, then sizes the scroll content. LayoutItems runs on
 * every scroll; it finds the first visible row and binds each slot to its data index through the
 * callback. OnLayoutChanged must run before LayoutItems can place anything, since rows_ is set
 * only there.
 */
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;
using System;
using UnityEngine;

using System.Collections.Generic;

[Serializable]
public class DFObjectPool : JObject
{
	/// <summary>
	/// Slot children are found by this name followed by an underscore and a counter.
	/// </summary>
	public string item_prefix_;
	public Vector2 margin_;
	public Vector2 item_size_;
	JUIScrollableArea scrollArea_;
	JObject panel_;
	JObject content_;
	/// <summary>
	/// Cache filled by GetItems; slot i shows data index firstRow_ × columns_ + i.
	/// </summary>
	JObject[] items_;
	int columns_;
	int rows_;
	Vector2 cellSize_;
	bool layoutDone_;
	Boo.Lang.ICallable itemCallback_;
	int itemCount_;
	/// <summary>
	/// Data row shown in the top slot row. LayoutItems skips all work while this and lastViewSize_
	/// stay unchanged.
	/// </summary>
	float firstRow_;
	Vector2 lastViewSize_;
	/// <summary>
	/// While set, LayoutItems does nothing, so slots keep their positions and bindings.
	/// </summary>
	bool locked_;
	/// <summary>
	/// Row indices that get expandedHeight_ of extra height. Used only by the fixed-height layout;
	/// the row-height overload clears it.
	/// </summary>
	System.Collections.Generic.List<int> expandedRows_;
	float expandedHeight_;
	/// <summary>
	/// Extra height per row on top of item_size_.y, used when variableHeight_ is set.
	/// </summary>
	System.Collections.Generic.List<int> rowHeights_;
	System.Collections.Generic.List<int> rowOverlaps_;
	bool variableHeight_;
	int rowSpacing_;

	public DFObjectPool()
	{
		this.margin_ = new Vector2((float)EmbeddedResourceLoader.GetInt(150344), (float)EmbeddedResourceLoader.GetInt(150348));
		this.item_size_ = new Vector2((float)EmbeddedResourceLoader.GetInt(150352), (float)EmbeddedResourceLoader.GetInt(150356));
		this.cellSize_ = new Vector2((float)EmbeddedResourceLoader.GetInt(150360), (float)EmbeddedResourceLoader.GetInt(150364));
		this.firstRow_ = EmbeddedResourceLoader.GetInt(150368);
		this.lastViewSize_ = new Vector2((float)EmbeddedResourceLoader.GetInt(150372), (float)EmbeddedResourceLoader.GetInt(150376));
		this.expandedHeight_ = EmbeddedResourceLoader.GetInt(150380);
	}


	public override void OnInitialize()
	{
		DFObjectPool self = this;
		// The child names UIScrollView, Panel and Item must exist under this object. Scrolling is
		// routed to LayoutItems through OnScrolled.
		this.scrollArea_ = (JUIScrollableArea)self.FindChild("UIScrollView");
		this.panel_ = this.scrollArea_.FindChild("Panel");
		this.content_ = this.panel_.FindChild("Item");
		this.scrollArea_.SetOnScroll(CallbackAdapter.Adapt(new VoidCallback(OnScrolled)));
		this.items_ = self.GetItems();
	}


	public override void OnLayoutChanged()
	{
		DFObjectPool self = this;
		this.layoutDone_ = EmbeddedResourceLoader.GetInt(150036) != 0;
		if (self.GetItems().Length == 0)
			UnityEngine.Debug.LogError("TableView shuould have child items");
		else {
			Vector2 size = this.item_size_;
			if (!(size.x * size.y > EmbeddedResourceLoader.GetInt(150040)))
				UnityEngine.Debug.LogError("Item size is too small(Ｉ want to see code of who called this func)");
			else {
				Vector2 viewSize = this.GetViewSize();
				// Columns are the whole number of item widths that fit in the view width less the
				// margins. Rows are rounded up so a partly shown row still gets slots, plus extra
				// rows from the loader.
				this.columns_ = (int)Mathf.Floor((viewSize.x - this.margin_.x * EmbeddedResourceLoader.GetInt(150044)) / size.x);
				this.rows_ = (int)(Mathf.Ceil(viewSize.y / size.y) + EmbeddedResourceLoader.GetInt(150048));
				// With fewer slots than columns × rows, rows drop to the whole rows the pool can
				// fill: 10 slots at 3 columns give 10 / 3 = 3 rows.
				if (this.columns_ * this.rows_ > self.GetItems().Length)
					this.rows_ = (int)Mathf.Floor((float)(self.GetItems().Length / this.columns_));
				if (this.columns_ * this.rows_ <= EmbeddedResourceLoader.GetInt(150052))
					UnityEngine.Debug.LogError("Call SetTableView() first");
				else {
					// cellSize_ spreads the leftover width evenly across columns, so cells can be
					// wider than item_size_.x.
					this.cellSize_ = new Vector2((viewSize.x - this.margin_.x * EmbeddedResourceLoader.GetInt(150056)) / this.columns_, this.item_size_.y);
					self.LayoutItems();
				}
			}
		}
	}


	public virtual void SetItems(int count, Boo.Lang.ICallable callback)
	{
		this.SetItems(count, callback, (System.Collections.Generic.List<int>)null, (float)EmbeddedResourceLoader.GetInt(150060));
	}


	public virtual void SetItems(int count, Boo.Lang.ICallable callback, System.Collections.Generic.List<int> expandedRows, float expandedHeight)
	{
		DFObjectPool self = this;
		// locked_ is overwritten from the loader, so any lock set earlier by SetLocked is replaced
		// here.
		this.locked_ = EmbeddedResourceLoader.GetInt(150064) != 0;
		this.rowHeights_ = null;
		this.rowOverlaps_ = null;
		this.expandedRows_ = expandedRows;
		this.expandedHeight_ = expandedHeight;
		this.itemCount_ = count;
		this.itemCallback_ = callback;
		float total = this.itemCount_;
		// Resets the cached first row that LayoutItems compares against, then sets every slot's
		// visibility from a loader flag before new data is bound.
		this.firstRow_ = EmbeddedResourceLoader.GetInt(150068);
		int index = EmbeddedResourceLoader.GetInt(150072);
		while (index < self.GetItems().Length) {
			self.GetItems()[index].SetVisible(EmbeddedResourceLoader.GetInt(150076) != 0);
			index = index + EmbeddedResourceLoader.GetInt(150080);
		}

		Vector2 viewSize = this.GetViewSize();
		this.columns_ = (int)Mathf.Floor((viewSize.x - this.margin_.x * EmbeddedResourceLoader.GetInt(150084)) / this.item_size_.x);
		// Rows round up: 10 items in 3 columns need (10 + 2) / 3 = 4 rows, and CountExpandedRows
		// counts the expanded indices below 4.
		int rowCount = (count + this.columns_ - 1) / this.columns_;
		int expandedCount = self.CountExpandedRows(rowCount);
		// Content height is the margin term plus one item height per row (e.g. 4 rows × 50 = 200)
		// plus expandedHeight_ per expanded row. The same sum goes to the scroll area below so the
		// two agree.
		this.content_.SetSize(new Vector4(EmbeddedResourceLoader.GetInt(150088), EmbeddedResourceLoader.GetInt(150092), EmbeddedResourceLoader.GetInt(150096), this.margin_.y * EmbeddedResourceLoader.GetInt(150100) + this.item_size_.y * Mathf.Ceil(total / this.columns_) + expandedCount * this.expandedHeight_));
		self.LayoutItems();
		this.scrollArea_.SetContentHeight(this.margin_.y * EmbeddedResourceLoader.GetInt(150104) + this.item_size_.y * Mathf.Ceil(total / this.columns_) + expandedCount * this.expandedHeight_);
		this.scrollArea_.OnLayoutChanged();
	}


	public virtual void SetItems(int count, Boo.Lang.ICallable callback, System.Collections.Generic.List<int> rowHeights)
	{
		this.SetItems(count, callback, rowHeights, (System.Collections.Generic.List<int>)null);
	}


	public virtual void SetItems(int count, Boo.Lang.ICallable callback, System.Collections.Generic.List<int> rowHeights, System.Collections.Generic.List<int> rowOverlaps)
	{
		DFObjectPool self = this;
		this.locked_ = EmbeddedResourceLoader.GetInt(150108) != 0;
		this.rowHeights_ = rowHeights;
		this.rowOverlaps_ = rowOverlaps;
		this.expandedRows_ = null;
		this.itemCount_ = count;
		this.itemCallback_ = callback;
		// rowHeights must not be null here. Its length, not count, decides how many rows are
		// summed; each adds its extra height plus rowSpacing_.
		int extraHeight = (int)this.margin_.y;
		float total = this.itemCount_;
		Vector2 viewSize = this.GetViewSize();
		this.columns_ = (int)Mathf.Floor((viewSize.x - this.margin_.x * EmbeddedResourceLoader.GetInt(150112)) / this.item_size_.x);
		int rowCount = count / this.columns_;
		this.firstRow_ = EmbeddedResourceLoader.GetInt(150116);
		int index = EmbeddedResourceLoader.GetInt(150120);
		while (index < self.GetItems().Length) {
			self.GetItems()[index].SetVisible(EmbeddedResourceLoader.GetInt(150124) != 0);
			index = index + EmbeddedResourceLoader.GetInt(150128);
		}

		index = EmbeddedResourceLoader.GetInt(150132);
		while (index < this.rowHeights_.Count) {
			extraHeight = extraHeight + this.rowHeights_[index] + this.rowSpacing_;
			index = index + EmbeddedResourceLoader.GetInt(150136);
		}

		// The fixed per-row height for ceil(count / columns_) rows is added on top of extraHeight:
		// three row heights of 20 with spacing 5 add 75.
		this.content_.SetSize(new Vector4(EmbeddedResourceLoader.GetInt(150140), EmbeddedResourceLoader.GetInt(150144), EmbeddedResourceLoader.GetInt(150148), this.margin_.y * EmbeddedResourceLoader.GetInt(150152) + this.item_size_.y * Mathf.Ceil(total / this.columns_) + extraHeight));
		self.LayoutItems();
		this.scrollArea_.SetContentHeight(this.margin_.y * EmbeddedResourceLoader.GetInt(150156) + this.item_size_.y * Mathf.Ceil(total / this.columns_) + extraHeight);
		this.scrollArea_.OnLayoutChanged();
	}


	public virtual void UpdateItem(int itemIndex, Boo.Lang.ICallable callback)
	{
		DFObjectPool self = this;
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(callback, null))
			return;
		if (!(this.firstRow_ >= EmbeddedResourceLoader.GetInt(150160))) {
		} else {
			// Maps a data index to its slot: with 3 columns and firstRow_ 5, item 17 is slot 17 −
			// 15 = 2. Items outside the shown rows return without a call, and nothing runs until
			// firstRow_ reaches the loader threshold.
			int slot = (int)(itemIndex - this.firstRow_ * this.columns_);
			if (slot < EmbeddedResourceLoader.GetInt(150164) || slot >= self.GetItems().Length)
				return;
			Boo.Lang.ICallable handler = callback;
			// The callback receives the slot object inside the argument array, not the data index.
			object[] args = new object[EmbeddedResourceLoader.GetInt(150168)];
			args[EmbeddedResourceLoader.GetInt(150172)] = self.GetItems()[slot];
			handler.Call(args);
		}
	}


	public virtual void ForEachItem(Boo.Lang.ICallable callback)
	{
		DFObjectPool self = this;
		int index = EmbeddedResourceLoader.GetInt(150176);
		// Visits every pooled slot, visible or not, in slot order; callback results are ignored.
		while (index < self.GetItems().Length) {
			Boo.Lang.ICallable handler = callback;
			object[] args = new object[EmbeddedResourceLoader.GetInt(150180)];
			args[EmbeddedResourceLoader.GetInt(150184)] = self.GetItems()[index];
			object result = handler.Call(args);
			index = index + EmbeddedResourceLoader.GetInt(150188);
		}
	}


	public virtual void Refresh()
	{
		DFObjectPool self = this;
		// Resets the cached first row that the layout uses to skip repeat work, then binds slots
		// again.
		this.firstRow_ = EmbeddedResourceLoader.GetInt(150192);
		self.LayoutItems();
	}


	public virtual void SetScrollPosition(float value)
	{
		DFObjectPool self = this;
		// Lays out at once instead of waiting for the scroll callback.
		this.scrollArea_.SetScrollValue(value);
		self.LayoutItems();
	}


	public virtual float GetScrollPosition()
	{
		return this.scrollArea_.GetScrollValue();
	}


	public virtual void DisableSwipe()
	{
		this.scrollArea_.DisableSwipe();
	}


	public virtual void EnableSwipe()
	{
		this.scrollArea_.EnableSwipe();
	}


	public virtual bool SetLocked(bool locked)
	{
		this.locked_ = locked;
		// The return value comes from the loader, not from locked.
		return EmbeddedResourceLoader.GetInt(150196) != 0;
	}


	int CountExpandedRows(int rowCount)
	{
		int count = EmbeddedResourceLoader.GetInt(150200);
		// Counts expanded indices below rowCount; with a null list the count keeps its loader
		// start value. LayoutItems passes firstRow + row, so the result is how many expanded rows
		// sit above that row.
		for (int row = EmbeddedResourceLoader.GetInt(150204); row < rowCount; row = row + EmbeddedResourceLoader.GetInt(150212))
			if (this.expandedRows_ != null)
				if (this.expandedRows_.Contains(row))
					count = count + EmbeddedResourceLoader.GetInt(150208);
		return count;
	}


	void LayoutItems()
	{
		DFObjectPool self = this;
		// Locked means no layout at all. A grid with too few slots, such as before OnLayoutChanged
		// has set rows_, is logged and skipped.
		if (this.locked_) {
		} else if (this.columns_ * this.rows_ <= EmbeddedResourceLoader.GetInt(150216))
			UnityEngine.Debug.LogError("Call SetTableView() first: " + ((Component)this).gameObject.name);
		else {
			// The panel's local y is how far the content has scrolled, and rows are walked from
			// the top margin until their bottom passes it. With margin 10, item height 50 and
			// scroll 120, offsets go 10, 60, 110, 160, so firstRow moves three rows past its
			// start.
			float scrollY = ((Component)this.panel_).transform.localPosition.y;
			int firstRow = EmbeddedResourceLoader.GetInt(150220);
			int offset = (int)this.margin_.y;
			while (offset <= scrollY) {
				firstRow = firstRow + EmbeddedResourceLoader.GetInt(150224);
				if (this.variableHeight_) {
					// With variable height, rowHeights_ must be set; walking past its end returns
					// without changing any slot.
					if (this.rowHeights_.Count <= firstRow)
						return;
					offset = (int)(offset + (this.item_size_.y + this.rowHeights_[firstRow] + this.rowSpacing_));
					// An overlap reaching below the scroll position ends the walk, keeping this
					// overlapping row as the first one laid out.
					if (this.rowOverlaps_ != null)
						if (this.rowOverlaps_.Count > firstRow)
							if (!(offset + this.rowOverlaps_[firstRow] <= scrollY)) {
								break;
							}
				} else
					offset = (int)(offset + this.item_size_.y);
				// Expanded rows add expandedHeight_ to the walk, matching the push applied when
				// the rows are positioned.
				if (this.expandedRows_ != null)
					if (this.expandedRows_.Contains(firstRow))
						offset = (int)(offset + this.expandedHeight_);
			}

			if (firstRow < EmbeddedResourceLoader.GetInt(150228))
				firstRow = EmbeddedResourceLoader.GetInt(150232);
			Vector2 viewSize = this.GetViewSize();
			// Same first row and view size means the slots are already bound; returning here keeps
			// scroll events from calling the item callback again.
			if (this.firstRow_ == firstRow)
				if (this.lastViewSize_ == viewSize)
					return;
			this.firstRow_ = firstRow;
			this.lastViewSize_ = viewSize;
			float top = viewSize.y - this.margin_.y;
			float cellWidth = (viewSize.x - this.margin_.x * EmbeddedResourceLoader.GetInt(150236)) / this.columns_;
			float rowOffset = EmbeddedResourceLoader.GetInt(150240);
			int row = EmbeddedResourceLoader.GetInt(150244);
			// Slot (row, column) shows data index (firstRow + row) × columns_ + column. With 3
			// columns and firstRow 5, slot row 1 column 2 shows item 20. Slots past itemCount_ get
			// their visibility from a loader flag instead of being bound.
			while (row < this.rows_) {
				int column = EmbeddedResourceLoader.GetInt(150248);
				while (column < this.columns_) {
					if ((firstRow + row) * this.columns_ + column >= this.itemCount_)
						self.GetItems()[row * this.columns_ + column].SetVisible(EmbeddedResourceLoader.GetInt(150252) != 0);
					else {
						int expandedCount = self.CountExpandedRows(firstRow + row);
						float left = this.margin_.x + cellWidth * (column + EmbeddedResourceLoader.GetFloat(150256));
						float itemTop = default(float);
						if (this.variableHeight_) {
							rowOffset = EmbeddedResourceLoader.GetInt(150260);
							int previousRow = EmbeddedResourceLoader.GetInt(150264);
							// Variable height sums every earlier row's item height, extra height
							// and spacing from the loader's start row, so the cost grows with the
							// row index.
							while (previousRow < firstRow + row) {
								rowOffset = rowOffset + this.item_size_.y + this.rowHeights_[previousRow] + this.rowSpacing_;
								previousRow = previousRow + EmbeddedResourceLoader.GetInt(150268);
							}

							itemTop = top - rowOffset;
							self.GetItems()[row * this.columns_ + column].SetPosition(new Vector4((float)EmbeddedResourceLoader.GetInt(150272), (float)EmbeddedResourceLoader.GetInt(150276), this.margin_.x, itemTop));
							// Each slot's height is the base item height plus its own row's extra
							// height.
							self.GetItems()[row * this.columns_ + column].SetSize(new Vector4(EmbeddedResourceLoader.GetInt(150280), EmbeddedResourceLoader.GetInt(150284), EmbeddedResourceLoader.GetInt(150288), this.item_size_.y + this.rowHeights_[firstRow + row]));
						} else {
							// Fixed height places a row by its index times the item height, pushed
							// down by expandedHeight_ for each expanded row above it.
							itemTop = top - this.item_size_.y * (firstRow + row + EmbeddedResourceLoader.GetFloat(150292)) - expandedCount * this.expandedHeight_;
							self.GetItems()[row * this.columns_ + column].SetPosition(new Vector4((float)EmbeddedResourceLoader.GetInt(150296), (float)EmbeddedResourceLoader.GetInt(150300), left, itemTop));
						}

						self.GetItems()[row * this.columns_ + column].SetVisible(EmbeddedResourceLoader.GetInt(150304) != 0);
						if (this.itemCallback_ != null) {
							Boo.Lang.ICallable handler = this.itemCallback_;
							object[] args = new object[EmbeddedResourceLoader.GetInt(150308)];
							// The callback receives both the data index and the slot object
							// through the argument array.
							args[EmbeddedResourceLoader.GetInt(150312)] = (firstRow + row) * this.columns_ + column;
							args[EmbeddedResourceLoader.GetInt(150316)] = self.GetItems()[row * this.columns_ + column];
							object result = handler.Call(args);
						}
					}

					column = column + EmbeddedResourceLoader.GetInt(150320);
				}

				row = row + EmbeddedResourceLoader.GetInt(150324);
			}

			// Slots beyond rows_ × columns_ are not part of the grid and get their visibility from
			// a loader flag on every layout.
			row = this.rows_ * this.columns_;
			while (row < self.GetItems().Length) {
				self.GetItems()[row].SetVisible(EmbeddedResourceLoader.GetInt(150328) != 0);
				row = row + EmbeddedResourceLoader.GetInt(150332);
			}
		}
	}


	JObject[] GetItems()
	{
		JObject[] result;
		// Slots are looked up once and cached, so children added or removed later are not seen.
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.items_, null))
			result = this.items_;
		else {
			JObject panel = this.scrollArea_.FindChild("Panel");
			System.Collections.Generic.List<JObject> list = new System.Collections.Generic.List<JObject>();
			int index = EmbeddedResourceLoader.GetInt(150336);
			// Names are item_prefix_, an underscore and a counter. The search stops at the first
			// missing name, so a gap in the numbering leaves out every slot after it.
			for (JObject item = panel.FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.item_prefix_, "_"), index)); item != null; index = index + EmbeddedResourceLoader.GetInt(150340), item = panel.FindChild(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.item_prefix_, "_"), index)))
				list.Add(item);
			this.items_ = list.ToArray();
			result = this.items_;
		}

		return result;
	}


	public virtual void SetRowSpacing(int spacing)
	{
		this.rowSpacing_ = spacing;
	}


	public virtual void SetVariableHeight(bool enabled)
	{
		// Enable only together with a row-height SetItems overload, since LayoutItems then indexes
		// rowHeights_.
		this.variableHeight_ = enabled;
	}


	public virtual Vector2 GetItemSize()
	{
		return this.item_size_;
	}


	internal void OnScrolled()
	{
		DFObjectPool self = this;
		self.LayoutItems();
	}

	/// <summary>
	/// Aliases that forward their arguments unchanged to the methods above.
	/// </summary>
	public virtual void Populate(int count, Boo.Lang.ICallable callback) { this.SetItems(count, callback); }
	public virtual void Populate(int count, Boo.Lang.ICallable callback, System.Collections.Generic.List<int> expandedRows, float expandedHeight) { this.SetItems(count, callback, expandedRows, expandedHeight); }
	public virtual void SetItemCount(int count, Boo.Lang.ICallable callback) { this.SetItems(count, callback); }
	public virtual void SetItemCount(int count, Boo.Lang.ICallable callback, System.Collections.Generic.List<int> expandedRows, float expandedHeight) { this.SetItems(count, callback, expandedRows, expandedHeight); }
	public virtual void SetItemList(int count, Boo.Lang.ICallable callback, System.Collections.Generic.List<int> rowHeights) { this.SetItems(count, callback, rowHeights); }
	public virtual void __neacf92248fb326c695e12781(int count, Boo.Lang.ICallable callback) { this.SetItems(count, callback); }
	public virtual void __neacf92248fb326c695e12781(int count, Boo.Lang.ICallable callback, System.Collections.Generic.List<int> rowHeights, System.Collections.Generic.List<int> rowOverlaps) { this.SetItems(count, callback, rowHeights, rowOverlaps); }
	public virtual void ForEach(Boo.Lang.ICallable callback) { this.ForEachItem(callback); }
	public virtual void LoadListData(Boo.Lang.ICallable callback) { this.ForEachItem(callback); }
	public virtual void SetScroll(float value) { this.SetScrollPosition(value); }
	public virtual void SetScrollOffset(float value) { this.SetScrollPosition(value); }
	public virtual void EnableScroll() { this.EnableSwipe(); }
	public virtual void __n23262ad17bb267f2cdb7101d() { this.EnableSwipe(); }
	public virtual void DisableScroll() { this.DisableSwipe(); }
	public virtual void __n2943c8f670f74549e133ab0a() { this.DisableSwipe(); }
	public virtual void SetDistanceBetweenObjects(int spacing) { this.SetRowSpacing(spacing); }
	/// <summary>
	/// The flag is inverted: selectable means unlocked.
	/// </summary>
	public virtual void SetSelectable(bool selectable) { this.SetLocked(!selectable); }
	/// <summary>
	/// Changes only the height and does not lay out again; the next SetItems or OnLayoutChanged
	/// picks it up.
	/// </summary>
	public virtual void SetItemSize(int height) { this.item_size_.y = height; }
	public virtual void AnimateIn(float duration)
	{
		// Alpha is zeroed first so the tween starts from transparent even if the object was
		// already showing.
		this.SetAlpha(0f);
		this.AddEffect(new Core.ScaleTween(0f, 1f, duration));
	}
}
