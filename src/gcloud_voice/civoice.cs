/*
 * Three enums for the voice engine binding: operating mode, result code and room role. Result
 * codes are hex numbers whose top digit sets the group. For example, 0x3005 >> 12 is 3, the
 * messages group. The 0x4000 range holds no codes.
 */
using gcloud_voice;

namespace gcloud_voice
{	
/// <summary>
/// No explicit values, so RealTime is 0, Messages 1 and Translation 2; reordering the members
/// changes their numbers.
/// </summary>
public enum GCloudVoiceMode
{
    RealTime, //实时语音模式，同Android
    Messages, //语音消息模式，同Android
    Translation, //语音听写模式，同Android
}

/// <summary>
/// The trailing semicolon after the closing brace is an empty declaration that C# accepts.
/// </summary>
public enum GCloudVoiceErr
{
        /// <summary>
        /// The only zero member; every other code is nonzero, so a result can be tested against
        /// GCLOUD_VOICE_SUCC alone.
        /// </summary>
        GCLOUD_VOICE_SUCC = 0,                               //成功

        // ***** public *****
        GCLOUD_VOICE_PARAM_NULL = 0x1001,                    //引擎接口传入空指针
        GCLOUD_VOICE_NEED_SETAPPINFO = 0x1002,               //需要先调用setappinfo
        GCLOUD_VOICE_INIT_ERR = 0x1003,                      //api init错误
        GCLOUD_VOICE_RECORDING_ERR = 0x1004,                 //录音问题 多次调用initrecording stoprecording出错;长时间录音未发送保留音频数据超过上限;免费用户录音数据超过上限
        GCLOUD_VOICE_POLL_BUFF_ERR = 0x1005,                 //poll的buff不够
        GCLOUD_VOICE_MODE_STATE_ERR = 0x1006,                //对应模式下没有初始化就进行相应模式相关操作
        GCLOUD_VOICE_PARAM_INVALID = 0x1007,                 //参数错误
        GCLOUD_VOICE_OPENFILE_ERR = 0x1008,                  //打开文件出错
        GCLOUD_VOICE_NEED_INIT = 0x1009,                     //语音引擎没有初始化
        /// <summary>
        /// 0x100A is 4106 in decimal, the form it takes when the code is printed as an int.
        /// </summary>
        GCLOUD_VOICE_ENGINE_ERR = 0x100A,                    //语音引擎内部错误
        GCLOUD_VOICE_POLL_MSG_PARSE_ERR = 0x100B,            //poll消息的内容解析出错
        GCLOUD_VOICE_POLL_MSG_NO = 0x100C,                   //没有消息

        // *****实时模式******
        GCLOUD_VOICE_REALTIME_STATE_ERR = 0x2001,            //实时语音操作权限不够(/如角色还不是主播)
        GCLOUD_VOICE_JOIN_ERR = 0x2002,                      //进入语音房间失败
        GCLOUD_VOICE_QUIT_ROOMNAME_ERR = 0x2003,             //退出语音房间失败
        GCLOUD_VOICE_OPENMIC_NOTANCHOR_ERR = 0x2004,         //调用OpenMic时，APPID没有开通主播功能

        // *****messages 模式*****
        GCLOUD_VOICE_AUTHKEY_ERR = 0x3001,                   //鉴权失败，这时的语音由于没加token所以不可用
        GCLOUD_VOICE_PATH_ACCESS_ERR = 0x3002,               //没有文件访问权限
        GCLOUD_VOICE_PERMISSION_MIC_ERR = 0x3003,            //麦克风权限 mini11上测试不报这个错 会说文件访问权限
        GCLOUD_VOICE_NEED_AUTHKEY = 0x3004,                  //进入房间需要权限认证
        GCLOUD_VOICE_UPLOAD_ERR = 0x3005,                    //上传文件失败
        GCLOUD_VOICE_HTTP_BUSY = 0x3006,                     //http请求过于繁忙
        GCLOUD_VOICE_DOWNLOAD_ERR = 0x3007,                  //下载文件失败
        GCLOUD_VOICE_SPEAKER_ERR = 0x3008,                   //扬声器错误, 包括初始化错误,启动错误等
        GCLOUD_VOICE_TVE_PLAYSOUND_ERR = 0x3009,             //STT转换失败[tve返回状态码:-1]
        GCLOUD_VOICE_AUTHING = 0x300A,                       //业务方权限认证中

        // ***** 内部错误 ******
        GCLOUD_VOICE_INTERNAL_TVE_ERR = 0x5001,              //内部处理tve请求错误
        GCLOUD_VOICE_INTERNAL_VISIT_ERR = 0x5002,            //访问接入服务器错误
        GCLOUD_VOICE_INTERNAL_USED = 0x5003,                 //被使用中
        // ***** 服务器内部错误 *****
        GCLOUD_VOICE_BADSERVER = 0x6001,                     //异常服务器

        // ***** 业务方错误 *****
        GCLOUD_VOICE_STTING = 0x7001,                        //实时语音老是在切换
};

/// <summary>
/// Starts at 1, so 0 is not a role, and a zeroed field of this type matches neither member.
/// </summary>
public enum GCloudVoiceRole {
    ANCHOR = 1, //主播
    AUDIENCE = 2, //观众
};

}
