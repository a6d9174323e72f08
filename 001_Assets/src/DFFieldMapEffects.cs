/*
 * Shows chain-lightning bolts over enemy characters as a coroutine. Initialize fills a pool of 100
 * hidden bolt sprites from the sprite cache, and Release hands them back. PlayEffects wraps a
 * generator whose enumerator walks a range of enemy indices. For each enemy it moves the next
 * pooled bolt to that enemy's screen position, shows it and waits 0.1 s, then waits 0.3 s and
 * hides every bolt it showed. SetBoard must come before the routine runs, since the routine reads
 * the board's tile map and enemies.
 */
using JsonFx.Json;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class DFFieldMapEffects : JObject
{
    
    private DFBoardMaster board;
    /// <summary>
    /// Pool of bolt sprites; null until Initialize and again after Release.
    /// </summary>
    private UnityEngine.GameObject[] boltObjs;
    /// <summary>
    /// Ever-growing cursor taken modulo the pool length, so after 100 bolts the oldest sprite is
    /// reused.
    /// </summary>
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
            // The increment clause runs after the body, so each slot is obtained first and then
            // deactivated before i advances.
            for (int i = 0; i < boltObjs.Length; boltObjs[i].SetActive(false), i += 1)
            {
                boltObjs[i] = Core.SpriteCache.pub().obtain("BattleMap/Effects/ChainLightning", cachedTransform);
            }
            
        }
        
        // Runs even when the pool already exists, so calling Initialize again restarts the cursor
        // at slot zero.
        this.boltObjNextIndex = 0;
    }
    
    /// <summary>
    /// bot is the first enemy index and next the exclusive upper index, which is later clamped to
    /// the number of enemies.
    /// </summary>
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
            
            // Cleared so a later routine rebuilds the pool through Initialize.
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

            public override bool MoveNext()
            {
                // Resumes after the yield that set the state: 2 continues the enemy loop, 3 hides
                // the bolts, and 1 means finished.
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 1: return false;
                }
                // Builds the pool lazily; if it already exists the cursor is not reset, so bolts
                // continue from where the last run stopped.
                if (owner.boltObjs == null)
                {
                    owner.Initialize();
                }
                current = owner.board.GetTileMap();
                DFBoardCharacter[] characters = owner.board.GetEnemyCharacters();
                // Example: start 2, end 10 and 6 enemies give limit 6, so indices 2 to 5 are
                // visited; a null enemy list gives no bolts.
                limit = characters == null ? 0 : UnityEngine.Mathf.Min(end, characters.Length);
                index = start;
                state = 0;
                finished = false;
            resume2:
                if (index < limit)
                {
                    character = owner.board.GetEnemyCharacter(index);
                    index += 1;
                    // When this tile-map check is true, the enemy gets no bolt and the routine
                    // yields once, then goes on with the next index.
                    if (current.__n02f4d0509942c6181f37f081(index - 1))
                    {
                        return YieldDefault(2);
                    }
                    UnityEngine.GameObject bolt = owner.boltObjs[owner.boltObjNextIndex % owner.boltObjs.Length];
                    owner.boltObjNextIndex += 1;
                    // Subtracting the owner's screen position places the bolt relative to this
                    // object.
                    UnityEngine.Vector2 p = ((JObject)character).GetScreenPosition() - owner.GetScreenPosition();
                    bolt.transform.localPosition = new UnityEngine.Vector3(p.x, p.y, 0f);
                    bolt.SetActive(true);
                    // Counts the bolts shown in this run so that only those are hidden at the end.
                    state += 1;
                    step = owner.NextTickId();
                    return Yield(2, owner.StartCoroutine(owner.CreateStepSequence(0, 0.1f)));
                }
                return Yield(3, owner.StartCoroutine(owner.CreateStepSequence(0, 0.3f)));
            resume3:
                for (int i = 0; i < state; i += 1)
                {
                    // Walks back from the last used slot. Example: pool 100, cursor 3 and state 5
                    // give slots 2, 1, 0, 99 and 98; adding twice the length keeps the value
                    // non-negative before the modulo.
                    owner.boltObjs[(owner.boltObjNextIndex - 1 - i + owner.boltObjs.Length * 2) % owner.boltObjs.Length].SetActive(false);
                }
                // Yielding with state 1 makes the next MoveNext return false.
                finished = true;
                return YieldDefault(1);
            }
        }
    }
}
