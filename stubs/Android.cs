// Stand-in for the Android side (AndroidJavaClass, AndroidJavaObject): currentActivity of
// com.unity3d.player.UnityPlayer stands for the game's Java activity and Google Play billing. It
// remembers every call. The store answers as it does for a player who does not pay; only a test's
// own call may set playerPays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> calls = new List<string>();
		public static bool playerPays;
		// The store's products and their prices, and what the player has bought.
		public static readonly Dictionary<string, string> products = new Dictionary<string, string>();
		public static readonly HashSet<string> bought = new HashSet<string>();

		public void Call(string methodName, params object[] args)
		{
			calls.Add(methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "BuyInApp")
			{
				string id = (string)args[0];
				if (playerPays)
					bought.Add(id);
				GameObject.Find("ZenvirixAndroidInApps").SendMessage("InAppBought", id + (playerPays ? "#0" : "#1"));
			}
			else if (methodName == "RestoreInapps")
				GameObject.Find("ZenvirixAndroidInApps").SendMessage("PriceForAllInApps", PriceList());
		}

		// "id#price#bought" for every product, joined by '!', as the store sends them.
		public static string PriceList()
		{
			return string.Join("!", products.Select(p => p.Key + "#" + p.Value + "#" + (bought.Contains(p.Key) ? "true" : "false")));
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName)
		{
			if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity")
				throw new InvalidOperationException("No static field " + fieldName + " in " + className);
			return (T)(object)new AndroidJavaObject();
		}
	}
}
