/*
 * Reads an event script into per-step tables and replays it in two ways: ExecuteActions preloads
 * the assets its lines name, and PlayActions runs its lines as timed commands. initActions builds
 * all five tables together. It runs lazily on the first ExecuteActions or PlayActions call, and
 * ExecuteActions can also force it to rebuild. Until the tables exist, the query methods return
 * false, 0 or "". SetController must be called before any line that reaches the scene. PlayActions
 * returns an enumerator that yields Unity Coroutines for its waits, so it has to be driven by
 * StartCoroutine.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Core;

[System.Serializable]
public class DFEventControllerActions : JObject
{
    /// <summary>
    /// Every scene, HUD and map access goes through this field, so any such line throws until
    /// SetController has been called.
    /// </summary>
    private DFEventController _eventController = null;

    private Dictionary<int, Dictionary<string, Dictionary<string, List<string>>>> _actions = null; //保存行为列表
    private Dictionary<int, float> _delayTime = null;
    private Dictionary<int, float> _nextDelayTime = null;
    private Dictionary<int, string> _conditions = null;
    private List<int> _randomAction = null;

    /// <summary>
    /// The string argument is looked up at the object-name level of _actions. A step only has
    /// entries when its block held at least one line.
    /// </summary>
    public virtual bool HasAction(int index, string sActionName)
    {
        if(_actions != null && _actions.ContainsKey(index) && _actions[index].ContainsKey (sActionName)){
            return true;
        }

        return false;
    }

    /// <summary>
    /// True only when all three levels exist, which is the same test PlayActions uses before taking
    /// the line list.
    /// </summary>
    public virtual  bool HasAction(int index, string sActionName, string sTrigger)
    {
        if(_actions != null && _actions.ContainsKey(index) && _actions[index].ContainsKey (sActionName) && _actions[index][sActionName].ContainsKey(sTrigger)){
            return true;
        }

        return false;
    }

    public virtual  float GetDelay(int index)
    {
        if(_delayTime != null && _delayTime.ContainsKey(index)){
            return _delayTime[index];
        }

        return 0;
    }

    public virtual  float GetNextDelayTime(int index)
    {
        if(_nextDelayTime != null && _nextDelayTime.ContainsKey(index)){
            return _nextDelayTime[index];
        }

        return 0;
    }

    /// <summary>
    /// Returns "" both for unknown steps and before the tables are built.
    /// </summary>
    public virtual string GetLabel(int index)
    {
        if(_conditions != null && _conditions.ContainsKey(index)){
            return _conditions[index];
        }

        return "";
    }

    public virtual bool HasFlag(int index)
    {
        if(_randomAction != null && _randomAction.Contains(index)){
            return true;
        }

        return false;
    }

    public virtual  void SetController(DFEventController controller)
    {
        _eventController = controller;
    }

    /// <summary>
    /// Takes the first "type[n]" match found anywhere in the name. For example, "monster[2]" gives
    /// type "monster" and n 2, which resolves to getScene().getMonster(2). A name without a match
    /// returns null, and the camera command then skips it. An index past the end of an array-backed
    /// list throws.
    /// </summary>
    private JObject getOwner(string objectName)
    {
        var matches = Regex.Matches(objectName, "(board|world|monster|message|player)\\[([0-9]+)\\]");
        if(matches != null && matches.Count > 0)
        {
            string objType = matches[0].Groups[1].Value;
            int objIndex = DefaultOptions.ParseInt(matches[0].Groups[2].Value);

            if(objType == "board"){
                return _eventController.getScene().getPlayers()[objIndex];
            }else if(objType == "world"){
                return _eventController.getScene().getWorlds(objIndex); 
            }else if(objType == "monster"){
                return _eventController.getScene().getMonster(objIndex);
            }else if(objType == "message"){
                return _eventController.getScene().getMonsters()[objIndex];
            }else if(objType == "player"){
                return _eventController.getScene();
            }else if(objType == SecondaryResourceLoader.GetString(119801)){
                return _eventController.getScene().getDFGameHUD().getDialog();
            }

        }

        return null;
    }

    /// <summary>
    /// Expects "(x,y,z,w)" with no spaces. The even groups only capture the optional fraction, so
    /// the numbers sit in groups 1, 3, 5 and 7. For example, "(1,-2.5,0,3)" gives (1, -2.5, 0, 3).
    /// Input without a match gives the zero vector, and only the first match is read.
    /// </summary>
    private Vector4 getVec4(string str)
    {
        Regex regex = new Regex("\\((-?[0-9]+(|.[0-9]+)),(-?[0-9]+(|.[0-9]+)),(-?[0-9]+(|.[0-9]+)),(-?[0-9]+(|.[0-9]+))\\)");
        MatchCollection Matches = regex.Matches(str);
        if (Matches != null){
            if (Matches.Count > 0){
                float x = DefaultOptions.ParseFloat( Matches[0].Groups[1].Value);
                float y = DefaultOptions.ParseFloat( Matches[0].Groups[3].Value);
                float z = DefaultOptions.ParseFloat( Matches[0].Groups[5].Value);
                float w = DefaultOptions.ParseFloat( Matches[0].Groups[7].Value);
                return new Vector4(x, y, z, w);
            }
        }

        return new Vector4(0, 0, 0, 0);
    }

    /// <summary>
    /// Same scheme with three numbers: "(4,0,-1)" gives (4, 0, -1). Input without a match gives the
    /// zero vector.
    /// </summary>
    private Vector3 getVec3(string str)
    {
        Regex regex = new Regex("\\((-?[0-9]+(|.[0-9]+)),(-?[0-9]+(|.[0-9]+)),(-?[0-9]+(|.[0-9]+))\\)");
        MatchCollection Matches = regex.Matches(str);
        if (Matches != null){
            if (Matches.Count > 0){
                float x = DefaultOptions.ParseFloat( Matches[0].Groups[1].Value);
                float y = DefaultOptions.ParseFloat( Matches[0].Groups[3].Value);
                float z = DefaultOptions.ParseFloat( Matches[0].Groups[5].Value);
                return new Vector3(x, y, z);
            }
        }

        return new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Reads "(x,y)". The Vector2 is implicitly converted to the Vector3 return type, so the result
    /// is (x, y, 0).
    /// </summary>
    private Vector3 getVec2(string str)
    {
        Regex regex = new Regex("\\((-?[0-9]+(|.[0-9]+)),(-?[0-9]+(|.[0-9]+))\\)");
        MatchCollection Matches = regex.Matches(str);
        if (Matches != null){
            if (Matches.Count > 0){
                float x = DefaultOptions.ParseFloat( Matches[0].Groups[1].Value);
                float y = DefaultOptions.ParseFloat( Matches[0].Groups[3].Value);
                return new Vector2(x, y);
            }
        }

        return new Vector2(0, 0);
    }

    /// <summary>
    /// Three numbers become r, g and b, and Unity's three-argument Color constructor sets alpha to
    /// 1. Input without a match gives black.
    /// </summary>
    private Color getColor(string str)
    {
        Regex regex = new Regex("\\((-?[0-9]+(|.[0-9]+)),(-?[0-9]+(|.[0-9]+)),(-?[0-9]+(|.[0-9]+))\\)");
        MatchCollection Matches = regex.Matches(str);
        if (Matches != null){
            if (Matches.Count > 0){
                float x = DefaultOptions.ParseFloat( Matches[0].Groups[1].Value);
                float y = DefaultOptions.ParseFloat( Matches[0].Groups[3].Value);
                float z = DefaultOptions.ParseFloat( Matches[0].Groups[5].Value);
                return new Color(x, y, z);
            }
        }

        return new Color(0, 0, 0);
    }

    /// <summary>
    /// Field 2 is the repeat count and field 3 the loop flag for AddEffectWithRepeat. Fields from 4
    /// on depend on the sub-command. An unknown sub-command does nothing, and a missing field
    /// throws IndexOutOfRangeException.
    /// </summary>
    private void cameraAction(JObject obj, string[] behaviors)
    {
        string subBehavior = behaviors[1];
        float times = DefaultOptions.ParseFloat( behaviors[2]);
        bool isCircle = DefaultOptions.ParseBool(behaviors[3]);
        if(subBehavior == "to"){
            obj.AddEffectWithRepeat(new ShakeTween(getVec4(behaviors[4]), DefaultOptions.ParseFloat( behaviors[5])), times, isCircle);
        }else if(subBehavior == "shake"){
            float v = DefaultOptions.ParseFloat( behaviors[5]);
            // A negative start value means the effect starts from the object's current alpha.
            if(v < 0){
                v = obj.GetAlpha();
            }
            obj.AddEffectWithRepeat(new ScaleTween(v, DefaultOptions.ParseFloat( behaviors[6]), DefaultOptions.ParseFloat( behaviors[7])), times, isCircle);
        }else if(subBehavior == "move"){
            float x = DefaultOptions.ParseFloat( behaviors[5]);
            float y = DefaultOptions.ParseFloat( behaviors[6]);
            obj.AddEffectWithRepeat(new OffsetTween(x, y), times, isCircle);
        }
    }

    /// <summary>
    /// Every table is replaced first, so a reload drops all earlier steps rather than merging into
    /// them. If no source text is found, the tables stay empty but non-null.
    /// </summary>
    private  void initActions()
    {
        _actions = new Dictionary<int, Dictionary<string, Dictionary<string, List<string>>>>();
        _conditions = new Dictionary<int, string>();
        _delayTime = new Dictionary<int, float>();
        _nextDelayTime = new Dictionary<int, float>();
        _randomAction = new List<int>();

        string textStr = null;
        // An exception from the merged data source is only logged. textStr then stays null and the
        // bundled Resources asset is used instead.
        try{
            Debug.LogWarning("needoptimization");
            textStr = CacheCleaner.GetInstance().mergeGameWordData(SecondaryResourceLoader.GetString(120147));
        }catch(Exception e){
            Debug.LogError(e);
        }

        if(textStr == null){
            Debug.LogWarning("loadresource");
            TextAsset textFile = (TextAsset)Resources.Load("z-datas/StoryMode3/huabiao01-", typeof(TextAsset));
            if (textFile == null){
                return;
            }
            textStr = textFile.text;
        }

        if (textStr == null){
            return;
        }
        // A directive is a whole line that starts with '@' and ends with ')'. Lines are split on
        // '\n' only, so the script must use '\n' line ends: a trailing '\r' stops a directive from
        // matching, and the line is kept as ordinary content.
        string patternFunc = @"^@.*\(.*\)$";
        // -1 means no @EVO has been seen yet. Until then the other directives are ignored, and
        // content lines are dropped because curLines is null.
        int index = -1;
        string curObject = null;
        string curAction = null;
        List<string> curLines = null;
        foreach (string line in textStr.Split(new char[] { '\n' })){
            MatchCollection m = Regex.Matches(line, patternFunc);
            if (m != null && m.Count > 0)
            {
                // @EVO fields are separated by spaces: 1 is the event function, 2 the time, 4 the
                // object and 5 the action. Field 3 is not read. Reaching a new @EVO commits the
                // block being collected, then starts a fresh one.
                if(line.IndexOf("@EVO(") == 0)
                {
                    //添加新func
                    string[] ss = line.Split(new char[] { ' ' });
                    string func = ss[1];
                    int time = DefaultOptions.ParseInt(ss[2]);
                    // Only non-empty blocks are stored. A later block with the same step, object
                    // and action replaces the earlier list.
                    if(index >= 0 && curLines != null && curLines.Count > 0){
                        if (!_actions.ContainsKey(index)){
                            _actions[index] = new Dictionary<string, Dictionary<string, List<string>>>();
                        }
                        if (!_actions[index].ContainsKey(curObject)){
                            _actions[index][curObject] = new Dictionary<string, List<string>>();
                        }
                        _actions[index][curObject][curAction] = curLines;
                    }
                    // The step index comes from the event's layer lookup for this time, so two
                    // @EVO lines can map to the same index and share one entry.
                    index = DataManager.GetInstance().GetEvent(func).GetLayerIndex(time, SecondaryResourceLoader.GetString(7116));
                    curObject = ss[4];
                    curAction = ss[5];
                    curLines = new List<string>();
                }else if(line.IndexOf(SecondaryResourceLoader.GetString(120294)) == 0)
                {
                    continue;
                }else if(line.IndexOf("@DELAYTIME(") == 0)
                {
                    //添加延迟时间
                    if(index >= 0){
                        // The value is the second space-separated token. A repeated directive
                        // inside the same step overwrites the earlier one.
                        _delayTime[index] = DefaultOptions.ParseFloat( line.Split(new char[] { ' ' })[1]);
                    }
                }else if(line.IndexOf("@NEXT_DELAYTIME(") == 0)
                {
                    //添加延迟时间
                    if(index >= 0){
                        _nextDelayTime[index] = DefaultOptions.ParseFloat( line.Split(new char[] { ' ' })[1]);
                    }
                }else if(line.IndexOf("@CONDITION(") == 0)
                {
                    //添加条件
                    if(index >= 0){
                        _conditions[index] = line.Split(new char[] { ' ' })[1];
                    }
                }else if(line.IndexOf("@RANDOMACTION(") == 0)
                {
                    //添加随机条件
                    if(index >= 0){
                        if(!_randomAction.Contains(index)){
                            _randomAction.Add(index);
                        }
                    }
                }
            }else{
                // Every non-directive line is stored as is, blank lines included. ExecuteActions
                // then matches no command for them, and RunActionLine returns 0.
                if (curLines != null){
                    curLines.Add(line);
                }
            }
        }

        // The loop only commits a block when the next @EVO arrives, so the last block is stored
        // here.
        if(index >= 0 && curLines != null && curLines.Count > 0){
            if (!_actions.ContainsKey(index)){
                _actions[index] = new Dictionary<string, Dictionary<string, List<string>>>();
            }
            if (!_actions[index].ContainsKey(curObject)){
                _actions[index][curObject] = new Dictionary<string, List<string>>();
            }
            _actions[index][curObject][curAction] = curLines;
        }
    }

    //执行某行为
    public virtual  void ExecuteActions(int index, List<tk2dSpriteCollectionData> collectionResource, List<tk2dSpriteAnimation> animResource, List<AudioClip> soundResources)
    {
        // A nonzero configured value rebuilds the tables on every call, so edits to the source
        // text take effect without restarting.
        bool forceReload = EmbeddedResourceLoader.GetInt(94641) != 0;
        if(_actions == null || forceReload){
            initActions();
        }

        if (!_actions.ContainsKey(index)){
            return;
        }

        // Both loops iterate over copied key lists rather than the live dictionaries. Every object
        // and every action recorded at this step is passed to the list overload.
        List<string> keys = new List<string>(_actions[index].Keys);

        foreach (string key in keys){
            Dictionary<string, List<string>> actions = _actions[index][key];
            List<string> objKeys = new List<string>(actions.Keys);
            foreach (string objKey in objKeys){
                List<string> acts = actions[objKey];
                ExecuteActions(acts, collectionResource, animResource, soundResources);
            }
        }
    }

    /// <summary>
    /// A preload pass. The first '|' field picks the kind of asset, which is loaded through
    /// SpriteCache and appended to the matching caller list. Each list must be non-null if a line
    /// needs it. Unknown commands are ignored, except that UIACTION and JAR act on the scene at
    /// once.
    /// </summary>
    public virtual void ExecuteActions(List<string> acts, List<tk2dSpriteCollectionData> collectionResource, List<tk2dSpriteAnimation> animResource, List<AudioClip> soundResources)
    {
        if(acts == null){
            return;
        }

        int j = 0;
        while (j < acts.Count)
        {
            //行为具体细节
            string[] behaviors = acts[j].Split(new char[] { '|' });

            //执行函数
            if (behaviors[0] == "CG")
            {
                SpriteCache.GetInstance().LoadPictureAsset(behaviors[1]);
                animResource.Add(SpriteCache.GetInstance().LoadPictureAnim(behaviors[1]));
            }else if (behaviors[0] == "UIACTION" )
            {
                _eventController.getScene().getHUD().GetHUDController().PlayUIAction(behaviors[1]);
            }else if (behaviors[0] == "ImageSet" )
            {
                SpriteCache.GetInstance().LoadImageSetAsset(behaviors[1]);
                animResource.Add(SpriteCache.GetInstance().LoadImageSetAnim(behaviors[1]));
            }else if (behaviors[0] == "CGIMAGESET" )
            {
                // This branch loads a fixed sound named by a loaded string, not the name in field
                // 1.
                SpriteCache.GetInstance().LoadSoundAsset(SecondaryResourceLoader.GetString(114950));
                soundResources.Add(SpriteCache.GetInstance().LoadSoundResource(SecondaryResourceLoader.GetString(114950)));
            }else if (behaviors[0] == "BMP" )
            {
                SpriteCache.GetInstance().LoadMusicAsset(behaviors[1]);
                soundResources.Add(SpriteCache.GetInstance().LoadMusicResource(behaviors[1]));
            } else if (behaviors[0] == "MUSIC" || behaviors[0] == "SOUND")
            {
                SpriteCache.GetInstance().LoadSoundAsset(behaviors[1]);
                soundResources.Add(SpriteCache.GetInstance().LoadSoundResource(behaviors[1]));
            }else if (behaviors[0] == "choicemusic"){
                SpriteCache.GetInstance().LoadCollectionAsset(behaviors[1]);
                collectionResource.Add(SpriteCache.GetInstance().LoadSpriteCollection(behaviors[1]));
            }else if (behaviors[0] == "JAR")
            {
                SpriteCache.GetInstance().LoadMapAsset(behaviors[1]);
                // Field 2 is parsed as an integer and passed with the map name to
                // CreateMapWithName.
                _eventController.CreateMapWithName(behaviors[1], DefaultOptions.ParseInt( behaviors[2]));
            }else if (behaviors[0] == "specialAction") {
                // The whole split line goes to the controller, which decides what to collect.
                _eventController.CollectAssets(behaviors, collectionResource, animResource, soundResources);
            } else if(behaviors[0] == "SPECIAL"){  //special 特效
                SpriteCache.GetInstance().LoadSoundAsset("SPECIALEFFECT");
                soundResources.Add(SpriteCache.GetInstance().LoadSoundResource("SPECIALEFFECT"));
            }
            j ++;
        }
    }

    /// <summary>
    /// Splits the players into two sides along z in pairs. Even indices go negative and odd
    /// positive, each row 1 further out, scaled by 32. An odd count shifts everyone by +0.5.
    /// Example with 3 players: -0.5+0.5, 0.5+0.5 and -1.5+0.5 give z offsets 0, 32 and -32. A
    /// positive moveItems animates over that time: a ShakeTween when operation is true, otherwise a
    /// decelerating move. Zero or less snaps them into place and plays STOP.
    /// </summary>
    private void fadeInCharacter(Vector4 pos, float moveItems, bool operation)
    {
        DFBoardCharacter[] charaters = _eventController.getScene().getPlayers();
        for (int i = 0; i < charaters.Length; i++)
        {
            int row = i / 2;
            float py = row + 0.5f;

            if (i % 2 == 0)
            {
                py *= -1;
            }

            if (charaters.Length % 2 == 1)
            {
                py += 0.5f;
            }

            if (moveItems > 0)
            {
                if (operation)
                {
                    charaters[i].AddEffect(new ShakeTween(new Vector4(0, 0, py * 32, 0) + pos, moveItems));
                }
                else
                {
                    charaters[i].MoveToPointAnimatedSpeed(new Vector4(0, 0, py * 32, 0) + pos, moveItems, "DECELERATION");
                }
            }
            else
            {
                charaters[i].SetPosition(new Vector4(0, 0, py * 32, 0) + pos);
                charaters[i].PlayAnimation("STOP", EmbeddedResourceLoader.GetInt(94849) != 0);
            }
        }
    }

    /// <summary>
    /// Applies the same visibility to every player in the scene.
    /// </summary>
    private void setCharacterVisible(bool visible)
    {
        DFBoardCharacter[] charaters = _eventController.getScene().getPlayers();
        for (int i = 0; i < charaters.Length; i++)
        {
            charaters[i].SetVisible(visible);
        }
    }

    private void playCharacterAnimation(string mode)
    {
        DFBoardCharacter[] charaters = _eventController.getScene().getPlayers();
        for (int i = 0; i < charaters.Length; i++)
        {
            charaters[i].PlayAnimation(mode, EmbeddedResourceLoader.GetInt(94869) != 0);
        }

    }

    private void playCharacterHitEffect(string mode)
    {
        DFBoardCharacter[] charaters = _eventController.getScene().getPlayers();
        for (int i = 0; i < charaters.Length; i++)
        {
            charaters[i].PlayHitEffect(mode);
        }

    }

    private void continueCharacterHitEffect()
    {
        DFBoardCharacter[] charaters = _eventController.getScene().getPlayers();
        for (int i = 0; i < charaters.Length; i++)
        {
            charaters[i].ContinueHitEffect();
        }

    }

    private void startCharacterHopping( )
    {
        DFBoardCharacter[] charaters = _eventController.getScene().getPlayers();
        for (int i = 0; i < charaters.Length; i ++)
        {
            charaters[i].StartHopping();
        }

    }

    /// <summary>
    /// Only schedules the fade and returns at once, so the script moves on without waiting for the
    /// delay.
    /// </summary>
    private void fadeOutMusicLater(float delay, float fadeTime)
    {
        StartCoroutine(CreateTimedCallbackRoutine(delay, new CompilerGenerated.VoidCallback(() => DFAudioPlayer.GetInstance().FadeOutMusic(fadeTime))));
    }

    /// <summary>
    /// Same as fadeOutMusicLater, but fades the audio layer.
    /// </summary>
    private void fadeOutLayerLater(float delay, float fadeTime)
    {
        StartCoroutine(CreateTimedCallbackRoutine(delay, new CompilerGenerated.VoidCallback(() => DFAudioPlayer.GetInstance().FadeOutLayer(fadeTime))));
    }

    /// <summary>
    /// The first pass counts monsters whose IsReady is false. The second lines up only those
    /// monsters along z, centred on 0, with z = index*moveDis - (count-1)*moveDis/2. For example, 3
    /// such monsters at spacing d land at -d, 0 and d. monsters[0] is then repositioned at z 0
    /// whatever its state, so an empty monster array throws here.
    /// </summary>
    private void showEnemy(  )
    {
        int aliveEnemyNum = 0;
        DFMonster[] monsters = _eventController.getScene().getMonsters();
        int i = 0;
        while (i < monsters.Length)
        {
            if (monsters[i].IsReady())
            {
                i++;
                continue;
            }
            aliveEnemyNum += 1;
            i++;
        }

        int index = 0;
        float moveDis = EmbeddedResourceLoader.GetInt(94921);
        int j = 0;
        while (j < monsters.Length)
        {
            if (monsters[j].IsReady())
            {
                j ++;
                continue;
            }
            monsters[j].SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(94929), 0 + 1, index * moveDis - (aliveEnemyNum - 1) * moveDis / 2, 1));
            monsters[j].SetVisible(EmbeddedResourceLoader.GetInt(94949) != 0);
            index ++;
            j ++;
        }

        // The w component is 3 when at most one monster took part in the row, otherwise 1.
        monsters[0].SetPosition(new Vector4(EmbeddedResourceLoader.GetInt(94965), 0 + 1, 0, (aliveEnemyNum <= 1  ? 3 : 1)));
        monsters[0].SetVisible(EmbeddedResourceLoader.GetInt(94993) != 0);
    }

    /// <summary>
    /// Builds a trajectory with speed 1, lifts the body by the same height and starts it as a timed
    /// effect. The moveItems argument is not read.
    /// </summary>
    private void _characterMoveTo(DFBoardCharacter character, float posx, float posz, float height, float moveItems)
    {
        TrajectoryCalculator v = new TrajectoryCalculator(posx, posz, height);
        v.SetSpeed((float)1);
        character.SetBodyOffsetY(height);
        character.StartTimedEffect(v, 0, false);
    }

    /// <summary>
    /// Character i is matched with party member i. Dead members are skipped, and the rest get a hit
    /// reaction for their state plus the configured visibility and alpha. The HUD is refreshed once
    /// after the loop.
    /// </summary>
    private void restoreCharacters()
    {
        DFAudioPlayer.GetInstance().PlaySfx("SELECT");

        DFBoardCharacter[] characters = _eventController.getScene().getPartyCharacters();
        for (int i = 0; i < characters.Length; i++)
        {
            if (PlayerProgress.GetInstance().GetParty().IsMemberDead(i))
            {
                continue;
            }
            characters[i].StartHitReaction(PlayerProgress.GetInstance().GetParty().GetMemberState(i));
            characters[i].SetVisible(EmbeddedResourceLoader.GetInt(95293) != 0);
            characters[i].SetAlpha(EmbeddedResourceLoader.GetInt(95297));
        }
        _eventController.getScene().getHUD().Refresh();
    }

    /// <summary>
    /// Fades out the current audio layer over a configured time.
    /// </summary>
    internal void PlaySoundEffect()
    {
        DFAudioPlayer.GetInstance().FadeOutLayer(EmbeddedResourceLoader.GetFloat(95305));
    }

    /// <summary>
    /// The targets UP, DOWN and BGCENTER are passed as a map from target name to index, with nums
    /// left as a zero-filled array of configured length. Any other target passes nums = { index }
    /// and a null map. Each player then runs the distance lookup and the attack with these same
    /// arguments.
    /// </summary>
    private void enemyMoveTo(int index, string dst, bool findNextPos)
    {
        Dictionary<string, int> posActor = null;
        int[] nums = new int[EmbeddedResourceLoader.GetInt(95009)];
        if (dst == "UP" || dst == "DOWN" || dst == "BGCENTER")
        {
            posActor = new Dictionary<string, int>();
            posActor[dst] = index;
        }
        else
        {
            nums = new int[] { index };
        }

        DFBoardCharacter[] saveChatacter = _eventController.getScene().getPlayers();
        for (int i = 0; i < saveChatacter.Length; i++)
        {
            DFBoardCharacter curCharacter = saveChatacter[i];
            PlayerProgress.GetInstance().GetParty().GetDistanceToPos(nums, posActor, EmbeddedResourceLoader.GetInt(95025) != 0, i, findNextPos, EmbeddedResourceLoader.GetInt(95029) != 0);
            curCharacter.StartAttack(nums, EmbeddedResourceLoader.GetInt(95033) != 0, null, posActor, false);
        }
    }

    /// <summary>
    /// Fixed layouts for 1 to 5 players, offsetting z and w by ±spacing/2. For example, with 4
    /// players and spacing 2, the (z, w) offsets are (-1, 1), (1, 1), (-1, -1) and (1, -1). With 6
    /// or more players no positions are built, so nobody moves. A positive time animates the move
    /// and zero snaps into place, as in fadeInCharacter.
    /// </summary>
    private void _centerCharacter(Vector4 pos, float time, float spacing, bool operation)
    {
        DFBoardCharacter[] characters = _eventController.getScene().getPlayers();
        List<Vector4> positions = new List<Vector4>();
        int num = characters.Length;
        if (num == 1)
        {
            positions.Add(pos);
        }
        else if (num == 2)
        {
            positions.Add(pos + new Vector4(0, 0, -spacing / 2, 0));
            positions.Add(pos + new Vector4(0, 0, spacing / 2, 0));
        }
        else if (num == 3)
        {
            positions.Add(pos + new Vector4(0, 0, 0, spacing / 2));
            positions.Add(pos + new Vector4(0, 0, -spacing / 2, -spacing / 2));
            positions.Add(pos + new Vector4(0, 0, spacing / 2, -spacing / 2));
        }else if (num == 4){
            positions.Add(pos + new Vector4(0, 0, -spacing / 2, spacing / 2));
            positions.Add(pos + new Vector4(0, 0, spacing / 2, spacing / 2));
            positions.Add(pos + new Vector4(0, 0, -spacing / 2, -spacing / 2));
            positions.Add(pos + new Vector4(0, 0, spacing / 2, -spacing / 2));
        }else if (num == 5){
            positions.Add(pos);
            positions.Add(pos + new Vector4(0, 0, -spacing / 2, spacing / 2));
            positions.Add(pos + new Vector4(0, 0, spacing / 2, spacing / 2));
            positions.Add(pos + new Vector4(0, 0, -spacing / 2, -spacing / 2));
            positions.Add(pos + new Vector4(0, 0, spacing / 2, -spacing / 2));
        }

        for (int i = 0; i < positions.Count; i++)
        {
            if (time > 0)
            {
                if (operation)
                {
                    characters[i].AddEffect(new ShakeTween(positions[i], time));
                }
                else
                {
                    characters[i].MoveToPointAnimatedSpeed(positions[i], time, "DECELERATION");
                }
            }
            else
            {
                characters[i].SetPosition(positions[i]);
                characters[i].PlayAnimation("STOP", EmbeddedResourceLoader.GetInt(95281) != 0);
            }
        }
    }
    /// <summary>
    /// The full length of a step with both waits. For example, a delay of 1.5 and a next delay of
    /// 0.5 give 2.
    /// </summary>
    public virtual float GetDuration(int index)
    {
        return GetDelay(index) + GetNextDelayTime(index);
    }

    // Plays the script lines of one object's action at a step ("command|arg|..." per line), waiting where a line says so.
    public virtual System.Collections.IEnumerator PlayActions(int index, string objectName, string actionName, bool waitDelay)
    {
        // Unlike ExecuteActions, this path builds the tables only once and never forces a reload.
        if (_actions == null)
        {
            initActions();
        }
        List<string> lines = null;
        // When the object/action pair is absent, the generator gets a null list and ends on its
        // first MoveNext without waiting, even if waitDelay is true.
        if (HasAction(index, objectName, actionName))
        {
            lines = _actions[index][objectName][actionName];
        }
        return new PlayActionsGenerator(index, objectName, lines, waitDelay, this).GetEnumerator();
    }

    // Runs one line; returns the seconds to wait before the next one.
    private float RunActionLine(string objectName, string line)
    {
        // Trimming removes surrounding spaces and a trailing '\r' before the split. Command names
        // are compared exactly, case included.
        string[] behaviors = line.Trim().Split(new char[] { '|' });
        string command = behaviors[0];
        float wait = 0f;
        // Only "wait" gives a nonzero result, for example "wait|0.5" returns 0.5. Every other
        // command returns 0, so the next line runs in the same MoveNext.
        if (command == "wait") wait = DefaultOptions.ParseFloat(behaviors[1]);
        else if (command == "fadeInCharacter") fadeInCharacter(getVec4(behaviors[1]), DefaultOptions.ParseFloat(behaviors[2]), behaviors.Length > 3 && behaviors[3] == "true");
        else if (command == "setCharacterVisible") setCharacterVisible(behaviors[1] == "true");
        else if (command == "playCharacterAnimation") playCharacterAnimation(behaviors[1]);
        else if (command == "playCharacterHitEffect") playCharacterHitEffect(behaviors[1]);
        else if (command == "continueCharacterHitEffect") continueCharacterHitEffect();
        else if (command == "startCharacterHopping") startCharacterHopping();
        else if (command == "fadeOutMusicLater") fadeOutMusicLater(DefaultOptions.ParseFloat(behaviors[1]), DefaultOptions.ParseFloat(behaviors[2]));
        else if (command == "fadeOutLayerLater") fadeOutLayerLater(DefaultOptions.ParseFloat(behaviors[1]), DefaultOptions.ParseFloat(behaviors[2]));
        else if (command == "showEnemy") showEnemy();
        else if (command == "restoreCharacters") restoreCharacters();
        else if (command == "enemyMoveTo") enemyMoveTo(DefaultOptions.ParseInt(behaviors[1]), behaviors[2], behaviors.Length > 3 && behaviors[3] == "true");
        else if (command == "centerCharacter") _centerCharacter(getVec4(behaviors[1]), DefaultOptions.ParseFloat(behaviors[2]), DefaultOptions.ParseFloat(behaviors[3]), behaviors.Length > 4 && behaviors[4] == "true");
        else if (command == "camera")
        {
            // The camera target comes from the object name of the block, such as "world[0]", not
            // from the line itself.
            JObject owner = getOwner(objectName);
            if (owner != null) cameraAction(owner, behaviors);
        }
        else if (command == "SOUND") DFAudioPlayer.GetInstance().PlaySfx(behaviors[1]);
        return wait;
    }

    /// <summary>
    /// Holds the arguments of one PlayActions call. Each GetEnumerator call returns a new
    /// enumerator with its own cursor, so enumerating twice replays the lines from the start.
    /// </summary>
    [Serializable]
    internal sealed class PlayActionsGenerator : Boo.Lang.GenericGenerator<Coroutine>
    {
        internal int index;
        internal string objectName;
        internal List<string> lines;
        internal bool waitDelay;
        internal DFEventControllerActions owner;

        public PlayActionsGenerator(int index, string objectName, List<string> lines, bool waitDelay, DFEventControllerActions owner)
        {
            this.index = index;
            this.objectName = objectName;
            this.lines = lines;
            this.waitDelay = waitDelay;
            this.owner = owner;
        }

        public override IEnumerator<Coroutine> GetEnumerator()
        {
            return new PlayActionsEnumerator(this);
        }

        [Serializable]
        internal sealed class PlayActionsEnumerator : Boo.Lang.GenericGeneratorEnumerator<Coroutine>, System.Collections.IEnumerator
        {
            internal PlayActionsGenerator args;
            /// <summary>
            /// The position of the next line to run, kept across yields so the loop can resume
            /// where it paused.
            /// </summary>
            internal int line;
            internal float wait;

            public PlayActionsEnumerator(PlayActionsGenerator args)
            {
                this.args = args;
            }

            /// <summary>
            /// _state 2, 3 and 4 resume after the initial delay, after a line's wait and after the
            /// trailing delay; 1 means finished. Each pause yields a Coroutine started through the
            /// owner's StartCoroutine, so the driving coroutine waits for it before calling
            /// MoveNext again.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 2: goto resume2;
                    case 3: goto resume3;
                    case 4: goto resume4;
                    case 1: return false;
                }
                if (args.lines == null)
                {
                    return YieldDefault(1);
                }
                if (args.waitDelay && args.owner.GetDelay(args.index) > 0f)
                {
                    return Yield(2, args.owner.StartCoroutine(args.owner.CreateStepSequence(0, args.owner.GetDelay(args.index))));
                }
            // Reached both directly and after the initial delay, so line counting always starts at
            // 0 exactly once.
            resume2:
                line = 0;
            // line was advanced before yielding, so resuming here continues with the following
            // line and never runs the waiting line twice.
            resume3:
                while (line < args.lines.Count)
                {
                    wait = args.owner.RunActionLine(args.objectName, args.lines[line]);
                    line++;
                    if (wait > 0f)
                    {
                        return Yield(3, args.owner.StartCoroutine(args.owner.CreateStepSequence(0, wait)));
                    }
                }
                if (args.waitDelay && args.owner.GetNextDelayTime(args.index) > 0f)
                {
                    return Yield(4, args.owner.StartCoroutine(args.owner.CreateStepSequence(0, args.owner.GetNextDelayTime(args.index))));
                }
            // Ends with state 1, so the next MoveNext returns false at once.
            resume4:
                return YieldDefault(1);
            }
        }
    }
}
