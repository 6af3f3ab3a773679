/*
 * Downloads a list of URLs as a coroutine, with up to maxRequestCount requests running at once,
 * and reports through callbacks. On each frame the loop visits one request slot. It fills an empty
 * slot with the next URL, then either reports an error, delivers a finished download, or reports
 * progress. An error on any request disposes every active request, calls onError and ends the
 * coroutine. The callbacks need to be set before Download starts, and Instance shares one
 * Downloader.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace Garlania.Service.Patch {
    public class Downloader {
        private static Downloader instance;        
        /// <summary>
        /// The number of URLs finished in the current run. The outer loop ends when it equals the
        /// list count.
        /// </summary>
        public int downloadComplete { get; private set; }
        public ulong downloadedBytes { get; private set; }
        public UnityWebRequest[] requests { get; private set; }

        /// <summary>
        /// Receives the byte count of the single request being checked, not a total across all
        /// requests.
        /// </summary>
        public Action<ulong> onUpdateProgress;
        public Action<string> onError;
        /// <summary>
        /// Receives the file name and the downloaded bytes for each finished URL.
        /// </summary>
        public Action<string, byte[]> onComplete;

        public static Downloader Instance {
            get {
                if (instance == null) {
                    instance = new Downloader();
                }
                return instance;
            }
        }

        public IEnumerator Download(List<string> patchURL, int maxRequestCount = 3) {
            if (patchURL == null) {
                OnError("[PatchManager - Download] patchURL list is null");
                yield break;
            }

            downloadComplete = 0;
            downloadedBytes = 0;

            int downloadIdx = 0;
            requests = new UnityWebRequest[maxRequestCount];

            // Example: with 5 URLs and 3 slots, the first pass starts URLs 0 to 2. Each slot that
            // finishes is freed and gets URL 3, then URL 4, on its next visit.
            while (patchURL.Count > downloadComplete) {
                for (int i = 0; i < requests.Length; i++) {
                    if (requests[i] == null) {
                        if (patchURL.Count > downloadIdx) {
                            requests[i] = UnityWebRequest.Get(patchURL[downloadIdx++]);

                            if (requests[i] == null) {
                                OnError("[PatchManager - Download] UnityWebRequest is null");
                                yield break;
                            }

                            // Disposing the request then also frees its download handler.
                            requests[i].disposeDownloadHandlerOnDispose = true;
                            requests[i].Send();
                        }
                    }

                    // Once every URL has been handed out, a slot stays empty. The loop still
                    // yields here so it waits a frame instead of spinning.
                    if (requests[i] == null) {
                        yield return 0;
                        continue;
                    }

                    if (requests[i].isError) {
                        this.OnError(requests[i].error);
                        yield break;
                    } else if (requests[i].isDone) {
                        // The file name is the last path segment together with any query string.
                        // For example, ".../resources.json?v=abc" gives "resources.json?v=abc". A
                        // URL with no slash gives null.
                        string[] urlSplit = requests[i].url.Split('/');
                        string fileName = urlSplit.Length > 1 ? urlSplit[urlSplit.Length - 1] : null;

                        if (onComplete != null) {
                            onComplete(fileName, requests[i].downloadHandler.data);
                        }

                        requests[i].Dispose();
                        // Clearing the slot lets the next pass of the loop give it a new URL.
                        requests[i] = null;

                        downloadComplete++;
                    } else {
                        if (onUpdateProgress != null) {
                            onUpdateProgress(requests[i].downloadedBytes);
                        }
                    }
                    // The loop yields after each slot, so it handles one slot per frame.
                    yield return 0;
                }
            }
        }

        /// <summary>
        /// Disposes the active requests but leaves them in the array, then passes the message to
        /// onError.
        /// </summary>
        private void OnError(string msg) {
            if (this.requests != null) {
                for (int i = 0; i < this.requests.Length; i++) {
                    if (this.requests[i] != null) {
                        this.requests[i].Dispose();
                    }
                }
            }

            if (onError != null) {
                onError(msg);
            }
        }
    }
}
