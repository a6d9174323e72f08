using JsonFx.Json;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class DFFieldMapEffects : JObject
{
    
    private DFBoardMaster board;
    private UnityEngine.GameObject[] boltObjs;
    private int boltObjNextIndex;
    
    public DFFieldMapEffects():
        base()
    {
    }
    
    public virtual void SetBoard(DFBoardMaster board)
    {
        this.board = board;
    }
    public virtual void Release()
    {
        DFFieldMapEffects _self_ = this;
        _self_.onDestroyInner();
    }
    public virtual void Initialize()
    {
        if (object.ReferenceEquals(boltObjs, null))
        {
            boltObjs = new UnityEngine.GameObject[100];
            for (int i = 0; i < boltObjs.Length; boltObjs[i].SetActive(false), i += 1)
            {
                boltObjs[i] = Core.SpriteCache.pub().obtain("BattleMap/Effects/ChainLightning", cachedTransform);
            }
            
        }
        
        this.boltObjNextIndex = 0;
    }
    
    public virtual System.Collections.IEnumerator PlayEffects(int bot, int next)
    {
        return new DFFieldMapEffects.EffectsRoutine(bot, next, this).GetEnumerator();
    }
    
    private void onDestroyInner()
    {
        if (!(boltObjs is null))
        {
            for (int i = 0; i < boltObjs.Length; i += 1)
            {
                Core.SpriteCache.pub().dispose(boltObjs[i], cachedTransform);
            }
            
            boltObjs = null;
        }
        
    }
    [System.Serializable]
    internal sealed class EffectsRoutine : GenericGenerator<UnityEngine.Coroutine>
    {
        
        internal int startIndex;
        
        internal int amount;
        
        internal DFFieldMapEffects owner;
        
        public EffectsRoutine(int startIndex, int amount, DFFieldMapEffects owner)
        {
            this.startIndex = startIndex;
            this.amount = amount;
            this.owner = owner;
        }
        
        public override System.Collections.Generic.IEnumerator<UnityEngine.Coroutine> GetEnumerator()
        {
            return new DFFieldMapEffects.EffectsRoutine.EffectsRoutineEnumerator(startIndex, amount, owner);
        }
        [System.Serializable]
        internal sealed class EffectsRoutineEnumerator :
            GenericGeneratorEnumerator<UnityEngine.Coroutine>,
            System.Collections.IEnumerator
        {
            
            internal int state;
            
            internal Core.TutorialTrack current;
            
            internal int index;
            
            internal int limit;
            
            internal int step;
            
            internal bool finished;
            
            internal DFBoardCharacter character;
            
            internal int start;
            
            internal int end;
            
            internal DFFieldMapEffects owner;
            
            public EffectsRoutineEnumerator(int start, int end, DFFieldMapEffects owner)
            {
                this.start = start;
                this.end = end;
                this.owner = owner;
            }
        }
    }
}
