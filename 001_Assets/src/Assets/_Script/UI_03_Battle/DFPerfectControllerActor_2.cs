using System;
using System.Collections;
using System.Collections.Generic;
using Core;

public partial class DFPerfectController : JObject
{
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
            internal int Step;

            internal TutorialTrack Cursor;

            internal UnityEngine.Vector4[] Points;

            internal float Angle;

            internal int Index;

            internal float Elapsed;

            internal int Frame;

            internal UnityEngine.Vector2 Start;

            internal float Progress;

            internal UnityEngine.Vector2 End;

            internal DFBoardCharacter Character;

            internal RoundState State;

            internal DFTarget Target;

            internal DFPerfectController Controller;

            public PerfectRoundEnumerator(DFTarget target, DFPerfectController controller)
            {
                Target = target;
                Controller = controller;
            }
        }
    }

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
        }
    }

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

            internal DelayState Delay;

            internal DFTarget Target;

            internal DFPerfectController Controller;

            public DefaultRoundEnumerator(DFTarget target, DFPerfectController controller)
            {
                Target = target;
                Controller = controller;
            }
        }
    }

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
        }
    }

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
        }
    }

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
        }
    }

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
        }
    }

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
        }
    }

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
        }
    }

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
        }
    }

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
        }
    }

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
        }
    }
}
