/*
 * Drives a button's look from its enabled, pressed and grayed state by recolouring or swapping
 * sprites across five arrays of child renderers. Enter and exit callbacks apply and undo the
 * pressed look. SetEnabled and OnShow switch between the enabled and disabled looks, and
 * SetDisabledTint adds a separate grayed tint. disabled_tint_applied_ is shared by all of these so
 * that the press and enabled paths leave a grayed tint in place. Clicks are wrapped to play a
 * sound first.
 */
using System;
using UnityEngine;

[Serializable]
public partial class DFButton2 : JObject {
/// <summary>
/// Empty arrays make every renderer loop a no-op until real children are assigned.
/// </summary>
public DFButton2() {
button_enabled_ = false;
was_enabled_ = false;
on_clicked_sprite_name_ = string.Empty;
on_disabled_sprite_name_ = string.Empty;
sprite_ = new JSlicedSprite[0];
sprite2_ = new JSprite[0];
asprite_ = new JAnimatedSprite[0];
texts_ = new JDynamicText[0];
bm_texts_ = new JText[0];
}
public JSlicedSprite[] sprite_;

public JSprite[] sprite2_;

public JAnimatedSprite[] asprite_;

public JDynamicText[] texts_;

public JText[] bm_texts_;

public bool button_enabled_;

private bool was_enabled_;

public string on_clicked_sprite_name_;

public float on_clicked_darken_;

public string on_disabled_sprite_name_;

public float on_disabled_darken_;

public float z_modifier_;

[SerializeField]
private string normal_sprite_name_;

private Boo.Lang.ICallable on_enabled_callback_;

private Boo.Lang.ICallable on_disabled_callback_;

private bool disabled_tint_applied_;

private bool locked_;

private bool use_press_alpha_;

private float press_alpha_;

public override void OnInitialize(){
SetEnterCallback((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OnPressed));
SetExitCallback((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(OnReleased));
}
/// <summary>
/// The look is reapplied only when button_enabled_ differs from its value at the last show.
/// </summary>
public override void OnShow(){
if (button_enabled_ != was_enabled_) {
was_enabled_ = button_enabled_;
if (button_enabled_) {
ApplyEnabledLook();
}
else {
ApplyDisabledLook();
}
}
}
public override bool HitTest(Vector3 point){
if (!button_enabled_) {
return false;
}
return IsHit(point);
}
/// <summary>
/// A null callback passes straight through. Any other callback is held and invoked through
/// CallbackInvoker, which plays the sound before calling it.
/// </summary>
public override void SetClickCallback(Boo.Lang.ICallable callback){
DFButton2.CallbackHolder holder;
holder = new DFButton2.CallbackHolder();
holder.Callback = callback;
if (holder.Callback == null) {
base.SetClickCallback(holder.Callback);
}
else {
base.SetClickCallback((Boo.Lang.ICallable)new CompilerGenerated.VoidCallback(new DFButton2.CallbackInvoker(holder).Invoke));
}
}
/// <summary>
/// z_modifier_ shifts the button's depth without moving its transform.
/// </summary>
public override float GetDepth(){
return cachedTransform.position.z + z_modifier_;
}
public virtual void SetEnabledCallback(Boo.Lang.ICallable callback){
on_enabled_callback_ = callback;
}
public virtual void SetDisabledCallback(Boo.Lang.ICallable callback){
on_disabled_callback_ = callback;
}
/// <summary>
/// When a pressed sprite is set, the normal sprite is restored. Otherwise the colours go back to
/// white, unless a grayed tint should stay.
/// </summary>
public virtual void ResetPressedState(){
int i;
i = 0;
if (on_clicked_sprite_name_ != string.Empty) {
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetSprite3(normal_sprite_name_);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetSprite5(normal_sprite_name_);
i++;
}
}
else {
if (on_clicked_darken_ > 0f && !disabled_tint_applied_) {
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < asprite_.Length) {
asprite_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < texts_.Length) {
texts_[i].SetColorTint(Color.white);
i++;
}
i = 0;
while (i < bm_texts_.Length) {
bm_texts_[i].SetTextTint(Color.white);
i++;
}
}
}
}
/// <summary>
/// With on_disabled_darken_ 0.3, disabling tints every renderer (0.7, 0.7, 0.7). Enabling restores
/// white only if a click darken is set or a tint was applied, and disabling with zero darken does
/// nothing.
/// </summary>
public virtual void SetDisabledTint(bool disabled){
Color tint;
int i;
if (on_disabled_darken_ > 0f) {
if (disabled) {
tint = new Color(1f - on_disabled_darken_, 1f - on_disabled_darken_, 1f - on_disabled_darken_);
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetColor(tint);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetColor(tint);
i++;
}
i = 0;
while (i < asprite_.Length) {
asprite_[i].SetColor(tint);
i++;
}
i = 0;
while (i < texts_.Length) {
texts_[i].SetColorTint(tint);
i++;
}
i = 0;
while (i < bm_texts_.Length) {
bm_texts_[i].SetTextTint(tint);
i++;
}
disabled_tint_applied_ = true;
return;
}
}
if ((on_clicked_darken_ > 0f || disabled_tint_applied_) && !disabled) {
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < asprite_.Length) {
asprite_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < texts_.Length) {
texts_[i].SetColorTint(Color.white);
i++;
}
i = 0;
while (i < bm_texts_.Length) {
bm_texts_[i].SetTextTint(Color.white);
i++;
}
disabled_tint_applied_ = false;
}
}
/// <summary>
/// Highlight alpha takes precedence over both sprite swap and darkening. A darken of 0.25 gives the
/// tint (0.75, 0.75, 0.75), and it is skipped while grayed so the grayed look survives a press.
/// </summary>
private void OnPressed(){
if (!button_enabled_) {
return;
}
if (locked_) {
return;
}
if (use_press_alpha_) {
SetAlpha(press_alpha_);
}
else {
int i;
i = 0;
if (on_clicked_sprite_name_ != string.Empty) {
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetSprite3(on_clicked_sprite_name_);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetSprite5(on_clicked_sprite_name_);
i++;
}
}
else {
if (on_clicked_darken_ > 0f && !disabled_tint_applied_) {
Color tint;
tint = new Color(1f - on_clicked_darken_, 1f - on_clicked_darken_, 1f - on_clicked_darken_);
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetColor(tint);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetColor(tint);
i++;
}
i = 0;
while (i < asprite_.Length) {
asprite_[i].SetColor(tint);
i++;
}
i = 0;
while (i < texts_.Length) {
texts_[i].SetColorTint(tint);
i++;
}
i = 0;
while (i < bm_texts_.Length) {
bm_texts_[i].SetTextTint(tint);
i++;
}
}
}
}
}
/// <summary>
/// A non-zero press_alpha_ means the highlight path was used, so only the alpha is reset.
/// </summary>
private void OnReleased(){
int i;
if (!button_enabled_) {
return;
}
if (press_alpha_ != 0f) {
SetAlpha(0f);
return;
}
i = 0;
if (on_clicked_sprite_name_ != string.Empty) {
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetSprite3(normal_sprite_name_);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetSprite5(normal_sprite_name_);
i++;
}
}
else {
if (on_clicked_darken_ > 0f && !disabled_tint_applied_) {
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < asprite_.Length) {
asprite_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < texts_.Length) {
texts_[i].SetColorTint(Color.white);
i++;
}
i = 0;
while (i < bm_texts_.Length) {
bm_texts_[i].SetTextTint(Color.white);
i++;
}
}
}
}
/// <summary>
/// With no disabled sprite and zero darken, the tint is white, so the button looks unchanged.
/// </summary>
private void ApplyDisabledLook(){
int i;
i = 0;
if (on_disabled_sprite_name_ != string.Empty) {
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetSprite3(on_disabled_sprite_name_);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetSprite5(on_disabled_sprite_name_);
i++;
}
}
else {
Color tint;
tint = new Color(1f - on_disabled_darken_, 1f - on_disabled_darken_, 1f - on_disabled_darken_);
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetColor(tint);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetColor(tint);
i++;
}
i = 0;
while (i < asprite_.Length) {
asprite_[i].SetColor(tint);
i++;
}
i = 0;
while (i < texts_.Length) {
texts_[i].SetColorTint(tint);
i++;
}
i = 0;
while (i < bm_texts_.Length) {
bm_texts_[i].SetTextTint(tint);
i++;
}
}
}
/// <summary>
/// Whitening is skipped while a grayed tint is applied, so SetGrayed wins over the enabled look.
/// </summary>
private void ApplyEnabledLook(){
int i;
i = 0;
if (on_disabled_sprite_name_ != string.Empty) {
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetSprite3(normal_sprite_name_);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetSprite5(normal_sprite_name_);
i++;
}
}
else {
if (!disabled_tint_applied_) {
i = 0;
while (i < sprite_.Length) {
sprite_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < sprite2_.Length) {
sprite2_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < asprite_.Length) {
asprite_[i].SetColor(Color.white);
i++;
}
i = 0;
while (i < texts_.Length) {
texts_[i].SetColorTint(Color.white);
i++;
}
i = 0;
while (i < bm_texts_.Length) {
bm_texts_[i].SetTextTint(Color.white);
i++;
}
}
}
}
public virtual void RefreshState(){
if (button_enabled_) {
ApplyEnabledLook();
}
else {
ApplyDisabledLook();
}
}
/// <summary>
/// Callbacks and the look update only on a real change. Disabling releases the pressed look first
/// so it doesn't stay stuck.
/// </summary>
public virtual void SetEnabled(bool enabled){
if (button_enabled_ != enabled) {
button_enabled_ = enabled;
if (enabled) {
if (on_enabled_callback_ != null) {
on_enabled_callback_.Call(new object[] {this});
}
ApplyEnabledLook();
}
else {
OnReleased();
if (on_disabled_callback_ != null) {
on_disabled_callback_.Call(new object[] {this});
}
ApplyDisabledLook();
}
}
}
/// <summary>
/// force first sets the opposite value, so the inner call always sees a change and reruns the
/// callbacks and the look.
/// </summary>
public virtual void SetEnabled(bool enabled,bool force){
if (force) {
button_enabled_ = !enabled;
}
SetEnabled(enabled);
}
public virtual void SetLocked(bool locked){
locked_ = locked;
}
/// <summary>
/// The alpha starts at 0 and OnPressed raises it to alpha, so the button shows only while pressed.
/// </summary>
public virtual void SetHighlightAlpha(float alpha){
use_press_alpha_ = true;
press_alpha_ = alpha;
SetAlpha(0f);
}
[Serializable]
internal sealed class CallbackHolder {
public CallbackHolder() {
}
internal Boo.Lang.ICallable Callback;
}
[Serializable]
internal sealed class CallbackInvoker {
public CallbackInvoker(DFButton2.CallbackHolder holder) {
this.holder = holder;
}
public void Invoke(){
if (DFAudioPlayer.GetInstance()) {
DFAudioPlayer.GetInstance().PlaySfx("default", 1f);
}
holder.Callback.Call(new object[0]);
}
internal DFButton2.CallbackHolder holder;
}
/// <summary>
/// Forwards to SetEnabled.
/// </summary>
public virtual void __n51b05cecae8a29507731d305(bool enabled){ SetEnabled(enabled); }
public virtual void ResetState(){ ResetPressedState(); }
public virtual void SetGrayed(bool disabled){ SetDisabledTint(disabled); }
}
