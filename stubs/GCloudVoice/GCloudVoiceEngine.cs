// Stands in for the GCloud voice SDK's engine. There is no voice service here: a recording is a
// silent file as long as it was held, and nothing is played or sent. Requests answer at once and their completions come from the next Poll, as the
// SDK delivers them; an uploaded file is known by its id within this run only.
using System;
using System.Collections.Generic;
using System.IO;

namespace gcloud_voice
{
    public class GCloudVoiceEngine : IGCloudVoice
    {
        // GCloudVoiceErr values (src/gcloud_voice/civoice.cs).
        const int GCLOUD_VOICE_SUCC = 0;
        const int GCLOUD_VOICE_OPENFILE_ERR = 0x1008;
        const int GCLOUD_VOICE_QUIT_ROOMNAME_ERR = 0x2003;

        public event Action<IGCloudVoice.GCloudVoiceCompleteCode> OnApplyMessageKeyComplete;
        public event Action<IGCloudVoice.GCloudVoiceCompleteCode, string, string> OnUploadReccordFileComplete;
        public event Action<IGCloudVoice.GCloudVoiceCompleteCode, string, string> OnDownloadRecordFileComplete;
        public event Action<IGCloudVoice.GCloudVoiceCompleteCode, string> OnPlayRecordFilComplete;
        public event Action<IGCloudVoice.GCloudVoiceCompleteCode, string, int> OnJoinRoomComplete;
        public event Action<IGCloudVoice.GCloudVoiceCompleteCode, string, int> OnQuitRoomComplete;
        // Nobody ever speaks, so this is never raised.
        public event Action<int[], int> OnMemberVoice;

        List<Action> mCompletions = new List<Action>();
        Dictionary<string, string> mUploaded = new Dictionary<string, string>();
        // Recorded files and how long each was held, in seconds.
        Dictionary<string, float> mRecorded = new Dictionary<string, float>();
        string mRecording;
        float mRecordingStart;
        HashSet<string> mRooms = new HashSet<string>();
        int mMode;
        int mMaxMessageLength;
        bool mMicOpen;
        bool mSpeakerOpen;

        public int SetAppInfo(string appID, string appKey, string openID)
        {
            return GCLOUD_VOICE_SUCC;
        }

        public int Init()
        {
            return GCLOUD_VOICE_SUCC;
        }

        public int SetMode(Enum mode)
        {
            mMode = Convert.ToInt32(mode);
            return GCLOUD_VOICE_SUCC;
        }

        public int SetMaxMessageLength(int msTime)
        {
            mMaxMessageLength = msTime;
            return GCLOUD_VOICE_SUCC;
        }

        public int ApplyMessageKey(int msTimeout)
        {
            mCompletions.Add(() => OnApplyMessageKeyComplete?.Invoke(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC));
            return GCLOUD_VOICE_SUCC;
        }

        public int StartRecording(string filePath)
        {
            File.WriteAllBytes(filePath, new byte[0]);
            mRecording = filePath;
            mRecordingStart = UnityEngine.Time.realtimeSinceStartup;
            return GCLOUD_VOICE_SUCC;
        }

        public int StopRecording()
        {
            if (mRecording != null)
            {
                mRecorded[mRecording] = UnityEngine.Time.realtimeSinceStartup - mRecordingStart;
                mRecording = null;
            }
            return GCLOUD_VOICE_SUCC;
        }

        // A recording lasts as long as it was held.
        public int GetFileParam(string filePath, int[] bytes, float[] seconds)
        {
            bytes[0] = File.Exists(filePath) ? (int)new FileInfo(filePath).Length : 0;
            float held;
            seconds[0] = mRecorded.TryGetValue(filePath, out held) ? held : 0;
            return File.Exists(filePath) ? GCLOUD_VOICE_SUCC : GCLOUD_VOICE_OPENFILE_ERR;
        }

        public int UploadRecordedFile(string filePath, int msTimeout)
        {
            if (!File.Exists(filePath))
            {
                mCompletions.Add(() => OnUploadReccordFileComplete?.Invoke(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_FAILED, filePath, ""));
                return GCLOUD_VOICE_SUCC;
            }
            string fileID = Guid.NewGuid().ToString("N");
            mUploaded[fileID] = filePath;
            mCompletions.Add(() => OnUploadReccordFileComplete?.Invoke(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE, filePath, fileID));
            return GCLOUD_VOICE_SUCC;
        }

        // Only a file uploaded in this run can be fetched.
        public int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout)
        {
            string source;
            IGCloudVoice.GCloudVoiceCompleteCode code = IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_FAILED;
            if (mUploaded.TryGetValue(fileID, out source) && File.Exists(source))
            {
                File.Copy(source, downloadFilePath, true);
                code = IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE;
            }
            mCompletions.Add(() => OnDownloadRecordFileComplete?.Invoke(code, downloadFilePath, fileID));
            return GCLOUD_VOICE_SUCC;
        }

        // There is no sound to play, so playback is done at once.
        public int PlayRecordedFile(string downloadFilePath)
        {
            mCompletions.Add(() => OnPlayRecordFilComplete?.Invoke(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE, downloadFilePath));
            return GCLOUD_VOICE_SUCC;
        }

        public int StopPlayFile()
        {
            return GCLOUD_VOICE_SUCC;
        }

        public int JoinTeamRoom(string roomName, int msTimeout)
        {
            mRooms.Add(roomName);
            mCompletions.Add(() => OnJoinRoomComplete?.Invoke(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC, roomName, 0));
            return GCLOUD_VOICE_SUCC;
        }

        // A room not joined cannot be left.
        public int QuitRoom(string roomName, int msTimeout)
        {
            if (!mRooms.Remove(roomName))
            {
                return GCLOUD_VOICE_QUIT_ROOMNAME_ERR;
            }
            mCompletions.Add(() => OnQuitRoomComplete?.Invoke(IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC, roomName, 0));
            return GCLOUD_VOICE_SUCC;
        }

        public int OpenMic()
        {
            mMicOpen = true;
            return GCLOUD_VOICE_SUCC;
        }

        public int CloseMic()
        {
            mMicOpen = false;
            return GCLOUD_VOICE_SUCC;
        }

        public int OpenSpeaker()
        {
            mSpeakerOpen = true;
            return GCLOUD_VOICE_SUCC;
        }

        public int CloseSpeaker()
        {
            mSpeakerOpen = false;
            return GCLOUD_VOICE_SUCC;
        }

        // Raises the completions of the requests made since the last Poll, in order.
        public int Poll()
        {
            List<Action> due = mCompletions;
            mCompletions = new List<Action>();
            for (int i = 0; i < due.Count; i++)
            {
                due[i]();
            }
            return GCLOUD_VOICE_SUCC;
        }
    }
}
