using UnityEngine;
using System.Collections;

namespace TalbeMex
{
    public class EveryplayManager : MonoBehaviour
    {

        private bool faceCamPermissionGranted = false;
        private bool startFaceCamWhenPermissionGranted = false;
        public bool FaceCamFixPosition = false;
        private Vector2 _FaceCamPosition;

        public static GameObject _GameObject;
        public static EveryplayManager _EveryplayManager = null;

        public Vector2 FaceCamPosition
        {
            get
            {
                return _FaceCamPosition;
            }
            set
            {
                if (FaceCamFixPosition)
                {
                    _FaceCamPosition = value;
                }
                else
                {
                    _FaceCamPosition = value;
                }
            }
        }

        public static EveryplayManager Instance
        {
            get
            {
                if (_EveryplayManager == null)
                {
                    _GameObject = Everyplay.EveryplayInstance.gameObject;
                    _EveryplayManager = _GameObject.AddComponent(typeof(EveryplayManager)) as EveryplayManager;
                }
                return _EveryplayManager;
            }
        }


        public void FaceCamGetPermission()
        {
            Everyplay.FaceCamRecordingPermission += FaceCamRecordingPermission;
        }


        void FaceCamRecordingPermission(bool granted)
        {
            faceCamPermissionGranted = granted;
            if (startFaceCamWhenPermissionGranted)
            {
                Everyplay.FaceCamStartSession();
                if (IsRecordingFaceCam())
                {
                    startFaceCamWhenPermissionGranted = false;
                }
            }
        }


        public bool IsRecording()
        {
            return Everyplay.IsRecording();
        }

        public void StartRecording()
        {
            Everyplay.StartRecording();
            AchievemantManager.Instance._everyplayRec.SetActive(true);
            return;
        }

        public void StopRecording()
        {
            Everyplay.StopRecording();
            AchievemantManager.Instance._everyplayRec.SetActive(false);
            return;
        }

        public void OpenEveryPlay()
        {
            Everyplay.Show();
            return;
        }

        public void ShowSharingModel()
        {
            Everyplay.ShowSharingModal();
            return;
        }

        public bool IsRecordingFaceCam()
        {
#if UNITY_EDITOR
            return false;
#else
            return Everyplay.FaceCamIsSessionRunning();
#endif
        }


        //  FaceCam 지원 Platform은 iOS 밖에 없다.
        public void FaceCamStart()
        {
            Debug.LogWarning("FaceCam Support Only iOS");
        }

        // 에브리 플레이 Upload
        public void UploadEveryplay(System.Collections.Generic.Dictionary<string, System.Object> dict)
        {
            if (IsRecording())
            {
                StopRecording();
            }

            Everyplay.SetMetadata(dict);
            ShowSharingModel();


            Everyplay.UploadDidStart -= HandleUploadDidStart;
            Everyplay.UploadDidProgress -= HandleUploadDidProgress;
            Everyplay.UploadDidComplete -= HandleUploadDidComplete;
            Everyplay.UploadDidStart += HandleUploadDidStart;
            Everyplay.UploadDidProgress += HandleUploadDidProgress;
            Everyplay.UploadDidComplete += HandleUploadDidComplete;
        }

        private void HandleUploadDidProgress(int videoId, float progress)
        {
            Debug.Log(progress);
            return;
        }

        private void HandleUploadDidStart(int videoId)
        {
            Debug.Log("UploadStart");
            return;
        }

        // 에브리 플레이 Upload
        public void UploadEveryplay(string key, System.Object val)
        {
            if (IsRecording())
            {
                StopRecording();
            }

            Everyplay.SetMetadata(key, val);
            ShowSharingModel();

            Everyplay.UploadDidComplete -= HandleUploadDidComplete;
            Everyplay.UploadDidComplete += HandleUploadDidComplete;
        }

        IEnumerator FaceCamToggle()
        {
            yield return new WaitForEndOfFrame();

            if (faceCamPermissionGranted)
            {
                if (!IsRecordingFaceCam())
                {
                    Everyplay.FaceCamStartSession();
                }
                else if (IsRecordingFaceCam())
                {
                    Everyplay.FaceCamStopSession();
                }
            }
            else
            {
                Everyplay.FaceCamRequestRecordingPermission();
                startFaceCamWhenPermissionGranted = true;
            }
        }


        public delegate void UploadCompleteDelegate(); // 게임이랑 맞추어야됨
        public event UploadCompleteDelegate UploadComplete;

        private void HandleUploadDidComplete(int videoId)
        {
            Debug.Log("Everyplay Video Uploade Complete!");
            if (UploadComplete != null)
            {
                UploadComplete();
            }
            return;
        }
    }
}
