/*
 * Static helpers for device checks: returning Unity's device identifier outside the editor, and
 * reporting an emulator when Android's default Bluetooth adapter has an empty name.
 */
using UnityEngine;

namespace PridaTec
{
	public class AndroidConnector
	{
		#region 获取设备唯一ID
		public static string GetAndroidDeviceID ()
		{
			// In either editor a fixed "WindowsEditor" string is returned.
			if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor) {
				return SystemInfo.deviceUniqueIdentifier;
			}else{
				return "WindowsEditor";
			}
		}
		#endregion 


		#region 判断是不是模拟器
		public static bool IsEmulatorDevice(){
			if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor) {  
				// Any exception from the Java calls, including a missing adapter, yields false.
				try {  
					AndroidJavaClass cls_BTAdapter = new AndroidJavaClass("android.bluetooth.BluetoothAdapter");  
					AndroidJavaObject bt_adapter = cls_BTAdapter.CallStatic<AndroidJavaObject>("getDefaultAdapter");  
					string bt_name = bt_adapter.Call<string>("getName");  
					if(string.IsNullOrEmpty(bt_name))  
						return true;  
					else  
						return false;  
				}  
				catch(System.Exception) {  
					return false;  
				}  
			} else {
				return false;
			}
		}
		#endregion
	}
}
