/*
 * Drives one lobby NPC whose behaviour depends on a type string, compared against strings looked
 * up through SecondaryResourceLoader. Every number it uses, including scales, positions, array
 * sizes, indices and visibility flags, is looked up through EmbeddedResourceLoader. SetAction is
 * the central step: it stores the type and activation time, decides whether the NPC is touchable
 * now, and sets the clip, marker, text and countdown. The timer's finish and a successful network
 * reply both call SetAction again. A click runs a reward offer, hands off to the lobby, shows a
 * speech balloon, or sends a request that HandleResponse applies. SetLobby must be called before
 * any reward reply arrives.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CompilerGenerated;
using Core;

[Serializable]
public class NpcActor : JObject
{
    /// <summary>
    /// Current NPC type. Only SetAction sets it, and every other method compares it against
    /// looked-up strings. It is null until then, which makes clicks do nothing.
    /// </summary>
    private String type;
    private JObject container;
    private JTimer remaintime;
    private JDynamicText maintext;
    private JSprite image;
    private DFTextBaloon tBaloon;

    private JAnimatedSprite npcSprite;

    private JSprite spottedmark;

    /// <summary>
    /// The activation time. Before it, SetAction's time check fails and a countdown may run; at or
    /// after it, the check passes.
    /// </summary>
    private System.DateTime activatedate;
    private DFLobbyMaster lobby;
    /// <summary>
    /// Phase of the sway in OnTick. SetAction resets it and OnTick advances it by the frame time.
    /// </summary>
    private float spinphase;
    /// <summary>
    /// lobbyscale scales the sprite in OnTick, and lobbyratio scales marker positions and offsets.
    /// SetAction replaces both with its arguments.
    /// </summary>
    private float lobbyscale;
    private float lobbyratio;
    /// <summary>
    /// ShowBalloon, SetAction and ResetBalloon each set this from a looked-up flag. OnTick does
    /// nothing while it is true.
    /// </summary>
    private bool istalking;

    /// <summary>
    /// The sway phase and both scales get looked-up starting values. SetAction replaces the scales
    /// later.
    /// </summary>
    public NpcActor()
    {
        spinphase = EmbeddedResourceLoader.GetInt(145120);
        lobbyscale = EmbeddedResourceLoader.GetInt(145124);
        lobbyratio = EmbeddedResourceLoader.GetInt(145128);
    }

    public override void OnInitialize()
    {
        // The timer, text and image are searched under the container child, while the sprite,
        // marker and balloon are searched under this object. The casts are direct, so a child of
        // another type throws InvalidCastException.
        JObject j_container = FindChild(SecondaryResourceLoader.GetString(122669));
        container = j_container;
        remaintime = (JTimer)j_container.FindChild(SecondaryResourceLoader.GetString(95407));
        maintext = (JDynamicText)j_container.FindChild(SecondaryResourceLoader.GetString(122676));
        image = (JSprite)j_container.FindChild(SecondaryResourceLoader.GetString(14419));
        npcSprite = (JAnimatedSprite)FindChild(SecondaryResourceLoader.GetString(13283));
        spottedmark = (JSprite)FindChild(SecondaryResourceLoader.GetString(7751));
        tBaloon = (DFTextBaloon)FindChild(SecondaryResourceLoader.GetString(7764));
        // The balloon's initial visibility and its five padding values are looked-up numbers.
        tBaloon.SetVisible(EmbeddedResourceLoader.GetInt(144424) != 0);
        tBaloon.SetPadding(EmbeddedResourceLoader.GetInt(144428), EmbeddedResourceLoader.GetInt(144432), EmbeddedResourceLoader.GetInt(144436), EmbeddedResourceLoader.GetInt(144440), EmbeddedResourceLoader.GetInt(144444));
        // The timer's finish re-runs SetAction, and a touch runs OnClickEvent.
        remaintime.setOnTimerFinish(new TimerCallback(OnTimerFinished));
        setOnTouch(new VoidCallback(OnClickEvent));
    }

    private void setOnTouch(VoidCallback callback)
    {
        // The bounding box becomes clickable only when a callback is given.
        SetBoundingBoxClickable(callback != null);
        SetClickCallback(callback);
    }

    public virtual void SetLobby(DFLobbyMaster lobby_)
    {
        // The reward callbacks and HandleResponse use this lobby, so it must be set before they
        // run.
        lobby = lobby_;
    }

    public virtual void onScreenSizeChanged(Vector2 screenSize)
    {
        // Only z of the local position changes. It is a base depth plus the screen height divided
        // by a looked-up divisor, so depth follows screen height linearly.
        float depth = EmbeddedResourceLoader.GetInt(144448) + screenSize.y / EmbeddedResourceLoader.GetInt(144452);
        Vector3 position = cachedTransform.localPosition;
        position.z = depth;
        cachedTransform.localPosition = position;
    }

    void ShowBalloon()
    {
        // Only four types produce a balloon. For any other type, sprite stays null and nothing is
        // shown.
        string sprite = null;

        if (type == SecondaryResourceLoader.GetString(160049))
        {
            // Random.Range with int bounds excludes the upper bound, so the appended number runs
            // from the first bound to one below the second.
            sprite = SecondaryResourceLoader.GetString(177425) + UnityEngine.Random.Range(EmbeddedResourceLoader.GetInt(144456), EmbeddedResourceLoader.GetInt(144460));
        }
        else if (type == SecondaryResourceLoader.GetString(117597))
        {
            // Four base candidates, plus up to two more only when the player has bought the item
            // with that same name.
            List<String> candidates = new List<String>();
            candidates.Add(SecondaryResourceLoader.GetString(12194));
            candidates.Add(SecondaryResourceLoader.GetString(15790));
            candidates.Add(SecondaryResourceLoader.GetString(177464));
            candidates.Add(SecondaryResourceLoader.GetString(177477));

            if (PlayerProgress.GetInstance().HasBoughtItem(SecondaryResourceLoader.GetString(134042)))
                candidates.Add(SecondaryResourceLoader.GetString(134042));
            if (PlayerProgress.GetInstance().HasBoughtItem(SecondaryResourceLoader.GetString(7090)))
                candidates.Add(SecondaryResourceLoader.GetString(7090));

            // The random index runs from a lower bound up to Count - 1, so bought candidates join
            // the draw.
            sprite = SecondaryResourceLoader.GetString(177492) + candidates[UnityEngine.Random.Range(EmbeddedResourceLoader.GetInt(144464), candidates.Count)];
        }
        else if (type == SecondaryResourceLoader.GetString(160056) || type == SecondaryResourceLoader.GetString(160075))
            sprite = SecondaryResourceLoader.GetString(122741) + type + SecondaryResourceLoader.GetString(122762);

        if (sprite != null)
        {
            // Sets the flag that OnTick checks. ResetBalloon, registered as the line callback
            // below, sets it again once the line ends.
            istalking = EmbeddedResourceLoader.GetInt(144468) != 0;
            if (type == SecondaryResourceLoader.GetString(160049))
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(177537));

            tBaloon.ClearEffects();
            // This is a one-line script. The chosen text goes into a looked-up slot of the lines
            // array, ResetBalloon goes into the callbacks array, and StartLines also receives a
            // looked-up float.
            string[] lines = new string[EmbeddedResourceLoader.GetInt(144472)];
            lines[EmbeddedResourceLoader.GetInt(144476)] = sprite;
            VoidCallback[] callbacks = new VoidCallback[EmbeddedResourceLoader.GetInt(144484)];
            callbacks[EmbeddedResourceLoader.GetInt(144488)] = new VoidCallback(ResetBalloon);
            tBaloon.StartLines(lines, EmbeddedResourceLoader.GetFloat(144480), callbacks);
            // A balloon that is already visible at or above the alpha threshold keeps playing
            // without a new appear tween. Otherwise a ScaleTween starting from the current alpha
            // is added and visibility is set.
            if (tBaloon.IsActiveAndVisible() && tBaloon.GetAlpha() >= EmbeddedResourceLoader.GetInt(144492))
                return;

            tBaloon.AddEffect(new ScaleTween(tBaloon.GetAlpha(), EmbeddedResourceLoader.GetInt(144496), EmbeddedResourceLoader.GetFloat(144500)));
            tBaloon.SetVisible(EmbeddedResourceLoader.GetInt(144504) != 0);
        }
    }

    void OnClickEvent()
    {
        // No action has been set yet, so a touch is ignored.
        if (type == null)
            return;

        // Three types skip the timing check and go straight to their reward handlers.
        if (type == SecondaryResourceLoader.GetString(162350))
            OpenRewardOffer();
        else if (type == SecondaryResourceLoader.GetString(162379))
            OnHeartReward();
        else if (type == SecondaryResourceLoader.GetString(162530))
            OnTrustReward();
        else
        {
            // owned compares the item's bought state, turned into 0 or 1, with a looked-up value.
            bool owned = (PlayerProgress.GetInstance().HasBoughtItem(SecondaryResourceLoader.GetString(162836)) ? 1 : 0) == EmbeddedResourceLoader.GetInt(144508);
            // Before activation or when owned, the touch plays the type's sound here and then
            // shows its balloon below.
            if (DateTime.Now < activatedate || owned)
            {
                if (type == SecondaryResourceLoader.GetString(160056))
                    DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.GetString(163906));
                else if (type == SecondaryResourceLoader.GetString(160049))
                    DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.GetString(163958));
                else if (type == SecondaryResourceLoader.GetString(117597))
                    DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.GetString(163977));
                else if (type == SecondaryResourceLoader.GetString(160075))
                    DFAudioPlayer.GetInstance().PlaySfx(SecondaryResourceLoader.GetString(163929));
            }

            // Types outside this list stop after the sound.
            if (type != SecondaryResourceLoader.GetString(117597)
                && type != SecondaryResourceLoader.GetString(160049)
                && type != SecondaryResourceLoader.GetString(160056)
                && type != SecondaryResourceLoader.GetString(160075)
                && type != SecondaryResourceLoader.GetString(162350)
                && type != SecondaryResourceLoader.GetString(162379))
                return;

            // Once active and not owned, a touch shows a loading overlay and sends a request named
            // by the type itself. HandleResponse receives the reply.
            if (DateTime.Now < activatedate || owned)
                ShowBalloon();
            else
            {
                DFOverlay.GetInstance().CreateLoading();
                DFNetwork.GetInstance().CoroutineNetworkRequestHandler(type, DFNetwork.EXCEPTION_YESNO_RESET, new CoroutineCallback(HandleResponse));
            }
        }
    }

    void OpenRewardOffer()
    {
        // Without reward rows, a message is shown and nothing is requested.
        Dictionary<string, object>[] rewards = GameConfig.GetInstance().GetRewardTable();
        if (rewards == null || rewards.Length == 0)
        {
            DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(17793), new string[EmbeddedResourceLoader.GetInt(144512)], null);
            return;
        }

        int index = PlayerProgress.GetInstance().GetRewardIndex();
        int allowance = PlayerProgress.GetInstance().GetRewardAllowance();
        Dictionary<string, object> option = null;
        // An index past the table's end reuses a row counted back from the end by a looked-up
        // amount, so later offers repeat that row.
        if (index < rewards.Length)
            option = rewards[index];
        else
            option = rewards[rewards.Length - EmbeddedResourceLoader.GetInt(144516)];

        // Each row must hold a price and a nested option dictionary under looked-up keys. The
        // option is shown in the confirm text and again as the reward after success.
        int price = DefaultOptions.ToInt(option[SecondaryResourceLoader.GetString(95367)]);
        Dictionary<string, object> ingenium_opt = option[SecondaryResourceLoader.GetString(17266)] as Dictionary<string, object>;
        string optionstr = StringTable2.DisplayOption(ingenium_opt);

        // The offer stays open while the index is below a base plus the player's allowance. Past
        // that, the else branch shows the limit message.
        if (index < EmbeddedResourceLoader.GetInt(144520) + allowance)
        {
            string[] confirmArgs = new string[EmbeddedResourceLoader.GetInt(144524)];
            confirmArgs[EmbeddedResourceLoader.GetInt(144528)] = optionstr;
            confirmArgs[EmbeddedResourceLoader.GetInt(144532)] = price.ToString();
            // Confirming closes the popup and sends the request. The reply handler runs later and
            // uses index and ingenium_opt as captured by this call.
            DFOverlay.GetInstance().CreateNetConfirm(SecondaryResourceLoader.GetString(177560), confirmArgs, price, new VoidCallback(delegate {
                DFOverlay.GetInstance().ClosePopup();
                DFOverlay.GetInstance().CreateLoading();
                DFNetwork.GetInstance().RequestCodeStatusCoroutine(SecondaryResourceLoader.GetString(162350), DFNetwork.EXCEPTION_YESNO_RESET, new ErrorCallback(delegate (object error, int code, Dictionary<string, object> reply) {
                    DFOverlay.GetInstance().DeleteOverlay();
                    // A transport error or an unexpected code ends here. One specific resolved
                    // message becomes the same level-based limit text as the else branch; any
                    // other message is shown as resolved.
                    if (RuntimeServices.ToBool(error) || code != EmbeddedResourceLoader.GetInt(145132))
                    {
                        string warningmessage = DFNetwork.GetInstance().ResolveMessage(error, reply);
                        if (warningmessage == SecondaryResourceLoader.GetString(178189))
                        {
                            int limitlevel = PlayerProgress.GetInstance().GetRewardLevel();
                            if (limitlevel < EmbeddedResourceLoader.GetInt(145136))
                                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(177633), new string[EmbeddedResourceLoader.GetInt(145140)], null);
                            else
                            {
                                string[] limitArgs = new string[EmbeddedResourceLoader.GetInt(145144)];
                                limitArgs[EmbeddedResourceLoader.GetInt(145148)] = index.ToString();
                                limitArgs[EmbeddedResourceLoader.GetInt(145152)] = (limitlevel + EmbeddedResourceLoader.GetInt(145156)).ToString();
                                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(177696), limitArgs, null);
                            }
                        }
                        else
                            DFOverlay.GetInstance().ShowMessage(warningmessage, new string[EmbeddedResourceLoader.GetInt(145160)], null);
                        return;
                    }

                    // The cooldown is set only when both keys are present. It ends at now plus the
                    // reply's seconds, read as a double.
                    if (reply.ContainsKey(SecondaryResourceLoader.GetString(175377)) && reply.ContainsKey(SecondaryResourceLoader.GetString(175436)))
                    {
                        int count = DefaultOptions.ToInt(reply[SecondaryResourceLoader.GetString(175377)]);
                        PlayerProgress.GetInstance().SetRewardCooldown(count, DateTime.Now.AddSeconds(RuntimeServices.UnboxDouble(reply[SecondaryResourceLoader.GetString(175436)])));
                    }
                    // After the reply is applied, the lobby and this NPC's counter text are
                    // refreshed. The popup then shows the table's option, not anything from the
                    // reply.
                    PlayerProgress.GetInstance().ApplyResponse(reply);
                    lobby.RefreshLobby();
                    UpdateRemainText();
                    DFOverlay.GetInstance().ShowReward(ingenium_opt, SecondaryResourceLoader.GetString(109138), null);
                }));
            }), null);
        }
        else
        {
            // Limit reached: below a level threshold a plain message is shown. Otherwise the
            // message gets the index and the level plus a looked-up step.
            int limitscore = PlayerProgress.GetInstance().GetRewardLevel();
            if (limitscore < EmbeddedResourceLoader.GetInt(144536))
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(177633), new string[EmbeddedResourceLoader.GetInt(144540)], null);
            else
            {
                string[] limitArgs = new string[EmbeddedResourceLoader.GetInt(144544)];
                limitArgs[EmbeddedResourceLoader.GetInt(144548)] = index.ToString();
                limitArgs[EmbeddedResourceLoader.GetInt(144552)] = (limitscore + EmbeddedResourceLoader.GetInt(144556)).ToString();
                DFOverlay.GetInstance().ShowMessage(SecondaryResourceLoader.GetString(177696), limitArgs, null);
            }
        }
    }

    void OnHeartReward()
    {
        // Heart and trust rewards are handled entirely by the lobby.
        lobby.NpcHeartReward();
    }

    void OnTrustReward()
    {
        lobby.NpcTrustReward();
    }

    void OnTimerFinished(float elapsed, bool finished)
    {
        // When the countdown completes, SetAction runs again with the same values. The timer
        // counted to activatedate, so the time check there now passes.
        if (finished)
            SetAction(type, activatedate, lobbyscale, lobbyratio);
    }

    public virtual void SetAction(String type_, System.DateTime activatetime_, float containerscale_, float spritescale_)
    {
        // Assigned first because every later check reads the field. From here on, type and type_
        // are the same.
        type = type_;
        lobbyscale = containerscale_;
        lobbyratio = spritescale_;
        istalking = EmbeddedResourceLoader.GetInt(144560) != 0;

        // There are three base scales: one for two types, one for the type that OpenRewardOffer
        // serves, and one for all others. Each is multiplied by the container scale.
        if (type_ == SecondaryResourceLoader.GetString(162379) || type_ == SecondaryResourceLoader.GetString(162530))
            npcSprite.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(144564), EmbeddedResourceLoader.GetInt(144568), EmbeddedResourceLoader.GetInt(144572)) * containerscale_);
        else if (type_ != SecondaryResourceLoader.GetString(162350))
            npcSprite.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(144576), EmbeddedResourceLoader.GetInt(144580), EmbeddedResourceLoader.GetInt(144584)) * containerscale_);
        else
            npcSprite.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(144588), EmbeddedResourceLoader.GetInt(144592), EmbeddedResourceLoader.GetInt(144596)) * containerscale_);

        spottedmark.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(144600), EmbeddedResourceLoader.GetInt(144604), EmbeddedResourceLoader.GetInt(144608)) * containerscale_);
        // The container is shifted by its position's z and w, scaled by the container scale minus
        // a looked-up amount.
        container.SetOffset(new Vector2(container.GetPosition().z, container.GetPosition().w) * (containerscale_ - EmbeddedResourceLoader.GetInt(144612)));
        this.activatedate = activatetime_;

        DateTime now = DateTime.Now;
        // The NPC is touchable once the activation time is reached. The two overrides below
        // replace this with looked-up flags for particular types, or when owned.
        bool istouchpossible = activatetime_ <= now;
        bool owned = (PlayerProgress.GetInstance().HasBoughtItem(SecondaryResourceLoader.GetString(162836)) ? 1 : 0) == EmbeddedResourceLoader.GetInt(144616);
        if (type == SecondaryResourceLoader.GetString(162402) || type_ == SecondaryResourceLoader.GetString(162433) || type == SecondaryResourceLoader.GetString(162458) || type == SecondaryResourceLoader.GetString(162495) || owned)
            istouchpossible = EmbeddedResourceLoader.GetInt(144620) != 0;
        if (type == SecondaryResourceLoader.GetString(162350) || type == SecondaryResourceLoader.GetString(162379))
            istouchpossible = EmbeddedResourceLoader.GetInt(144624) != 0;

        // The image sprite name is a prefix plus the type.
        image.SetSprite5(SecondaryResourceLoader.GetString(177765) + type_);
        // SetForcedUpdate gets a looked-up flag. The sway phase is reset, so every new action
        // starts the sway from the same point.
        SetForcedUpdate(EmbeddedResourceLoader.GetInt(144628) != 0);
        spinphase = EmbeddedResourceLoader.GetInt(144632);

        // Touchable branch: each type gets its own clip and marker position, with the marker
        // position scaled by lobbyratio.
        if (istouchpossible)
        {
            if (type == SecondaryResourceLoader.GetString(117597))
            {
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(177788));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144636), EmbeddedResourceLoader.GetInt(144640), EmbeddedResourceLoader.GetInt(144644), EmbeddedResourceLoader.GetInt(144648)) * lobbyratio);
            }
            else if (type == SecondaryResourceLoader.GetString(160049))
            {
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(177537));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144652), EmbeddedResourceLoader.GetInt(144656), EmbeddedResourceLoader.GetInt(144660), EmbeddedResourceLoader.GetInt(144664)) * lobbyratio);
            }
            else if (type == SecondaryResourceLoader.GetString(160056))
            {
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(118862));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144668), EmbeddedResourceLoader.GetInt(144672), EmbeddedResourceLoader.GetInt(144676), EmbeddedResourceLoader.GetInt(144680)) * lobbyratio);
            }
            else if (type == SecondaryResourceLoader.GetString(160075))
            {
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(118918));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144684), EmbeddedResourceLoader.GetInt(144688), EmbeddedResourceLoader.GetInt(144692), EmbeddedResourceLoader.GetInt(144696)) * lobbyratio);
            }
            else if (type == SecondaryResourceLoader.GetString(162350))
            {
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(177817));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144700), EmbeddedResourceLoader.GetInt(144704), EmbeddedResourceLoader.GetInt(144708), EmbeddedResourceLoader.GetInt(144712)) * lobbyratio);
            }
            else if (type == SecondaryResourceLoader.GetString(162379))
            {
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(177856));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144716), EmbeddedResourceLoader.GetInt(144720), EmbeddedResourceLoader.GetInt(144724), EmbeddedResourceLoader.GetInt(144728)) * lobbyratio);
            }
            else if (type_ == SecondaryResourceLoader.GetString(162530))
            {
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(177881));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144732), EmbeddedResourceLoader.GetInt(144736), EmbeddedResourceLoader.GetInt(144740), EmbeddedResourceLoader.GetInt(144744)) * lobbyratio);
            }

            maintext.SetVisible(EmbeddedResourceLoader.GetInt(144748) != 0);
            remaintime.SetVisible(EmbeddedResourceLoader.GetInt(144752) != 0);
            container.SetVisible(EmbeddedResourceLoader.GetInt(144756) != 0);

            // The text is a live counter for the offer type, fixed texts for the types served by
            // ShowHeartText and ShowTrustText, and one shared text code for the rest.
            if (type == SecondaryResourceLoader.GetString(162350))
                UpdateRemainText();
            else if (type == SecondaryResourceLoader.GetString(162379))
                ShowHeartText();
            else if (type_ == SecondaryResourceLoader.GetString(162530))
                ShowTrustText();
            else
                maintext.SetStringCode(SecondaryResourceLoader.GetString(177908));
        }
        else
        {
            // Waiting branch: balloon effects are cleared first, then the clip and marker are set
            // per type. One type also offsets the NPC itself.
            tBaloon.ClearEffects();
            tBaloon.SetVisible(EmbeddedResourceLoader.GetInt(144760) != 0);
            if (type == SecondaryResourceLoader.GetString(117597) || type == SecondaryResourceLoader.GetString(162402))
            {
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(177943));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144764), EmbeddedResourceLoader.GetInt(144768), EmbeddedResourceLoader.GetInt(144772), EmbeddedResourceLoader.GetInt(144776)) * lobbyratio);
            }
            else if (type == SecondaryResourceLoader.GetString(160049))
            {
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(177966));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144780), EmbeddedResourceLoader.GetInt(144784), EmbeddedResourceLoader.GetInt(144788), EmbeddedResourceLoader.GetInt(144792)) * lobbyratio);
            }
            else if (type_ == SecondaryResourceLoader.GetString(162433))
            {
                SetOffset(new Vector2(EmbeddedResourceLoader.GetInt(144796), EmbeddedResourceLoader.GetInt(144800)));
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(177537));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144804), EmbeddedResourceLoader.GetInt(144808), EmbeddedResourceLoader.GetInt(144812), EmbeddedResourceLoader.GetInt(144816)) * lobbyratio);
            }
            else if (type == SecondaryResourceLoader.GetString(160056) || type == SecondaryResourceLoader.GetString(162458))
            {
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(118862));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144820), EmbeddedResourceLoader.GetInt(144824), EmbeddedResourceLoader.GetInt(144828), EmbeddedResourceLoader.GetInt(144832)) * lobbyratio);
            }
            else if (type == SecondaryResourceLoader.GetString(160075) || type == SecondaryResourceLoader.GetString(162495))
            {
                npcSprite.PlayClip(SecondaryResourceLoader.GetString(118918));
                spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144836), EmbeddedResourceLoader.GetInt(144840), EmbeddedResourceLoader.GetInt(144844), EmbeddedResourceLoader.GetInt(144848)) * lobbyratio);
            }

            maintext.SetVisible(EmbeddedResourceLoader.GetInt(144852) != 0);

            // For types outside these four, and when not owned, the timer counts down to the
            // activation time and the method returns. Those four types, or an owned item, skip the
            // countdown.
            if (type != SecondaryResourceLoader.GetString(162402)
                && type != SecondaryResourceLoader.GetString(162433)
                && type != SecondaryResourceLoader.GetString(162458)
                && type != SecondaryResourceLoader.GetString(162495)
                && !owned)
            {
                container.SetVisible(EmbeddedResourceLoader.GetInt(144856) != 0);
                remaintime.SetEndTime(activatetime_);
                remaintime.SetVisible(EmbeddedResourceLoader.GetInt(144860) != 0);
                return;
            }
            container.SetVisible(EmbeddedResourceLoader.GetInt(144864) != 0);
        }
    }

    void UpdateRemainText()
    {
        int packetscore = PlayerProgress.GetInstance().GetRewardIndex();
        int donescore = PlayerProgress.GetInstance().GetRewardAllowance();
        // The remaining count is a base plus the allowance minus the current index, raised to a
        // floor when it drops below a threshold. For example, base B, allowance 2 and index 1 give
        // B + 1.
        int packetscorediff = EmbeddedResourceLoader.GetInt(144868) + donescore - packetscore;
        if (packetscorediff < EmbeddedResourceLoader.GetInt(144872))
            packetscorediff = EmbeddedResourceLoader.GetInt(144876);

        // The base colour switches at a threshold on the remaining count.
        if (packetscorediff > EmbeddedResourceLoader.GetInt(144880))
        {
            maintext.SetBaseColor(new UnityEngine.Color(EmbeddedResourceLoader.GetInt(144884), EmbeddedResourceLoader.GetInt(144888), EmbeddedResourceLoader.GetInt(144892)));
        }
        else
        {
            maintext.SetBaseColor(new UnityEngine.Color(EmbeddedResourceLoader.GetInt(144896), EmbeddedResourceLoader.GetInt(144900), EmbeddedResourceLoader.GetInt(144904)));
        }

        JDynamicText j_maintext = maintext;
        String customerText = SecondaryResourceLoader.GetString(177981);
        // The text arguments are the remaining count and the base plus allowance, placed at
        // looked-up positions in an array of looked-up size.
        String[] compileselements = new String[EmbeddedResourceLoader.GetInt(144908)];
        compileselements[EmbeddedResourceLoader.GetInt(144912)] = packetscorediff.ToString();
        compileselements[EmbeddedResourceLoader.GetInt(144916)] = (EmbeddedResourceLoader.GetInt(144920) + donescore).ToString();

        j_maintext.SetStringCode(customerText, compileselements);
    }

    void ShowHeartText()
    {
        maintext.SetStringCode(SecondaryResourceLoader.GetString(178030));
        // This type also replaces the image sprite that SetAction set.
        image.SetSprite5(SecondaryResourceLoader.GetString(178065));
    }

    void ShowTrustText()
    {
        maintext.SetStringCode(SecondaryResourceLoader.GetString(178094));
    }

    public override void OnTick(float deltaTime)
    {
        // Only one type sways. Its motion stops once the activation time has passed and the item
        // is bought, and it pauses while a balloon plays.
        if (type != SecondaryResourceLoader.GetString(160049))
            return;
        if (DateTime.Now >= activatedate && PlayerProgress.GetInstance().HasBoughtItem(SecondaryResourceLoader.GetString(162836)))
            return;

        if (istalking)
            return;

        // C# evaluates * and % left to right, so os is (spinphase × factor) modulo a cycle length.
        // This gives a phase that repeats as spinphase grows.
        float os = spinphase * EmbeddedResourceLoader.GetFloat(144924) % EmbeddedResourceLoader.GetInt(144928);
        float cy = 0f;
        // flip restarts from its default every frame, so the other flip applies only inside the
        // middle segment.
        float flip = EmbeddedResourceLoader.GetInt(144932);

        // The cycle has three segments. The middle one uses the second flip and blends two linear
        // terms, the first rises linearly with os, and the last falls back toward the cycle's end.
        // Each segment also places the marker.
        if (os >= EmbeddedResourceLoader.GetFloat(144936) && os < EmbeddedResourceLoader.GetFloat(144940))
        {
            flip = EmbeddedResourceLoader.GetInt(144944);
            cy = (os - EmbeddedResourceLoader.GetFloat(144948)) * EmbeddedResourceLoader.GetFloat(144952) + (EmbeddedResourceLoader.GetInt(144956) - os + EmbeddedResourceLoader.GetFloat(144960)) * EmbeddedResourceLoader.GetFloat(144964);
            spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144968), EmbeddedResourceLoader.GetInt(144972), EmbeddedResourceLoader.GetInt(144976), EmbeddedResourceLoader.GetInt(144980)) * lobbyratio);
        }
        else if (os < EmbeddedResourceLoader.GetFloat(144984))
        {
            cy = os / EmbeddedResourceLoader.GetFloat(144988) * EmbeddedResourceLoader.GetFloat(144992);
            spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(144996), EmbeddedResourceLoader.GetInt(145000), EmbeddedResourceLoader.GetInt(145004), EmbeddedResourceLoader.GetInt(145008)) * lobbyratio);
        }
        else
        {
            cy = (EmbeddedResourceLoader.GetInt(145012) - (os - EmbeddedResourceLoader.GetFloat(145016)) / EmbeddedResourceLoader.GetFloat(145020)) * EmbeddedResourceLoader.GetFloat(145024);
            spottedmark.SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(145028), EmbeddedResourceLoader.GetInt(145032), EmbeddedResourceLoader.GetInt(145036), EmbeddedResourceLoader.GetInt(145040)) * lobbyratio);
        }
        // flip scales only x, and the whole scale is then multiplied by lobbyscale.
        npcSprite.SetScale(new Vector3(EmbeddedResourceLoader.GetInt(145044) * flip, EmbeddedResourceLoader.GetInt(145048), EmbeddedResourceLoader.GetInt(145052)) * lobbyscale);

        // The offset's x follows cy and its y follows a sine of os, so the NPC drifts across while
        // bobbing. Both components are scaled by lobbyratio.
        SetOffset(new Vector2(cy * EmbeddedResourceLoader.GetInt(145056), Mathf.Sin(os * EmbeddedResourceLoader.GetFloat(145060) * EmbeddedResourceLoader.GetInt(145064)) * EmbeddedResourceLoader.GetInt(145068)) * lobbyratio);
        // The phase advances by frame time, so the sway speed does not depend on frame rate.
        spinphase += deltaTime;
    }

    /// <summary>
    /// ShowBalloon passes this to StartLines as the line callback. It clears the balloon effects,
    /// sets visibility and istalking from looked-up flags, and plays a clip for one type.
    /// </summary>
    internal void ResetBalloon()
    {
        tBaloon.ClearEffects();
        tBaloon.SetVisible(EmbeddedResourceLoader.GetInt(145072) != 0);
        istalking = EmbeddedResourceLoader.GetInt(145076) != 0;
        if (type == SecondaryResourceLoader.GetString(160049))
            npcSprite.PlayClip(SecondaryResourceLoader.GetString(177966));
    }

    internal void HandleResponse(object value, object status, Dictionary<string, object> result)
    {
        // An error value or an unexpected status removes the loading overlay and shows the
        // resolved message. Nothing from the reply is applied.
        if (RuntimeServices.ToBool(value) || !RuntimeServices.EqualityOperator(status, EmbeddedResourceLoader.GetInt(145080)))
        {
            DFOverlay.GetInstance().DeleteOverlay();
            String warningmessage = DFNetwork.GetInstance().ResolveMessage(value, result);
            DFOverlay.GetInstance().ShowMessage(warningmessage, new string[EmbeddedResourceLoader.GetInt(145084)], null);
            return;
        }

        // Both dictionaries must be present. Four resource values use required keys; only the
        // bonus is optional, with a looked-up default.
        Dictionary<string, object> resources = result[SecondaryResourceLoader.GetString(122808)] as Dictionary<string, object>;
        Dictionary<string, object> reward = result[SecondaryResourceLoader.GetString(98448)] as Dictionary<string, object>;
        float bonus = EmbeddedResourceLoader.GetInt(145088);
        if (resources.ContainsKey(SecondaryResourceLoader.GetString(122817)))
            bonus = DefaultOptions.ToFloat(resources[SecondaryResourceLoader.GetString(122817)]);
        PlayerProgress.GetInstance().UpdateResources(
            DefaultOptions.ToFloat(resources[SecondaryResourceLoader.GetString(122852)]),
            DefaultOptions.ToFloat(resources[SecondaryResourceLoader.GetString(122875)]),
            DefaultOptions.ToFloat(resources[SecondaryResourceLoader.GetString(122904)]),
            DefaultOptions.ToFloat(resources[SecondaryResourceLoader.GetString(122939)]),
            bonus);

        // ApplyResponse returns tutorial steps, which are used below for two types.
        List<TutorialStep> steps = PlayerProgress.GetInstance().ApplyResponse(result);

        Dictionary<string, object>[] friends = null;
        // The friends entry must be exactly an array of dictionaries; any other type leaves
        // friends null.
        if (result.ContainsKey(SecondaryResourceLoader.GetString(178141)))
            friends = result[SecondaryResourceLoader.GetString(178141)] as Dictionary<string, object>[];
        int friendCount = EmbeddedResourceLoader.GetInt(145092);
        if (result.ContainsKey(SecondaryResourceLoader.GetString(178164)))
            friendCount = DefaultOptions.ToInt(result[SecondaryResourceLoader.GetString(178164)]);

        // For this type with enough friends, the lobby shows the rewards. The method returns
        // before the generic popup and before SetAction.
        if (type == SecondaryResourceLoader.GetString(117597) && friends != null && friendCount >= EmbeddedResourceLoader.GetInt(145096))
        {
            lobby.ShowFriendRewards(friends, friendCount, result);
            lobby.RefreshLobby();
            return;
        }

        // For two types, when there are more steps than a threshold, the lobby receives the steps
        // instead.
        if ((type == SecondaryResourceLoader.GetString(160075) || type == SecondaryResourceLoader.GetString(160056)) && steps != null && steps.Count > EmbeddedResourceLoader.GetInt(145100))
        {
            lobby.ShowSteps(steps.ToArray());
            return;
        }

        // Generic path: the overlay is removed, the reward is shown, and the lobby is refreshed.
        DFOverlay.GetInstance().DeleteOverlay();
        DFOverlay.GetInstance().ShowReward(reward, SecondaryResourceLoader.GetString(109138), null);
        lobby.RefreshLobby();

        // Each of four types reloads its own next activation date from PlayerProgress through
        // SetAction, then sets the balloon's visibility from a looked-up flag.
        if (type == SecondaryResourceLoader.GetString(160049))
        {
            SetAction(type, PlayerProgress.GetInstance().GetItemNpcDate(), lobbyscale, lobbyratio);
            tBaloon.SetVisible(EmbeddedResourceLoader.GetInt(145104) != 0);
        }
        else if (type == SecondaryResourceLoader.GetString(160056))
        {
            SetAction(type, PlayerProgress.GetInstance().GetTicketNpcDate(), lobbyscale, lobbyratio);
            tBaloon.SetVisible(EmbeddedResourceLoader.GetInt(145108) != 0);
        }
        else if (type == SecondaryResourceLoader.GetString(160075))
        {
            SetAction(type, PlayerProgress.GetInstance().GetGiftNpcDate(), lobbyscale, lobbyratio);
            tBaloon.SetVisible(EmbeddedResourceLoader.GetInt(145112) != 0);
        }
        else if (type == SecondaryResourceLoader.GetString(117597))
        {
            SetAction(type, PlayerProgress.GetInstance().GetFriendNpcDate(), lobbyscale, lobbyratio);
            tBaloon.SetVisible(EmbeddedResourceLoader.GetInt(145116) != 0);
        }
    }
}
