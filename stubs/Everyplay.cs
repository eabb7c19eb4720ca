// Stand-in for the Everyplay SDK, a gameplay video recording and sharing service that is not rebuilt
// here: it records and uploads nothing. It keeps whether a recording and a FaceCam session run, the
// metadata of the recording and whether the sharing modal is open, and answers through the same events as the SDK.
// UploadVideo stands for the player uploading the recording from the sharing modal.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Everyplay : MonoBehaviour
{
    private static Everyplay _instance = null;
    private static bool _recording = false;
    private static bool _faceCamRunning = false;
    private static bool _sharingModalOpen = false;
    private static int _lastVideoId = 0;
    private static Dictionary<string, object> _metadata = new Dictionary<string, object>();

    public static event Action<bool> FaceCamRecordingPermission;
    public static event Action<int> UploadDidStart;
    public static event Action<int, float> UploadDidProgress;
    public static event Action<int> UploadDidComplete;

    public static Everyplay EveryplayInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("Everyplay").AddComponent(typeof(Everyplay)) as Everyplay;
            }
            return _instance;
        }
    }

    public static bool IsRecording()
    {
        return _recording;
    }

    // A new recording starts with no metadata.
    public static void StartRecording()
    {
        _recording = true;
        _metadata.Clear();
    }

    public static void StopRecording()
    {
        _recording = false;
    }

    public static void Show()
    {
        Debug.Log("[Everyplay] Everyplay shown");
    }

    public static void ShowSharingModal()
    {
        _sharingModalOpen = true;
        Debug.Log("[Everyplay] Sharing modal shown");
    }

    public static void SetMetadata(Dictionary<string, object> dict)
    {
        foreach (KeyValuePair<string, object> pair in dict)
        {
            _metadata[pair.Key] = pair.Value;
        }
    }

    public static void SetMetadata(string key, object val)
    {
        _metadata[key] = val;
    }

    public static void FaceCamStartSession()
    {
        _faceCamRunning = true;
    }

    public static void FaceCamStopSession()
    {
        _faceCamRunning = false;
    }

    public static bool FaceCamIsSessionRunning()
    {
        return _faceCamRunning;
    }

    // The stand-in has nothing that refuses the camera.
    public static void FaceCamRequestRecordingPermission()
    {
        if (FaceCamRecordingPermission != null)
        {
            FaceCamRecordingPermission(true);
        }
    }

    // The player uploads from the open sharing modal, which then closes.
    public static void UploadVideo()
    {
        if (!_sharingModalOpen)
        {
            return;
        }

        _sharingModalOpen = false;
        int videoId = ++_lastVideoId;
        foreach (KeyValuePair<string, object> pair in _metadata)
        {
            Debug.Log("[Everyplay] Video " + videoId + " metadata " + pair.Key + ": " + pair.Value);
        }
        if (UploadDidStart != null)
        {
            UploadDidStart(videoId);
        }
        if (UploadDidProgress != null)
        {
            UploadDidProgress(videoId, 1f);
        }
        if (UploadDidComplete != null)
        {
            UploadDidComplete(videoId);
        }
    }
}
