/*
 * Keeps a small fixed set of child objects and reuses them across a longer list of item
 * rectangles, so only items that overlap the viewport get a pool object. SetItems stores parallel
 * lists of positions, sizes and offsets, measures the content bounds and passes the length to the
 * scroll area. UpdateVisibleItems then maps item indices to slots and reports each newly filled
 * slot through the on_item_shown_ callback. Scrolling, SetScrollPosition, ResetSlots and layout
 * changes all rerun that mapping. OnInitialize must run before SetItems, because it builds items_
 * and slot_items_.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DFCanvasPool : JObject {
public DFCanvasPool() {
y_scroll_ = false;
}
public string item_prefix_;

public bool y_scroll_;

private JUIScrollableArea scroll_area_;

private JObject content_;

private JObject template_;

private JObject[] items_;

private List<Vector4> item_sizes_;

private List<Vector4> item_positions_;

private List<Vector2> item_offsets_;

private bool layout_pending_;

private Boo.Lang.ICallable on_item_shown_;

private int item_count_;

/// <summary>
/// slot_items_[s] holds the item index shown by pool object items_[s], or -1 when that slot is
/// free. It always has the same length as items_.
/// </summary>
private int[] slot_items_;

private Vector2 content_size_;

private bool layout_frozen_;

public float end_margin_;

/// <summary>
/// The lookups go mask, then content inside it, then template inside that. Every slot starts free,
/// so nothing is shown until SetItems supplies rectangles.
/// </summary>
public override void OnInitialize(){
scroll_area_ = (JUIScrollableArea)FindChild("mask");
content_ = scroll_area_.FindChild("content");
template_ = content_.FindChild("template");
scroll_area_.SetOnScroll(CompilerGenerated.CallbackAdapter.Adapt(new CompilerGenerated.VoidCallback(OnScrollChanged)));
items_ = GetPoolItems();
slot_items_ = new int[items_.Length];
int slot;
slot = 0;
while (slot < items_.Length) {
slot_items_[slot] = -1;
slot++;
}
}
public override void OnLayoutChanged(){
layout_pending_ = false;
if (GetPoolItems().Length == 0) {
Debug.LogError("No items in the pool");
return;
}
if (item_sizes_ == null || item_sizes_.Count == 0) {
return;
}
UpdateContentSize();
UpdateVisibleItems();
}
/// <summary>
/// Adds end_margin_ only along the scroll axis. For example, with y_scroll_ true, content_size_
/// (300, 800) and end_margin_ 40, the result is (300, 840).
/// </summary>
public virtual Vector2 GetContentSize(){
return y_scroll_
? (content_size_ + new Vector2(0f, end_margin_))
: (content_size_ + new Vector2(end_margin_, 0f));
}
/// <summary>
/// Takes the union of all item rectangles, each shifted left and down by its offset. For example,
/// position (10, 0), size (100, 50) and offset (0, 25) span x 10..110 and y -25..25.
/// </summary>
private void UpdateContentSize(){
if (item_sizes_ == null || item_sizes_.Count == 0) {
Debug.LogError("Set item rects before updating content");
return;
}
Vector2 min;
min = default(Vector2);
Vector2 max;
max = default(Vector2);
int index;
index = 0;
while (index < item_sizes_.Count) {
Vector2 position;
position = content_.GetScreenPositionFor(item_positions_[index]);
Vector2 size;
size = content_.GetSizeFor(item_sizes_[index]);
float left;
left = position.x - item_offsets_[index].x;
float right;
right = position.x + (size.x - item_offsets_[index].x);
float bottom;
bottom = position.y - item_offsets_[index].y;
float top;
top = position.y + (size.y - item_offsets_[index].y);
if (index == 0) {
min = new Vector2(left, bottom);
max = new Vector2(right, top);
}
else {
float minX = Mathf.Min(min.x, left);
min = new Vector2(minX, Mathf.Min(min.y, bottom));
float maxX = Mathf.Max(max.x, right);
float maxY = Mathf.Max(max.y, top);
max = new Vector2(maxX, maxY);
}
index++;
}
// Only the scroll axis is clamped to start at 0 or lower, so space before the first item counts
// toward the length. Items spanning y 50..250 give a height of 250, not 200.
if (y_scroll_) {
min.y = Mathf.Min(0f, min.y);
}
else {
min.x = Mathf.Min(0f, min.x);
}
content_size_ = max - min;
}
/// <summary>
/// The three lists are kept by reference and must have matching counts, because both visibility
/// passes index sizes, positions and offsets with the same index. All slots are hidden and freed
/// first, so every visible item is reported again through onItemShown. With empty lists,
/// UpdateContentSize logs an error and content_size_ keeps its previous value.
/// </summary>
public virtual void SetItems(List<Vector4> positions,List<Vector4> sizes,List<Vector2> offsets,Boo.Lang.ICallable onItemShown){
layout_frozen_ = false;
item_count_ = positions.Count;
on_item_shown_ = onItemShown;
item_positions_ = positions;
item_sizes_ = sizes;
item_offsets_ = offsets;
int slot;
slot = 0;
while (slot < items_.Length) {
items_[slot].SetVisible(false);
slot_items_[slot] = -1;
slot++;
}
UpdateContentSize();
UpdateVisibleItems();
if (y_scroll_) {
scroll_area_.SetContentLength(content_size_.y + end_margin_);
}
else {
scroll_area_.SetContentLength(content_size_.x + end_margin_);
}
scroll_area_.OnLayoutChanged();
}
public virtual void InvokeForItem(int itemIndex,Boo.Lang.ICallable callback){
int slot;
if (callback == null) {
return;
}
// An item with no slot was not given one in the last update, so the callback is skipped.
slot = Array.IndexOf(slot_items_, itemIndex);
if (slot < 0) {
return;
}
callback.Call(new object[] {items_[slot]});
}
public virtual void InvokeForAllItems(Boo.Lang.ICallable callback){
int slot;
if (callback == null) {
return;
}
slot = 0;
while (slot < slot_items_.Length) {
if (slot_items_[slot] >= 0) {
callback.Call(new object[] {items_[slot]});
}
slot++;
}
}
/// <summary>
/// Freeing every slot before the update makes each visible item take a slot again and fire
/// on_item_shown_ once more.
/// </summary>
public virtual void ResetSlots(){
int slot;
slot = 0;
while (slot < slot_items_.Length) {
slot_items_[slot] = -1;
slot++;
}
UpdateVisibleItems();
}
public virtual void SetScrollPosition(float position){
scroll_area_.SetScrollValue(position);
UpdateVisibleItems();
}
public virtual void OnBeginScroll(){
scroll_area_.DisableSwipe();
}
public virtual void OnEndScroll(){
scroll_area_.EnableSwipe();
}
/// <summary>
/// While frozen, UpdateVisibleItems returns at once, so scrolling leaves the slots as they are.
/// SetItems always unfreezes.
/// </summary>
public virtual bool SetLayoutFrozen(bool frozen){
layout_frozen_ = frozen;
return true;
}
private int FindSlotForItem(int itemIndex){
int slot;
slot = 0;
while (slot < slot_items_.Length) {
if (slot_items_[slot] == itemIndex) {
return slot;
}
slot++;
}
return -1;
}
private int FindFreeSlot(){
int slot;
slot = 0;
while (slot < slot_items_.Length) {
if (slot_items_[slot] < 0) {
return slot;
}
slot++;
}
return -1;
}
/// <summary>
/// Works in three passes: free the slots whose items left the view, fill free slots with newly
/// visible items, then hide the slots that are still free. Freeing before filling lets a slot
/// vacated in this update be reused at once. An item counts as visible when its rectangle, moved by
/// the content's local position, overlaps 0..viewSize on both axes. For example, with viewSize
/// (300, 400) and content y -500, an item at y 600..650 lands at 100..150 and is visible.
/// </summary>
private void UpdateVisibleItems(){
if (layout_frozen_) {
return;
}
if (item_sizes_ == null) {
return;
}
Vector2 viewSize;
viewSize = GetScaledSize();
float offsetX;
offsetX = content_.transform.localPosition.x;
float offsetY;
offsetY = content_.transform.localPosition.y;
Vector2 position;
Vector2 size;
float left;
float right;
float bottom;
float top;
bool visible;
int slot;
int index;
index = 0;
while (index < item_sizes_.Count) {
position = content_.GetScreenPositionFor(item_positions_[index]);
size = content_.GetSizeFor(item_sizes_[index]);
left = position.x - item_offsets_[index].x + offsetX;
right = position.x + (size.x - item_offsets_[index].x) + offsetX;
bottom = position.y - item_offsets_[index].y + offsetY;
top = position.y + (size.y - item_offsets_[index].y) + offsetY;
visible = true;
if (right < 0f || !(left <= viewSize.x)) visible = false;
if (top < 0f || !(bottom <= viewSize.y)) visible = false;
if (!visible) {
slot = FindSlotForItem(index);
if (slot >= 0) {
slot_items_[slot] = -1;
}
}
index++;
}
index = 0;
while (index < item_sizes_.Count) {
position = content_.GetScreenPositionFor(item_positions_[index]);
size = content_.GetSizeFor(item_sizes_[index]);
left = position.x - item_offsets_[index].x + offsetX;
right = position.x + (size.x - item_offsets_[index].x) + offsetX;
bottom = position.y - item_offsets_[index].y + offsetY;
top = position.y + (size.y - item_offsets_[index].y) + offsetY;
visible = true;
if (right < 0f || !(left <= viewSize.x)) visible = false;
if (top < 0f || !(bottom <= viewSize.y)) visible = false;
if (visible) {
// An item that already has a slot keeps it and is not reported again. If no slot is free, more
// items are visible than the pool holds, and this item stays unshown in this pass.
slot = FindSlotForItem(index);
if (slot < 0) {
int freeSlot;
freeSlot = FindFreeSlot();
if (freeSlot >= 0) {
slot_items_[freeSlot] = index;
items_[freeSlot].SetVisible(true);
items_[freeSlot].SetPosition(item_positions_[index]);
items_[freeSlot].SetSize(item_sizes_[index]);
if (on_item_shown_ != null) {
on_item_shown_.Call(new object[] {index, items_[freeSlot]});
}
}
}
}
index++;
}
slot = 0;
while (slot < slot_items_.Length) {
if (slot_items_[slot] < 0) {
items_[slot].SetVisible(false);
}
slot++;
}
}
/// <summary>
/// Scans the children of content named item_prefix_ + "_item" + 0, 1, 2 and so on, and stops at the
/// first missing number, so a gap in the numbering cuts the pool short. After the first call the
/// array is cached in items_.
/// </summary>
private JObject[] GetPoolItems(){
JObject[] result;
if (items_ != null) {
result = items_;
}
else {
JObject content;
content = scroll_area_.FindChild("content");
List<JObject> found;
found = new List<JObject>();
int index;
index = 0;
JObject item;
item = content.FindChild(item_prefix_ + "_item" + index);
while (item != null) {
found.Add(item);
index++;
item = content.FindChild(item_prefix_ + "_item" + index);
}
items_ = found.ToArray();
result = items_;
}
return result;
}
internal void OnScrollChanged(){
UpdateVisibleItems();
}
public virtual void __neacf92248fb326c695e12781(List<Vector4> positions,List<Vector4> sizes,List<Vector2> offsets,Boo.Lang.ICallable onItemShown){ SetItems(positions, sizes, offsets, onItemShown); }
}
