// Stands in for the GCloud voice SDK: the engine interface the game calls. Its enums
// GCloudVoiceMode, GCloudVoiceErr and GCloudVoiceRole are the game's copy in src/gcloud_voice,
// which this assembly cannot see, so SetMode takes the mode as an Enum. Calls answer
// GCloudVoiceErr's success, 0, unless noted.
using System;

namespace gcloud_voice
{
    public interface IGCloudVoice
    {
        public enum GCloudVoiceCompleteCode
        {
            GV_ON_JOINROOM_SUCC = 1,
            GV_ON_QUITROOM_SUCC,
            GV_ON_MESSAGE_KEY_APPLIED_SUCC,
            GV_ON_UPLOAD_RECORD_DONE,
            GV_ON_UPLOAD_RECORD_FAILED,
            GV_ON_DOWNLOAD_RECORD_DONE,
            GV_ON_DOWNLOAD_RECORD_FAILED,
            GV_ON_PLAYFILE_DONE,
        }

        // Raised from Poll, on the caller's thread.
        event Action<GCloudVoiceCompleteCode> OnApplyMessageKeyComplete;
        event Action<GCloudVoiceCompleteCode, string, string> OnUploadReccordFileComplete;
        event Action<GCloudVoiceCompleteCode, string, string> OnDownloadRecordFileComplete;
        event Action<GCloudVoiceCompleteCode, string> OnPlayRecordFilComplete;
        event Action<GCloudVoiceCompleteCode, string, int> OnJoinRoomComplete;
        event Action<GCloudVoiceCompleteCode, string, int> OnQuitRoomComplete;
        event Action<int[], int> OnMemberVoice;

        int SetAppInfo(string appID, string appKey, string openID);
        int Init();
        int SetMode(Enum mode);
        int SetMaxMessageLength(int msTime);
        int ApplyMessageKey(int msTimeout);
        int StartRecording(string filePath);
        int StopRecording();
        int GetFileParam(string filePath, int[] bytes, float[] seconds);
        int UploadRecordedFile(string filePath, int msTimeout);
        int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout);
        int PlayRecordedFile(string downloadFilePath);
        int StopPlayFile();
        int JoinTeamRoom(string roomName, int msTimeout);
        int QuitRoom(string roomName, int msTimeout);
        int OpenMic();
        int CloseMic();
        int OpenSpeaker();
        int CloseSpeaker();
        int Poll();
    }
}
