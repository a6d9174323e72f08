/*
 * Runs the timed steps of a party attack on the board as Unity coroutines. Each step is a routine
 * object whose enumerator resumes through a numbered state switch. Every MoveNext jumps to the
 * label for the saved state, runs until the next Yield, and finally moves to state 1, after which
 * MoveNext returns false. The round routines read the current stage's damage and status values for
 * each character, call Apply on targets, and wait for nested routines (MoveCharacter,
 * RunSkillRound, RunIndexedRound, Highlight, CreateStepSequence) by yielding the Coroutine that
 * StartCoroutine returns. They share controller fields such as isReady, isActive, rotationStarted
 * and the spin and jump trajectories, which OnTick advances and RunCleanup resets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Core;

public partial class DFPerfectController : JObject
{
    /// <summary>
    /// Routine for a perfect round. It gathers the live characters, moves them one at a time next
    /// to the target, waits while the spin and jump run, then shakes them back into place and sets
    /// them idle. GetEnumerator builds a new enumerator on each call, so every run starts from
    /// state 0.
    /// </summary>
    [Serializable]
    internal sealed class PerfectRoundRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal DFTarget Target;

        internal DFPerfectController Controller;

        public PerfectRoundRoutine(DFTarget target, DFPerfectController controller)
        {
            Target = target;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new PerfectRoundEnumerator(Target, Controller);
        }

        [Serializable]
        internal sealed class PerfectRoundEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Id taken from NextTickId at the start of the run. Each resume passes it to
            /// IsBeforeTickLimit and ends the routine early when that check returns true.
            /// </summary>
            internal int Step;

            internal TutorialTrack Cursor;

            /// <summary>
            /// Each character's position before it moves, indexed like State.Characters. The
            /// closing shake is built from these positions.
            /// </summary>
            internal UnityEngine.Vector4[] Points;

            internal float Angle;

            internal int Index;

            internal float Elapsed;

            internal int Frame;

            internal UnityEngine.Vector2 Start;

            internal float Progress;

            internal UnityEngine.Vector2 End;

            internal DFBoardCharacter Character;

            /// <summary>
            /// Shared with the spin completion callback, which receives this same object when the
            /// spin trajectory completes.
            /// </summary>
            internal RoundState State;

            internal DFTarget Target;

            internal DFPerfectController Controller;

            public PerfectRoundEnumerator(DFTarget target, DFPerfectController controller)
            {
                Target = target;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                // Resumes at the label for the state saved by the last Yield: 2 after each
                // character move, 3 after each spin frame, 4 after the closing step sequence.
                // State 1 means the routine has finished.
                switch (_state)
                {
                    case 4: goto resume4;
                    case 3: goto resume3;
                    case 2: goto resume2;
                    case 1: return false;
                }
                // The id is fixed once per run, so every later tick-limit check compares against
                // the same value.
                Step = Controller.NextTickId();
                Controller.isActive = true;
                Cursor = PlayerProgress.GetInstance().GetCurrentStage();
                State = new RoundState();
                State.Characters = Controller.boardMaster.GetAliveCharacters();
                State.Target = Target;
                State.IsEnabled = Controller.isReady;
                State.Counters = new Dictionary<string, int>();
                State.Amount = 0;
                // The routines treat z and w of GetPosition as the 2D board position, so the
                // target's centre is built from those two components.
                UnityEngine.Vector4 targetPosition = ((JObject)Target).GetPosition();
                State.Center = new UnityEngine.Vector2(targetPosition.z, targetPosition.w);
                Points = new UnityEngine.Vector4[State.Characters.Length];
                for (Index = 0; Index < State.Characters.Length; Index += 1)
                {
                    Points[Index] = State.Characters[Index].GetPosition();
                    // Damage values for this character slot are summed into State.Amount, which
                    // ends as the total for all live characters.
                    int[] values = Cursor.getDamageValueArray(Index, GameConfig.OutKeys, 1);
                    for (int k = 0; k < values.Length; k += 1)
                    {
                        State.Amount += values[k];
                    }
                    foreach (KeyValuePair<string, int> pair in Cursor.getStatusValuesDictionary(Index, GameConfig.OutKeys, 1))
                    {
                        // TryGetValue leaves old at 0 for a key not yet seen, so each key sums
                        // across characters. For example, 2 and 3 for the same key give 5.
                        int old;
                        State.Counters.TryGetValue(pair.Key, out old);
                        State.Counters[pair.Key] = old + pair.Value;
                    }
                }
                // Stored on the controller so that OnTick lifts these characters while a jump
                // trajectory is running.
                Controller.jumpingCharacters = State.Characters;
                Controller.jumpDuration = 1f;
                Index = 0;
            // Moves the characters one at a time; each yield waits for MoveCharacter to finish
            // before the next character starts. Destinations lie in a row 15 units apart around
            // the target centre, so slots 0, 1 and 2 land at x offsets -15, 0 and +15.
            move:
                if (Index < State.Characters.Length)
                {
                    Character = State.Characters[Index];
                    Start = new UnityEngine.Vector2(Points[Index].z, Points[Index].w);
                    End = State.Center + new UnityEngine.Vector2(15f * (Index - 1), 0f);
                    // Index advances before the yield because the resume jumps back to the check
                    // above, which must see the next slot.
                    Index += 1;
                    return Yield(2, Controller.StartCoroutine(Controller.MoveCharacter(Character, Target, 0.3f, End)));
                }
                // Sets up the target spin that OnTick drives. spinDuration copies jumpDuration (1
                // second here), and the trajectory gets 30 as its second argument.
                Controller.spinSprite = Target.GetSprite();
                Controller.spinElapsed = 0f;
                Controller.spinDuration = Controller.jumpDuration;
                Controller.spinTrajectory = new TrajectoryCalculator(Controller.spinDuration, 30f);
                // SetOnComplete registers the closure's StartSpin, which holds the controller and
                // the State gathered above.
                Controller.spinTrajectory.SetOnComplete(new CompilerGenerated.Callback(new SpinClosure(Controller, State).StartSpin));
                // jumpFinished is cleared here and is set only by OnTick when jumpTrajectory
                // finishes. The wait below also stops after jumpDuration * 5 seconds (5 here),
                // even if the flag stays false.
                Controller.jumpFinished = false;
                Controller.SetForcedUpdate(true);
                Elapsed = 0f;
                Frame = 0;
            // Waits one frame per yield until the jump finishes or the time cap is reached.
            spin:
                if (!Controller.jumpFinished && Elapsed < Controller.jumpDuration * 5f)
                {
                    return Yield(3, null);
                }
                // Restores each character: clears its effects, resets alpha and body offset, then
                // adds a 0.3-second shake built from its saved starting position.
                for (Index = 0; Index < State.Characters.Length; Index += 1)
                {
                    State.Characters[Index].ClearEffects();
                    State.Characters[Index].SetAlpha(1f);
                    State.Characters[Index].SetBodyOffsetY(0f);
                    State.Characters[Index].AddEffect(new ShakeTween(Points[Index], 0.3f));
                }
                return Yield(4, Controller.StartCoroutine(Controller.CreateStepSequence(0, 0.3f)));
            // Resume after a character move. An early end here skips the remaining moves and the
            // whole spin.
            resume2:
                if (Controller.IsBeforeTickLimit(Step))
                {
                    return YieldDefault(1);
                }
                goto move;
            // Resume after a spin frame. Elapsed grows by the frame time before the cap is checked
            // again.
            resume3:
                if (Controller.IsBeforeTickLimit(Step))
                {
                    return YieldDefault(1);
                }
                Elapsed += UnityEngine.Time.deltaTime;
                Frame += 1;
                Progress = Elapsed / Controller.jumpDuration;
                Angle = 360f * Progress;
                goto spin;
            // Resume after the closing step sequence. The characters go idle and isActive is
            // cleared, which ends the round.
            resume4:
                for (Index = 0; Index < State.Characters.Length; Index += 1)
                {
                    State.Characters[Index].SetIdleAnimation();
                }
                Controller.isActive = false;
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Routine that slides one character in a straight line from its current board position to a
    /// destination, adding a vertical arc on its body offset. When it arrives, it turns the
    /// character toward the target if the target is not ready.
    /// </summary>
    [Serializable]
    internal sealed class MoveCharacterRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal DFBoardCharacter Character;

        internal DFTarget Target;

        internal float Duration;

        internal UnityEngine.Vector2 Destination;

        internal DFPerfectController Controller;

        public MoveCharacterRoutine(DFBoardCharacter character, DFTarget target, float duration, UnityEngine.Vector2 destination, DFPerfectController controller)
        {
            Character = character;
            Target = target;
            Duration = duration;
            Destination = destination;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new MoveCharacterEnumerator(Character, Target, Duration, Destination, Controller);
        }

        [Serializable]
        internal sealed class MoveCharacterEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            internal int Step;

            internal UnityEngine.Vector2 Start;

            internal UnityEngine.Vector2 End;

            internal float Speed;

            internal float Scale;

            internal float Height;

            internal TrajectoryCalculator Tween;

            internal UnityEngine.Vector2 Position;

            internal float Elapsed;

            internal float Duration;

            internal DFBoardCharacter Character;

            internal DFTarget Target;

            internal float TotalDuration;

            internal UnityEngine.Vector2 Destination;

            internal DFPerfectController Controller;

            public MoveCharacterEnumerator(DFBoardCharacter character, DFTarget target, float totalDuration, UnityEngine.Vector2 destination, DFPerfectController controller)
            {
                Character = character;
                Target = target;
                TotalDuration = totalDuration;
                Destination = destination;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                UnityEngine.Vector4 origin;
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                Step = Controller.NextTickId();
                origin = Character.GetPosition();
                Start = new UnityEngine.Vector2(origin.z, origin.w);
                End = Destination;
                // A duration of zero or less falls back to 0.3 seconds, which also keeps the
                // divisions by Duration below from dividing by zero.
                Duration = TotalDuration > 0f ? TotalDuration : 0.3f;
                Speed = (End - Start).magnitude / Duration;
                Scale = Character.GetScaleX2();
                // The arc height scales with the character's X scale; a scale of 1.5 gives a peak
                // of 60 units.
                Height = 40f * Scale;
                Tween = new TrajectoryCalculator(Duration, Height);
                Elapsed = 0f;
                // Turns the character to face its direction of travel before the first frame is
                // drawn.
                Character.PlayDirectionalAnimation(End - Start, 1f);
            // Each frame rewrites only z and w of the position and keeps x and y. The lerp factor
            // is clamped at 1, so the last frame lands exactly on End even when Elapsed
            // overshoots. For example, Duration 0.3 with Elapsed 0.32 still gives End.
            move:
                origin = Character.GetPosition();
                Position = UnityEngine.Vector2.Lerp(Start, End, UnityEngine.Mathf.Min(1f, Elapsed / Duration));
                Character.SetPosition(new UnityEngine.Vector4(origin.x, origin.y, Position.x, Position.y));
                Character.SetBodyOffsetY(Tween.GetValue());
                if (Elapsed < Duration)
                {
                    return Yield(2, null);
                }
                // Drops the arc offset so the character rests on the board after it arrives.
                Character.SetBodyOffsetY(0f);
                // A null target, or one that reports ready, leaves the character facing its travel
                // direction.
                if (Target != null && !Target.IsReady())
                {
                    UnityEngine.Vector4 targetPosition = ((JObject)Target).GetPosition();
                    Character.PlayDirectionalAnimation(new UnityEngine.Vector2(targetPosition.z, targetPosition.w) - End, 1f);
                }
                return YieldDefault(1);
            // Resume after one frame. The arc advances by the same frame time as Elapsed, so the
            // arc and the slide stay in step.
            resume2:
                if (Controller.IsBeforeTickLimit(Step))
                {
                    return YieldDefault(1);
                }
                Elapsed += UnityEngine.Time.deltaTime;
                Tween.Advance(UnityEngine.Time.deltaTime);
                goto move;
            }
        }
    }

    /// <summary>
    /// Routine in which each live character attacks the target once, in turn, using that
    /// character's own damage sum and status values. It waits a 0.3-second step sequence between
    /// hits and stops when all characters have attacked or the target reports ready.
    /// </summary>
    [Serializable]
    internal sealed class DefaultRoundRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal DFTarget Target;

        internal DFPerfectController Controller;

        public DefaultRoundRoutine(DFTarget target, DFPerfectController controller)
        {
            Target = target;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new DefaultRoundEnumerator(Target, Controller);
        }

        [Serializable]
        internal sealed class DefaultRoundEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            internal int Index;

            internal DFBoardCharacter[] Characters;

            internal TutorialTrack Sequence;

            /// <summary>
            /// Copy of the controller's isReady taken at start. It picks which counters go to Apply
            /// for every hit in this run.
            /// </summary>
            internal bool IsPerfect;

            internal UnityEngine.Vector4[] Points;

            internal int Count;

            internal Dictionary<string, int> Counters;

            internal int Amount;

            internal Dictionary<string, int> AltCounters;

            internal string Key;

            internal int Hits;

            internal int Total;

            internal int Slot;

            internal string[] Names;

            internal int Position;

            /// <summary>
            /// Holds the 360 value that goes to the rotation closure once the attack loop ends.
            /// </summary>
            internal DelayState Delay;

            internal DFTarget Target;

            internal DFPerfectController Controller;

            public DefaultRoundEnumerator(DFTarget target, DFPerfectController controller)
            {
                Target = target;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // Characters, stage and flag are read once, so later changes on the controller do
                // not alter who attacks or which counters are used during this run.
                Characters = Controller.boardMaster.GetAliveCharacters();
                Sequence = PlayerProgress.GetInstance().GetCurrentStage();
                IsPerfect = Controller.isReady;
                Count = Characters.Length;
                Names = GameConfig.OutKeys;
                Key = SecondaryResourceLoader.GetString(8778);
                Hits = 0;
                Total = 0;
                Points = new UnityEngine.Vector4[Count];
                Delay = new DelayState();
                Delay.Delay = 360f;
                Index = 0;
            // Stops early once the target reports ready, so the remaining characters do not
            // attack.
            next:
                if (Index < Count && !Target.IsReady())
                {
                    Slot = Index;
                    Points[Index] = Characters[Index].GetPosition();
                    Amount = 0;
                    int[] values = Sequence.getDamageValueArray(Slot, Names, 1);
                    for (Position = 0; Position < values.Length; Position += 1)
                    {
                        Amount += values[Position];
                    }
                    Counters = Sequence.getStatusValuesDictionary(Slot, Names, 1);
                    // The alternative counters hold each value times 1.5, truncated: 3 becomes 4
                    // and 1 stays 1.
                    AltCounters = new Dictionary<string, int>();
                    foreach (KeyValuePair<string, int> pair in Counters)
                    {
                        AltCounters[pair.Key] = (int)(pair.Value * 1.5f);
                    }
                    Characters[Index].PlayDirectionalAnimation(SecondaryResourceLoader.GetString(8782));
                    // The perfect flag chooses the scaled counters. The damage array holds only
                    // this character's summed amount.
                    Target.Apply(new int[1] { Amount }, IsPerfect, Key, IsPerfect ? AltCounters : Counters, false, SecondaryResourceLoader.GetString(8761));
                    Hits += 1;
                    Total += Amount;
                    // Index advances before the yield, which is why the resume below uses Index -
                    // 1 for the character that just attacked.
                    Index += 1;
                    return Yield(2, Controller.StartCoroutine(Controller.CreateStepSequence(0, 0.3f)));
                }
                // Runs once the loop ends, whether every character attacked or the target became
                // ready first.
                new RotationClosure(Controller, Delay).ResumeRotation();
                return YieldDefault(1);
            resume2:
                Characters[Index - 1].SetIdleAnimation();
                goto next;
            }
        }
    }

    /// <summary>
    /// Routine that spins the first marker about the Z axis at Speed degrees per second for up to
    /// one second, then resets and hides it. RequestRotation starts it only while rotationStarted
    /// is false, and sets that flag. Every exit path here clears the flag, so a later request can
    /// start a new spin.
    /// </summary>
    [Serializable]
    internal sealed class RotateRoutine2 : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal float Speed;

        internal DFPerfectController Controller;

        public RotateRoutine2(float speed, DFPerfectController controller)
        {
            Speed = speed;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new RotateEnumerator(Speed, Controller);
        }

        [Serializable]
        internal sealed class RotateEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            internal int Step;

            internal float Elapsed;

            internal float Angle;

            internal float Speed;

            internal DFPerfectController Controller;

            public RotateEnumerator(float speed, DFPerfectController controller)
            {
                Speed = speed;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // Tick id for the early-end check after each frame.
                Step = Controller.NextTickId();
                Elapsed = 0f;
                Angle = 0f;
                // With no markers (before Setup or after ReleaseMarkers), the routine ends at
                // once.
                if (Controller.markers == null)
                {
                    Controller.rotationStarted = false;
                    return YieldDefault(1);
                }
                Controller.ShowMarker();
            // The loop also stops when rotationStarted is cleared elsewhere, as RunCleanup does.
            // With Speed 360, the angle reaches about one full turn at one second.
            rotate:
                if (Elapsed < 1f && Controller.rotationStarted)
                {
                    Angle += Speed * UnityEngine.Time.deltaTime;
                    Controller.markers[0].transform.localRotation = UnityEngine.Quaternion.AngleAxis(Angle, new UnityEngine.Vector3(0f, 0f, 1f));
                    return Yield(2, null);
                }
                // The marker's rotation is reset before it is hidden, so its next use starts
                // upright.
                Controller.markers[0].transform.localRotation = UnityEngine.Quaternion.identity;
                Controller.HideMarker();
                Controller.rotationStarted = false;
                return YieldDefault(1);
            resume2:
                if (Controller.IsBeforeTickLimit(Step))
                {
                    Controller.rotationStarted = false;
                    return YieldDefault(1);
                }
                Elapsed += UnityEngine.Time.deltaTime;
                goto rotate;
            }
        }
    }

    /// <summary>
    /// Routine that splits the party's total damage evenly over the targets. It runs one skill
    /// round per live target, in array order, and waits for each round to finish.
    /// </summary>
    [Serializable]
    internal sealed class TargetsRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal DFTarget[] Targets;

        internal DFPerfectController Controller;

        public TargetsRoutine(DFTarget[] targets, DFPerfectController controller)
        {
            Targets = targets;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new TargetsEnumerator(Targets, Controller);
        }

        [Serializable]
        internal sealed class TargetsEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            internal int Index;

            internal TutorialTrack Sequence;

            internal int Count;

            internal Dictionary<string, int> Counters;

            internal DFBoardCharacter[] Characters;

            internal int Damage;

            internal int Amount;

            internal int Total;

            internal bool IsPerfect;

            internal DFTarget[] Targets;

            internal DFPerfectController Controller;

            public TargetsEnumerator(DFTarget[] targets, DFPerfectController controller)
            {
                Targets = targets;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                DFTarget target;
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                Sequence = PlayerProgress.GetInstance().GetCurrentStage();
                Characters = Controller.boardMaster.GetAliveCharacters();
                IsPerfect = Controller.isReady;
                Amount = 0;
                Counters = new Dictionary<string, int>();
                for (Index = 0; Index < Characters.Length; Index += 1)
                {
                    int[] values = Sequence.getDamageValueArray(Index, GameConfig.OutKeys, 1);
                    for (int k = 0; k < values.Length; k += 1)
                    {
                        Amount += values[k];
                    }
                    foreach (KeyValuePair<string, int> pair in Sequence.getStatusValuesDictionary(Index, GameConfig.OutKeys, 1))
                    {
                        int old;
                        Counters.TryGetValue(pair.Key, out old);
                        Counters[pair.Key] = old + pair.Value;
                    }
                }
                // A null array gives a count of 0, so the loop below runs no rounds.
                Count = Targets != null ? Targets.Length : 0;
                // Integer division, raised to at least 1: 10 damage over 3 targets gives 3 each,
                // and 2 over 5 gives 1. With no targets the share is 0.
                Damage = Count > 0 ? UnityEngine.Mathf.Max(1, Amount / Count) : 0;
                Total = 0;
                Index = 0;
            next:
                if (Index < Count)
                {
                    target = Targets[Index];
                    Index += 1;
                    // Null targets and targets that report ready are skipped without yielding.
                    if (target == null || target.IsReady())
                    {
                        goto next;
                    }
                    Total += Damage;
                    // The hit count passed on is the number of live characters. The final flag is
                    // Index >= Count after the increment, so it is true only for the last array
                    // slot; if that slot is skipped, no round receives it.
                    return Yield(2, Controller.StartCoroutine(Controller.RunSkillRound(target, Characters.Length, IsPerfect, Damage, Index >= Count, Counters)));
                }
                return YieldDefault(1);
            resume2:
                goto next;
            }
        }
    }

    /// <summary>
    /// Routine that totals the party's damage and status values against one target. It schedules
    /// the matching damage callback for 0.2 seconds later, then waits for the marker highlight on
    /// slot 0.
    /// </summary>
    [Serializable]
    internal sealed class SingleTargetRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal DFTarget Target;

        internal DFPerfectController Controller;

        public SingleTargetRoutine(DFTarget target, DFPerfectController controller)
        {
            Target = target;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new SingleTargetEnumerator(Target, Controller);
        }

        [Serializable]
        internal sealed class SingleTargetEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            internal int Index;

            internal TutorialTrack Sequence;

            internal int Count;

            internal Dictionary<string, int> Counters;

            internal DFBoardCharacter[] Characters;

            internal bool IsPerfect;

            internal string Key;

            internal string Name;

            internal int Slot;

            internal string[] Names;

            internal int Position;

            internal int Score;

            internal string[] Tags;

            internal int Limit;

            internal DamageState State;

            internal DFTarget Target;

            internal DFPerfectController Controller;

            public SingleTargetEnumerator(DFTarget target, DFPerfectController controller)
            {
                Target = target;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                Sequence = PlayerProgress.GetInstance().GetCurrentStage();
                Characters = Controller.boardMaster.GetAliveCharacters();
                IsPerfect = Controller.isReady;
                Names = GameConfig.OutKeys;
                Tags = Names;
                Key = SecondaryResourceLoader.GetString(8778);
                Name = SecondaryResourceLoader.GetString(8795);
                Count = Characters.Length;
                Limit = Count;
                State = new DamageState();
                State.Target = Target;
                State.BaseValue = 0;
                State.Counts = new Dictionary<string, int>();
                State.AltCounts = new Dictionary<string, int>();
                // Sums every character's damage into State.BaseValue and status values into
                // State.Counts, merging keys as the other routines do.
                for (Index = 0; Index < Limit; Index += 1)
                {
                    Slot = Index;
                    int[] values = Sequence.getDamageValueArray(Slot, Names, 1);
                    for (Position = 0; Position < values.Length; Position += 1)
                    {
                        State.BaseValue += values[Position];
                    }
                    Counters = Sequence.getStatusValuesDictionary(Slot, Tags, 1);
                    foreach (KeyValuePair<string, int> pair in Counters)
                    {
                        int old;
                        State.Counts.TryGetValue(pair.Key, out old);
                        State.Counts[pair.Key] = old + pair.Value;
                        // AltCounts is rewritten from the running total each time, so it ends as
                        // 1.5 times the final sum, truncated once. Key totals of 2 and then 5 give
                        // 3 and then 7.
                        State.AltCounts[pair.Key] = (int)((old + pair.Value) * 1.5f);
                    }
                }
                Score = State.BaseValue;
                Slot = 0;
                // The callback runs on its own coroutine and is not waited for. The highlight
                // below pulses for 0.5 seconds when it runs, so the callback falls due during the
                // pulse.
                if (IsPerfect)
                {
                    Controller.StartCoroutine_Auto(Controller.CreateTimedCallbackRoutine(0.2f, new CompilerGenerated.VoidCallback(new DamageAltClosure(State, Controller).ApplyAltDamage)));
                }
                else
                {
                    Controller.StartCoroutine_Auto(Controller.CreateTimedCallbackRoutine(0.2f, new CompilerGenerated.VoidCallback(new DamageNormalClosure(State, Controller).ApplyNormalDamage)));
                }
                // Slot is 0 here, so the highlight uses the first marker.
                return Yield(2, Controller.StartCoroutine(Controller.Highlight(Slot, Target)));
            resume2:
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Routine that hits one target several times with an even share of a damage amount, 0.15
    /// seconds apart. It stops once the target is null or reports ready.
    /// </summary>
    [Serializable]
    internal sealed class SkillRoundRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal DFTarget Target;

        internal int Power;

        internal bool IsPerfect;

        internal int Amount;

        internal bool IsFinal;

        internal Dictionary<string, int> Counters;

        internal DFPerfectController Controller;

        public SkillRoundRoutine(DFTarget target, int power, bool isPerfect, int amount, bool isFinal, Dictionary<string, int> counters, DFPerfectController controller)
        {
            Target = target;
            Power = power;
            IsPerfect = isPerfect;
            Amount = amount;
            IsFinal = isFinal;
            Counters = counters;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new SkillRoundEnumerator(Target, Power, IsPerfect, Amount, IsFinal, Counters, Controller);
        }

        [Serializable]
        internal sealed class SkillRoundEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            internal int Index;

            internal DFTarget Target;

            internal int Power;

            internal bool IsPerfect;

            internal int Amount;

            internal bool IsFinal;

            internal Dictionary<string, int> Counters;

            internal DFPerfectController Controller;

            public SkillRoundEnumerator(DFTarget target, int power, bool isPerfect, int amount, bool isFinal, Dictionary<string, int> counters, DFPerfectController controller)
            {
                Target = target;
                Power = power;
                IsPerfect = isPerfect;
                Amount = amount;
                IsFinal = isFinal;
                Counters = counters;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                Index = 0;
            // The hit count is Power with a minimum of 1, and each hit deals Amount / Power with a
            // minimum of 1. Amount 10 with Power 3 gives three hits of 3; Power 0 gives one hit of
            // 10.
            next:
                if (Index < UnityEngine.Mathf.Max(1, Power) && Target != null && !Target.IsReady())
                {
                    Target.Apply(new int[1] { UnityEngine.Mathf.Max(1, Amount / UnityEngine.Mathf.Max(1, Power)) }, IsPerfect, SecondaryResourceLoader.GetString(8786), Counters, false, SecondaryResourceLoader.GetString(8795));
                    Index += 1;
                    return Yield(2, Controller.StartCoroutine(Controller.CreateStepSequence(0, 0.15f)));
                }
                // Only the round flagged final adds the board offset tween, so a RunTargets pass
                // triggers it at most once.
                if (IsFinal)
                {
                    Controller.boardMaster.AddEffect(new OffsetTween(1, 1f));
                }
                return YieldDefault(1);
            resume2:
                goto next;
            }
        }
    }

    /// <summary>
    /// Routine in which each live character, in turn, runs an indexed round against all the
    /// targets. Each character's value is its damage split over the target count.
    /// </summary>
    [Serializable]
    internal sealed class AllTargetsRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal DFTarget[] Targets;

        internal DFPerfectController Controller;

        public AllTargetsRoutine(DFTarget[] targets, DFPerfectController controller)
        {
            Targets = targets;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new AllTargetsEnumerator(Targets, Controller);
        }

        [Serializable]
        internal sealed class AllTargetsEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            internal int Index;

            internal TutorialTrack Sequence;

            internal DFBoardCharacter[] Characters;

            internal int Count;

            internal Dictionary<string, int> Counters;

            internal int Amount;

            internal int Total;

            internal int Hits;

            internal System.Collections.Generic.List<bool> Flags;

            internal bool IsPerfect;

            internal int Position;

            internal int Value;

            internal PathTween Offset;

            internal int Step;

            internal int Score;

            internal Dictionary<string, int> AltCounters;

            internal string Key;

            internal int Limit;

            internal string[] Names;

            internal int Rank;

            internal DFTarget[] Targets;

            internal DFPerfectController Controller;

            public AllTargetsEnumerator(DFTarget[] targets, DFPerfectController controller)
            {
                Targets = targets;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                Step = Controller.NextTickId();
                Sequence = PlayerProgress.GetInstance().GetCurrentStage();
                Characters = Controller.boardMaster.GetAliveCharacters();
                IsPerfect = Controller.isReady;
                Names = GameConfig.OutKeys;
                Key = SecondaryResourceLoader.GetString(8778);
                Count = Targets != null ? Targets.Length : 0;
                Limit = Characters.Length;
                Flags = new System.Collections.Generic.List<bool>();
                for (Position = 0; Position < Count; Position += 1)
                {
                    // One flag per target, shared by every indexed round. All flags are true when
                    // the perfect flag is set; otherwise each is true with a 10% chance.
                    Flags.Add(IsPerfect || UnityEngine.Random.value < 0.1f);
                }
                Total = 0;
                Hits = 0;
                Rank = 0;
                Index = 0;
            next:
                if (Index < Limit)
                {
                    Amount = 0;
                    int[] values = Sequence.getDamageValueArray(Index, Names, 1);
                    for (Position = 0; Position < values.Length; Position += 1)
                    {
                        Amount += values[Position];
                    }
                    Counters = Sequence.getStatusValuesDictionary(Index, Names, 1);
                    AltCounters = Counters;
                    // Same split as RunTargets: 7 damage over 2 targets gives 3, and with no
                    // targets the value is 0.
                    Value = Count > 0 ? UnityEngine.Mathf.Max(1, Amount / Count) : 0;
                    Score += Value;
                    Total += Amount;
                    Hits += 1;
                    Index += 1;
                    // Index advanced first, so Index - 1 is the slot of the character whose values
                    // were just read.
                    return Yield(2, Controller.StartCoroutine(Controller.RunIndexedRound(Index - 1, IsPerfect, Targets, Value, Flags, Counters)));
                }
                return YieldDefault(1);
            // An early end here skips the remaining characters.
            resume2:
                if (Controller.IsBeforeTickLimit(Step))
                {
                    return YieldDefault(1);
                }
                goto next;
            }
        }
    }

    /// <summary>
    /// Routine that makes one character hop for 0.3 seconds, then passes its swap state to the swap
    /// closure. It waits a 0.2-second step sequence and finally hides the state's marker if one is
    /// set.
    /// </summary>
    [Serializable]
    internal sealed class IndexedRoundRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal int Slot;

        internal bool IsPerfect;

        internal DFTarget[] Targets;

        internal int Amount;

        internal System.Collections.Generic.List<bool> Flags;

        internal Dictionary<string, int> Counters;

        internal DFPerfectController Controller;

        public IndexedRoundRoutine(int slot, bool isPerfect, DFTarget[] targets, int amount, System.Collections.Generic.List<bool> flags, Dictionary<string, int> counters, DFPerfectController controller)
        {
            Slot = slot;
            IsPerfect = isPerfect;
            Targets = targets;
            Amount = amount;
            Flags = flags;
            Counters = counters;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new IndexedRoundEnumerator(Slot, IsPerfect, Targets, Amount, Flags, Counters, Controller);
        }

        [Serializable]
        internal sealed class IndexedRoundEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            internal int Index;

            internal PathTween Offset;

            internal float Elapsed;

            internal float Progress;

            internal UnityEngine.Vector3 Position;

            internal SwapState State;

            internal int Slot;

            internal bool IsPerfect;

            internal DFTarget[] Targets;

            internal int Amount;

            internal System.Collections.Generic.List<bool> Flags;

            internal Dictionary<string, int> Counters;

            internal DFPerfectController Controller;

            public IndexedRoundEnumerator(int slot, bool isPerfect, DFTarget[] targets, int amount, System.Collections.Generic.List<bool> flags, Dictionary<string, int> counters, DFPerfectController controller)
            {
                Slot = slot;
                IsPerfect = isPerfect;
                Targets = targets;
                Amount = amount;
                Flags = flags;
                Counters = counters;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 3: goto resume3;
                    case 2: goto resume2;
                    case 1: return false;
                }
                State = new SwapState();
                State.Characters = Controller.boardMaster.GetAliveCharacters();
                // The live characters are read again here, so a slot the caller computed may no
                // longer exist. Such a slot ends the routine at once.
                if (Slot < 0 || Slot >= State.Characters.Length)
                {
                    return YieldDefault(1);
                }
                State.Index = Slot;
                State.IsHeavy = IsPerfect;
                State.Targets = Targets;
                State.Power = Amount;
                State.Flags = Flags;
                State.Counters = Counters;
                State.Characters[Slot].StartCycling(0.3f);
                // The local position before the hop is kept and passed to the swap closure.
                Position = State.Characters[Slot].cachedTransform.localPosition;
                Elapsed = 0f;
            // Half a sine wave over 0.3 seconds: the body offset is 0 at the start, peaks at 20 at
            // 0.15 seconds and returns to 0 at the end.
            jump:
                Progress = UnityEngine.Mathf.Min(1f, Elapsed / 0.3f);
                State.Characters[Slot].SetBodyOffsetY(UnityEngine.Mathf.Sin(Progress * UnityEngine.Mathf.PI) * 20f);
                if (Progress < 1f)
                {
                    return Yield(2, null);
                }
                State.Characters[Slot].SetBodyOffsetY(0f);
                // The swap closure receives 0 as its first argument, along with the state, the
                // controller and the pre-hop position.
                new SwapClosure(0f, State, Controller, Position).SwapCharacters();
                return Yield(3, Controller.StartCoroutine(Controller.CreateStepSequence(0, 0.2f)));
            resume2:
                Elapsed += UnityEngine.Time.deltaTime;
                goto jump;
            // State.Marker is hidden only if something has set it; this routine never assigns it.
            resume3:
                if (State.Marker != null)
                {
                    State.Marker.SetActive(false);
                }
                return YieldDefault(1);
            }
        }
    }

    /// <summary>
    /// Routine for one combined party hit. It totals every character's damage and status values,
    /// applies them to the target in a single Apply call, then bounces the target's sprite for half
    /// a second.
    /// </summary>
    [Serializable]
    internal sealed class HitRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal DFTarget Target;

        internal DFPerfectController Controller;

        public HitRoutine(DFTarget target, DFPerfectController controller)
        {
            Target = target;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new HitEnumerator(Target, Controller);
        }

        [Serializable]
        internal sealed class HitEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            internal int Index;

            internal TutorialTrack Sequence;

            internal bool IsPerfect;

            internal int Amount;

            internal Dictionary<string, int> Counters;

            internal DFBoardCharacter[] Characters;

            internal UnityEngine.Vector4[] Points;

            internal int Frame;

            internal float Angle;

            internal float Radius;

            internal float Height;

            internal float Speed;

            internal float Scale;

            internal float Duration;

            internal int Hit;

            internal int Total;

            internal float Elapsed;

            internal float Progress;

            internal float Start;

            internal float End;

            internal float Offset;

            internal float Delay;

            internal TrajectoryCalculator Tween;

            internal float Power;

            internal float Bonus;

            internal float Multiplier;

            internal UnityEngine.Vector2 Position;

            internal string Key;

            internal float Ratio;

            internal Dictionary<string, int> AltCounters;

            internal string Label;

            internal int Slot;

            internal string[] Names;

            internal int Rank;

            internal DFTarget Target;

            internal DFPerfectController Controller;

            public HitEnumerator(DFTarget target, DFPerfectController controller)
            {
                Target = target;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                Sequence = PlayerProgress.GetInstance().GetCurrentStage();
                Characters = Controller.boardMaster.GetAliveCharacters();
                IsPerfect = Controller.isReady;
                Names = GameConfig.OutKeys;
                Key = SecondaryResourceLoader.GetString(8778);
                Label = SecondaryResourceLoader.GetString(8795);
                Amount = 0;
                Counters = new Dictionary<string, int>();
                for (Index = 0; Index < Characters.Length; Index += 1)
                {
                    int[] values = Sequence.getDamageValueArray(Index, Names, 1);
                    for (Slot = 0; Slot < values.Length; Slot += 1)
                    {
                        Amount += values[Slot];
                    }
                    foreach (KeyValuePair<string, int> pair in Sequence.getStatusValuesDictionary(Index, Names, 1))
                    {
                        int old;
                        Counters.TryGetValue(pair.Key, out old);
                        Counters[pair.Key] = old + pair.Value;
                    }
                }
                // When the perfect flag is set, the total is scaled by the configured critical
                // rate and truncated: 7 damage at a rate of 1.5 gives 10.
                Multiplier = IsPerfect ? GameConfig.GetInstance().GetCriticalRate() : 1f;
                Power = Amount * Multiplier;
                Total = (int)Power;
                Position = ((JObject)Target).GetScreenPosition();
                // The impact effect spawns at the target's screen position before the damage is
                // applied.
                Controller.boardMaster.GetHitManager().SpawnImpactEffect(Position);
                Target.Apply(new int[1] { Total }, IsPerfect, Key, Counters, false, Label);
                Controller.boardMaster.AddEffect(new OffsetTween(1, 1f));
                Duration = 0.5f;
                Tween = new TrajectoryCalculator(Duration, 20f);
                Elapsed = 0f;
            // The bounce stops early if the sprite is gone. The trajectory (0.5 seconds, with 20
            // as its second argument) sets the vertical offset on each frame.
            bounce:
                if (Elapsed < Duration && Target.GetSprite() != null)
                {
                    Target.GetSprite().SetOffset(new UnityEngine.Vector2(0f, Tween.GetValue()));
                    return Yield(2, null);
                }
                // The offset is reset only when the sprite still exists.
                if (Target.GetSprite() != null)
                {
                    Target.GetSprite().SetOffset(UnityEngine.Vector2.zero);
                }
                return YieldDefault(1);
            resume2:
                Elapsed += UnityEngine.Time.deltaTime;
                Tween.Advance(UnityEngine.Time.deltaTime);
                goto bounce;
            }
        }
    }

    /// <summary>
    /// Routine that places a marker on the target's sprite and pulses its scale for half a second,
    /// then restores the scale and hides the marker.
    /// </summary>
    [Serializable]
    internal sealed class HighlightRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal int Slot;

        internal DFTarget Target;

        internal DFPerfectController Controller;

        public HighlightRoutine(int slot, DFTarget target, DFPerfectController controller)
        {
            Slot = slot;
            Target = target;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new HighlightEnumerator(Slot, Target, Controller);
        }

        [Serializable]
        internal sealed class HighlightEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            internal int Index;

            internal UnityEngine.GameObject Marker;

            internal float Timer;

            internal UnityEngine.Vector3 Position;

            internal int Slot;

            internal DFTarget Target;

            internal DFPerfectController Controller;

            public HighlightEnumerator(int slot, DFTarget target, DFPerfectController controller)
            {
                Slot = slot;
                Target = target;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                // Ends at once when there are no markers or no target sprite to mark.
                if (Controller.markers == null || Target == null || Target.GetSprite() == null)
                {
                    return YieldDefault(1);
                }
                // The slot wraps around the marker count; with the single marker Setup creates,
                // every slot maps to marker 0. A negative slot gives a negative index, so slots
                // must be 0 or more.
                Index = Slot % Controller.markers.Length;
                Marker = Controller.markers[Index];
                Position = Target.GetSprite().cachedTransform.position;
                Marker.transform.position = Position;
                Controller.ShowMarker();
                Timer = 0f;
            pulse:
                if (Timer < 0.5f)
                {
                    // Scale follows 1 + 0.2 * sin(4 * pi * t), one full cycle over 0.5 seconds. It
                    // peaks at 1.2 at t = 0.125 and dips to 0.8 at t = 0.375.
                    float scale = 1f + 0.2f * UnityEngine.Mathf.Sin(Timer * UnityEngine.Mathf.PI * 4f);
                    Marker.transform.localScale = new UnityEngine.Vector3(scale, scale, 1f);
                    return Yield(2, null);
                }
                Marker.transform.localScale = UnityEngine.Vector3.one;
                // ShowMarker and HideMarker act on marker 0 only. That matches the marker chosen
                // here while there is one marker.
                Controller.HideMarker();
                return YieldDefault(1);
            resume2:
                Timer += UnityEngine.Time.deltaTime;
                goto pulse;
            }
        }
    }

    /// <summary>
    /// Routine that closes an attack sequence. It totals the remaining counts of live targets and
    /// resets every live character and the controller's motion state. When the perfect flag is set
    /// and the total is positive, it shows the total for one second; it then hides the text and
    /// resets the party skill and the perfect flag.
    /// </summary>
    [Serializable]
    internal sealed class CleanupRoutine : Boo.Lang.GenericGenerator<UnityEngine.Coroutine>
    {
        internal DFTarget[] Targets;

        internal DFPerfectController Controller;

        public CleanupRoutine(DFTarget[] targets, DFPerfectController controller)
        {
            Targets = targets;
            Controller = controller;
        }

        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new CleanupEnumerator(Targets, Controller);
        }

        [Serializable]
        internal sealed class CleanupEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.Coroutine>, System.Collections.IEnumerator
        {
            internal int Index;

            internal bool IsPerfect;

            internal TutorialTrack Sequence;

            internal int Count;

            internal Dictionary<string, int> Counters;

            internal DFPartySkill Skill;

            internal int Amount;

            internal int[] Values;

            internal int Total;

            internal Dictionary<string, int> AltCounters;

            internal string Key;

            internal System.Collections.Generic.List<bool> Flags;

            internal bool IsFinal;

            internal int Position;

            internal string[] Names;

            internal int Limit;

            internal DFTarget[] Targets;

            internal DFPerfectController Controller;

            public CleanupEnumerator(DFTarget[] targets, DFPerfectController controller)
            {
                Targets = targets;
                Controller = controller;
            }
            public override bool MoveNext()
            {
                DFBoardCharacter[] characters;
                switch (_state)
                {
                    case 2: goto resume2;
                    case 1: return false;
                }
                Sequence = PlayerProgress.GetInstance().GetCurrentStage();
                // The party skill is read at the start and reset only after the display wait.
                Skill = Controller.boardMaster.GetPartySkill();
                IsPerfect = Controller.isReady;
                Names = GameConfig.OutKeys;
                Count = Targets != null ? Targets.Length : 0;
                Values = new int[Count];
                Total = 0;
                Limit = 0;
                // Only targets that are non-null and not ready are counted, and skipped slots keep
                // 0 in Values. Limit ends as the number of counted targets.
                for (Index = 0; Index < Count; Index += 1)
                {
                    if (Targets[Index] != null && !Targets[Index].IsReady())
                    {
                        Values[Index] = Targets[Index].GetCount();
                        Total += Values[Index];
                        Limit += 1;
                    }
                }
                characters = Controller.boardMaster.GetAliveCharacters();
                for (Index = 0; Index < characters.Length; Index += 1)
                {
                    characters[Index].ClearEffects();
                    characters[Index].SetAlpha(1f);
                    characters[Index].SetBodyOffsetY(0f);
                    characters[Index].StopCycling();
                    characters[Index].SetIdleAnimation();
                }
                // Clearing both trajectories stops OnTick from moving the spin sprite or lifting
                // characters. Clearing rotationStarted ends any running marker rotation on its
                // next frame.
                Controller.jumpTrajectory = null;
                Controller.spinTrajectory = null;
                Controller.rotationStarted = false;
                Controller.isActive = false;
                // True when no target was counted.
                IsFinal = Limit == 0;
                Controller.damageLabel.SetText(Total.ToString());
                Controller.damageText.ClearEffects();
                Controller.damageText.SetAlpha(1f);
                // The label text is set in every case, but the text is shown only when the perfect
                // flag is set and the total is positive.
                Controller.damageText.SetVisible(IsPerfect && Total > 0);
                Controller.damageText.AddEffect(new ScaleTween(1f, 0f, 1f));
                // Waits a 1-second step sequence before hiding the text.
                return Yield(2, Controller.StartCoroutine(Controller.CreateStepSequence(0, 1f)));
            resume2:
                Controller.damageText.ClearEffects();
                Controller.damageText.SetVisible(false);
                Skill.ResetState();
                // isReady is cleared last, so routines started after this read the flag as false
                // until SetReady sets it again.
                Controller.isReady = false;
                return YieldDefault(1);
            }
        }
    }
}
