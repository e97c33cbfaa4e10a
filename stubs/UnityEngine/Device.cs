// Stand-in for the Unity engine's device access: AndroidJavaClass/AndroidJavaObject answer the calls that read the
// Android id (with a stable id of this machine) and iPhoneSettings reports the network reachability of
// this machine.
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		// No Java side here to release.
		public void Dispose() { }

		// The Android calls the game makes: UnityPlayer.currentActivity, Activity.getContentResolver() and
		// Settings$Secure.getString(resolver, "android_id").
		public FieldType GetStatic<FieldType>(string fieldName) {
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
				return (FieldType)(object)new AndroidJavaObject("android.app.Activity");
			throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args) {
			if (className == "android.app.Activity" && methodName == "getContentResolver")
				return (ReturnType)(object)new AndroidJavaObject("android.content.ContentResolver");
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) {
			if (className == "android.provider.Settings$Secure" && methodName == "getString" && args.Length == 2
				&& args[0] is AndroidJavaObject && ((AndroidJavaObject)args[0]).className == "android.content.ContentResolver" && (args[1] as string) == "android_id")
				return (ReturnType)(object)MachineId();
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}

		// 16 hex digits from this machine's id (/etc/machine-id), else from its host name.
		static string MachineId() {
			string source = null;
			foreach (string f in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
				if (File.Exists(f)) { source = File.ReadAllText(f).Trim(); if (source.Length > 0) break; }
			if (string.IsNullOrEmpty(source)) source = Environment.MachineName;
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(source));
			return Convert.ToHexString(hash, 0, 8).ToLowerInvariant();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public enum iPhoneNetworkReachability { NotReachable, ReachableViaWiFiNetwork }

	public static class iPhoneSettings
	{
		// WiFi when a network interface other than loopback is up.
		public static iPhoneNetworkReachability internetReachability {
			get { return Online() ? iPhoneNetworkReachability.ReachableViaWiFiNetwork : iPhoneNetworkReachability.NotReachable; }
		}

		internal static bool Online() {
			try {
				foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
					if (n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback) return true;
			} catch (NetworkInformationException) {
			}
			return false;
		}
	}
}
