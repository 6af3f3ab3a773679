//
// File				: StadiumManager.cs
// Desc				: 구장 관리 
//

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Loads one stadium prefab into the scene and drives its day-to-night look during a match.
/// Initialize allocates the lookup collections, reads the stadium config and the scene's
/// directional light, then either loads the stadium at once (tool mode) or queues LoadStadium with
/// the resource loader. LoadStadium picks a stadium ID or a default one, instantiates the prefab,
/// and reads the light presets, skybox assets and lens flares. Through SetStadiumView it indexes
/// every child by name, swaps materials from the option table and collects per-material blend
/// colors. SetDayNightState then chooses the phase and skybox materials, and SetDayNight pushes a
/// 0-1 blend into shaders, material colors and lighting. daynightType and currBlendValue are shared
/// by all of these, so the phase must be set before the blend is applied.
/// </summary>
public class StadiumManager
{
    //----------------------------------------------------------------------
    // 
    // 주요 기능 
    //
    //----------------------------------------------------------------------
    public Dictionary<string, GameObject> hashStadiumObject = null;     // 구장에 존재하는 오브젝트들
    /// <summary>
    /// Holds instantiated copies of the common skybox materials, so that SetSkybox changes the
    /// copies and never the loaded asset; FindSkiboxMaterial looks them up by a name substring.
    /// </summary>
    private List<Material> listSkyBoxMtrl = null;                       // skybox material
    /// <summary>
    /// Keyed by names such as "sunny1_1", which SetSkybox uses to pick texture pairs;
    /// LoadSkyBoxResource clears it first because Dictionary.Add rejects a duplicate key.
    /// </summary>
    private Dictionary<string, Texture> hashSkyBoxTexture = null;       // skybox 텍스쳐
    /// <summary>
    /// Set to the child named "WORLD_SKY_BOX" by SetStadiumView or SetStadiumView_FullPrefab; while
    /// it is null, SetDayNight and SetDayNightState skip every skybox step.
    /// </summary>
    private GameObject skybox = null;                                   // skybox object

    public StadiumData stadiumData;                                     // 구장 테이블 데이터
    public StadiumOption stadiumOptionData;                             // 구장 설정 테이블

    /// <summary>
    /// Measures progress within the current phase only: the day phase blends day toward sunset and
    /// the night phase blends sunset toward night.
    /// </summary>
    public float currBlendValue;                                        // 구장 해당 Lerp 계산값 0~1
    /// <summary>
    /// Stays at total until SetDayNightState runs; because total is not Night, the blend formulas
    /// treat it like the day half.
    /// </summary>
    public StadiumDayNightState daynightType = StadiumDayNightState.total;  // 구장 사용의 주간/야간 사용 여부
    /// <summary>
    /// Replaced by configData.blendSpeed in LoadStadiumConfig whenever the config table is loaded.
    /// </summary>
    public float blendSpeed = 0.001f;                                   // 구장 블랜딩 스피드
    public CustomTimer blendTimer = new CustomTimer();
    /// <summary>
    /// In tool mode this ID is loaded instead of the match's setInfo.stadiumID.
    /// </summary>
    public int devStadiumID = 300001;

    public Light directionLight { get; private set; }
    public StadiumConfigData configData { get; private set; }
    /// <summary>
    /// With no config loaded the switch to night happens at inning 5; currDayNightState compares
    /// the current inning against this value.
    /// </summary>
    public int transInningNo { get { return configData != null ? configData.transInningNo : 5; } }
    /// <summary>
    /// Caps the inning passed to GetBlendingInningData, so extra innings reuse the blending data of
    /// this inning (9 without config).
    /// </summary>
    public int endInningNo { get { return configData != null ? configData.endInningNo : 9; } }
    public bool isConfig { get { return configData != null ? true : false; } }
    public bool isTool = false;
    public List<BlendColor> listBlendColor = new List<BlendColor>();

    public StadiumLightConfigData lightConfigData { get; private set; }
    public StadiumLightData dayData { get { return lightConfigData != null ? lightConfigData.dayData : null; } }
    public StadiumLightData sunsetData { get { return lightConfigData != null ? lightConfigData.sunsetData : null; } }
    public StadiumLightData nightData { get { return lightConfigData != null ? lightConfigData.nightData : null; } }
    public bool isLightConfig { get { return lightConfigData != null ? true : false; } }

    public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    public Match.GameInfo gameInfo { get { return gameMgr != null ? gameMgr.gameInfo : null; } }
    public bool isNightState { get { return daynightType == StadiumDayNightState.Night ? true : false; } }
    public bool isInningTop { get { return gameInfo != null && gameInfo.inningType == Match.InningType.Top ? true : false; } }

    public StadiumDayNightState currDayNightState
    {
        get
        {
            // The phase is Day while inning < transInningNo. For example, with transInningNo 5,
            // innings 1-4 give Day and innings 5 and later give Night. If the config, the game
            // info or the stadium data is missing, the result is always Day.
            if (configData != null && gameInfo != null && stadiumData != null)
                return configData.transInningNo > gameInfo.inning ? StadiumDayNightState.Day : StadiumDayNightState.Night;
            else
                return StadiumDayNightState.Day;
        }
    }

    /// <summary>
    /// Maps phase plus blend onto one 0-1 scale for the whole game: the day half covers 0-0.5 and
    /// the night half covers 0.5-1. For example, Night with currBlendValue 0.4 gives 0.2 + 0.5 =
    /// 0.7. SetDayNight uses the same formula for every non-skybox object.
    /// </summary>
    public float calcBlendValue { get { return (currBlendValue / 2) + (daynightType == StadiumDayNightState.Night ? 0.5f : 0); } }

    //---------------------------------------------------------------------------------
    private void LoadStadiumLight()
    {
        // The config is read first so that blendSpeed and the per-project default stadium IDs are
        // available before LoadStadium runs.
        LoadStadiumConfig();
        LoadDirectionLight();
    }

    private void LoadStadiumConfig()
    {
        // When the table singleton is absent, configData stays null, isConfig is false, and the
        // inning defaults of 5 and 9 apply.
        if (Singleton<StadiumConfigTBL>.Inst != null)
            configData = StadiumConfigTBL.GetData();

        if (!isConfig)
            return;

        blendSpeed = configData.blendSpeed;
    }

    private void LoadLightConfigData()
    {
        if (Singleton<StadiumLightTBL>.Inst != null)
            lightConfigData = Singleton<StadiumLightTBL>.Inst.GetData(stadiumData.uID);

        if (!isLightConfig)
            return;
    }

    private void LoadDirectionLight()
    {
        // Finds the scene light by its exact object name.
        directionLight = GameObject.Find("Directional Light").GetComponent<Light>();

        if (null == directionLight)
            return;
    }

    private void SetLightBlend()
    {
        // Picks the pair of light presets from the phase (outside Night: day to sunset; Night:
        // sunset to night) and interpolates every value by currBlendValue. For example, in Night
        // at 0.5 the intensity lies halfway between the sunset and night intensities.
        if (null == directionLight || !isLightConfig)
            return;

        // Ambient colors are written to the global RenderSettings, so they affect the whole scene
        // and not only the stadium.
        RenderSettings.ambientSkyColor = !isNightState ? Color.Lerp(dayData.skyColor, sunsetData.skyColor, currBlendValue)
                                                       : Color.Lerp(sunsetData.skyColor, nightData.skyColor, currBlendValue);
        RenderSettings.ambientEquatorColor = !isNightState ? Color.Lerp(dayData.equatorColor, sunsetData.equatorColor, currBlendValue)
                                                           : Color.Lerp(sunsetData.equatorColor, nightData.equatorColor, currBlendValue);
        RenderSettings.ambientGroundColor = !isNightState ? Color.Lerp(dayData.groundColor, sunsetData.groundColor, currBlendValue)
                                                          : Color.Lerp(sunsetData.groundColor, nightData.groundColor, currBlendValue);
        directionLight.color = !isNightState ? Color.Lerp(dayData.lightColor, sunsetData.lightColor, currBlendValue) 
                                             : Color.Lerp(sunsetData.lightColor, nightData.lightColor, currBlendValue);
        directionLight.intensity = !isNightState ? Mathf.Lerp(dayData.lightIntensity, sunsetData.lightIntensity, currBlendValue)
                                                 : Mathf.Lerp(sunsetData.lightIntensity, nightData.lightIntensity, currBlendValue);
        directionLight.shadowStrength = !isNightState ? Mathf.Lerp(dayData.shadowStrength, sunsetData.shadowStrength, currBlendValue)
                                                      : Mathf.Lerp(sunsetData.shadowStrength, nightData.shadowStrength, currBlendValue);
        // The Euler angles are interpolated as plain numbers before they are turned into a
        // rotation; for example, x going from 30 to 60 at blend 0.5 gives 45.
        directionLight.transform.rotation = Quaternion.Euler(!isNightState ? Vector3.Lerp(dayData.vecLightRotation, sunsetData.vecLightRotation, currBlendValue)
                                                                           : Vector3.Lerp(sunsetData.vecLightRotation, nightData.vecLightRotation, currBlendValue));
    }
    //---------------------------------------------------------------------------------

    // 구장의 메인 타겟 오브젝트
    public GameObject stadium { get; private set; }

    /// <summary>
    /// Empties the collections but keeps them allocated for the next Initialize. The lensDay,
    /// lensNight and skybox references are left as they are; LoadLensFlare destroys old flares on
    /// the next load.
    /// </summary>
    public void Reset()
    {
        if (hashStadiumObject != null)
        {
            hashStadiumObject.Clear();
        }
        if (hashSkyBoxTexture != null)
        {
            hashSkyBoxTexture.Clear();
        }
        if (listSkyBoxMtrl != null) //skybox list
        {
            listSkyBoxMtrl.Clear();
        }
        if (listBlendColor != null)
        {
            listBlendColor.Clear();
        }

        if (null != stadium)
        {
            // 구장 제거
            GameObject.Destroy(stadium);
        }
    }

    // 매니져 파괴
    public void Destory()
    {
        if (hashStadiumObject != null)
        {
            hashStadiumObject.Clear();
        }
        if (listSkyBoxMtrl != null) //skybox list
        {
            listSkyBoxMtrl.Clear();
        }
        if (hashSkyBoxTexture != null)
        {
            hashSkyBoxTexture.Clear();
        }

        if (null != stadium)
        {
            // 구장 제거
            GameObject.Destroy(stadium);
        }

        // After this, methods that read hashStadiumObject or the skybox collections need
        // Initialize to reallocate them first.
        hashStadiumObject = null;
        listSkyBoxMtrl = null;
        hashSkyBoxTexture = null;
        stadium = null;
        skybox = null;
    }

    // 업데이트
    public void Update()
    {
    }

    //---------------------------------------------------------------------------------
    //
    // 초기값 설정
    //
    // bTool : 로딩을 테이블로 하는지 (O) or 게임데이타 받아서 하는지? (x)
    //---------------------------------------------------------------------------------
    public void Initialize(bool bTool = false)
    {
        // Stored so that the parameterless LoadStadium callback can forward the mode.
        isTool = bTool;

        // 구장에 사용될 GameObject
        if (hashStadiumObject == null)
            hashStadiumObject = new Dictionary<string, GameObject>();

        // skybox material list
        if (listSkyBoxMtrl == null)
            listSkyBoxMtrl = new List<Material>();
        if (hashSkyBoxTexture == null)
            hashSkyBoxTexture = new Dictionary<string, Texture>();

        // Runs before the stadium load so that configData can supply the default IDs and the
        // blending data.
        LoadStadiumLight();

        // In game mode the load waits for the resource loader, which calls the bool-returning
        // LoadStadium overload; tool mode loads synchronously.
        if (false == isTool)
        {
            // 리소스 매니져에 구장 로딩 추가
            Match.RescLoader.ADD(Match.RescType.Stadium, LoadStadium);
        }
        else
        {
            LoadStadium(isTool);
        }
    }

    //---------------------------------------------------------------------------------
    // 구장 로딩
    //---------------------------------------------------------------------------------
    private bool LoadStadium()
    {
        // Adapts the loader callback signature; it returns true whether or not a stadium was
        // actually loaded.
        LoadStadium(isTool);
        return true;
    }

    //---------------------------------------------------------------------------------
    // 구장 로딩 (비동기 체크용)
    //
    // bTool : 로딩을 테이블로 하는지 (O) or 게임데이타 받아서 하는지? (x)
    //---------------------------------------------------------------------------------
    private void LoadStadium(bool bTool)
    {

        // In game mode the ID comes from the match set info.
        int nStadiumID = bTool ? devStadiumID : Match.Instance.dataMgr.setInfo.stadiumID;

        stadiumData = StadiumTBL.GetData(nStadiumID);
        if (stadiumData != null)
        {
            // The requested stadium is instantiated only if there is no data manager, the stadium
            // is flagged as used, or the module is one of the two homerun modes; otherwise the
            // default stadium below is loaded.
            if (null == Match.Instance.dataMgr || stadiumData.isUsed || Match.Instance.dataMgr.moduleType == Match.PlayModuleType.HomerunDerby || Match.Instance.dataMgr.moduleType == Match.PlayModuleType.HomerunMode)
            {
                // The bundle name drops the "stadium_" prefix but the asset path keeps it. For
                // example, resource "stadium_abc" gives bundle "Stadium/abc" and asset
                // "Prefab/stadium_abc".
                stadium = AssetLoader.LoadAssetWithInstantiate<GameObject>(string.Format("Stadium/{0}", GetStadiumName()), string.Format("Prefab/{0}", stadiumData.resource));
                SetParentStadium();
            }
        }

        // 구장이 null일 경우 기본 구장으로 로드!
        if (null == stadium || stadiumData == null)
        {
            if (Config.project == Config.ProjectType.CYVERA)
            {
                // The default ID depends on the project type: it comes from the config when one is
                // loaded and from a fixed ID otherwise.
                nStadiumID = configData != null ? configData.defaultStadiumID_CYVERA : 210019;
            }
            else if (Config.project == Config.ProjectType.SYVIZO)
            {
                nStadiumID = configData != null ? configData.defaultStadiumID_SYVIZO : 200001;
            }
            else if (Config.project == Config.ProjectType.CPBL)
            {
                nStadiumID = configData != null ? configData.defaultStadiumID_CPBL : 220001;
            }

            stadiumData = StadiumTBL.GetData(nStadiumID);
            if (stadiumData != null)
            {
                stadium = AssetLoader.LoadAssetWithInstantiate<GameObject>(string.Format("Stadium/{0}", GetStadiumName()), string.Format("Prefab/{0}", stadiumData.resource));
                SetParentStadium();
            }

            // This is logged whenever the default path runs, even when the default stadium loads;
            // the message shows the default ID, not the requested one.
            Debug.LogError(string.Format("Not Found Stadium stadium ID ({0}) or Not use Stadium!, Begin Defaualt Stadium!!", nStadiumID));
        }

        // If even the default failed, no lighting, skybox or object setup happens.
        if (null == stadium || stadiumData == null)
            return;

        // Needs stadiumData.uID, which is why it runs here and not during Initialize.
        LoadLightConfigData();

        // 돔 구장일경우 항상 밤
        if (stadiumData.isDome)
        {
            // A dome is forced to Night and gets the full night lighting once at blend 1.
            // SetDayNight never calls SetLightBlend for domes, so this is the only lighting update
            // they receive. The blend is then set back to 0 for later object blending. No skybox
            // assets are loaded for domes, so SetSkybox finds no material for them.
            SetDayNightState(StadiumDayNightState.Night, false);
            currBlendValue = 1.0f;
            SetLightBlend();
            currBlendValue = 0.0f;
        }
        else
        {
            // skybox 리소스 로딩
            LoadSkyBoxResource();
        }

        // Runs for both domes and open stadiums; it rebuilds the flare objects for the new
        // stadium.
        LoadLensFlare();

        // A homerun-mode match skips SetStadiumView, the flags and the commercials, so
        // hashStadiumObject stays empty for this load.
        if( false == bTool && Match.Instance.dataMgr.moduleType == Match.PlayModuleType.HomerunMode )
        {
            
        }
         else if (SetStadiumView(bTool))
        {
            SetFlag(bTool);
            SetCommercial();
        }

        if (false == bTool)
        {
            // Only in game mode, because SetObject reads the data manager and the season and
            // homerun managers.
            SetObject();
        }

        // The stadium is made visible only after all material and texture changes are done.
        stadium.SetActive(true);
    }

    //---------------------------------------------------------------------------------
    // 구장 부모 셋팅
    //---------------------------------------------------------------------------------
    public void SetParentStadium()
    {
        GameObject go = GameObject.Find("[Stadium]");
        if (go == null) { return; }
        // If "[Stadium]" does not exist, the stadium stays at the scene root.
        stadium.transform.parent = go.transform;
    }

    //---------------------------------------------------------------------------------
    // 구장 이름 붙이기 적용
    //---------------------------------------------------------------------------------
    public void SetFlag(bool bTool)
    {
        if (!bTool)
        {
            SetFlag("FLAG_AWAY_01", Match.Instance.gameMgr.awayTeam.teamInfo.teamID, false);
            SetFlag("FLAG_HOME_01", Match.Instance.gameMgr.homeTeam.teamInfo.teamID, true);
        }
        else
        {
            // In tool mode fixed textures are used: indices 0-1 are the away and home flags, and
            // 2-3 are the home and away dugouts.
            string[] flags = new string[] { "FLAG_AWAY_01", "FLAG_HOME_01", "DUGOUT_HOME", "DUGOUT_AWAY" };
            for (int i = 0; i < flags.Length; i++)
            {
                Transform tr = stadium.transform.Find(flags[i]);
                if (null != tr)
                {
                    MeshRenderer meshRenderer = tr.gameObject.GetComponent<MeshRenderer>();
                    if (null != meshRenderer)
                    {
                        if (i >= 2)
                        {
                            // Index 2 (DUGOUT_HOME) and index 3 (DUGOUT_AWAY) each get their own
                            // fixed dugout texture.
                            string textureName = string.Format("Dugout/{0}", i == 2 ? "DUG01002" : "DUG08002");
                            Texture texture = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, textureName);
                            if (null != texture)
                                meshRenderer.material.mainTexture = texture;
                        }
                        else
                        {
                            string textureName = string.Format("Flag/{0}", i == 0 ? "FLG01002" : "FLG10001");
                            Texture texture = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, textureName);
                            if (null != texture)
                                meshRenderer.material.mainTexture = texture;
                        }
                    }
                }
            }
        }
    }

    //---------------------------------------------------------------------------------
    // 구장 광고판 셋팅
    //---------------------------------------------------------------------------------
    public void SetCommercial()
    {
        // Each call textures only the first direct child whose name contains the key. The three
        // SLIDE_C boards all receive the same slide texture, because the slide branch ignores the
        // index.
        SetCommercial("commercial_01", 1);
        SetCommercial("commercial_02", 2);
        SetCommercial("_led_01", 1);

        SetCommercial("SLIDE_C_01", 1, true);
        SetCommercial("SLIDE_C_02", 2, true);
        SetCommercial("SLIDE_C_03", 3, true);
    }

    //---------------------------------------------------------------------------------
    // 이닝에 따른 구장 주야간 설정
    //---------------------------------------------------------------------------------
    public void SetInningDayNight(int nInning)
    {
        // A dome uses inning 7 for every inning, so its lens flare and blending data never change
        // during the game.
        if (stadiumData.isDome)
        {
            nInning = 7;
        }

        if (GameSetting.gQuality != GameSetting.GrapicQuality.Low)
        {
            ActiveLensFlare(nInning);

            // The inning is capped at endInningNo; for example, with endInningNo 9 the 11th inning
            // reads the data for inning 9. When no config exists, data is null and nothing
            // changes.
            StadiumInningBlendingData data = configData != null ? configData.GetBlendingInningData(endInningNo <= nInning ? endInningNo : nInning) : null;
            if (data != null)
            {
                // The phase is set first with a reset to blend 0, then the inning's top or bottom
                // blend value is applied within that phase.
                SetDayNightState(currDayNightState, false);
                SetDayNight(isInningTop ? data.inningTop : data.inningBot);
            }
        }
        else
        {
            // Low quality turns off blend timing and keeps the stadium at the start of the day
            // phase.
            blendTimer.Active = false;
            SetDayNight(0);
            return;
        }
    }

    //---------------------------------------------------------------------------------
    // 
    // 얻어온 이름을 적용
    //
    // 해당 팀명을 적용 
    //      Flag_Away : 원정
    //      Flag_Home : 홈
    // 
    // szObject: 게임오브젝트
    // nTeamID : 팀 ID    
    // bHome   : true:home,  false:away
    //
    // return   : true(true), false(false)
    //---------------------------------------------------------------------------------
    public bool SetFlag(string szObject, int nTeamID, bool bHome)
    {
        // Transform.Find with a plain name searches only direct children of the stadium root.
        Transform tr = stadium.transform.Find(szObject);
        if (null != tr)
        {
            MeshRenderer meshRenderer = tr.gameObject.GetComponent<MeshRenderer>();
            if (null != meshRenderer)
            {
                // CYVERA and CPBL use one common flag texture for every team. SYVIZO uses the team's own
                // flag, with element 1 for home and element 0 for away.
                switch (Config.project)
                {
                    case Config.ProjectType.CYVERA:
                    case Config.ProjectType.CPBL:
                        Texture texture1 = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, "Flag/FLG99001");
                        if (null != texture1)
                        {
                            meshRenderer.material.mainTexture = texture1;
                            return true;
                        }
                        break;
                    case Config.ProjectType.SYVIZO:
                        TeamListData teamData = TeamListTBL.GetData(nTeamID);
                        if (teamData != null)
                        {
                            string szTexture = string.Format("Flag/{0}", teamData.teamFlag[bHome ? 1 : 0]);
                            Texture texture2 = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, szTexture);
                            if (null != texture2)
                            {
                                meshRenderer.material.mainTexture = texture2;
                                return true;
                            }
                        }
                        break;
                }
            }
        }

        // Returns false when the object, renderer, team data or texture is missing, or when the
        // project type matches no case.
        return false;
    }

    //---------------------------------------------------------------------------------
    // 구장 광고판 설정 
    //
    // 해당 광고판을 적용
    //      Commercial: 외야  광고판
    //      Slide_c   : 슬라이드 광고판 
    // 
    // szObject: 게임오브젝트
    // nIndex  : 인덱스    
    // bSlide  : 파일 타입   false:Commercial, true:Slide_c 
    //
    // return   : true(true), false(false)
    //--------------------------------------------------------------------------------- 
    public bool SetCommercial(string szObject, int nIndex, bool bSlide = false)
    {
        // Only direct children are scanned. The loop breaks at the first name match even if no
        // texture was applied, so later matching children are never tried.
        for (int i = 0; i < stadium.transform.childCount; ++i)
        {
            Transform tr = stadium.transform.GetChild(i);
            if (null != tr && tr.name.Contains(szObject))
            {
                MeshRenderer meshRenderer = tr.gameObject.GetComponent<MeshRenderer>();
                if (null != meshRenderer && null != meshRenderer.material)
                {
                    Texture texture = null;
                    if (!bSlide)
                    {
                        // The index is formatted after a single "0"; for example, nIndex 2 gives
                        // "Commercial/commercial_02".
                        texture = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, string.Format("Commercial/commercial_0{0}", nIndex));
                    }
                    else
                    {
                        texture = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, "Commercial/slide_c_01");
                    }

                    if (null != texture)
                    {
                        meshRenderer.material.mainTexture = texture;
                        return true;
                    }
                }
                break;
            }
        }

        return false;
    }

    //---------------------------------------------------------------------------------
    // 전용 오브젝트 셋팅
    // ex) 경기 타입에 따라서 활성화/비활성화 처리
    //---------------------------------------------------------------------------------
    public void SetObject()
    {
        // 스탠드업 셋팅
        GameObject go;
        // The derby object is mirrored using the opposing pitcher's handedness; in homerun mode,
        // handedness comes from the homerun manager's selected pitcher type.
        switch (Match.Instance.dataMgr.moduleType)
        {
            case Match.PlayModuleType.HomerunDerby:                
                ActiveHomerunDerbyObject(gameMgr.opTeam.pitcher.isLeftHand);
                break;
            case Match.PlayModuleType.HomerunMode:
                // Outside Config.isCPBL, homerun mode adds no derby object.
                if (Config.isCPBL == true)
                {
                    bool bLeftPitcher = false;
                    Homerun.GameSetInfo gameSetInfo = Singleton<HomerunManager>.Inst.GetGameSetInfo();
                    if (gameSetInfo != null)
                    {
                        bLeftPitcher = gameSetInfo.selectPitcherType == Homerun.SelectPitcherType.Left_Hand;
                    }

                    ActiveHomerunDerbyObject(bLeftPitcher);
                }
                break;
            default:                
                // Outside the four postseason series, POST_OBJ_01 is hidden if SetStadiumView
                // indexed it; during the postseason it keeps its prefab state.
                if(Singleton<SeasonManager>.Inst.seriesType != SeasonSeries.PostSeason_A && Singleton<SeasonManager>.Inst.seriesType != SeasonSeries.PostSeason_B
                    && Singleton<SeasonManager>.Inst.seriesType != SeasonSeries.PostSeason_C && Singleton<SeasonManager>.Inst.seriesType != SeasonSeries.PostSeason_S)
                {
                    if( hashStadiumObject.TryGetValue("POST_OBJ_01", out go) )
                        go.SetActive(false);
                }
                break;
        }
    }

    //---------------------------------------------------------------------------------
    // 홈런 더비 오브젝트 셋팅
    // ex) 경기 타입에 따라서 활성화/비활성화 처리
    //---------------------------------------------------------------------------------
    private void ActiveHomerunDerbyObject(bool bLeftPitch)
    {
        // Each call instantiates a new copy, parented under "[Stadium]" and not under the stadium
        // itself.
        GameObject HomerunDerby = AssetLoader.LoadAsset<GameObject>("Stadium/A_ETC","Prefab/HOMERUN_DERBY");
        if(null == HomerunDerby)
        {
            return;
        }
        GameObject go = GameObject.Instantiate(HomerunDerby);        
        if(null != go)
        {
            //부모 셋팅                
            GameObject _goStadium = GameObject.Find("[Stadium]");
            if (_goStadium != null)
                go.transform.parent = _goStadium.transform;

            //Scale 조정
            Vector3 scale = Vector3.one;
            if (bLeftPitch == true)
            {
                // A left-handed pitcher mirrors the object on x, giving a scale of (-1, 1, 1).
                scale.x *= -1;
            }
            go.transform.localScale = scale;

            //위치 좌표 이동
            go.transform.position = Vector3.zero;
                     
            go.SetActive(true);
        }
    }
    
    //---------------------------------------------------------------------------------
    // 스카이박스 리소스 로딩
    //---------------------------------------------------------------------------------
    public void LoadSkyBoxResource()
    {
        // Cleared first because LoadSkyBoxTexture uses Dictionary.Add, which would reject keys
        // left from an earlier load.
        listSkyBoxMtrl.Clear();
        hashSkyBoxTexture.Clear();

        string path = string.Format(ResourcePathConfig.g_PathStadium, GetStadiumName(), "SKYBOX");

        Material mtrl = null;
        // Low quality loads three single-texture materials and one texture set (sunny1_*_l). Other
        // qualities load six materials and three sets: sunny1 to sunny2 for day and sunny2 to
        // sunny3 for night.
        if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
        {
            mtrl = AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_0_l");
            // Each material is instantiated, and Unity gives the copy a "(Clone)" name suffix;
            // FindSkiboxMaterial's substring match still finds it.
            if (mtrl != null)
                listSkyBoxMtrl.Add(GameObject.Instantiate(mtrl));
            mtrl = AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_1_l");
            if (mtrl != null)
                listSkyBoxMtrl.Add(GameObject.Instantiate(mtrl));
            mtrl = AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_2_l");
            if (mtrl != null)
                listSkyBoxMtrl.Add(GameObject.Instantiate(mtrl));

            // LoadSkyBoxTexture
            LoadSkyBoxTexture("sunny1_1_l", path + string.Format("{0}_sunny1_1_l", stadiumData.szInitial));
            LoadSkyBoxTexture("sunny1_2_l", path + string.Format("{0}_sunny1_2_l", stadiumData.szInitial));
            LoadSkyBoxTexture("sunny1_3_l", path + string.Format("{0}_sunny1_3_l", stadiumData.szInitial));
        }
        else
        {
            mtrl = AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_0");
            if (mtrl != null)
                listSkyBoxMtrl.Add(GameObject.Instantiate(mtrl));
            mtrl = AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_1");
            if (mtrl != null)
                listSkyBoxMtrl.Add(GameObject.Instantiate(mtrl));
            mtrl = AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox0_2");
            if (mtrl != null)
                listSkyBoxMtrl.Add(GameObject.Instantiate(mtrl));

            // LoadSkyBoxTexture
            LoadSkyBoxTexture("sunny1_1", path + string.Format("{0}_sunny1_1", stadiumData.szInitial));
            LoadSkyBoxTexture("sunny1_2", path + string.Format("{0}_sunny1_2", stadiumData.szInitial));
            LoadSkyBoxTexture("sunny1_3", path + string.Format("{0}_sunny1_3", stadiumData.szInitial));
            LoadSkyBoxTexture("sunny2_1", path + string.Format("{0}_sunny2_1", stadiumData.szInitial));
            LoadSkyBoxTexture("sunny2_2", path + string.Format("{0}_sunny2_2", stadiumData.szInitial));
            LoadSkyBoxTexture("sunny2_3", path + string.Format("{0}_sunny2_3", stadiumData.szInitial));
            
            mtrl = AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox1_0");
            if (mtrl != null)
                listSkyBoxMtrl.Add(GameObject.Instantiate(mtrl));
            mtrl = AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox1_1");
            if (mtrl != null)
                listSkyBoxMtrl.Add(GameObject.Instantiate(mtrl));
            mtrl = AssetLoader.LoadAsset<Material>(ResourcePathConfig.g_PathStadiumCommon, "SKYBOX/SkyBox1_2");
            if (mtrl != null)
                listSkyBoxMtrl.Add(GameObject.Instantiate(mtrl));

            // LoadSkyBoxTexture
            LoadSkyBoxTexture("sunny3_1", path + string.Format("{0}_sunny3_1", stadiumData.szInitial));
            LoadSkyBoxTexture("sunny3_2", path + string.Format("{0}_sunny3_2", stadiumData.szInitial));
            LoadSkyBoxTexture("sunny3_3", path + string.Format("{0}_sunny3_3", stadiumData.szInitial));            
        }
    }

    private void LoadSkyBoxTexture(string hashKey, string szTexture)
    {
        string path;
        string bundle;
        // GetBundleName splits off the first two path segments as the load path and uses the rest
        // as the asset name; a texture that fails to load is stored as a null value.
        GetBundleName(szTexture, out path, out bundle);
        hashSkyBoxTexture.Add(hashKey, AssetLoader.LoadAsset<Texture>(path, bundle));
    }

    //---------------------------------------------------------------------------------
    // 구장 렌즈 플레어 효과
    //---------------------------------------------------------------------------------
    public void LoadLensFlare()
    {
        // Old flares are destroyed first so that repeated loads do not leave duplicates under
        // "[Stadium]".
        if (null != lensDay)
            GameObject.Destroy(lensDay);
        if (null != lensNight)
            GameObject.Destroy(lensNight);
        lensDay = null;
        lensNight = null;
        if ( GameSetting.gQuality != GameSetting.GrapicQuality.Low)
        {
            GameObject go = GameObject.Find("[Stadium]");
            if (null != go)
            {
                // Both flares need a non-null gameMgr. The paths are read through
                // gameMgr.stadiumMgr, not through this instance's stadiumData.
                if (stadiumData.lensFlareData.isDayPath && gameMgr != null)
                {
                    lensDay = AssetLoader.LoadAssetWithInstantiate<GameObject>(gameMgr.stadiumMgr.stadiumData.lensFlareData.path_day);
                    if (null != lensDay)
                        lensDay.transform.parent = go.transform;
                }
                if (stadiumData.lensFlareData.isNightPath && gameMgr != null)
                {
                    lensNight = AssetLoader.LoadAssetWithInstantiate<GameObject>(gameMgr.stadiumMgr.stadiumData.lensFlareData.path_night);
                    if (null != lensNight)
                        lensNight.transform.parent = go.transform;
                }
            }
        }
    }

    //---------------------------------------------------------------------------------
    // 주야간 스카이박스 설정
    //---------------------------------------------------------------------------------
    public Material SetSkybox(string szFlag)
    {
        // Returns null when no loaded material matches the flag, as for a dome.
        Material matSkybox = FindSkiboxMaterial(szFlag);
        if (null != matSkybox)
        {
            Texture t1 = null;
            Texture t2 = null;
            switch (szFlag)
            {
                // Day flags "0_x" pair sunny1 with sunny2, and night flags "1_x" pair sunny2 with
                // sunny3. sunny2 is the shared middle state, just as sunset is the middle of the
                // light presets.
                case "0_0":
                    hashSkyBoxTexture.TryGetValue("sunny1_1", out t1);
                    hashSkyBoxTexture.TryGetValue("sunny2_1", out t2);
                    break;
                case "0_1":
                    hashSkyBoxTexture.TryGetValue("sunny1_2", out t1);
                    hashSkyBoxTexture.TryGetValue("sunny2_2", out t2);
                    break;
                case "0_2":
                    hashSkyBoxTexture.TryGetValue("sunny1_3", out t1);
                    hashSkyBoxTexture.TryGetValue("sunny2_3", out t2);
                    break;
                case "1_0":
                    hashSkyBoxTexture.TryGetValue("sunny2_1", out t1);
                    hashSkyBoxTexture.TryGetValue("sunny3_1", out t2);
                    break;
                case "1_1":
                    hashSkyBoxTexture.TryGetValue("sunny2_2", out t1);
                    hashSkyBoxTexture.TryGetValue("sunny3_2", out t2);
                    break;
                case "1_2":
                    hashSkyBoxTexture.TryGetValue("sunny2_3", out t1);
                    hashSkyBoxTexture.TryGetValue("sunny3_3", out t2);
                    break;
                case "0_0_l":
                    hashSkyBoxTexture.TryGetValue("sunny1_1_l", out t1);
                    break;
                case "0_1_l":
                    hashSkyBoxTexture.TryGetValue("sunny1_2_l", out t1);
                    break;
                case "0_2_l":
                    hashSkyBoxTexture.TryGetValue("sunny1_3_l", out t1);
                    break;
            }

            // The low-quality material takes one texture, and t2 stays null for "_l" flags; the
            // other materials blend _FTex1 into _FTex2 using _Blend.
            if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
                matSkybox.SetTexture("_MainTex", t1);
            else
            {
                matSkybox.SetTexture("_FTex1", t1);
                matSkybox.SetTexture("_FTex2", t2);
            }
        }
        return matSkybox;
    }

    //---------------------------------------------------------------------------------
    // 구장 덕아웃 셋팅 
    //---------------------------------------------------------------------------------
    public bool SetDugOut(string szName, int nUniformID)
    {
        Transform tr = stadium.transform.Find(szName);
        if (null != tr)
        {
            MeshRenderer meshRenderer = tr.gameObject.GetComponent<MeshRenderer>();
            if (null != meshRenderer && null != meshRenderer.material)
            {
                // The dugout texture name comes from the uniform table row for the given uniform
                // ID.
                TeamUniformData data = TeamUniformTBL.GetData(nUniformID);
                if (data != null)
                {
                    Texture texture = AssetLoader.LoadAsset<Texture>(ResourcePathConfig.g_PathTextureStadium, string.Format("Dugout/{0}", data.szDugOut));
                    if (null != texture)
                    {
                        meshRenderer.material.mainTexture = texture;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //---------------------------------------------------------------------------------
    // 구장 주야간 설정( lerp를 통해 구함 )
    //---------------------------------------------------------------------------------
    public void SetDayNight(float _fBlend)
    {
        if (null == stadiumData)
            return;

        // Low quality always uses blend 0, whatever the caller passes.
        if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
            _fBlend = 0.0f;

        currBlendValue = _fBlend;

        // Only objects indexed by SetStadiumView or SetStadiumView_FullPrefab take part. Changes
        // made through sharedMaterials apply to every renderer that uses the same material.
        foreach (KeyValuePair<string, GameObject> data in hashStadiumObject)
        {
            MeshRenderer mesh = data.Value.GetComponent<MeshRenderer>();
            if (null != mesh)
            {
                for (int i = 0; i < mesh.sharedMaterials.Length; i++)
                {
                    if (null == mesh.sharedMaterials[i])
                        continue;

                    if (mesh.sharedMaterials[i].name.Equals("Default-Material"))
                        continue;

                    // 현재 구장 설정에서 BlendValue에 대한 값을 구하는 공식
                    float _value = currBlendValue;                  
                    if ( !data.Value.name.Equals("WORLD_SKY_BOX"))
                    {
                        // Non-skybox objects use the whole-game scale. For example, Day at 0.6
                        // gives 0.3 and Night at 0.6 gives 0.8; the skybox keeps the raw phase
                        // value.
                        _value = (currBlendValue / 2) + (daynightType == StadiumDayNightState.Night ? 0.5f : 0.0f);

                        // 해당 오브젝트의 Ray 셋팅
                        if (data.Value.name.Equals("LIGHT_RAY"))
                        {
                            // LIGHT_RAY is shown in the second half of the day phase and
                            // throughout the night phase; for example, Day 0.3 hides it and Day
                            // 0.7 shows it.
                            mesh.enabled = ((currBlendValue > 0.5f) || (daynightType == StadiumDayNightState.Night)) ? true : false;
                        }
                    }

                    // 셰이더 블랜드를 지원하는지?
                    ShaderData sData = ShaderTBL.GetData(mesh.sharedMaterials[i].shader.name);
                    // The _Blend float is set only on shaders that the shader table marks with
                    // useBlendColor.
                    if (null != sData)
                    {
                        if (sData.useBlendColor)
                            mesh.sharedMaterials[i].SetFloat("_Blend", _value);
                    }

                    // A matching table tint overwrites the material color using the raw phase
                    // value: day to sunset outside Night, sunset to night in Night.
                    BlendColor blendData = FindBlendColor(data.Value.name, mesh.sharedMaterials[i].name);
                    if (null != blendData)
                    {
                        mesh.sharedMaterials[i].color = daynightType != StadiumDayNightState.Night ? 
                                                        Color32.Lerp(blendData.day, blendData.sunset, currBlendValue)    // 주간시 또는 일몰시
                                                        : Color32.Lerp(blendData.sunset, blendData.night, currBlendValue)// 야간시

                        ;
                    }
                }
            }
        }

        if (null != skybox)
        {
            MeshRenderer mesh = skybox.GetComponent<MeshRenderer>();
            for (int i = 0; i < mesh.sharedMaterials.Length; i++)
            {
                if (null == mesh.sharedMaterials[i])
                    continue;

                // Each skybox material set covers a single phase, so it gets the raw value and not
                // the halved whole-game value.
                mesh.sharedMaterials[i].SetFloat("_Blend", currBlendValue);
            }
        }

        // Domes keep the night lighting that LoadStadium applied once.
        if( false == stadiumData.isDome)
        {
            SetLightBlend();
        }
    }

    public void SetDayNightState(StadiumDayNightState eState, bool isFix = false)
    {
        if (null == stadiumData)
            return;

        // A dome is always Night, whatever state is requested.
        daynightType = stadiumData.isDome ? StadiumDayNightState.Night : eState;

        // Unless isFix is set, the blend resets to 0 before the skybox swap.
        if( false == isFix)
            SetDayNight(0.0f);
           
        //skybox change
        if (null != skybox)
        {
            MeshRenderer mesh = skybox.GetComponent<MeshRenderer>();
            if (null != mesh)
            {
                // Any state other than Day, Sunset or Night leaves all three entries null.
                Material[] skyMtrl = new Material[3];
                if (GameSetting.gQuality == GameSetting.GrapicQuality.Low)
                {
                    skyMtrl[0] = SetSkybox("0_0_l");
                    skyMtrl[1] = SetSkybox("0_1_l");
                    skyMtrl[2] = SetSkybox("0_2_l");

                    // Low quality overrides the requested state with Day (Night for domes), and
                    // the second SetDayNight(0) at the end re-applies objects under this rewritten
                    // phase.
                    daynightType = stadiumData.isDome ? StadiumDayNightState.Night : StadiumDayNightState.Day;
                }
                else
                {
                    switch (daynightType)
                    {
                        case StadiumDayNightState.Day:
                        case StadiumDayNightState.Sunset:
                            skyMtrl[0] = SetSkybox("0_0");
                            skyMtrl[1] = SetSkybox("0_1");
                            skyMtrl[2] = SetSkybox("0_2");
                            break;
                        case StadiumDayNightState.Night:
                            skyMtrl[0] = SetSkybox("1_0");
                            skyMtrl[1] = SetSkybox("1_1");
                            skyMtrl[2] = SetSkybox("1_2");
                            break;
                    }
                }

                // Assigning the array replaces all skybox materials at once.
                mesh.sharedMaterials = skyMtrl;                
            }
        }      
        
        if(GameSetting.gQuality == GameSetting.GrapicQuality.Low)
            SetDayNight(0.0f);        
    }

    //---------------------------------------------------------------------------------
    // 
    // 얻어온 Object들을 구조체에 대입 (SetupObject)
    //
    // return   : true( 초기설정 )
    //---------------------------------------------------------------------------------
    public bool SetStadiumView(bool bTool = false)
    {
        // The index is rebuilt from scratch and recursively; where names repeat, the first object
        // found keeps the key.
        listBlendColor.Clear();
        hashStadiumObject.Clear();
        IterateChildren(stadium, CHCallBack, true);

        // 고정적인 GameObject들 검색
        stadiumOptionData = StadiumOptionTBL.GetData(stadiumData.uID, GameSetting.gQuality);
        if (stadiumOptionData != null)
        {
            // 변경해야 되는 GameObject들
            for (int i = 0; i < stadiumOptionData.nObjectCnt; ++i)
            {
                GameObject go;
                if (hashStadiumObject.TryGetValue(stadiumOptionData.objects[i].szObject, out go))
                {
                    // 하늘은 스카이박스...
                    if (go.name.Equals("WORLD_SKY_BOX"))
                    {
                        skybox = go;
                    }
                    else
                    {
                        MeshRenderer meshRenderer = go.GetComponent<MeshRenderer>();
                        if (null != meshRenderer)
                        {
                            // A count of 0 keeps the prefab's own materials.
                            if (stadiumOptionData.objects[i].nMaterialCnt == 0)
                                continue;

                            // The array is sized by the table count but filled only up to the
                            // renderer's current material count. For example, a table count of 3
                            // on a renderer with 2 materials leaves slot 3 null; extra renderer
                            // slots beyond the table count are dropped.
                            Material[] meshList = new Material[stadiumOptionData.objects[i].nMaterialCnt];
                            for (int j = 0; j < meshRenderer.sharedMaterials.Length; ++j)
                            {
                                if (j >= meshList.Length)
                                    continue;

                                meshList[j] = SetMaterial(stadiumData.uID, stadiumOptionData.objects[i], j);
                            }

                            meshRenderer.sharedMaterials = meshList;
                        }
                    }
                }
            }

            // The blend colors are copied into new objects only when the color table is non-empty
            // and has a row for this stadium and quality.
            Dictionary<int, StadiumColor> stadiumColordata = StadiumOptionColorTBL.GetDicData();
            if (null != stadiumColordata && 0 < stadiumColordata.Count)
            {
                StadiumColor stadiumColor = StadiumOptionColorTBL.GetData(stadiumData.uID, (int)GameSetting.gQuality);
                if (null != stadiumColor)
                {
                    foreach (BlendColor blendData in stadiumColor.colorData)
                    {
                        BlendColor tempData = new BlendColor();
                        tempData.szGo = blendData.szGo;
                        tempData.szMtrl = blendData.szMtrl;
                        tempData.day = blendData.day;
                        tempData.sunset = blendData.sunset;
                        tempData.night = blendData.night;

                        listBlendColor.Add(tempData);
                    }
                }
            }

            // Tool mode and low quality only set the day state at blend 0; otherwise the dugouts
            // get the teams' uniform textures, and the day/night state follows the current inning.
            if (bTool || GameSetting.gQuality == GameSetting.GrapicQuality.Low)
                SetDayNightState(StadiumDayNightState.Day, false);
            else
            {
                // 매니져가 초기화 된 후에 호출됨으로 여기서 설정을 해주자!
                SetDugOut("DUGOUT_AWAY", Match.Instance.gameMgr.awayTeam.teamInfo.awayUniformID);
                SetDugOut("DUGOUT_HOME", Match.Instance.gameMgr.homeTeam.teamInfo.homeUniformID);

                // 주야간 전환 관련
                SetInningDayNight(Match.Instance.gameMgr.gameInfo.inning);
            }
            // Returns true once option data was found, even if the later steps changed nothing.
            return true;
        }

        return false;
    }

    /// <summary>
    /// Switches to a stadium object that the caller has already built. The previous one is only
    /// deactivated, not destroyed. Only the name index and the skybox reference are rebuilt; option
    /// materials are not applied and listBlendColor is kept.
    /// </summary>
    public void SetStadiumView_FullPrefab(GameObject _stadium)
    {
        if(null != stadium)
            stadium.SetActive(false);

        stadium = _stadium;

        if (hashStadiumObject == null)
            hashStadiumObject = new Dictionary<string, GameObject>();

        hashStadiumObject.Clear();
        IterateChildren(stadium, CHCallBack, true);

        GameObject skyboxGo;
        if (hashStadiumObject.TryGetValue("WORLD_SKY_BOX", out skyboxGo))
        {
            skybox = skyboxGo;
        }
        stadium.SetActive(true);
    }

    //---------------------------------------------------------------------------------
    // 
    // 메트리얼 적용
    //
    // return   : material
    //---------------------------------------------------------------------------------
    public Material SetMaterial(int nTeamNo, StadiumObject obj, int nMaterialIndex)
    {
        // Returns null for "Default-Material" or an asset that fails to load, which leaves that
        // renderer slot empty.
        StadiumMaterial mtrl = obj.materials[nMaterialIndex];

        string path = string.Empty;
        string bundle = string.Empty;

        if( mtrl.szMaterial.Equals("Default-Material"))
        {
            return(null);
        }

        GetBundleName(mtrl.szMaterial, out path, out bundle);

        Object _mtrl = AssetLoader.LoadAsset<Object>(path, bundle);
        if (null == _mtrl)
        {
            return (null);
        }

        // Works on an instantiated copy, so the loaded material asset stays unchanged. If the
        // shader table has no entry, the copy is returned without any overrides.
        Material rMaterial = GameObject.Instantiate(_mtrl) as Material;
        ShaderData shader = ShaderTBL.GetData(rMaterial.shader.name);
        if (null != rMaterial && null != shader)
        {
            rMaterial.SetColor(shader.textureColorName, mtrl.Color[0]);

            // mtrl's texture, tiling and offset arrays and shader.textureName are indexed in
            // parallel, so each must hold at least nTextureCnt entries; the value loop uses
            // valueName and fValue the same way.
            for (int i = 0; i < mtrl.nTextureCnt; ++i)
            {
                GetBundleName(mtrl.szTexture[i], out path, out bundle);
                Texture texture = AssetLoader.LoadAsset<Texture>(path, bundle);

                rMaterial.SetTexture(shader.textureName[i], texture);
                rMaterial.SetTextureScale(shader.textureName[i], mtrl.ptTiling[i]);
                rMaterial.SetTextureOffset(shader.textureName[i], mtrl.ptOffset[i]);
            }

            for (int i = 0; i < mtrl.valueCount; i++)
            {
                rMaterial.SetFloat(shader.valueName[i], mtrl.fValue[i]);
            }
        }

        return rMaterial;
    }

    //---------------------------------------------------------------------------------
    //
    // 얻어온 오브젝트의 모든 차일드(GameObject) 가지고 오기
    //
    // return   : 
    //---------------------------------------------------------------------------------
    public delegate void ChildHandler(GameObject child);
    /// <summary>
    /// Walks the tree depth-first in pre-order: the callback runs for each child before its
    /// descendants. The root object itself is never passed to the callback.
    /// </summary>
    public void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive)
    {
        DoIterate(gameObject, childHandler, recursive);
    }
    private void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive)
    {
        if (null == gameObject)
            return;

        // 3DUI 오브젝트는 제외
        if (gameObject.name.Contains("Display_3DUI") || gameObject.name.Contains("Time_3DUI"))
            return;

        int i = 0;
        Transform rChild = null;
        for (i = 0; i < gameObject.transform.childCount; ++i)
        {
            rChild = gameObject.transform.GetChild(i);
            childHandler(rChild.gameObject);

            if (recursive)
            {
                DoIterate(rChild.gameObject, childHandler, true);
            }
        }
    }
    private void CHCallBack(GameObject child)
    {
        if (child.name.Contains("Display_3DUI") || child.name.Contains("Time_3DUI"))
            return;

        // Duplicate names keep the first object seen in pre-order.
        if (!hashStadiumObject.ContainsKey(child.name))
        {
            hashStadiumObject.Add(child.name, child);
        }
    }

    //---------------------------------------------------------------------------------
    //
    // 현재 저장된 SkyBox의 Meterial 찾기
    //
    // return   : Metarial
    //---------------------------------------------------------------------------------
    public Material FindSkiboxMaterial(string szName)
    {
        if (null != listSkyBoxMtrl)
        {
            for (int i = 0; i < listSkyBoxMtrl.Count; ++i)
            {
                // Returns the first list entry whose name contains the flag; for example, "0_1"
                // matches the instantiated "SkyBox0_1(Clone)".
                if (listSkyBoxMtrl[i].name.Contains(szName))
                    return listSkyBoxMtrl[i];
            }
        }

        return null;
    }

    public string GetStadiumName()
    {
        // Removes every occurrence of "stadium_"; for example, "stadium_xyz" gives "xyz".
        if (null != stadiumData)
            return stadiumData.resource.Replace("stadium_", string.Empty);

        return string.Empty;
    }

    //---------------------------------------------------------------------------------
    //
    // 오브젝트에 있는 주야간 컬러톤 값 찾기
    // 
    // return  : BlendColor
    //---------------------------------------------------------------------------------
    public BlendColor FindBlendColor(string szGo, string szMtrl)
    {
        if (null == listBlendColor || listBlendColor.Count == 0)
            return null;

        foreach (BlendColor data in listBlendColor)
        {
            // Strips the "(Clone)" and " (Instance)" suffixes that Unity adds to copied materials,
            // so "Seat (Instance)" matches a table entry "Seat"; both names must then match
            // exactly.
            string rmtrl = szMtrl.Replace("(Clone)", string.Empty);
            rmtrl = rmtrl.Replace(" (Instance)", string.Empty);

            if (data.szMtrl.Equals(rmtrl) && szGo.Equals(data.szGo))
                return data;
        }

        return null;
    }

    //---------------------------------------------------------------------------------
    //
    // 오브젝트에 있는 주야간 컬러톤 값 찾기는데 인덱스로 return 됨.
    // 
    // return  : BlendColor
    //---------------------------------------------------------------------------------
    public int FindBlendColorIndex(string szGo, string szMtrl)
    {
        if (null == listBlendColor || listBlendColor.Count == 0)
            return -1;

        for (int i = 0; i < listBlendColor.Count; ++i)
        {
            // Unlike FindBlendColor, this matches by substring containment and returns the first
            // matching index, or -1.
            if (szMtrl.Contains(listBlendColor[i].szMtrl) && szGo.Contains(listBlendColor[i].szGo))
                return i;
        }

        return -1;
    }

    //---------------------------------------------------------------------------------
    //
    // Path (버전번호포함) 할 경우는 DirPath/EtlDirPath/버전번호/파일.ast 이 되고 
    // Bundle은 버전번호/파일.ast
    //
    // return   : path(path로 불러옴, path로 불러옴), bundle(bundle로 불러옴)
    //---------------------------------------------------------------------------------
    public void GetBundleName(string szFullPath, out string path, out string bundle)
    {
        path = string.Empty;
        bundle = string.Empty;

        // The first two segments form the path and the rest are joined by '/' into the bundle
        // name; for example, "A/B/C/D" gives path "A/B" and bundle "C/D". The input needs at least
        // two segments. An empty segment after the third adds no separator, so "A/B/C//D" also
        // gives "C/D".
        string[] temp = szFullPath.Split('/');
        if (temp != null)
        {
            path = string.Format("{0}/{1}", temp[0], temp[1]);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 2; i < temp.Length; i++)
            {
                if (i > 2 && !string.IsNullOrEmpty(temp[i]))
                    sb.Append("/");
                sb.Append(temp[i]);
            }
            bundle = sb.ToString();
        }
    }

    //---------------------------------------------------------------------------------
    //
    // 구장에 원하는 이닝의 낮/밤 로드
    // 
    // return   : null
    //---------------------------------------------------------------------------------
    public void ActiveLensFlare(int nInning)
    {
        bool isLensFlare = (stadiumData != null && null != stadiumData.lensFlareData);

        // The day flare is active while inning < changeInning and the night flare from
        // changeInning on; for example, with changeInning 6, inning 5 shows the day flare and
        // inning 6 the night flare.
        UIUtil.SetActive(lensDay, (stadiumData.lensFlareData.changeInning > nInning));
        UIUtil.SetActive(lensNight, (stadiumData.lensFlareData.changeInning <= nInning));
    }
    /// <summary>
    /// These flare instances belong to this manager; LoadLensFlare destroys and replaces them.
    /// </summary>
    private GameObject lensDay;
    private GameObject lensNight;
}
