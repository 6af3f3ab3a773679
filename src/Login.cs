/*
 * Runs the resource patch step of the login flow, then preloads bundles before the server
 * connection. PatchResources compares a local JSON manifest of asset bundles with one fetched from
 * the CDN. It deletes local bundles the CDN no longer lists and downloads new or changed ones
 * through up to three parallel requests, rewriting the local manifest after each saved bundle. On
 * Android and iPhone it first checks free disk space and asks the player to agree; elsewhere it
 * downloads at once. PatchComplete rebuilds AppData and loads a fixed set of bundles while driving
 * a progress bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Manage;

/// <summary>
/// Login state that works out and performs the patch; the work runs in coroutines started on
/// sceneMgr, so Enter returns before any download finishes.
/// </summary>
public class PatchResources : LoginState
{
    /// <summary>
    /// Seconds between stall checks in DownloadStart; if the byte total has not grown between two
    /// checks, the download fails.
    /// </summary>
    private const float TIME_OUT = 5.0f;

    public PatchResources(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
    {

    }

    public override void Enter()
    {
        base.Enter();

        // PatchStart adds bundle sizes onto this with +=, so it has to start from zero on each
        // entry.
        patchNeedBytes = 0;

        CRC32.InitCrcTable();

        // With patch mode off, no manifest is read and the state goes straight to PatchComplete,
        // which then skips bundle preloading as well.
        if (Config.isPatchMode)
            sceneMgr.StartCoroutine(PatchStart());
        else
            ChangeState(LoginSceneSeq.PatchComplete);
    }

    public override void Exit()
    {
        // Pairs with the start log in PatchStart: the end log is sent only when at least one
        // bundle needed patching.
        if (mPatchNeedData != null && mPatchNeedData.Count > 0)
            Log.LogSystem.OnSend_CDNEnd_Log();

        mLocalData = null;
        mCdnData = null;
        mPatchNeedData = null;

        base.Exit();
    }

    /// <summary>
    /// Reads the local manifest, fetches the CDN one and builds the patch list, then either prompts
    /// the player (mobile) or starts DownloadStart directly. A missing CDN manifest sends the scene
    /// to Error.
    /// </summary>
    private IEnumerator PatchStart()
    {
        // check packet state
        sceneUI.UpdateStateMsg(Utility.GetString(999033));
        // Yields one frame so the status message is drawn before the manifest reads below, which
        // hold the frame until they finish.
        yield return 0;

        mLocalData = ReadLocalData();
        mCdnData = DownloadCDNData();
        
        if(mCdnData == null)
        {
            ChangeState(LoginSceneSeq.Error, true);
            yield break;
        }

        mPatchNeedData = GetPatchNeedData(mLocalData, mCdnData);

        // log
        if (mPatchNeedData != null && 0 < mPatchNeedData.Count)
            Log.LogSystem.OnSend_CDNStart_Log();

        // On mobile an empty list goes straight to PatchComplete; on other platforms DownloadStart
        // runs even for an empty list, skips its loop and goes to PatchComplete.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (mPatchNeedData.Count > 0)
            {
                // For example, bundles of 300 and 700 bytes give 1000, used for both the disk
                // check and the prompt text.
                for (int i = 0; i < mPatchNeedData.Count; ++i)
                    patchNeedBytes += mPatchNeedData[i].bytes;

                // Not enough space shows an alert whose OK force-quits, and all coroutines on
                // sceneMgr are stopped so the flow goes no further.
                if (Garlania.Plugins.Utility.Inst._GetFreeDiskSize() < patchNeedBytes)
                {
                    string msg = string.Format(Utility.GetString(999034), GetDataSize(patchNeedBytes));
                    MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, Utility.GetString(900957), msg);

                    sceneMgr.StopAllCoroutines();
                    yield break;
                }

                ShowDownloadAllow();
            }
            else
                ChangeState(LoginSceneSeq.PatchComplete);
        }
        else
            yield return DownloadStart(mPatchNeedData);
        // download start
        // with progress bar
    }

    /// <summary>
    /// Returns null when the data directory or manifest file is missing or the file is empty;
    /// GetPatchNeedData treats null as a first patch. A missing directory is created here. Read or
    /// parse exceptions are rethrown.
    /// </summary>
    Garlania.Service.Patch.ResourcesData ReadLocalData()
    {
        if(!System.IO.Directory.Exists(Config.dataPath))
        {
            System.IO.Directory.CreateDirectory(Config.dataPath);
            return null;
        }

        if(!System.IO.File.Exists(Garlania.Service.Patch.PatchDir.resourcesJsonPath))
        {
            return null;
        }

        try
        {
            string strJsonData;
            using (System.IO.FileStream file = new System.IO.FileStream(Garlania.Service.Patch.PatchDir.resourcesJsonPath, System.IO.FileMode.Open))
            {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(file, System.Text.Encoding.UTF8))
                {
                    strJsonData = reader.ReadToEnd();
                    reader.Dispose();
                    reader.Close();
                }
                file.Dispose();
                file.Close();
            }
            Garlania.Service.Patch.ResourcesData data = string.IsNullOrEmpty(strJsonData) ? null : new Garlania.Service.Patch.ResourcesData(strJsonData);
            UnityEngine.Debug.LogFormat("[PATCH] Local Resource Data Count : {0}", data == null ? 0 : data.count);
            return data;
        }
        catch (System.Exception e)
        {
            throw e;
        }
    }

    /// <summary>
    /// Returns null on a network error, an HTTP status of 400 or more, no data or an empty body;
    /// PatchStart turns null into the Error state.
    /// </summary>
    Garlania.Service.Patch.ResourcesData DownloadCDNData()
    {
        using (UnityEngine.Networking.UnityWebRequest request = UnityEngine.Networking.UnityWebRequest.Get(Garlania.Service.Patch.URL.resourcesJsonURL))
        {
            try
            {
                request.disposeDownloadHandlerOnDispose = true;
                request.Send();
                // Spins on isDone, so the request completes within this call and the frame does
                // not advance until it does.
                while (!request.isDone) { }

                if (request.isError || request.responseCode >= 400 || request.downloadHandler.data == null)
                    return null;

                string strData;
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(request.downloadHandler.data))
                {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8))
                    {
                        strData = reader.ReadToEnd();
                        reader.Dispose();
                        reader.Close();
                    }

                    stream.Dispose();
                    stream.Close();
                }

                Garlania.Service.Patch.ResourcesData data = string.IsNullOrEmpty(strData) ? null : new Garlania.Service.Patch.ResourcesData(strData);
                UnityEngine.Debug.LogFormat("[PATCH] CDN Resource Data Count : {0}", data == null ? 0 : data.count);
                return data;
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
    }

    /// <summary>
    /// Builds the download list and prunes the local manifest. A local entry also on the CDN is
    /// queued when its crc32 is null or its crc or crc32 differs. A local entry missing from the
    /// CDN has its file deleted and is removed. Each CDN entry with no local entry is then queued
    /// as new. Example: local {a, b} and CDN {b changed, c} delete a and queue b and c.
    /// </summary>
    List<Garlania.Service.Patch.ResourcesData.AssetBundleData> GetPatchNeedData(Garlania.Service.Patch.ResourcesData localData, Garlania.Service.Patch.ResourcesData cdnData)
    {
        // The CDN manifest's own list is returned here, not a copy.
        if (localData == null)
        {
            UnityEngine.Debug.LogWarning("[PATCH] First Resource Patch!");
            return cdnData.resourcesJson.assetBundleList;
        }

        // Removals are applied after the loop, since removing from localData while indexing it by
        // i would shift later entries.
        List<string> lstRemove = new List<string>();
        List<Garlania.Service.Patch.ResourcesData.AssetBundleData> lstPatch = new List<Garlania.Service.Patch.ResourcesData.AssetBundleData>();
        for (int i = 0; i < localData.count; ++i)
        {
            var bundleData = cdnData[localData[i].bundleName];
            if (bundleData != null)
            {
                // HACK : InAppUpdate crc miss
                if(localData[i].crc32 == null)
                {
                    UnityEngine.Debug.LogFormat("[PATCH] Modified Bundle Name : {0}", bundleData.bundleName);
                    lstPatch.Add(bundleData);
                }

                else if (!localData[i].crc.Equals(bundleData.crc) || !localData[i].crc32.Equals(bundleData.crc32))
                {
                    UnityEngine.Debug.LogFormat("[PATCH] Modified Bundle Name : {0}", bundleData.bundleName);
                    lstPatch.Add(bundleData);
                }
            }
            else
            {
                DeleteAssetBundle(localData[i].bundleName);
                lstRemove.Add(localData[i].bundleName);
            }
        }

        for (int i = 0; i < lstRemove.Count; ++i)
            localData.Remove(lstRemove[i]);

        for (int i = 0; i < cdnData.count; ++i)
        {
            if(!localData.HasBundleName(cdnData[i].bundleName))
            {
                UnityEngine.Debug.LogWarningFormat("[PATCH] Added Bundle Name : {0}", cdnData[i].bundleName);
                lstPatch.Add(cdnData[i]);
            }
        }

        UnityEngine.Debug.LogWarningFormat("[PATCH] PatchNeedData Count : {0}", lstPatch.Count);

        return lstPatch;
    }

    /// <summary>
    /// Downloads the list with up to three requests in flight. Each finished bundle is saved only
    /// if its CRC32 matches the CDN manifest, and then the local manifest is updated. The progress
    /// bar is refreshed on each pass. A request error, a CRC mismatch or a TIME_OUT window with no
    /// progress aborts all requests and moves to Error; once every bundle is saved the state moves
    /// to PatchComplete.
    /// </summary>
    IEnumerator DownloadStart(List<Garlania.Service.Patch.ResourcesData.AssetBundleData> lstPatchNeedData)
    {
        float fStart = UnityEngine.Time.time;
        // Counts saved bundles by their CDN manifest size, not by bytes received.
        ulong ulDownloadCompleteBytes = 0; // byte
        int iDownloadIdx = 0;
        int iDownloadComplete = 0;
        bool bError = false;

        // A null slot is free and is filled with the next unrequested bundle in the same pass that
        // checks it.
        UnityEngine.Networking.UnityWebRequest[] requests = new UnityEngine.Networking.UnityWebRequest[3];
        float fTimeCheck = UnityEngine.Time.time;
        ulong prevDownloadBytes = 0;
        while (lstPatchNeedData.Count > iDownloadComplete)
        {
            ulong ulCurDownloadBytes = 0; // byte
            for (int i = 0; i < requests.Length; ++i)
            {
                // URL Request
                if (requests[i] == null && lstPatchNeedData.Count > iDownloadIdx)
                {
                    // The URL is resourcesDirURL/targetDirName/bundleName, plus ".unity3d" when
                    // the server config has a patch root URL, plus a random v query value.
                    requests[i] = UnityEngine.Networking.UnityWebRequest.Get(string.Format("{0}/{1}/{2}{3}?v={4}"
                        , Garlania.Service.Patch.URL.resourcesDirURL
                        , lstPatchNeedData[iDownloadIdx].targetDirName, lstPatchNeedData[iDownloadIdx].bundleName
                        , string.IsNullOrEmpty(LoginStateCDNCheck.serverConfig.patchRootURL) ? string.Empty : ".unity3d"
                        , Garlania.Service.Patch.URL.getRandValue()));

                    requests[i].disposeDownloadHandlerOnDispose = true;
                    requests[i].Send();
                    ++iDownloadIdx;
                }

                // download bytes
                if (requests[i] != null)
                {
                    if (requests[i].isError)
                    {
                        // error
                        bError = true;
                        break;
                    }
                    else
                    {
                        if (requests[i].isDone)
                        {
                            // Recovers the manifest key from the URL: the last path segment, cut
                            // at '?' and then at the first '.'. For example
                            // ".../ui/abc.unity3d?v=7" gives "abc".
                            string[] splitURL = requests[i].url.Split('/');
                            string key = splitURL.Length > 1 ? splitURL[splitURL.Length - 1] : null;
                            key = key.Split('?')[0];
                            key = key.Split('.')[0];
                            
                            // The received bytes are hashed and the decimal string is compared
                            // with the manifest's crc32; an entry with no crc32 skips the check.
                            // The key must also resolve inside the asset bundle directory.
                            string CRC = CRC32.GetCRC(requests[i].downloadHandler.data, requests[i].downloadHandler.data.Length).ToString();
                            if ((mCdnData[key].crc32 == null || CRC.Equals(mCdnData[key].crc32)) && IsInAssetBundleDir(key))
                            {
                                // 저장
                                SaveAssetBundle(requests[i].downloadHandler.data, key);
                                // 데이터 갱신
                                Garlania.Service.Patch.ResourcesData.AssetBundleData newestData = mCdnData[key];
                                // Writing the manifest right after each save records progress
                                // bundle by bundle, so a later run's GetPatchNeedData finds these
                                // entries already matching the CDN.
                                WriteResourceData(newestData);
                                    
                                requests[i].Dispose();
                                requests[i] = null;
                                ++iDownloadComplete;
                                ulDownloadCompleteBytes += (ulong)mCdnData[key].bytes;
                            }
                            else
                            {
                                UnityEngine.Debug.LogErrorFormat("[PATCH - DownloadStart] Download failed. URL : {0}", requests[i].url);
                                bError = true;
                                // Cleanup of all requests happens after the slot loop, in the bError block.
                                break;
                            }
                        }
                        else
                        {
                            ulCurDownloadBytes += requests[i].downloadedBytes;
                        }
                    }
                }
            }

            if(bError)
            {
                for(int i = 0; i < requests.Length; ++i)
                {
                    if (requests[i] != null)
                    {
                        requests[i].Abort();
                        requests[i].Dispose();
                    }
                }

                ChangeState(LoginSceneSeq.Error, true);
                yield break;
            }

            ulCurDownloadBytes += ulDownloadCompleteBytes;
            // Example: 1000 saved bytes plus 500 in flight, out of a 4000-byte total, gives 37.5.
            // The total is summed again on each pass.
            sceneUI.UpdatePatch((float)ulCurDownloadBytes / GetTotlaDownloadBytes(lstPatchNeedData) * 100.0f);

            // 5초동안 다운로드가 진행되지 않으면 에러
            if (UnityEngine.Time.time - fTimeCheck > TIME_OUT)
            {
                // Equal totals at two checks at least TIME_OUT apart mean nothing arrived in that
                // window.
                if (prevDownloadBytes == ulCurDownloadBytes)
                {
                    for (int i = 0; i < requests.Length; ++i)
                    {
                        if (requests[i] != null)
                        {
                            requests[i].Abort();
                            requests[i].Dispose();
                        }
                    }

                    ChangeState(LoginSceneSeq.Error, true);
                    yield break;
                }

                prevDownloadBytes = ulCurDownloadBytes;
                fTimeCheck = UnityEngine.Time.time;
            }

            yield return 0;
        }

        ChangeState(LoginSceneSeq.PatchComplete);
        UnityEngine.Debug.LogFormat("[PATCH] Time : {0}", (UnityEngine.Time.time - fStart).ToString());
    }

    /// <summary>
    /// Updates or adds the bundle's entry in the in-memory manifest, creating the manifest on a
    /// first patch, then rewrites the whole file from resourcesJson.
    /// </summary>
    void WriteResourceData(Garlania.Service.Patch.ResourcesData.AssetBundleData data)
    {
        if (mLocalData == null)
            mLocalData = new Garlania.Service.Patch.ResourcesData();

        // 데이터 변경
        if (mLocalData[data.bundleName] != null)
        {
            // Only crc and crc32 are copied into an existing entry; its other fields keep their
            // local values.
            mLocalData[data.bundleName].crc = data.crc;
            mLocalData[data.bundleName].crc32 = data.crc32;
        }
        else
            mLocalData.Add(data);

        // 데이터 쓰기
        System.IO.FileInfo info = new System.IO.FileInfo(Garlania.Service.Patch.PatchDir.resourcesJsonPath);
        using (System.IO.StreamWriter writer = info.CreateText())
        {
            string strJsonData = LitJson.JsonMapper.ToJson(mLocalData.resourcesJson);
            writer.Write(strJsonData);
            writer.Dispose();
            writer.Close();
        }
    }

    /// <summary>
    /// Returns true only when the bundle name resolves strictly below the asset bundle directory,
    /// so empty names, names leaving it through "..", rooted paths and the directory itself return
    /// false. Example: with base "/data/ab/", "x" gives "/data/ab/x" (true) and "../x" gives
    /// "/data/x" (false). An empty directory setting means the current directory.
    /// </summary>
    private static bool IsInAssetBundleDir(string bundleName)
    {
        if (string.IsNullOrEmpty(bundleName))
            return false;

        string dir = Garlania.Service.Patch.PatchDir.assetBundleDir;
        // Trimming separators and adding exactly one keeps the prefix test from matching a sibling
        // such as "/data/abc" against "/data/ab".
        string baseDir = System.IO.Path.GetFullPath(string.IsNullOrEmpty(dir) ? "." : dir)
            .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
        string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, bundleName));
        return fullPath.StartsWith(baseDir, System.StringComparison.Ordinal) && fullPath.Length > baseDir.Length;
    }

    /// <summary>
    /// Overwrites the bundle file, creating the directory if needed; a name that would land outside
    /// it throws ArgumentException.
    /// </summary>
    void SaveAssetBundle(byte[] byteData, string fileName)
    {
        UnityEngine.Debug.LogFormat("[Patch] SaveAssetBundle FileName : {0}", fileName);
        if (!IsInAssetBundleDir(fileName))
            throw new System.ArgumentException("Invalid bundle name : " + fileName, "fileName");
        // local dicrectory checking
        if (!System.IO.Directory.Exists(Garlania.Service.Patch.PatchDir.assetBundleDir))
            System.IO.Directory.CreateDirectory(Garlania.Service.Patch.PatchDir.assetBundleDir);

        //file writing
        using (System.IO.FileStream stream = new System.IO.FileStream(Garlania.Service.Patch.PatchDir.assetBundleDir + '/' + fileName, System.IO.FileMode.Create))
        {
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            stream.Write(byteData, 0, byteData.Length);
            stream.Flush();
            stream.Dispose();
            stream.Close();
        }
    }

    /// <summary>
    /// A name outside the directory is logged and ignored, and a missing file is not treated as an
    /// error.
    /// </summary>
    void DeleteAssetBundle(string bundleName)
    {
        UnityEngine.Debug.LogWarningFormat("[PATCH] Remove. Bundle Name : {0}", bundleName);
        if (!IsInAssetBundleDir(bundleName))
        {
            UnityEngine.Debug.LogErrorFormat("[PATCH] Invalid Bundle Name : {0}", bundleName);
            return;
        }
        string fileName = System.IO.Path.Combine(Garlania.Service.Patch.PatchDir.assetBundleDir, bundleName);
        if (System.IO.File.Exists(fileName))
        {
            System.IO.File.Delete(fileName);
        }
    }

    void ShowDownloadAllow()
    {
        string msg = string.Format(Utility.GetString(999035), GetDataSize(patchNeedBytes));
        MessageBoxUI.Open(MsgType.OkCancel, DownloadStartOkCancel, NotiType.Question,
            Utility.GetString(900958), msg);
    }

    /// <summary>
    /// OK starts DownloadStart on the stored list. Any other answer asks whether to quit, and
    /// OnGameExit either quits or reopens this prompt, so the flow repeats until the player agrees
    /// or quits.
    /// </summary>
    void DownloadStartOkCancel(MsgID id)
    {
        if (id == MsgID.Ok)
            sceneMgr.StartCoroutine(DownloadStart(mPatchNeedData));
        else
            MessageBoxUI.Open(MsgType.OkCancel, Utility.GetString(999044),
                OnGameExit, NotiType.Question);
    }

    void OnGameExit(MsgID id)
    {
        if (id == MsgID.Ok)
            AppMaster.ForceQuit();
        else
            ShowDownloadAllow();
    }

    int GetTotlaDownloadBytes(List<Garlania.Service.Patch.ResourcesData.AssetBundleData> lstPatchNeedData)
    {
        if (lstPatchNeedData == null || lstPatchNeedData.Count == 0)
            return 0;

        int dataBytes = 0;
        for (int i = 0; i < lstPatchNeedData.Count; ++i)
            dataBytes += lstPatchNeedData[i].bytes;

        return dataBytes;
    }

    /// <summary>
    /// Divides by 1024 while the value exceeds 1000 and picks the unit from the number of
    /// divisions. Example: 1,500,000 becomes 1464.84, then 1.43 after two divisions, giving
    /// "1.43MB". 1000 stays "1000bytes", while 1001 gives "0.98KB".
    /// </summary>
    private string GetDataSize(long dataSizeByBytes)
    {
        int IdxUnit = 0;
        double dDataSize = dataSizeByBytes;

        while (dDataSize > 1000)
        {
            dDataSize /= 1024.0f;
            ++IdxUnit;
        }

        switch (IdxUnit)
        {
            case 1:
                return string.Format("{0}KB", dDataSize.ToString("n2"));
            case 2:
                return string.Format("{0}MB", dDataSize.ToString("n2"));
            case 3:
                return string.Format("{0}GB", dDataSize.ToString("n2"));
            default:
                return string.Format("{0}bytes", dataSizeByBytes);
        }
    }

    /// <summary>
    /// Filled by ReadLocalData, pruned by GetPatchNeedData and extended by WriteResourceData.
    /// </summary>
    private Garlania.Service.Patch.ResourcesData mLocalData = null;
    private Garlania.Service.Patch.ResourcesData mCdnData = null;
    private List<Garlania.Service.Patch.ResourcesData.AssetBundleData> mPatchNeedData = null;
    /// <summary>
    /// Summed only on the mobile path; it feeds the disk check and both prompts.
    /// </summary>
    private long patchNeedBytes = 0;
}

public class PatchComplete : LoginState
{
    public PatchComplete(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
    {

    }

    public override void Enter()
    {
        base.Enter();

        sceneMgr.StartCoroutine(Preload());
    }

    /// <summary>
    /// AppData is destroyed before Initialize, so it is rebuilt on each entry; a failed Initialize
    /// goes to Error.
    /// </summary>
    IEnumerator Preload()
    {
        // check packet state
        sceneUI.UpdateStateMsg(Utility.GetString(999036));
        yield return 0;

        AppData.Destroy();
        if (!AppData.Initialize())
        {
            ChangeState(LoginSceneSeq.Error, true);
            yield break;
        }

        // bundle path check
        if (!Config.isPatchMode)
        {
            ChangeState(LoginSceneSeq.ServerConnect);
            yield break;
        }

        System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(Garlania.Service.Patch.PatchDir.assetBundleDir);
        // The photo files are matched by name prefix; the directory is scanned on any platform in
        // patch mode, but the files are loaded only on Android.
        System.IO.FileInfo[] fileInfo = dirInfo.GetFiles("texture_playerphoto*");
        // One bar step per load. Example: three photo files on Android give 5 steps, showing 0,
        // 20, 40, 60 and 80 before the loads and then 100. Elsewhere the two loads show 0 and 50.
        int nTotalLoad = Application.platform == RuntimePlatform.Android ? fileInfo.Length + 2 : 2;
        int nCurrentLoad = 0;

        // The yield after each update lets the bar draw before the next load runs.
        sceneUI.UpdateLoad(nCurrentLoad++ / (float)nTotalLoad * 100f);
        yield return 0;
        AssetLoader.LoadAssetBundle("UIAtlas", true);

        sceneUI.UpdateLoad(nCurrentLoad++ / (float)nTotalLoad * 100f);
        yield return 0;
        AssetLoader.LoadAssetBundle("UIPlayerCard", true);

        if (Application.platform == RuntimePlatform.Android)
        {
            for (int i = 0; i < fileInfo.Length; ++i)
            {
                sceneUI.UpdateLoad(nCurrentLoad++ / (float)nTotalLoad * 100f);
                yield return 0;
                AssetLoader.LoadAssetBundle(fileInfo[i].Name, true);
            }
        }

        sceneUI.UpdateLoad(100);
        yield return 0;

        // complete          
        ChangeState(LoginSceneSeq.ServerConnect);
    }
}
